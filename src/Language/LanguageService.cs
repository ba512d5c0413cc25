/*
 * Loads and serves the current language's strings. Setting Language reads the Resources text
 * "<name>/strings", splits it into non-empty lines and maps the text before each line's first '='
 * to the rest. For example, "a=b=c" gives key "a" and value "b=c". GetStringByKey then answers
 * from that table, or with the caller's default.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Language {

	public class LanguageInfo {

		public string name;

		public LanguageInfo(string name){
			this.name = name;
		}
	}

	/// <summary>
	/// The strings of the current language, from "key=value" lines in its Resources folder.
	/// </summary>
	public class LanguageService {

		public static readonly LanguageService Instance = new LanguageService ();

		Dictionary<string, string> strings = new Dictionary<string, string> ();

		public LanguageInfo Language {
			set{
				// The table is emptied first, so keys of the previous language don't survive where
				// the new file lacks them.
				strings.Clear ();
				string text = Resources.Load<TextAsset> (value.name + "/strings").text;
				foreach (string line in text.Split (new char[]{ '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries)) {
					int i = line.IndexOf ('=');
					// A repeated key keeps its last line. A line with no '=' gives IndexOf -1, and
					// Substring(0, -1) throws ArgumentOutOfRangeException.
					strings [line.Substring (0, i)] = line.Substring (i + 1);
				}
			}
		}

		public string GetStringByKey(string key, string defaultValue){
			string value;
			return strings.TryGetValue (key, out value) ? value : defaultValue;
		}
	}
}
