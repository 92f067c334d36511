using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test starts from an empty stand-in: no objects, scenes or prefabs, time at 0 and a clean PlayerPrefs folder.
public abstract class GameTest : IDisposable
{
    protected GameTest() { Host.Reset(); FlurryAndroid.Reset(); }

    public void Dispose() { Host.Reset(); }

    // Steps frames for the given seconds of game time.
    protected static void Frames(float seconds) { Host.Run(seconds); }
}
