using UnityEngine;

public class LockLevels : MonoBehaviour {
	public string levelName;
	// Use this for initialization
	void Start () {
		// Any nonzero value under levelName means unlocked; a missing key reads 0 and keeps the
		// lock.
		if(PlayerPrefs.GetInt(levelName, 0) != 0){
			Destroy(gameObject);
		}
	}
}
