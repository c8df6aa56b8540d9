// Stand-in for the games-services sign-in object named "PlayServices" (achievements and the
// leaderboard): it records and prints what it gets and sends nothing anywhere.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayServices : MonoBehaviour
{
    public readonly List<string> received = new List<string>();
    private void Record(string what)
    {
        this.received.Add(what);
        Console.WriteLine("PlayServices got " + what);
    }
    public void UnlockTracker() => this.Record("UnlockTracker");
    public void UnlockStarter() => this.Record("UnlockStarter");
    public void SubmitScores(int score) => this.Record("SubmitScores " + score);
}
