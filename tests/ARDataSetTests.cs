using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Vuforia;
using Xunit;

public class ARDataSetTests : GameTest
{
    static void StartManager() { Host.Build(() => new GameObject("ARCamera").AddComponent<ManageVuforia>()); }

    [Fact]
    public void DataSetsCopiedOnceThenLoadedWhenTrackerExists()
    {
        TrackerManager.Instance.Reset();
        // On the first launch the tracker is up while the copy still runs: the sets load once it ends.
        ObjectTracker tracker = TrackerManager.Instance.InitTracker<ObjectTracker>();
        string dir = Path.Combine(Application.persistentDataPath, "QCAR");
        StartManager();
        for (int i = 0; i < 500 && !File.Exists(Path.Combine(dir, "Q2Romania.xml")); i++) { Host.Step(); Thread.Sleep(10); }
        Frames(0.1f);
        Assert.Equal(4, tracker.ActiveDataSets.Count);
        Assert.Equal(8, Directory.GetFiles(dir).Length);
        Assert.Equal(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "QCAR/Q2Italia.dat")), File.ReadAllBytes(Path.Combine(dir, "Q2Italia.dat")));

        // Once the first data set is there, a later start copies nothing.
        File.Delete(Path.Combine(dir, "Q2Hungria.dat"));
        TrackerManager.Instance.Reset();
        Host.LoadLevel("AR");
        StartManager();
        Frames(1);
        Assert.False(File.Exists(Path.Combine(dir, "Q2Hungria.dat")));

        tracker = TrackerManager.Instance.InitTracker<ObjectTracker>();
        Frames(0.1f);
        Assert.Equal(new[] { "Q2ChecaSlovakia.xml", "Q2Italia.xml", "Q2Romania.xml" }, tracker.ActiveDataSets.Select(d => Path.GetFileName(d.Path)));
        Assert.Empty(Host.Exceptions);
    }
}
