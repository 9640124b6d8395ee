using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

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

    /// <summary>
    /// A data folder whose save the game made at its first start, then changed as a later save
    /// would be: levels 1..open open, the cash, and guns owned (the last one equipped).
    /// </summary>
    public static string Saved(int open, int cash, params string[] owned)
    {
        string data = NewData();
        Run("", data);
        string file = Path.Combine(data, "prefs.json");
        var prefs = JObject.Parse(File.ReadAllText(file));
        var config = JObject.Parse((string)prefs["Config"]);
        for (int i = 0; i < open; i++) config["Levels"][i]["Access"] = true;
        config["Money"]["Amount"] = cash;
        foreach (JToken item in config["Inventory"]["Items"].Where(i => owned.Contains((string)i["Id"])))
        {
            item["Access"] = true;
            config["Inventory"]["Current"] = item.DeepClone();
        }
        prefs["Config"] = config.ToString(Formatting.None);
        File.WriteAllText(file, prefs.ToString());
        return data;
    }

    /// <summary>The saved Config, as the game wrote it.</summary>
    public static JObject Config(string data)
    {
        return JObject.Parse((string)JObject.Parse(File.ReadAllText(Path.Combine(data, "prefs.json")))["Config"]);
    }

    /// <summary>The screens printed by each show, in order.</summary>
    public static string[] Shows(string output)
    {
        return output.Split("> show").Skip(1).ToArray();
    }

    /// <summary>The panels open on a screen: the canvas's children but the managers.</summary>
    public static string[] Panels(string screen)
    {
        return Regex.Matches(screen, @"^  (\w+)", RegexOptions.Multiline).Select(m => m.Groups[1].Value)
            .Where(p => !p.EndsWith("Manager")).ToArray();
    }

    public static float Number(string screen, string pattern)
    {
        return float.Parse(Regex.Match(screen, pattern).Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>Level 1 won from the start: two body shots, the README's turn, a headshot.</summary>
    public const string WinLevel1 = "click Play; click Play; wait 1; click Fire; wait 2; click Fire; wait 2; drag Joystick 100 0; wait 0.18; release Joystick; wait 1; click Fire; wait 2";
}
