/*
 * Copies a SecureString into an ordinary string through an unmanaged BSTR. The finally block frees
 * the BSTR even if the copy throws, and null gives an empty string.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace MelmeZo.Helpers;

public static class SecurityHelpers {
    internal static string SecureStringToString(SecureString value) {
        if (value == null) return string.Empty;

        IntPtr valuePtr = Marshal.SecureStringToBSTR(value);
        try {
            return Marshal.PtrToStringBSTR(valuePtr);
        }
        finally {
            Marshal.FreeBSTR(valuePtr);
        }
    }
}
