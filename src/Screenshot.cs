/*
 * Captures camera renders at fixed device resolutions and saves them as JPEGs under the data
 * folder, grouped by language and device. Each frame, LateUpdate reads keys: W or 1 steps the
 * target device up, S or 2 steps it down, and 3 toggles pause. Space or a TakeHiResShot call
 * triggers a capture. The capture renders the attached camera into an off-screen RenderTexture
 * sized by GetRes, reads the pixels back, and writes them to the path from ScreenShotName.
 */
using System;
using UnityEngine;
using System.IO;
using System.Reflection;

public class Screenshot : MonoBehaviour {
	[System.Serializable]
	public enum OrientationEnum{
		Portait=0,
		Landscape=1
		}

	[System.Serializable]
	public enum ResolutionsEnum{
		Iphone4=0,
		Iphone5=1,
		Iphone6=2,
		Iphone6P=3,
		Ipad=4
	}

	public OrientationEnum Orientation;
	public ResolutionsEnum Resoluion;

	/// <summary>
	/// Set by TakeHiResShot or Space and cleared after one capture, so each request writes one
	/// file.
	/// </summary>
	private bool takeHiResShot=false;
	void Start(){
		var res=Screen.resolutions;
		foreach(var r in res){
			print(r.width+"x"+ r.height);
		}
		// After logging every supported size, switches to the first entry in fullscreen.
		Screen.SetResolution(res[0].width,res[0].height,true);
	}

	public static Vector2 GetMainGameViewSize()
	{
		// Resolves the editor's internal GameView type by reflection and calls its non-public
		// static size method.
		System.Type T = System.Type.GetType("UnityEditor.GameView,UnityEditor");
		System.Reflection.MethodInfo GetSizeOfMainGameView = T.GetMethod("GetSizeOfMainGameView",BindingFlags.NonPublic | BindingFlags.Static);
		System.Object Res = GetSizeOfMainGameView.Invoke(null,null);
		return (Vector2)Res;
	}

	public string ScreenShotName(int width, int height) {
		string _name=Application.loadedLevelName;
		switch(Application.loadedLevelName){
	            case "Menu":
				_name="1-Menu";
				break;
			case "ScanCard":
				_name="2-AR";
				break;
			case "Minigame":
				_name="3-Minigame";
				break;
			case "Puzzle":
				_name="4-Puzzle";
				break;
			case "PrireraTeam":
				_name="5-PrireraTeam";
				break;
		}

		// For example, scene "Puzzle" at Ipad gives
		// dataPath/screenshots/language/Ipad/4-Puzzle.jpg. Unlisted scenes keep their own name.
		return string.Format("{0}/screenshots/{1}/{2}/{3}.jpg", 
		                     Application.dataPath,PPref.Language,Resoluion,_name);
	}

	public void TakeHiResShot() {
		takeHiResShot = true;
	}
	
	void LateUpdate() {
		if(Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.Alpha1)){
			// Ipad has no case, so stepping up from the last device leaves it unchanged.
			switch(Resoluion){
				case ResolutionsEnum.Iphone4:
					Resoluion=ResolutionsEnum.Iphone5;
					break;
				case ResolutionsEnum.Iphone5:
					Resoluion=ResolutionsEnum.Iphone6;
					break;
				case ResolutionsEnum.Iphone6:
					Resoluion=ResolutionsEnum.Iphone6P;
					break;
				case ResolutionsEnum.Iphone6P:
					Resoluion=ResolutionsEnum.Ipad;
					break;
			}
			Debug.Log("Resolution UP to: <color=yellow>"+Resoluion+"</color>");
		}else 	if(Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.Alpha2)){
			// Iphone4 has no case, so stepping down from the first device leaves it unchanged.
			switch(Resoluion){
				case ResolutionsEnum.Iphone5:
					Resoluion=ResolutionsEnum.Iphone4;
					break;
				case ResolutionsEnum.Iphone6:
					Resoluion=ResolutionsEnum.Iphone5;
					break;
				case ResolutionsEnum.Iphone6P:
					Resoluion=ResolutionsEnum.Iphone6;
					break;
				case ResolutionsEnum.Ipad:
					Resoluion=ResolutionsEnum.Iphone6P;
					break;
			}
			Debug.Log("Resolution DOWN to: <color=yellow>"+Resoluion+"</color>");
		}else if(Input.GetKeyDown(KeyCode.Alpha3)){
			Time.timeScale=(Time.timeScale==0)?1:0;
		}

		
		int resWidth = (int)GetRes().x; 
		int resHeight = (int)GetRes().y;
		
		takeHiResShot |= Input.GetKeyDown(KeyCode.Space);
		if (takeHiResShot) {
			print("ss!");
			RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
			// The camera draws into the texture instead of the screen. targetTexture and
			// RenderTexture.active are reset afterwards so normal rendering resumes.
			camera.targetTexture = rt;
			Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
			camera.Render();
			// ReadPixels copies from the active RenderTexture, so it must be set after Render and
			// before reading.
			RenderTexture.active = rt;
			screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
			camera.targetTexture = null;
			RenderTexture.active = null;
			Destroy(rt);
			byte[] bytes = screenShot.EncodeToJPG();
			Destroy(screenShot);
			string filename = ScreenShotName(resWidth, resHeight);
			// Creates the language and device folders if they are absent.
			Directory.CreateDirectory(Path.GetDirectoryName(filename));
			File.WriteAllBytes(filename, bytes);
			Debug.Log(string.Format("Took screenshot to: <color=white>{0}</color>", filename));
			takeHiResShot = false;
		}
	}

	Vector2 GetRes(){
		Vector2 _res=Vector2.zero;
		switch(Resoluion){
			case ResolutionsEnum.Iphone4:
				_res=new Vector2(960,640);
				break;
			case ResolutionsEnum.Iphone5:
				_res=new Vector2(1136,640);
				break;
			case ResolutionsEnum.Iphone6:
				_res=new Vector2(1334,750);
				break;
			case ResolutionsEnum.Iphone6P:
				_res=new Vector2(2208,1242);
				break;
			case ResolutionsEnum.Ipad:
				_res=new Vector2(2048,1536);
				break;
		}

		// Sizes are listed landscape; portrait swaps them, so Iphone6 at 1334x750 becomes
		// 750x1334.
		if(Orientation==OrientationEnum.Portait){
			_res=new Vector2(_res.y,_res.x);
		}
		return _res;
	}

}
