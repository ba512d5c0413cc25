/*
 * Plays sound effects. PreLoading.init loads every AudioClip under Resources/Sound into the shared
 * clips array. Psound makes a single PlaySound object on first use, and its Awake adds the
 * AudioSource that playsound plays through. So init must run before playsound indexes clips.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {

	public static AudioClip[] clips;

	static PlaySound psound;

	AudioSource source;

	public static PlaySound Psound {
		get{
			if (psound == null) {
				psound = new GameObject ("PlaySound").AddComponent<PlaySound> ();
			}
			return psound;
		}
	}

	void Awake () {
		source = gameObject.AddComponent<AudioSource> ();
	}

	/// <summary>
	/// Plays clip n once, unless the sound is off (SOUND is 1).
	/// </summary>
	public void playsound(int n){
		if (PlayerPrefs.GetInt (ShareClass.SOUND) == 1) {
			return;
		}
		source.PlayOneShot (clips [n]);
	}
}

public class PreLoading {

	public static PreLoading instance = new PreLoading ();

	public void init(){
		PlaySound.clips = Resources.LoadAll<AudioClip> ("Sound");
	}
}
