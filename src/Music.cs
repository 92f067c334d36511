using UnityEngine;
using DG.Tweening;

/// <summary>
/// Keeps one background music object across scene loads: when more than one object tagged Music
/// exists, the awakening one destroys itself, and the kept one plays PrireraSong at volume 0.8.
/// Static members control the shared AudioSource and need an Awake to have set it.
/// </summary>
public class Music : MonoBehaviour {

	private static AudioSource AS;
	private static Music instance;
	public AudioClip PrireraSong;

	public static Music Instance { get { return instance; } }

	/// <summary>
	/// Setting false pauses and setting true resumes playback; reading returns whether audio is
	/// currently playing.
	/// </summary>
	public static bool Mute {
		set { if(value == false)
				AS.audio.Pause();
			  else
				AS.audio.Play();
		}

		get { return AS.audio.isPlaying; }
	}

	void Awake(){	
		if(GameObject.FindGameObjectsWithTag("Music").Length > 1){
			Destroy(gameObject);
			// Returning here keeps the destroyed copy from overwriting the static AS and instance.
			return;
		}

		instance = this;

		DontDestroyOnLoad(gameObject);
		AS = GetComponent<AudioSource>();
		AS.audio.clip = PrireraSong;
		AS.audio.volume = 0.8f;
		AS.audio.Play();
	}

	/// <summary>
	/// Fades to 0.05 over 2 s, and VolumeUp returns to 0.8, the level Awake sets; the two-argument
	/// overloads take a duration and a target volume instead.
	/// </summary>
	public static void VolumeDown(){
		DOTween.To(()=> AS.volume, value => { AS.volume = value; }, 0.05f, 2).SetEase(Ease.InOutSine);
	}

	public static void VolumeUp(){
		DOTween.To(()=> AS.volume, value => { AS.volume = value; }, 0.8f, 2f).SetEase(Ease.InOutSine);
	}

	public static void VolumeDown(float time, float volume){
		DOTween.To(()=> AS.volume, value => { AS.volume = value; }, volume, time).SetEase(Ease.InOutSine);
	}

	public static void VolumeUp(float time, float volume){
		DOTween.To(()=> AS.volume, value => { AS.volume = value; }, volume, time).SetEase(Ease.InOutSine);
	}

	void OnApplicationQuit(){
		Debug.Log("<color=red> APPLICATION QUIT !! </color>");
	}
}
