using System;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

// The engine is static: tests run one at a time, each from a reset engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class PlayerTest
{
    // Commands that reach each scene from the start.
    protected const string ToMenu = "wait 8\n";
    protected const string ToIntro = ToMenu + "call MenuManager.BtnPlay\nwait 3\n";

    protected PlayerTest()
    {
        Host.Reset();
        AdNetwork.Reset();
    }

    Runner player;

    // Feeds the Player's command runner, started on the first call, and returns what it printed.
    protected string Play(string commands)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            if (player == null)
            {
                player = new Runner();
                player.Start();
            }
            foreach (string line in commands.Split('\n'))
            {
                player.Execute(line);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static GameObject Find(string name) => Host.sceneObjects.First(o => o.name == name);

    protected static T Get<T>(string name) => Find(name).GetComponent<T>();

    protected static string Sprite(string name) => Get<SpriteRenderer>(name).sprite.name;

    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
}
