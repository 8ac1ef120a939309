using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the start's own scenes with the input lines that the host takes, and keeps what they print.
/// </summary>
public static class Day
{
    static readonly StringBuilder transcript = new StringBuilder();

    /// <summary>
    /// Sets the start up anew, with the main menu loaded, then loads the scene if it is another.
    /// </summary>
    public static string Start(int scene = 0)
    {
        transcript.Clear();
        string printed = Capture(Host.Setup);
        if (scene > 0)
        {
            SceneManager.LoadScene(scene);
            printed += Play("wait 0.03");
        }
        return printed;
    }

    public static string Play(params string[] lines)
    {
        return Capture(() => Array.ForEach(lines, Host.Execute));
    }

    /// <summary>
    /// Runs frames until the condition holds, failing after the seconds have passed.
    /// </summary>
    public static string Until(Func<bool> condition, float seconds = 30)
    {
        StringBuilder printed = new StringBuilder();
        for (float waited = 0; !condition(); waited += Host.frame)
        {
            Assert.True(waited < seconds, "Not reached in " + seconds + " s.");
            printed.Append(Play("wait 0.01"));
        }
        return printed.ToString();
    }

    /// <summary>
    /// The cursor that was set last since the start.
    /// </summary>
    public static string Cursor
    {
        get
        {
            string all = transcript.ToString();
            int at = all.LastIndexOf("Cursor: ");
            return all.Substring(at + 8, all.IndexOf('\n', at) - at - 8).Trim();
        }
    }

    public static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    static string Capture(Action action)
    {
        StringWriter printed = new StringWriter();
        TextWriter before = Console.Out;
        Console.SetOut(printed);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(before);
        }
        transcript.Append(printed);
        return printed.ToString();
    }
}
