using UnityEngine;

public class CloseAPP : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){//点击android设备上的返回键
			
			// Has no effect in the Unity editor, only in builds.
			Application.Quit();
		}
	}
}
