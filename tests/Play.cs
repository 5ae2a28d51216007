/*
 * Drives the game through Host commands and gives the tests helpers to read back what happened:
 * console output, scene objects, money spent and spawned enemies. Start must run first, because it
 * captures console output into the field that Heard reads.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the host, as a player would, for the tests.</summary>
public abstract class Play
{
    protected StringWriter output;

    protected void Start(params string[] commands)
    {
        output = new StringWriter();
        Console.SetOut(output);
        Console.SetError(output);
        Host.Start();
        Do(commands);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Host.Do(command);
    }

    /// <summary>
    /// The argument is a regex matched against whole output lines, with an optional carriage return
    /// so that Windows line endings still match.
    /// </summary>
    protected int Heard(string line) => Regex.Matches(output.ToString(), "^" + line + "\r?$", RegexOptions.Multiline).Count;

    protected static GameObject Find(string path) => Host.Find(path);

    protected static T Get<T>(string path) => Find(path).GetComponent<T>();

    protected static int Count(string name) => Player.Objects.Count(o => o.name == name);

    protected static int Spent => PlayerPrefs.GetInt("TotalBits") - Store.instance.wallet;

    protected static GameObject Bug(float x, float y)
    {
        GameObject bug = Object.Instantiate(Get<EnemySpawningLogic>("EnemySpawner").EnemyList[0], new Vector3(x, y), Quaternion.identity);
        bug.GetComponent<EnemyBugLogic>().CoreTarget = Find("Core");
        return bug;
    }

    protected static void WaitUntil(Func<bool> condition, float seconds)
    {
        // Advances play by 0.02 seconds per step and stops once the condition holds or after
        // seconds divided by FrameTime steps; the final assert fails the test on timeout.
        for (int i = 0; i < seconds / Player.FrameTime && !condition(); i++) Do("wait 0.02");
        Assert.True(condition());
    }
}
