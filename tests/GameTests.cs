/*
 * Runs the game through Host and its static classes, then checks PlayerPrefs, files under
 * Application.persistentDataPath, static fields and the text written to the console. The
 * constructor resets that shared static state before every test and sends Console output into a
 * StringWriter that the assertions search, which is also why parallel runs are turned off for the
 * assembly. Config tests point the splash at a local HttpListener that answers once, or at a free
 * port where nothing listens, to reach the served, cached and bundled configs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using ConfigUtility;
using cross.model;
using DeadMosquito.AndroidGoodies;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the game does, through its own code as the host joins it, then the rules
/// those rest on.
/// </summary>
public class GameTests
{
    /// <summary>
    /// The start test expects the cache file to hold exactly this text, so the config must be
    /// stored as served, without the BOM that Serve writes in front of it.
    /// </summary>
    const string Served = "{\"Update\":{\"Appid\":\"com.example.served\"},"
        + "\"Strategies\":{\"TestFullAds\":{\"Percent\":100},\"TestWordContry\":[\"in\"]}}";

    /// <summary>
    /// The constructor wraps this in TextWriter.Synchronized, so writes from any thread are
    /// serialized into one StringBuilder.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    /// <summary>
    /// The constructor deletes this file, so its existence after a start shows that the game
    /// accepted and stored a config.
    /// </summary>
    static string Cache
    {
        get { return Path.Combine(Application.persistentDataPath, "space_config"); }
    }

    /// <summary>
    /// xUnit makes a new instance per test, so this reset runs before each one; adding the Play
    /// Store package is what makes rate choose the market: link until a test removes it.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        ShareClass.TestMode = false;
        ShareClass.guan = -1;
        ShareClass.languageNow = 0;
        testEvent.strlist.Clear();
        testEvent.cheshi = null;
        AD.ad.pauseType = 0;
        // The share, email and store paths are exercised as Android; TestInputBranches switches
        // away from it to reach the other branch.
        Application.platform = RuntimePlatform.Android;
        AndroidUtils.InstalledPackages.Add("com.android.vending");
        // File.Delete does not throw when the file is absent, so no existence check is needed
        // here.
        File.Delete(Cache);
        Console.SetOut(TextWriter.Synchronized(log));
    }

    /// <summary>
    /// Binding to port 0 makes the OS pick an unused loopback port, which is then released; a later
    /// connection to it is expected to be refused, since nothing listens there.
    /// </summary>
    static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>A config server on this machine that answers one request with json, after a BOM.</summary>
    static string Serve(string json)
    {
        string address = "http://127.0.0.1:" + FreePort();
        HttpListener listener = new HttpListener();
        // Only requests under /WordServer/ on this address reach the listener.
        listener.Prefixes.Add(address + "/WordServer/");
        listener.Start();
        // The first request is answered on a pool thread with the UTF-8 BOM and then the json, and
        // the listener then stops, so it serves a single request.
        listener.GetContextAsync().ContinueWith(request =>
        {
            request.Result.Response.OutputStream.Write(Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes(json)).ToArray());
            request.Result.Response.Close();
            listener.Stop();
        });
        return address;
    }

    /// <summary>
    /// Mimics the player typing a line into the test input box and pressing its button, which
    /// triggers each branch checked in TestInputBranches.
    /// </summary>
    static void Type(cheluetest input, string line)
    {
        input.t.text = line;
        input.button();
    }

    [Fact]
    public void StartTakesTheServersConfigAndLoadsTheScene()
    {
        // Purchase count 2 and language 1 are preset, so the asserted purchase event string and
        // languageNow of 1 can be traced back to them.
        PlayerPrefs.SetInt(ShareClass.PURCHASE_NUM, 2);
        PlayerPrefs.SetInt(ShareClass.LANGUAGE, 1);

        Splash splash = Host.StartSplash(Serve(Served));

        Assert.Equal(1, CommonDataManager.GetGameOpenCount());
        // 74 is the pack count at language 1; LanguageSwitchLoadsItsStringsAndKeys expects 39 at
        // language 2.
        Assert.Equal(74, ReadChapter.packname.Count);
        Assert.Equal(100, PlayerPrefs.GetInt(ShareClass.TOTALCOIN));
        Assert.Equal("com.example.served", NewCelue.single.GetAppid());
        Assert.Equal(Served, File.ReadAllText(Cache));
        // Here obj[0] is hidden; in the fallback test, where THEMETYPE is 1, obj[0] is expected
        // visible and the scene is Start2.
        Assert.False(splash.obj[0].activeSelf);
        Assert.True(splash.obj[1].activeSelf);
        Assert.Same(splash.bj, splash.bjim.sprite);
        Assert.Equal(1, ShareClass.languageNow);
        Assert.Equal(1, PlayerPrefs.GetInt(ShareClass.ACTIVEDAY));
        Assert.Equal(new[] { "购买次数:2", "启动:全广告测试组1" }, testEvent.strlist);
        // The newline is part of the match because "Scene loaded: Start2" would otherwise also
        // satisfy it.
        Assert.Contains("Scene loaded: Start" + Environment.NewLine, log.ToString());
    }

    /// <summary>
    /// Row one has no server but a cache, so the cached appid is used. Row two has neither, so the
    /// bundled appid is used. Row three serves a config without Strategies, which is rejected: the
    /// bundled appid stays and no cache file is written.
    /// </summary>
    [Theory]
    [InlineData(null, "{\"Update\":{\"Appid\":\"com.example.cached\"},\"Strategies\":{\"TestFullAds\":{}}}", "com.example.cached")]
    [InlineData(null, null, "com.example.wordgame")]
    [InlineData("{\"Update\":{\"Appid\":\"com.example.served\"}}", null, "com.example.wordgame")]
    public void StartFallsBackToTheCachedThenTheBundledConfig(string served, string cached, string appid)
    {
        if (cached != null)
        {
            File.WriteAllText(Cache, cached);
        }
        PlayerPrefs.SetInt(ShareClass.THEMETYPE, 1);

        // With no json, a free port with no listener makes the request fail.
        Splash splash = Host.StartSplash(served == null ? "http://127.0.0.1:" + FreePort() : Serve(served));

        Assert.Equal(appid, NewCelue.single.GetAppid());
        // The cache exists only when the test wrote it, so a rejected served config must leave no
        // file behind.
        Assert.Equal(cached != null, File.Exists(Cache));
        Assert.True(splash.obj[0].activeSelf);
        Assert.Contains("Scene loaded: Start2", log.ToString());
    }

    [Fact]
    public void LanguageSwitchLoadsItsStringsAndKeys()
    {
        int changes = 0;
        DelSendMsg changed = () => changes++;
        // The handler is removed again before the assertions, so the static event holds nothing
        // into later tests; the single assignment must raise changeEvent exactly once.
        ShareClass.changeEvent += changed;
        ShareClass.languageNow = 2;
        ShareClass.changeEvent -= changed;

        Assert.Equal(1, changes);
        Assert.Equal("Aide-moi", Language.LanguageService.Instance.GetStringByKey("Help", string.Empty));
        Assert.Equal(new[] { "French", "Frenchspelevel", "FrenchEwkey", "FrenchFinishWord" },
            new[] { ShareClass.Getlanguage, ShareClass.SPELEVEL, ShareClass.EWKEY, ShareClass.FINISHWORD });
        Assert.Equal(39, ShareClass.Packnum);
    }

    [Fact]
    public void ChapterListHoldsEachLanguagesPacks()
    {
        // Switches through every entry of languestr and rereads the chapters each time, requiring
        // packname and Maxletter to agree with that language's Packnum.
        for (int language = 0; language < ShareClass.languestr.Length; language++)
        {
            ShareClass.languageNow = language;
            ReadChapter.read();
            Assert.NotEmpty(ReadChapter.pagename);
            Assert.Equal(ShareClass.Packnum, ReadChapter.packname.Count);
            Assert.Equal(ShareClass.Packnum, ShareClass.Maxletter.Count);
        }
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void PackRulesAgreeAtEveryLevel(int language)
    {
        ShareClass.languageNow = language;
        // For levels 0 to 1199, pack[0] is the first level of the current pack and pack[1] its
        // level count. For example, pack {40, 10} covers 40 to 49, the next pack must start at 50,
        // and packFinish is true only at 49.
        for (int level = 0; level < 1200; level++)
        {
            ReadChapter.packNow(level);
            int[] pack = (int[])ReadChapter.packValue(ShareClass.Pack);
            int[] next = (int[])ReadChapter.packValue(ShareClass.Pack + 1);
            Assert.InRange(level, pack[0], pack[0] + pack[1] - 1);
            Assert.Equal(pack[0] + pack[1], next[0]);
            Assert.Equal(level == pack[0] + pack[1] - 1, ReadChapter.packFinish(level));
        }
        // Latest level 40 is expected to land in pack 4 when packNow is called without a level.
        LevelManager.SetLatestLevel(40);
        ReadChapter.packNow();
        Assert.Equal(4, ShareClass.Pack);
    }

    [Fact]
    public void RateOpensTheStorePage()
    {
        // Nothing listens on the port and the cache was deleted, so the bundled config supplies
        // the com.example.wordgame id used in the store links.
        Host.StartSplash("http://127.0.0.1:" + FreePort());

        ShareClass.rate();
        Assert.Equal(1, PlayerPrefs.GetInt("rted"));
        Assert.Equal(1, AD.ad.pauseType);
        Assert.Contains("Sound click", log.ToString());
        Assert.Contains("OpenURL market://details?id=com.example.wordgame", log.ToString());

        // Without the store package and with SOUND set to 1, rate is expected to log no sound and
        // to fall back to the web store link.
        AndroidUtils.InstalledPackages.Remove("com.android.vending");
        PlayerPrefs.SetInt(ShareClass.SOUND, 1);
        log.GetStringBuilder().Clear();
        ShareClass.rate();
        Assert.DoesNotContain("Sound", log.ToString());
        Assert.Contains("OpenURL http://play.google.com/store/apps/details?id=com.example.wordgame", log.ToString());
    }

    [Fact]
    public void EmailCarriesDeviceLanguageAndLevel()
    {
        PreLoading.instance.init();
        LevelManager.SetLatestLevel(7);
        // With guan still -1, the first mail is expected to report Level:8 from latest level 7;
        // after guan becomes 20, the second reports Level:21.
        ShareClass.Email();
        ShareClass.guan = 20;
        ShareClass.Email();

        string mail = log.ToString();
        Assert.StartsWith("Sound click", mail);
        Assert.Contains("startActivity", mail);
        foreach (string line in new[] { "Please describe your problem:", "Model:Stand-in phone", "Screen:1080X1920",
            "Level Language:English", "Level:8", "Level:21", "App Version:4.8" })
        {
            Assert.Contains(line, mail);
        }
    }

    [Fact]
    public void ShareImageSharesOnlyAFileThatExists()
    {
        string path = Path.Combine(Application.persistentDataPath, "shot.png");
        // An empty file is enough, because only its existence is checked; after it is deleted,
        // ShareImage must start no activity.
        File.WriteAllText(path, string.Empty);
        ShareClass.ShareImage(path, "Title", "Text");
        Assert.Contains("android.intent.extra.STREAM=content://com.example.wordgame.fileprovider/shot.png", log.ToString());
        Assert.Contains("android.intent.extra.SUBJECT=Help me!", log.ToString());

        File.Delete(path);
        log.GetStringBuilder().Clear();
        ShareClass.ShareImage(path, "Title", "Text");
        Assert.DoesNotContain("startActivity", log.ToString());
    }

    [Fact]
    public void NetworkCountryComesFromTheDevice()
    {
        Assert.Equal("us", ShareClass.GetISOCountryCode());
    }

    [Fact]
    public void GameEventsReachTheirListeners()
    {
        List<string> heard = new List<string>();
        DelSendMsg ad = () => heard.Add("ad");
        DelSendMsg fb = () => heard.Add("fb");
        DelSendMsg change = () => heard.Add("change");
        ShareClass.AdbtnEvent += ad;
        ShareClass.FbbtnEvent += fb;
        ShareClass.changeEvent += change;
        // zhepanlEvent is assigned rather than added, so it replaces any earlier handler; zhepanl
        // is given a GameObject because zhepanlset is expected to deactivate it.
        ShareClass.zhepanlEvent = flag => heard.Add("zhepanl " + flag);
        ShareClass.zhepanl = new GameObject("zhepanl");

        ShareClass.adevent();
        ShareClass.fbbtnPosition();
        ShareClass.loginGx();
        ShareClass.zhepanlset(false);
        ShareClass.scen = "Game";
        // The handlers are unsubscribed before the assertions so that the static events hold no
        // references into later tests.
        ShareClass.AdbtnEvent -= ad;
        ShareClass.FbbtnEvent -= fb;
        ShareClass.changeEvent -= change;

        Assert.Equal(new[] { "ad", "fb", "change", "zhepanl False" }, heard);
        Assert.False(ShareClass.zhepanl.activeSelf);
        Assert.Equal("Game", ShareClass.scen);
    }

    [Fact]
    public void AdsRunThroughThePlugin()
    {
        ConfigUtilityClient client = new ConfigUtilityClient();
        client.initialize();
        List<string> heard = new List<string>();
        // One handler serves both interstitial and reward shows, and the Source and Id in the
        // event arguments tell them apart.
        EventHandler<EventArgs> shown = (sender, e) => heard.Add(((AdLoadedEventArgs)e).Source + " " + ((AdLoadedEventArgs)e).Id);
        client.bannerListener.OnSuccess += (sender, e) => heard.Add("banner");
        client.interadListener.OnShow += shown;
        client.rewardListener.OnShow += shown;
        client.rewardListener.OnFinishWithReward += (sender, e) => heard.Add("reward");

        client.ShowBanner(0, ConfigUtilityClient.BannerPosition.Top);
        client.SetBannerVisibility(false);
        client.LoadInterstitial();
        Assert.True(client.IsInterstitialLoaded(0));
        Assert.True(client.ShowInterstitial(0));
        // Showing uses up the loaded interstitial, so it no longer counts as loaded afterwards.
        Assert.False(client.IsInterstitialLoaded(0));
        client.LoadRewardVideo();
        Assert.True(client.IsRewardLoaded());
        Assert.True(client.ShowRewardAd());
        client.CleanUp();

        Assert.Equal(new[] { "banner", "google " + ConfigUtilityClient.InterADID[0],
            "google " + ConfigUtilityClient.RewardADID, "reward" }, heard);
        Assert.Equal(new[] { "加载成功:true" }, testEvent.strlist);
        Assert.Contains("AdViewClient banner hidden", log.ToString());
        Assert.Contains("AdManager onDestroy", log.ToString());
    }

    [Fact]
    public void AdsThatAreNotReadyAreNotShown()
    {
        ConfigUtilityClient client = new ConfigUtilityClient();
        // Before initialize nothing is loaded; after it, ShowInterstitial still fails without
        // LoadInterstitial, and the recorded load result is false.
        Assert.False(client.IsInterstitialLoaded(0));
        Assert.False(client.ShowInterstitial(0));

        client.initialize();
        Assert.False(client.ShowInterstitial(0));
        Assert.Equal(new[] { "加载成功:false" }, testEvent.strlist);
    }

    [Fact]
    public void TestInputSetsTheLevel()
    {
        Type(Host.BuildInput(), "12");
        Assert.Equal(12, LevelManager.GetLatestLevel());
    }

    [Fact]
    public void TestInputBranches()
    {
        Host.StartSplash("http://127.0.0.1:" + FreePort());
        cheluetest input = Host.BuildInput();
        PlayerPrefs.SetInt(ShareClass.USERTYPE4_0, 3);

        // A stored USERTYPE4_0 of 3 survives input 15 but is reset to 0 by input 5. Input 45
        // records the version event, and 300 raises coins from 100 to 400 while the level stays at
        // 45.
        Type(input, "15");
        Assert.Equal(3, PlayerPrefs.GetInt(ShareClass.USERTYPE4_0));
        Type(input, "5");
        Assert.Equal(0, PlayerPrefs.GetInt(ShareClass.USERTYPE4_0));
        Type(input, "45");
        Assert.Contains("版本:4.5", testEvent.strlist);
        Type(input, "300");
        Assert.Equal(400, PlayerPrefs.GetInt(ShareClass.TOTALCOIN));
        Assert.Equal(45, LevelManager.GetLatestLevel());

        // Country input is trimmed and lowercased before it is stored; "in" draws test groups
        // inside the asserted ranges, gb clears DISCOUNTTYPE4_6 and sets LUCKWHEEL4_7, and us sets
        // WORDTEST4_8.
        Type(input, " IN ");
        Assert.Equal("in", PlayerPrefs.GetString(ShareClass.CONTRY));
        Assert.InRange(PlayerPrefs.GetInt(ShareClass.DISCOUNTTYPE4_6), 0, 1);
        Assert.InRange(PlayerPrefs.GetInt(ShareClass.INDIATEST4_7), 0, 3);
        Assert.False(PlayerPrefs.HasKey(ShareClass.WORDTEST4_8));
        Type(input, "gb");
        Assert.False(PlayerPrefs.HasKey(ShareClass.DISCOUNTTYPE4_6));
        Assert.True(PlayerPrefs.HasKey(ShareClass.LUCKWHEEL4_7));
        Type(input, "us");
        Assert.True(PlayerPrefs.HasKey(ShareClass.WORDTEST4_8));

        // On a non-Android platform, us is still stored as the country but WORDTEST4_8 stays
        // unset.
        Application.platform = RuntimePlatform.LinuxPlayer;
        PlayerPrefs.DeleteKey(ShareClass.WORDTEST4_8);
        Type(input, "us");
        Assert.Equal("us", PlayerPrefs.GetString(ShareClass.CONTRY));
        Assert.False(PlayerPrefs.HasKey(ShareClass.WORDTEST4_8));
    }

    [Fact]
    public void OverlayShowsEventsInTestModeOnly()
    {
        cheshiEvent hidden = Host.BuildOverlay();
        // Visibility is decided when a frame runs, so the overlay stays hidden while TestMode is
        // off.
        MonoBehaviour.RunFrame();
        Assert.False(hidden.gameObject.activeSelf);

        ShareClass.TestMode = true;
        cheshiEvent panel = Host.BuildOverlay();
        MonoBehaviour.RunFrame();
        Assert.True(panel.gameObject.activeSelf);
        testEvent.Gaevent("a");
        testEvent.Gaevent("b");
        Assert.Equal("a\nb", panel.content.text);

        // zhank toggles panl and swaps the button label between the two asserted strings; clear
        // empties strlist and shows the skip count.
        panel.zhank();
        Assert.True(panel.panl.activeSelf);
        Assert.Equal("关闭", panel.zk.text);
        panel.zhank();
        Assert.False(panel.panl.activeSelf);
        Assert.Equal("展开", panel.zk.text);

        PlayerPrefs.SetInt(ShareClass.SKIPLEVELNUM4_4, 3);
        panel.clear();
        Assert.Equal("slipping num:3", panel.content.text);
        Assert.Empty(testEvent.strlist);
    }

    [Fact]
    public void DailyCountsActiveDaysAndDaysInARow()
    {
        // today is a day number: DateTime.Today ticks divided by ticks per day. Storing today
        // minus 1 marks yesterday as the last active day.
        int today = (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay);
        PlayerPrefs.SetInt(ShareClass.DAYACTIVE4_7, today - 1);
        PlayerPrefs.SetInt(ShareClass.ACTIVEDAY, 4);
        PlayerPrefs.SetInt(ShareClass.SERIALDAY4_7, 2);

        // A second call on the same day changes nothing, so active days go from 4 to 5 and the run
        // from 2 to 3; after a two-day gap, another active day is added but the run resets to 1.
        Daily.isdadly();
        Daily.isdadly();
        Assert.Equal(5, PlayerPrefs.GetInt(ShareClass.ACTIVEDAY));
        Assert.Equal(3, PlayerPrefs.GetInt(ShareClass.SERIALDAY4_7));

        PlayerPrefs.SetInt(ShareClass.DAYACTIVE4_7, today - 2);
        Daily.isdadly();
        Assert.Equal(6, PlayerPrefs.GetInt(ShareClass.ACTIVEDAY));
        Assert.Equal(1, PlayerPrefs.GetInt(ShareClass.SERIALDAY4_7));
    }

    [Fact]
    public void StartingCoinsAreGivenOnce()
    {
        // Two starts still leave 100 coins, so the starting grant is given only once.
        GameData.Start();
        GameData.Start();
        Assert.Equal(100, PlayerPrefs.GetInt(ShareClass.TOTALCOIN));
    }
}
