using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Game events: each one is kept in strlist, logged, and shown on the debug overlay once it has
/// started.
/// </summary>
public class testEvent {

	public static List<string> strlist = new List<string>();

	public static cheshiEvent cheshi;

	public static void Gaevent(string str){
		strlist.Add (str);
		Debug.Log (str);
		if (cheshi != null) {
			cheshi.setStr (str);
		}
	}
}
