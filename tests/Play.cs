using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

/// <summary>Runs the start as a user does: its own process and data folder, a typed script in.</summary>
public static class Play
{
    public static string NewData()
    {
        return Directory.CreateTempSubdirectory("snipercity").FullName;
    }

    public static string Run(string script, string data = null)
    {
        var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "SniperCity.dll") + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false
        };
        start.Environment["SNIPER_DATA"] = data ?? NewData();
        using (Process host = Process.Start(start))
        {
            host.StandardInput.Write(script.Replace("; ", "\n") + "\nquit\n");
            host.StandardInput.Close();
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            return output;
        }
    }

    /// <summary>The output after the last time the given command was typed.</summary>
    public static string After(string output, string command)
    {
        return output.Substring(output.LastIndexOf("> " + command, StringComparison.Ordinal));
    }

    /// <summary>Level 1 won from the start: two body shots, the README's turn, a headshot.</summary>
    public const string WinLevel1 = "click Play; click Play; wait 1; click Fire; wait 2; click Fire; wait 2; drag Joystick 100 0; wait 0.18; release Joystick; wait 1; click Fire; wait 2";
}
