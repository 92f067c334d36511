/*
 * Polls a remote endpoint with the device's unique identifier and unlocks night mode for each
 * character whose flag comes back as "1". Start runs a status check, waits SecondsAutoCheck
 * seconds, then starts itself again, so the check repeats. SendUnlockCharacter and
 * GetStatusCharacters only build query URLs. Both hand them to doConnect, which downloads, parses
 * the JSON and applies the same flag checks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Connect : MonoBehaviour {
	public float SecondsAutoCheck=10f;


	private string url="http://characters.example/api.php";
	
	IEnumerator  Start () {

		Debug.Log("UDID DEVICE: "+SystemInfo.deviceUniqueIdentifier);


		GetStatusCharacters();
		yield return new WaitForSeconds(SecondsAutoCheck);
		StartCoroutine(Start());
	}

	public void SendUnlockCharacter(string nameCharacter){
		// The name is lowercased, so "Ac" and "ac" send the same request.
		string _url=url+"?action=unlock&key="+SystemInfo.deviceUniqueIdentifier+"&character="+nameCharacter.ToLower();
		Debug.Log("SENDINFO-> "+_url);
		StartCoroutine(doConnect(_url));
	}


	public void GetStatusCharacters(){
		Debug.Log("<color=green>Autochecking Character's NightMode...</color>");
		string _url=url+"?action=getstatus&key="+SystemInfo.deviceUniqueIdentifier;
		Debug.Log("STATUSCHARACTERS-> "+_url);
		StartCoroutine(doConnect(_url));
	}

	IEnumerator doConnect(string url){
		WWW wpost = new WWW(url);
		yield return wpost;   
		
		// On a network error the response is disposed and nothing is unlocked.
		if (!string.IsNullOrEmpty(wpost.error)){
			print ("There was an error posting the high score: " + wpost.error);
			wpost.Dispose();
			yield break;
		}

		// The response is read as JSON whose first element holds one string flag per server key.
		JSONObject json = new JSONObject(wpost.text);
		wpost.Dispose();
		Debug.Log("RESPONSE: "+json[0]["ac"].str);

		if(json[0]["ac"].str=="1"){
			Character.UnlockNightMode("ac");
		}
		
		if(json[0]["ti"].str=="1"){
			Character.UnlockNightMode("ti");
		}
		
		if(json[0]["mel"].str=="1"){
			Character.UnlockNightMode("mel");
		}
		
		// The unlocked mode for some keys depends on PPref.Localation: outside "Spain", chupper
		// unlocks "ti2" and floff "mel2"; in "Spain", floff unlocks "ti2" and mrsha "mel2".
		if(json[0]["chupper"].str=="1"){
			Character.UnlockNightMode((PPref.Localation!="Spain")?"ti2":"-");
		}
		
		if(json[0]["floff"].str=="1"){
			Character.UnlockNightMode((PPref.Localation!="Spain")?"mel2":"ti2");
		}

	if(json[0]["lordfear"].str=="1"){
				Character.UnlockNightMode("ac2");
		}

		if(json[0]["mrsha"].str=="1"){
			Character.UnlockNightMode((PPref.Localation!="Spain")?"-":"mel2");
	}
		

	}
}
