/*
 * Each Run starts a separate dotnet process on example.dll from the test output folder, in a new
 * temporary folder unless one is given, writes the whole script to its standard input and returns
 * everything it printed. After then cuts that output down to what one command printed. The
 * assembly attribute caps xUnit at two parallel threads.
 */
using System;
using System.Diagnostics;
using System.IO;

[assembly: Xunit.CollectionBehavior(MaxParallelThreads = 2)]

/// <summary>Runs the example host, as `dotnet run --project example` does, in its own working folder.</summary>
static class Game
{
    public static string NewFolder() => Directory.CreateTempSubdirectory("bm_").FullName;

    public static string Run(string commands, string args = "", string folder = null)
    {
        var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "example.dll") + "\" " + args)
        {
            WorkingDirectory = folder ?? NewFolder(),
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using var process = Process.Start(start);
        // Each "; " becomes a line break, so a test can write a whole script on one line; closing
        // the input marks the end of the script.
        process.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
        process.StandardInput.Close();
        // All output is read before WaitForExit, so the child cannot block on a full output pipe.
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }

    /// <summary>The part of the output that a command printed.</summary>
    public static string After(this string output, string command)
    {
        // This takes the last echo that starts with the text, so a command run twice gives its
        // final output, and "show X" also matches a later "show X/Y" or "show X2".
        int at = output.LastIndexOf("> " + command);
        Xunit.Assert.True(at >= 0, "no command " + command + " in:\n" + output);
        int end = output.IndexOf("\n> ", at + 1);
        return end < 0 ? output.Substring(at) : output.Substring(at, end - at);
    }
}
