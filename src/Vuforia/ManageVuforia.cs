/*
 * Loads four image target data sets into Vuforia's object tracker from persistent storage. When
 * the first data set's xml is absent there, Start copies every .dat and .xml file from streaming
 * assets. Update waits until the tracker exists and copying has ended, then loads and activates
 * each data set once.
 */
using System.Collections;
using System.IO;
using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// Manage vuforia
    /// </summary>
    public class ManageVuforia : MonoBehaviour
    {
        private bool mDataSetsLoaded;
        /// <summary>
        /// GetDatasets sets this before its first yield, which runs inside StartCoroutine in Start,
        /// so the first Update already sees it.
        /// </summary>
        private bool mCopyingDataSets;

        private string[] mDataSetNames =
          {
        "Q2ChecaSlovakia.xml",
        "Q2Hungria.xml",
        "Q2Italia.xml",
        "Q2Romania.xml"
      };

        /// <summary>
        /// At start
        /// </summary>
        private void Start()
        {
            // Only the first xml is checked; if it exists, all files count as already copied.
            if (!File.Exists(Application.persistentDataPath + "/QCAR/" + mDataSetNames[0]))
                StartCoroutine(GetDatasets());
        }

        /// <summary>
        /// At update
        /// </summary>
        private void Update()
        {
            // Polled every frame until the tracker exists, because data sets can only be created
            // once it does, and until the data sets are copied.
            var _objectTracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
            if (_objectTracker == null || mCopyingDataSets) return;
            if (!mDataSetsLoaded)
            {
                var path = Application.persistentDataPath + "/QCAR/";
                foreach (var dataSetName in mDataSetNames)
                {
                    var dataSet = _objectTracker.CreateDataSet();
                    // The path is a full file path; a data set that fails to load is simply not
                    // activated.
                    if (dataSet.Load(path + dataSetName, QCARUnity.StorageType.STORAGE_ABSOLUTE))
                        _objectTracker.ActivateDataSet(dataSet);
                }
                // Set after one pass whether or not every load succeeded, so failed loads are not
                // retried.
                mDataSetsLoaded = true;
            }
        }
        protected IEnumerator GetDatasets()
        {
            mCopyingDataSets = true;
            string[] filesInOBB =
            {
            "QCAR/Q2ChecaSlovakia.dat",
            "QCAR/Q2ChecaSlovakia.xml",
            "QCAR/Q2Hungria.dat",
            "QCAR/Q2Hungria.xml",
            "QCAR/Q2Italia.dat",
            "QCAR/Q2Italia.xml",
            "QCAR/Q2Romania.dat",
            "QCAR/Q2Romania.xml"
        };

            foreach (var filename in filesInOBB)
            {
                Debug.Log("Will load: " + filename);

                var uri = Application.streamingAssetsPath + "/" + filename;
                var targetFilePath = Application.persistentDataPath + "/" + filename;
                if (!Directory.Exists(Path.GetDirectoryName(targetFilePath)))
                    Directory.CreateDirectory(Path.GetDirectoryName(targetFilePath));

                Debug.Log("WWW: " + uri);
                // Read by URL through WWW, then written to the same relative path under
                // persistentDataPath, where Update looks for it.
                var www = new WWW(uri);
                yield return www;

                Debug.Log("Success!!!!! " + Application.persistentDataPath + "/" + filename);
                File.WriteAllBytes(Application.persistentDataPath + "/" + filename, www.bytes);
                www.Dispose();

                yield return new WaitForEndOfFrame();
            }
            mCopyingDataSets = false;
        }
    }
}
