/*
 * Runs at launch. Awake counts the open and preloads data, and Start restores theme and language
 * and starts loading the next scene with activation held back. Init then fetches the config before
 * activating that scene, taking it from the server, else from a cached file, else from a bundled
 * resource.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.IO;
using Language;
using UnityEngine.UI;

public class Splash : MonoBehaviour {




	private AsyncOperation async;
	public Sprite bj;

	public GameObject[] obj ;
	public Image bjim;

	public string server = "http://203.0.113.10";

    void Awake () {
        cross.model.CommonDataManager.AddGameOpenCount();
        cross.analytice.AnalyticeManager.LogPurchaseCount(cross.model.CommonDataManager.GetPurchasedCount());

		PreLoading.instance.init ();
        cross.model.LevelManager.GetWordMeaningProvider().PreLoad();
        cross.model.LevelManager.GetLevelProvider().PreLoad();
       
    }

	/// <summary>
	/// Init starts before async is assigned. It yields at once and touches async only after
	/// UpdateApp ends, by which time Start has finished.
	/// </summary>
	void Start () {

		GameData.Start ();

		StartCoroutine (Init ());

		ShareClass.Theme = PlayerPrefs.GetInt (ShareClass.THEMETYPE);
        
        string sceneName;

		// A missing THEMETYPE key reads as 0, so a first launch shows obj[1] with the bj sprite
		// and loads the Start scene.
		if (ShareClass.Theme==0) {

			obj [0].SetActive (false);
			obj [1].SetActive (true);
			bjim.sprite = bj;
			sceneName="Start";

		}else{

			sceneName= "Start2";

		}
		ShareClass.languageNow=PlayerPrefs.GetInt (ShareClass.LANGUAGE);
		Daily.isdadly ();
		async = SceneManager.LoadSceneAsync(sceneName);
		// The scene loads in the background but stays hidden until Init sets this back to true.
		async.allowSceneActivation = false;
       }
	IEnumerator Init(){

        NewCelue clue = new NewCelue();
		yield return UpdateApp ();

        bool isNewUser = cross.model.CommonDataManager.GetGameOpenCount()<=1;
        cross.strategy.TestFullAdsHelper.Init(isNewUser, clue.config.Strategies.TestFullAds);
        cross.strategy.TestFullAdsHelper.LogLaunch();

		
			async.allowSceneActivation = true;
		}

	IEnumerator UpdateApp(){

		WWW www=null;
		if (ShareClass.TestMode) {
			www = new WWW (server + "/WordServer/newcross.json");
		} else {
			www = new WWW (server + "/WordServer/newcross.json");
		}
		yield return zbUtil.MonoBehaviourUtil.DoHttpRequest(this,www,(success)=>{

			string updateText = string.Empty;

			if (success) {
				// Decoding starts at byte 3, so a three-byte prefix such as a UTF-8 byte order
				// mark is left out of the text.
				updateText = System.Text.Encoding.UTF8.GetString (www.bytes, 3, www.bytes.Length - 3);
				if(!string.IsNullOrEmpty(updateText)){
                    SetUpdateConfig(updateText);
				}
			}

            string fileName = "space_config";
            string path =Application.persistentDataPath +"/"+fileName;
            // Config is still null here when the download failed or its JSON was rejected and
            // nothing set it earlier. The cached copy is tried next, then the bundled one.
            if(NewCelue.single.config== null){
				
                string json = string.Empty;
                if (File.Exists (path)) {
                    json = File.ReadAllText(path);
                }

                if (string.IsNullOrEmpty(json)) {
                    json = Resources.Load<TextAsset> ("Config/BeanConfig").text;
                }
                SetUpdateConfig(json);
            }else if(success && !string.IsNullOrEmpty(updateText)){
                // The fresh reply is saved as the cached fallback for a later launch.
                File.WriteAllText(path,updateText);
            }

		});
       
    }

        void SetUpdateConfig(string json){
            var config= 	JsonUtility.FromJson<Server.Data.ConfigClass> (json);

            // A config missing Update or Strategies is ignored, which leaves any earlier config in
            // place and skips init.
            if (config != null && config.Update != null && config.Strategies != null) {
                NewCelue.single.config = config;
                NewCelue.single.init ();
            }
        }
}
