/*
 * Extension checks on user input strings, each a length test or a regular expression with a time
 * limit, plus a helper that shortens the assembly version.
 */
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;

namespace MelmeZo.Helpers;

public static class StringHelpers {
    public static string RemoveWhitespace(this string input) {
        // Drops every char.IsWhiteSpace character, so "a b\tc" becomes "abc".
        return new string(input.Where(c => !char.IsWhiteSpace(c)).ToArray());
    }

    public static bool IsValidNetworkPassword(this string password) {
        return password.Length >= 8 && password.Length <= 64;
    }

    public static bool IsValidAuthenticationCode(this string code) {
        // "123456" passes, and six characters that do not parse as an int fail.
        return code.Length == 6 && code.IsNumeric();
    }

    public static bool IsValidActivationCode(this string code) {
        // Only the length is checked, so any twelve characters pass.
        return code.Length == 12;
    }

    public static bool IsValidEmail(this string email) {
        if (string.IsNullOrWhiteSpace(email) || string.IsNullOrEmpty(email))
            return false;

        try {
            // Normalize the domain
            email = Regex.Replace(email, @"(@)(.+)$", NormalizeDomain,
                                  RegexOptions.None, TimeSpan.FromMilliseconds(200));

            // Examines the domain part of the email and normalizes it.
            static string NormalizeDomain(Match match) {
                var idn = new IdnMapping();

                // Pull out and process domain name (throws ArgumentException on invalid)
                string domainName = idn.GetAscii(match.Groups[2].Value);

                return match.Groups[1].Value + domainName;
            }
        }
        catch (RegexMatchTimeoutException e) {
            return false;
        }
        catch (ArgumentException e) {
            return false;
        }

        try {
            return Regex.IsMatch(email,
                @"^[^@\s]+@[^@\s]+\.[^@\s]+$",
                RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
        }
        catch (RegexMatchTimeoutException) {
            return false;
        }
    }

    public static bool IsValidDeviceName(this string name) {
        if (string.IsNullOrWhiteSpace(name) || string.IsNullOrEmpty(name))
            return false;

        try {
            // A letter or digit first, then 5 to 44 allowed characters, with no _, -, @, dot or
            // space last, so names run 6 to 45 characters: "PC-01a" passes, "PC-1" fails.
            return Regex.IsMatch(name,
                    @"^[a-zA-Z0-9]([a-zA-Z0-9_\-@. ]){5,44}(?<![_\-@. ])$",
                    RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
        }
        catch (RegexMatchTimeoutException) {
            return false;
        }
    }

    public static bool IsNumeric(this string str) {
        return int.TryParse(str, out int _);
    }

    public static string GetApplicationVersion() {
        return Assembly.GetExecutingAssembly().GetName().Version!.ToString();
    }
}
