/*
 * A test-mode debug overlay: it registers itself with testEvent, collects text lines, and shows or
 * hides a panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class cheshiEvent : MonoBehaviour
{
    public GameObject panl;

    public Text content;

    bool zhankf = false;

    public Text zk;

    /// <summary>
    /// testEvent gets this instance before the test-mode check, so it is registered even when the
    /// object is then deactivated.
    /// </summary>
    void Start()
    {
        testEvent.cheshi = this;
        if (!ShareClass.TestMode)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Replaces the log with the skip count and clears testEvent's stored string list.
    /// </summary>
    public void clear()
    {
        int secs = jiluActivetime.totaltime;
        int hour = secs / 3600; 
        secs = secs % 3600;
        int min = secs / 60;
        int sc = secs % 60;

        content.text = string.Format("slipping num:{0}",PlayerPrefs.GetInt(ShareClass.SKIPLEVELNUM4_4));
        testEvent.strlist.Clear();
    }

    public void zhank()
    {
        zhankf = !zhankf;

        panl.SetActive(zhankf);

        zk.text = zhankf ? "关闭" : "展开";
    }

    /// <summary>
    /// Adds str on a new line, or sets it as the first line when the text is empty.
    /// </summary>
    public void setStr(string str)
    {
        if (string.Empty != content.text)
        {
            content.text = content.text + "\n"+str;
        }
        else {
            content.text = str;
        }
    }
}
