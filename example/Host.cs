// The host example: does Unity's part for the game's start and no more. It builds the splash
// scene, runs frames until the scene that Splash picks is loaded, then builds the debug overlay
// and the hidden test input and reads lines from standard input.
// Usage: Host [server address] [--test]
using System;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public static void Main(string[] args)
    {
        if (Array.IndexOf(args, "--test") >= 0)
        {
            ShareClass.TestMode = true;
        }
        StartSplash(Array.Find(args, arg => arg != "--test"));

        cheshiEvent panel = BuildOverlay();
        GameObject overlay = panel.gameObject;
        cheluetest input = BuildInput();
        MonoBehaviour.RunFrame();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (overlay.activeSelf && line == "zhank")
            {
                panel.zhank();
            }
            else if (overlay.activeSelf && line == "clear")
            {
                panel.clear();
            }
            else
            {
                input.t.text = line;
                input.button();
            }
            Console.WriteLine(overlay.activeSelf
                ? "[overlay " + panel.zk.text + "]\n" + panel.content.text
                : "[overlay hidden]");
        }
    }

    /// <summary>The debug overlay: cheshiEvent with its panel, shut, and its texts.</summary>
    public static cheshiEvent BuildOverlay()
    {
        cheshiEvent panel = new GameObject("cheshiEvent").AddComponent<cheshiEvent>();
        panel.panl = new GameObject("panl");
        panel.panl.SetActive(false);
        panel.content = new GameObject("content").AddComponent<Text>();
        panel.zk = new GameObject("zk").AddComponent<Text>();
        panel.zk.text = "展开";
        return panel;
    }

    /// <summary>The hidden test input: cheluetest with its text.</summary>
    public static cheluetest BuildInput()
    {
        cheluetest input = new GameObject("cheluetest").AddComponent<cheluetest>();
        input.t = new GameObject("t").AddComponent<Text>();
        return input;
    }

    /// <summary>
    /// The splash scene: Splash with its two objects, its image and sprite, the server address
    /// set when one is given; frames run until the scene that Splash picks is loaded.
    /// </summary>
    public static Splash StartSplash(string server)
    {
        Splash splash = new GameObject("Splash").AddComponent<Splash>();
        splash.obj = new GameObject[] { new GameObject("obj0"), new GameObject("obj1") };
        splash.bjim = new GameObject("bjim").AddComponent<Image>();
        splash.bj = new Sprite { name = "bj" };
        if (server != null)
        {
            splash.server = server;
        }
        FieldInfo scene = typeof(Splash).GetField("async", BindingFlags.Instance | BindingFlags.NonPublic);
        do
        {
            MonoBehaviour.RunFrame();
            Thread.Sleep(10);
        } while (!(scene.GetValue(splash) is AsyncOperation loading && loading.isDone));
        return splash;
    }
}
