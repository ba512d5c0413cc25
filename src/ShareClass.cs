/*
 * Holds game-wide static state shared by all scenes: the current language, theme, pack and scene
 * name, string keys, per-language key tables, and delegate lists for static events. Setting
 * languageNow switches the localisation service and sprites and then raises changeEvent, and
 * loginGx raises the same event without a switch. Android helpers open the store page, compose a
 * support email, share an image file and read the network country code.
 */
using UnityEngine;
using DeadMosquito.AndroidGoodies;
using System.Collections.Generic;

public class ShareClass {

	public static bool TestMode = false;

	public static int videoposion=0;

	public static int Radtype = 0;

	public static int adday_level=0;

	public static int SelectLang=-1;
	/// <summary>
	/// Email reports guan + 1 when guan is above 0. At -1 or 0 it reports the latest level plus
	/// one.
	/// </summary>
	public static int guan = -1;
	public static bool Epanlf = false;
	private static int theme=0;
	/// <summary>
	/// FACEBOOK_ID, LANGUAGE and THEMETYPE are used with PlayerPrefs in the shown code, so renaming
	/// those makes values stored under the old keys unreadable.
	/// </summary>
	public const string REMOVEADSPOPTIMES="removePopTimes";
	public const string REMINDVERSION="remindversion4_0";
	public const string USERTYPE4_0="usertype4_0";
	public const string ASKYD4_0="askyd4_0";
	public const string DICPURCHS3_9_KNOW="dicpurchs3_9_know";
	public const string PURCHASE_LANGUE3_9="purchase_langue_3.9";
	public const string FACEBOOK_ID="facebook_id";
	public const string HINTTOTAL4_3="hinttotal4_3";
	public const string LASTBUYDAYS4_3="lastbuyDays4_3";
	public const string LASTBUYLEVES4_3="lastbuyleves4_3";
	public const string HUACIPANDUAN4_3="huacipand4_3";
	public const string BUYNUMS4_4="buynums4_4";
	public const string BUYTYPEBIG="buytypebig";
	public const string LUCKYWHEELTOTAL="luckywheeltotal";
	public const string LUCKYWHEELYESTERDAY="luckywheelyesterday";
	public const string LUCKHINT="luckhint4_4";
	public const string LUCKDEFINE="luckdefine4_4";
	public const string LUCKLETTERHINT="luckletterhint4_4";
	public const string DISCOUNTHINTTIME="discounthinttime4_4";
	public const string HINTUSERTOTAL4_4="hintusertotal4_4";
	public const string HINTUSERTOTALYESDAY4_4="hintusertotalyesday4_4";
	public const string YESDAYFINISHLEVEL4_4="yesdayfinishlevel4_4";
	public const string SKIPLEVELNUM4_4="skiplevelnum4_4";
	public const string BUYKEYNUMLEVEL4_6="buykeynumlevel4_6";
	public const string BUYKEYYD4_6="buykeyyd4_6";
	public const string ASKFRENDSTIMES4_6="askfrendstimes4_6";
	public const string HARDLEVELSLECT4_6="hardlevelslect4.6";
	public const string HARDLEVELSLECTTIME4_6="hardlevelslecttime4_6";
	public const string DISCOUNTTYPE4_6="discounttype4_6";

	/// <summary>
	/// Backing lists for the custom event accessors below. Each is null until a handler subscribes,
	/// which is why every raise checks for null first.
	/// </summary>
	static DelSendMsg adbtnHandlers;
	static DelSendMsg fbbtnHandlers;
	static DelSendMsg changeHandlers;

	private static int languenow=0;
	/// <summary>
	/// The index is the language number: it selects the entry in each per-language array here and
	/// in ReadChapter.ChapterFiles, and the name is passed to LanguageService. Reordering therefore
	/// changes which resources are picked.
	/// </summary>
	public static string[] languestr = {
		"English",
		"German",
		"French",
		"Italy",
		"Spain",
        "Holland",
        "Denmark",
    };

	/// <summary>
	/// Starts at 1 and is overwritten by Splash from PlayerPrefs. A missing key reads as 0, which
	/// Splash handles with the Start scene.
	/// </summary>
	public static int Theme {
		get{ 
			return _Theme;
			}
		set{ 
			_Theme = value;
		}
	}
	static int _Theme = 1;

	/// <summary>
	/// These three look up the key for languageNow. An index outside 0 to 6 throws.
	/// </summary>
	public static string SPELEVEL {
		get{
			return SpeLevelArr[languageNow];
		}
	}

	public static string EWKEY {
		get{
			return EwkeyArr[languageNow];
		}
	}

	public static string FINISHWORD {
		get{
			return FinishWarr[languageNow];
		}
	}

	/// <summary>
	/// Stores "rted" = 1 and sets pauseType before the platform check, so both happen even off
	/// Android. On Android it opens the Play Store app page if that package is installed and the
	/// web page otherwise.
	/// </summary>
	public static void rate(){
		
		PlaySound.Psound.playsound(0);
		PlayerPrefs.SetInt("rted", 1);
		AD.ad.pauseType=1;
		if (IfNotAndroid())
			return;
		
		if (AndroidUtils.IsPackageInstalled("com.android.vending"))
		{
			Application.OpenURL("market://details?id=" +NewCelue.single.GetAppid());
		}
		else
		{
			Application.OpenURL("http://play.google.com/store/apps/details?id=" + NewCelue.single.GetAppid());
		}

	}


    /// <summary>
    /// Rebuilt by ReadChapter.read, with one entry per pack.
    /// </summary>
    public static List<int> Maxletter = new List<int>();

    /// <summary>
    /// Each of these arrays follows languestr order.
    /// </summary>
    public static string[] NowlArr = {
		"nowL",
		"GermanNowL",
		"FrenchnowL",
		"ItalyNowL",
		"SpainNowL",
        "HollandNowL",
        "DenmarkNowL",
    };

	public static string[] RateLArr = {
		"RateL",
		"GermanRateL",
		"FrenchRateL",
		"ItalyRateL",
		"SpainRateL",
        "HollandRateL",
        "DenmarkRateL",
    };

	public static string[] FinishWarr = {
		"FinishWord",
		"GermanFinishWord",
		"FrenchFinishWord",
		"ItalyFinishWord",
		"SpainFinishWord",
        "HollandFinishWord",
        "DenmarkFinishWord",
    };


	public static string[] EwkeyArr = {
		"Ewkey",
		"GermanEwkey",
		"FrenchEwkey",
		"ItalyEwkey",
		"SpainEwkey",
        "HollandEwkey",
        "DenmarkEwkey",
    };

	static string[] SpeLevelArr={
		"spelevel",
		"Germanspelevel",
		"Frenchspelevel",
		"Italyspelevel",
		"Spainspelevel",
        "Hollandspelevel",
        "Denmarkspelevel",
    };

	public static string[] AdsLArr={
		"adsL",
		"GermanadsL",
		"FrenchadsL",
		"ItalyadsL",
		"SpainadsL",
        "HollandadsL",
        "DenmarkadsL",
    };

	/// <summary>
	/// The body starts with ten empty lines, followed by the localized ContactContent text and then
	/// one line each for the stored Facebook id, OS, device model, screen size, level language,
	/// level and app version.
	/// </summary>
	public static void Email(){//发送邮件
		AD.ad.pauseType=1;
		PlaySound.Psound.playsound(0);

		// With guan = 41 this reports level 42. Otherwise it reports the latest level plus one.
		int mGuan = cross.model.LevelManager.GetLatestLevel() + 1;

		if (guan>0) {
			mGuan = guan+1;
		}

		string FacebookId = PlayerPrefs.GetString (ShareClass.FACEBOOK_ID);
		string levelLanguage = Getlanguage;
		string VRes = Screen.width + "X" + Screen.height;
		string androidVersion = SystemInfo.operatingSystem;
		string IModel = SystemInfo.deviceModel;
		string Version = Application.version;
		string contentStr = string.Empty;	
		for (int i = 0; i < 10; i++)
		{
			contentStr += System.Environment.NewLine;
		}
		contentStr += string.Format("{0}{1}FBID:{2}{1}Android Version:{3}{1}Model:{4}{1}Screen:{5}{1}Level Language:{6}{1}Level:{7}{1}App Version:{8}",
			Language.LanguageService.Instance.GetStringByKey("ContactContent",string.Empty),
			System.Environment.NewLine,FacebookId,androidVersion,IModel,VRes,levelLanguage,mGuan,Version);

		AndroidShare.SendEmail (new string[]{"support@wordgame.example"},"Game Support"
			, contentStr
			, true, "Send mail...");

	}

	/// <summary>
	/// Determines if we are not on Android.
	/// </summary>
	/// <returns><c>true</c> if isn't Android; otherwise, <c>false</c>.</returns>
	public static bool IfNotAndroid()
	{
		// Logs a warning and returns true off Android, so callers can return early.
		bool isNotAndroid = Application.platform != RuntimePlatform.Android;
		if (isNotAndroid)
		{
			Debug.LogWarning("You must run the demo on Android device or emulator to work");
		}
		return isNotAndroid;
	}

	public static void ShareImage(string path, string title, string text){
		AD.ad.pauseType=1;
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "image/*");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), title);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"),
			Language.LanguageService.Instance.GetStringByKey("Help",string.Empty) + "!");
		intentObject.Call<AndroidJavaObject>("addFlags", intentClass.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION"));

		AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", path);
		bool fileExist = fileObject.Call<bool>("exists");
		Debug.Log("File exist : " + fileExist);
		Debug.Log("File path : " + path);
		// With a missing file, no share screen opens and the caller is not told.
		if (!fileExist) {
			return;
		}

		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass fileProvider = new AndroidJavaClass("android.support.v4.content.FileProvider");
		// The authority passed to FileProvider must match a provider the app declares. The grant
		// flag set above lets the receiving app read the URI.
		AndroidJavaObject uriObject = fileProvider.CallStatic<AndroidJavaObject>("getUriForFile",
			currentActivity, "com.example.wordgame.fileprovider", fileObject);
		Debug.Log("7.0 url");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
		currentActivity.Call("startActivity", intentObject);
	}

	/// <summary>
	/// Reads the mobile network's country code through Android classes, so it works only on that
	/// platform.
	/// </summary>
	public static string GetISOCountryCode(){
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass context = new AndroidJavaClass("android.content.Context");
		AndroidJavaObject telephony = currentActivity.Call<AndroidJavaObject>("getSystemService",
			context.GetStatic<string>("TELEPHONY_SERVICE"));
		string countryIso = telephony.Call<string>("getNetworkCountryIso");
		return countryIso;
	}


	/// <summary>
	/// Subscribers are kept in adbtnHandlers, which adevent invokes.
	/// </summary>
	public static event DelSendMsg AdbtnEvent{
		add {
			adbtnHandlers += value;
		}
		remove {
			adbtnHandlers -= value;
		}
	}

	/// <summary>
	/// Runs every AdbtnEvent subscriber in subscription order. With no subscribers it does nothing.
	/// </summary>
	public static void adevent(){
		if (adbtnHandlers != null) {
			adbtnHandlers ();
		}
	}

	public static event DelSendMsg FbbtnEvent{
		add {
			fbbtnHandlers += value;
		}
		remove {
			fbbtnHandlers -= value;
		}
	}

	public static void fbbtnPosition(){
		if (fbbtnHandlers != null) {
			fbbtnHandlers ();
		}
	}
	public static event DelSendMsg changeEvent{
		add {
			changeHandlers += value;
		}
		remove {
			changeHandlers -= value;
		}
	}

	public static int languageNow{

		get{ 
			return languenow;
		}
		// The index is stored first, then the localisation service and sprites switch, and only
		// then do changeEvent listeners run, so they see the new language. A value outside 0 to 6
		// throws at the languestr lookup after the index is already stored.
		set {  
			languenow = value;

			Language.LanguageService.Instance.Language = new Language.LanguageInfo(
				languestr[value]);
			MySprite.initLangue ();	

			if (changeHandlers != null) {

				changeHandlers ();
			}
		} 
	}

	/// <summary>
	/// zhepanl must be assigned before this is called. The object is toggled before zhepanlEvent
	/// listeners receive the same flag.
	/// </summary>
	public static void zhepanlset(bool flag){
		zhepanl.SetActive (flag);
		if (zhepanlEvent != null) {

			zhepanlEvent (flag);
		}

	}
	public static ActiveSet zhepanlEvent;

	public static GameObject zhepanl;



	

	public static string scen {
		get{ 
			return _scen;
		}
		// Every assignment clears the scene sprites, even when the name is unchanged.
		set{ 
			_scen = value;
			MySprite.ClearScenSprite ();
		}
	}

	static string _scen;

	/// <summary>
	/// Raises changeEvent without changing the language, so listeners refresh with the current
	/// language.
	/// </summary>
	public static void loginGx(){


		if (changeHandlers != null) {

			changeHandlers ( );
		}

	}



	public static string Getlanguage{

		get{
			return languestr[languenow ];
		}
	}

	/// <summary>
	/// Pack count per language: 74 for index 0, 48 for 1, 39 for 2 and 31 for the rest.
	/// ReadChapter.GuanWordMaxL loops over this many packs.
	/// </summary>
	public static int Packnum{

		get{
			if (languageNow == 0) {
				return 74;
			}
			if (languageNow == 1) {
				return 48;
			}
			if (languageNow == 2) {
				return 39;
			}
			return 31;
		}
	}

	/// <summary>
	/// Set by ReadChapter.packNow from the latest level or a given level.
	/// </summary>
	public static int Pack=0;
	public const string HAVEDICYD="havedicyd";
	public const string HUACIYD="huaciyd";
    public const string FROGYD = "4_3frogyd";
	public const string MULHINTYD="mulhintYD";
	public const string HINTYD="hintyd";
	public const string MULHINTLV="mulhintLV";
	public const string PURCHASE_NUM="purchase_num";
	public const string DRDATA="drdata";
	public const string COINSTAY="coinstay";
	public const string COINGIVEN="coins_given";
	public const string COINSPURCHASE="coins_puchase";
	public const string ACTIVEDAY="activeday";
	public const string ACTIVETIME="activetime";
	public const string ACTIVETIMEYESDAY="activetimeyesday";
	public const string CONTRY="Contry";
	public const string FREENUM="jilibofangnum";
	public const string LANGUAGE="language";
	public const string TOTALCOIN="Totalcoin";
	public const string SOUND="Sound";
	public const string THEMETYPE="Themetype";
	public const string GIFTDAY="giftday";
	public const string BUYID="hsales";
	public const string TODAYSPECIALID="TodayspecialId";

	public const string DAILYTYPE4_7="dailytype4_7";
	public const string DAYACTIVE4_7="dayactive4_7";
	public const string SERIALDAY4_7="serialday4_7";
	public const string LUCKWHEEL4_7="testluckwheel4_7";
	public const string LUCKHINTUSE4_7="luckhint4_7";
	public const string LUCKSPAINUSE4_7="luckspainuse4_7";
	public const string LUCKSPAINUSEIN50_4_7="luckuse50_4_7";
	public const string INDIATEST4_7="indiatest4_7";
	public const string PKWORDTEST4_7="pkwordtest4_7";
	public const string WORDTEST4_8="wordtest4_8";
	public const string GAMEBTNCHANGEIN4_8="gamebtnchangein4_8";
	public const string ASKFRIENDYD4_8="askfriendyd4_8";
	public const string BUYKEYNUMDAILY4_8="buykeynumdaily4_8";
	public const string RUBBISHUSERS4_8="rubbishusers4_8";

}
