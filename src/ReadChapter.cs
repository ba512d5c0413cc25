/*
 * Loads the chapter text for the current language into shared lists and maps level numbers to
 * packs and back. packValue, packNow and packFinish encode one pack layout for language 0 and
 * another for every other language, so a layout change has to be made in all three.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ReadChapter : MonoBehaviour {
    public static List<String> pagename = new List<string>();
    public static List<String> packname = new List<string>();
    /// <summary>
    /// Same order as ShareClass.languestr and indexed by ShareClass.languageNow.
    /// </summary>
    static string[] ChapterFiles= {
        "English/English_chapter",
        "German/de_chapters",
        "French/fr_chapters",
        "Italy/it_chapters",
        "Spain/es_chapters",
        "Holland/nl_chapters",
        "Denmark/dk_chapters",
    };
    public static void read() {

        // The lists are static, so clearing them first keeps a repeat call from appending a second
        // copy.
        packname.Clear();
        pagename.Clear();
        TextAsset bindata = Resources.Load(ChapterFiles[ShareClass.languageNow]) as TextAsset;
        string text = bindata.text;  

        // For the lines "A,B", "x,y" and "z", pagename gets A and B and packname gets x, y and z.
        // The asset needs at least one non-empty line.
        string[] line=text.Split(new char[]{'\r','\n'}, System.StringSplitOptions.RemoveEmptyEntries);       
        string[] vals = line[0].Split(',');   
        pagename.AddRange(vals);
        for (int i = 1; i <line.Length; i++) {
            vals = line[i].Split(',');

            packname.AddRange(vals);        
        }
        GuanWordMaxL();
    }

    /// <summary>
    /// Returns {first level, level count} for pack n, typed as Array so callers cast it to int[].
    /// In language 0, n = 49 gives {35 + 45 * 20, 20} = {935, 20}.
    /// </summary>
    public static Array packValue(int n) {
        int[] arr=new int[2];

        if (ShareClass.languageNow == 0) {
            if (n < 2) {
                arr[0] = (5*n);
                arr[1] = 5;
            } else if (n == 2) {
                arr[0] = 10;
                arr[1] = 10;
            }
            else if (n == 3) {
                arr[0] = 20;
                arr[1] = 15;

            }else if (n < 50) {
                arr[0] = 35 + (n - 4) * 20;
                arr[1] = 20;
                                 
            } else {
                arr[0] = 955 + (n - 50) * 40;
                arr[1] = 40;
                             
            }
        } else {
            // Other languages: n = 18 gives 165 + 1 * 20, so {185, 20}.
            if (n == 0) {
                arr[0] = 0;
                arr[1] = 5;
            } else if (n < 17) {
                arr[0] = 5 + (n - 1) * 10;
                arr[1] = 10;
            } else if (n < 27) {
                arr[0] = 165 + (n - 17) * 20;
                arr[1] = 20;
            } else {
                arr[0] = 365 + (n - 27) * 30;
                arr[1] = 30;
            }
        }
        return arr;
    }

    /// <summary>
    /// Stores one entry per pack, Packnum in all. Each entry is the local n, which stays 0.
    /// </summary>
    static void GuanWordMaxL() {
        int max = ShareClass.Packnum;
        ShareClass.Maxletter.Clear();
        for (int i = 0; i < max; i++) {

            int n=0;
            int[] arr = (int[])packValue(i);
    
            ShareClass.Maxletter.Add(n);
        }
    }

    /// <summary>
    /// Inverse of packValue. In language 0, level 100 gives (100 - 35) / 20 + 4 = 7, and
    /// packValue(7) covers levels 95 to 114.
    /// </summary>
    public static void packNow(int guan=-1) {

        if (guan == -1) {
            guan =cross.model.LevelManager.GetLatestLevel();
        }
        int n=0;

        if (ShareClass.languageNow == 0) {
            if (guan < 10) {
                n = guan / 5;
            }else if (guan < 20) {
                n = 2;
            }else if (guan < 35) {
                n = 3;

            } else if (guan < 955) {
                
                n = (guan - 35) / 20 + 4;
               
            } else {
                n = (guan - 955) / 40 + 50;
            }
        } else {
            if (guan < 5) {
                n = 0;
            } else if (guan < 165) {
                n = (guan - 5) / 10 + 1;
            } else if (guan < 365) {
                n = (guan - 165) / 20 + 17;
            } else {
                n = (guan - 365) / 30 + 27;
            }
        }
       
        ShareClass.Pack = n;
      
    }

    /// <summary>
    /// True for the last level of a pack, for example 954 and 994 in language 0, or 14 and 184 in
    /// the other languages.
    /// </summary>
    public static bool packFinish(int n) {

        if (ShareClass.languageNow == 0) {
            if (n < 955) {
                return (n == 4 || n == 9 || n == 19 || (((n - 34) % 20 == 0) && n != 14));
            } else {
                return (n - 954) % 40 == 0;

            }
        } else {
            if (n < 165) {
                return (n - 4) % 10 == 0;
            } else if (n < 365) {
                return (n - 4) % 20 == 0;
            } else {
                return (n - 364) % 30 == 0;

            }
        }

    }
}
