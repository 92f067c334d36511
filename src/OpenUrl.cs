/*
 * At start, selects the store links for the current language, stores them in PPref.AndroidLink and
 * IosLink, then deactivates its own object. OpenAppUrl opens the link that matches the running
 * platform.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenUrl : MonoBehaviour {

	/// <summary>
	/// Each per-country class holds the same pair of links as UrlSetupClass.
	/// </summary>
	[System.Serializable]
	public class GermanyC{
		public string AndroidUrl;
		public string IosUrl;
	}
	[System.Serializable]
	public class AustriaC{
		public string AndroidUrl;
		public string IosUrl;
	}
	[System.Serializable]
	public class BelgiumC{
		public string AndroidUrl;
		public string IosUrl;
	}
	[System.Serializable]
	public class SwitzerlandC{
		public string AndroidUrl;
		public string IosUrl;
	}
	[System.Serializable]
	public class SpainC{
		public string AndroidUrl;
		public string IosUrl;
	}
	[System.Serializable]
	public class UrlSetupClass{
		public string LanguageName;
		public PPref.Languages Language;
		public string AndroidUrl;
		public string IosUrl;
	}

	public UrlSetupClass[] UrlSetup;

	private string _androidUrl;
	private string _iosUrl;

	void Start(){
		for(int i = 0; i < UrlSetup.Length; i ++){
			// Compares against the enum name. If several entries match, the last one wins, and
			// with no match both links stay null and are written to PPref as null.
			if(PPref.Language == UrlSetup[i].Language.ToString()){
				_androidUrl = UrlSetup[i].AndroidUrl;
				_iosUrl = UrlSetup[i].IosUrl;
			}
		}

		PPref.AndroidLink = _androidUrl;
		PPref.IosLink = _iosUrl;

		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Reads the links from PPref rather than from the private fields.
	/// </summary>
	public void OpenAppUrl(){
		// iOS devices open the iOS link, every other platform the Android link.
		Application.OpenURL(Application.platform == RuntimePlatform.IPhonePlayer ? PPref.IosLink : PPref.AndroidLink);
	}
}
