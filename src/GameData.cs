using UnityEngine;

public delegate void DelSendMsg();

public delegate void ActiveSet(bool flag);

public class AD {

	public static AD ad = new AD ();

	public int pauseType = 0;
}

public class jiluActivetime {

	public static int totaltime = 0;
}

public class scjinbi {

	public static scjinbi single = new scjinbi ();

	public void addcoin(int n){
		PlayerPrefs.SetInt (ShareClass.TOTALCOIN, PlayerPrefs.GetInt (ShareClass.TOTALCOIN) + n);
	}
}

public class GameData {

	const int STARTCOIN = 100;

	/// <summary>
	/// The very first start gives the starting coins, once.
	/// </summary>
	public static void Start(){
		if (PlayerPrefs.GetInt (ShareClass.COINGIVEN) == 0) {
			PlayerPrefs.SetInt (ShareClass.COINGIVEN, 1);
			scjinbi.single.addcoin (STARTCOIN);
		}
	}
}

public class Daily {

	/// <summary>
	/// On the first start of a day: one more active day, and one more day in a row when the last
	/// day was yesterday, else the row starts again at 1.
	/// </summary>
	public static void isdadly(){
		int today = (int)(System.DateTime.Today.Ticks / System.TimeSpan.TicksPerDay);
		int last = PlayerPrefs.GetInt (ShareClass.DAYACTIVE4_7);
		if (last == today) {
			return;
		}
		PlayerPrefs.SetInt (ShareClass.ACTIVEDAY, PlayerPrefs.GetInt (ShareClass.ACTIVEDAY) + 1);
		PlayerPrefs.SetInt (ShareClass.SERIALDAY4_7, last == today - 1 ? PlayerPrefs.GetInt (ShareClass.SERIALDAY4_7) + 1 : 1);
		PlayerPrefs.SetInt (ShareClass.DAYACTIVE4_7, today);
	}
}

public class MySprite {

	static Sprite[] sprites;

	public static void initLangue(){
		sprites = Resources.LoadAll<Sprite> (ShareClass.Getlanguage);
	}

	public static void ClearScenSprite(){
		Resources.UnloadUnusedAssets ();
	}
}
