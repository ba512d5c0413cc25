/*
 * A test-panel button that reads one entry: a number sets test flags, logs, coins or level, and
 * any other text is stored as a country code and rolls random experiment groups into PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class cheluetest : MonoBehaviour
{
    public Text t;
    public void button()
    {
        // The text field is cleared before parsing, so even input that fails leaves it empty.
        string str = t.text;
        t.text = string.Empty;
        str = str.Trim();
        try
        {
            int num = int.Parse(str);
            // Below 10 resets USERTYPE4_0. From 10 to 19 nothing is set here. At 20 or more the
            // value over ten is logged, so 45 logs 4.5.
            if (num < 20)
            {
                if (num < 10)
                {
                    PlayerPrefs.SetInt(ShareClass.USERTYPE4_0, 0);
                }
            }
            else
            {
                float d = num / 10.0f;
                testEvent.Gaevent("版本:" + d.ToString());
            }
            // Above 200 the number is added as coins, and otherwise it becomes the latest level.
            // For example, 150 logs 15 and sets level 150.
            if (num > 200)
            {
                scjinbi.single.addcoin(num);
            }
            else {
                cross.model.LevelManager.SetLatestLevel(num);
            }
        }
        catch {
            PlayerPrefs.SetString(ShareClass.CONTRY, str.ToLower());
            testEvent.Gaevent("国家:" + str.ToLower());
            // Off Android, outside test mode, only the country is saved and no group is rolled.
            if (ShareClass.IfNotAndroid() && (!ShareClass.TestMode))
            {
                return;
            }
            PlayerPrefs.DeleteKey(ShareClass.DISCOUNTTYPE4_6);
            // roll is 0 to 99, so roll % 4 gives groups 0 to 3 that are close to even.
            int roll = Random.Range(0, 100);
            if (NewCelue.single.IsTestWordContry())
            {
                int group = roll % 4;
                PlayerPrefs.SetInt(ShareClass.WORDTEST4_8, group);
            }
           
            // For "in", the discount group is roll % 2 from the first roll, and a fresh 0–999 roll
            // gives INDIATEST4_7 as one of 4 groups.
            if (str.ToLower() == "in")
            {
                PlayerPrefs.DeleteKey(ShareClass.DISCOUNTHINTTIME);
                int group = roll % 2;
                PlayerPrefs.SetInt(ShareClass.DISCOUNTTYPE4_6, group);
                roll = Random.Range(0, 1000);
                group = roll % 4;
                PlayerPrefs.SetInt(ShareClass.INDIATEST4_7, group);
            }
        
            if (str.ToLower() == "ca" || str.ToLower() == "gb")
            {
                roll = Random.Range(0, 1000);
                int group = roll % 2;
                PlayerPrefs.SetInt(ShareClass.LUCKWHEEL4_7, group);
            }
       
        }

    }
}
