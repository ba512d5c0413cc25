/*
 * Keeps the game's config and reads from it the app id and the test-word countries. Each new
 * instance becomes single. Config must be set and init called before the getters, since init
 * copies the values they return. The Server.Data classes give the config's serializable shape, and
 * DoHttpRequest reports whether a WWW request ended without an error.
 */
using UnityEngine;
using Server.Data;

/// <summary>
/// The game's strategies, from the config that Splash picked.
/// </summary>
public class NewCelue {

	public static NewCelue single;

	public ConfigClass config;

	string appid;

	string[] testWordContry;

	public NewCelue(){
		single = this;
	}

	public void init(){
		appid = config.Update.Appid;
		testWordContry = config.Strategies.TestWordContry;
	}

	public string GetAppid(){
		return appid;
	}

	public bool IsTestWordContry(){
		// The country match is exact and case-sensitive.
		return System.Array.IndexOf (testWordContry, PlayerPrefs.GetString (ShareClass.CONTRY)) >= 0;
	}
}

namespace Server.Data {

	[System.Serializable]
	public class ConfigClass {
		public Update Update;
		public Strategies Strategies;
	}

	[System.Serializable]
	public class Update {
		public string Appid;
	}

	[System.Serializable]
	public class Strategies {
		public TestFullAds TestFullAds;
		public string[] TestWordContry;
	}

	[System.Serializable]
	public class TestFullAds {
		public int Percent;
	}
}

namespace zbUtil {

	public class MonoBehaviourUtil {

		/// <summary>
		/// Waits for the request, then calls back with whether it succeeded.
		/// </summary>
		public static System.Collections.IEnumerator DoHttpRequest(MonoBehaviour mono, WWW www, System.Action<bool> callback){
			yield return www;
			callback (string.IsNullOrEmpty (www.error));
		}
	}
}
