using System;
using UnityEngine;

/// <summary>
/// A run of the client through the host, as a user drives it: commands in, screen out. The game
/// server stand-in runs on short rounds and a fixed seed, without power spins.
/// </summary>
public class Client
{
    public readonly Host Host = new Host();
    public readonly GameServer.Settings Settings = GameServer.Settings.Load();

    public Client(Action<GameServer.Settings> configure = null)
    {
        GameServer.Settings settings = Settings;
        settings.RoundSeconds = 20;
        settings.ResultSeconds = 10;
        settings.Seed = 7;
        settings.PowerSpinChance = 0;
        configure?.Invoke(settings);
        UnityEngine.Random.InitState(7);
        PlayerPrefs.DeleteAll();
        Host.Start(settings);
    }

    /// <summary>Runs the commands, one a line, and returns the screen after them.</summary>
    public string Do(string commands)
    {
        foreach (string line in commands.Split('\n'))
        {
            string output = Host.Execute(line);
            if (output.Length > 0) throw new InvalidOperationException(line.Trim() + ": " + output);
        }
        return Host.Screen();
    }

    public string LogIn(string name = "player1", string password = "pass1")
    {
        return Do("wait 2\ntype nameInput " + name + "\ntype passInput " + password + "\nclick loginButton\nwait 1");
    }

    public static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text;
    }
}
