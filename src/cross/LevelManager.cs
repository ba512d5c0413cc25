/*
 * Small helpers on PlayerPrefs and events. LevelManager stores the latest level under the key that
 * ShareClass.NowlArr gives for the current language, so each language keeps its own progress. It
 * also hands out a single LevelProvider and WordMeaningProvider: the first's PreLoad calls
 * ReadChapter.read, and the second's loads the language's "meaning" text. CommonDataManager counts
 * game opens. The analytics and strategy helpers report through testEvent.Gaevent.
 */
using UnityEngine;

namespace cross.model {

	public class LevelManager {

		static LevelProvider levelProvider = new LevelProvider ();

		static WordMeaningProvider wordMeaningProvider = new WordMeaningProvider ();

		public static int GetLatestLevel(){
			// Before any level is saved for this language, GetInt gives 0.
			return PlayerPrefs.GetInt (ShareClass.NowlArr [ShareClass.languageNow]);
		}

		public static void SetLatestLevel(int level){
			PlayerPrefs.SetInt (ShareClass.NowlArr [ShareClass.languageNow], level);
		}

		public static LevelProvider GetLevelProvider(){
			return levelProvider;
		}

		public static WordMeaningProvider GetWordMeaningProvider(){
			return wordMeaningProvider;
		}
	}

	public class LevelProvider {

		public void PreLoad(){
			ReadChapter.read ();
		}
	}

	public class WordMeaningProvider {

		TextAsset meanings;

		public void PreLoad(){
			meanings = Resources.Load<TextAsset> (ShareClass.Getlanguage + "/meaning");
		}
	}

	public class CommonDataManager {

		const string GAMEOPENCOUNT = "gameopencount";

		public static void AddGameOpenCount(){
			// A read then a write, so the first open takes the count from 0 to 1.
			PlayerPrefs.SetInt (GAMEOPENCOUNT, GetGameOpenCount () + 1);
		}

		public static int GetGameOpenCount(){
			return PlayerPrefs.GetInt (GAMEOPENCOUNT);
		}

		public static int GetPurchasedCount(){
			return PlayerPrefs.GetInt (ShareClass.PURCHASE_NUM);
		}
	}
}

namespace cross.analytice {

	public class AnalyticeManager {

		public static void LogPurchaseCount(int count){
			testEvent.Gaevent ("购买次数:" + count);
		}
	}
}

namespace cross.strategy {

	/// <summary>
	/// Once per install, a new user joins the full-ads test with the config's chance (Percent); an
	/// old user never does.
	/// </summary>
	public class TestFullAdsHelper {

		const string TESTFULLADS = "testfullads";

		public static void Init(bool isNewUser, Server.Data.TestFullAds config){
			if (PlayerPrefs.HasKey (TESTFULLADS)) {
				return;
			}
			// The guard is HasKey, not the value, so a stored 0 also stops a second draw. Range(0,
			// 100) gives 0 to 99, and the flag is 1 only for a new user whose draw is under
			// Percent. With Percent 30, about 30 in 100 new users join; with Percent 0, none do.
			PlayerPrefs.SetInt (TESTFULLADS, isNewUser && Random.Range (0, 100) < config.Percent ? 1 : 0);
		}

		public static void LogLaunch(){
			// Logs the stored flag, 0 or 1, which is 0 as well when Init has not run.
			testEvent.Gaevent ("启动:全广告测试组" + PlayerPrefs.GetInt (TESTFULLADS));
		}
	}
}
