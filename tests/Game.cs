using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game through the example's command handling and keeps everything it printed.
/// </summary>
static class Game
{
    static readonly StringWriter output = new StringWriter();
    static int mark;

    static Game()
    {
        Console.SetOut(output);
    }

    /// <summary>The first start of a new player.</summary>
    public static void New()
    {
        PlayerPrefs.DeleteAll();
        LPayment.Instance.paySDK.answerPaid = false;
        Restart();
    }

    public static void Restart()
    {
        mark = output.ToString().Length;
        LAldenia.Instance.SetMailCountListener(count => { });
        Program.Start();
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Program.Command(command);
    }

    /// <summary>What was printed since the last start.</summary>
    public static string Log { get { return output.ToString().Substring(mark); } }

    public static string AllLog { get { return output.ToString(); } }

    public static int Count(string text, string part) { return text.Split(new[] { part }, StringSplitOptions.None).Length - 1; }

    public static GameObject Shown(string name) { return Program.Find(name); }

    public static string Text(string name) { return Shown(name).GetComponent<Text>().text; }

    public static int Coins { get { return PlayerPrefs.GetInt("Coin"); } }
}
