/*
 * Runs a command line through cmd.exe with no window and returns all the text the command wrote to
 * standard output.
 */
using System.Diagnostics;

namespace MelmeZo.Helpers;

public class CMDHelper {
    public static string RunCmdCommand(string command) {
        using var process = new Process {
            StartInfo = new() {
                FileName = "cmd.exe",
                Arguments = "/C " + command,
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            }
        };
        process.Start();

        // Reading all output before WaitForExit keeps a full output pipe from stalling the child
        // process.
        string stdout = process.StandardOutput.ReadToEnd();
        process.WaitForExit();

        return stdout;
    }
}
