// Stands in for the Vuforia AR plugin: a tracker manager whose object tracker loads data sets from .xml/.dat file pairs and lists the activated ones.
using System;
using System.Collections.Generic;
using System.IO;

namespace Vuforia
{
    public class QCARUnity
    {
        public enum StorageType
        {
            STORAGE_ABSOLUTE
        }
    }

    public abstract class Tracker
    {
    }

    public class TrackerManager
    {
        private static readonly TrackerManager instance = new TrackerManager();
        private readonly Dictionary<Type, Tracker> trackers = new Dictionary<Type, Tracker>();

        public static TrackerManager Instance
        {
            get { return instance; }
        }

        // The tracker of that type, or null until the host has initialised it.
        public T GetTracker<T>() where T : Tracker
        {
            Tracker t;
            return trackers.TryGetValue(typeof(T), out t) ? (T)t : null;
        }

        // What the AR camera does when it starts: creates the tracker (once) and returns it.
        public T InitTracker<T>() where T : Tracker, new()
        {
            if (!trackers.ContainsKey(typeof(T)))
            {
                trackers[typeof(T)] = new T();
            }
            return (T)trackers[typeof(T)];
        }

        // Drops every tracker, as before the AR camera started.
        public void Reset()
        {
            trackers.Clear();
        }
    }

    public class ObjectTracker : Tracker
    {
        private readonly List<DataSet> active = new List<DataSet>();

        // Activated data sets, in activation order.
        public IReadOnlyList<DataSet> ActiveDataSets
        {
            get { return active; }
        }

        public DataSet CreateDataSet()
        {
            return new DataSet();
        }

        // Fails for a data set that is not loaded or already active.
        public bool ActivateDataSet(DataSet dataSet)
        {
            if (dataSet == null || dataSet.Path == null || active.Contains(dataSet))
            {
                return false;
            }
            active.Add(dataSet);
            UnityEngine.Debug.Log("Vuforia data set activated: " + dataSet.Path);
            return true;
        }
    }

    public class DataSet
    {
        // The .xml path it was loaded from; null until loaded.
        public string Path { get; private set; }

        // Succeeds when the .xml at path and the .dat beside it both exist.
        public bool Load(string path, QCARUnity.StorageType storageType)
        {
            if (path == null || !File.Exists(path) || !File.Exists(System.IO.Path.ChangeExtension(path, ".dat")))
            {
                return false;
            }
            Path = path;
            return true;
        }
    }
}
