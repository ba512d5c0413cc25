// Stand-in for the ad plugin's Java classes (an ad service, not rebuilt): every load succeeds at
// once; showing a loaded ad reports the type and id that the config gives for its slot.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace com.utility
{
    public class ConfigUtility
    {
        static readonly ConfigUtility instance = new ConfigUtility();
        JObject config;
        List<string> types = new List<string>();

        public static ConfigUtility getInstance()
        {
            return instance;
        }

        public void initialize(android.app.Activity activity, string domain, string localConfig, java.util.ArrayList parsers)
        {
            config = JObject.Parse(localConfig);
            types = parsers.Cast<ad.parser.AdParser>().Select(parser => parser.type).ToList();
        }

        public void checkConfigUD(android.app.Activity activity)
        {
            Debug.Log("ConfigUtility: no config server here, the local config stays");
        }

        /// <summary>The first entry of a slot's config that has a non-empty id and a parser.</summary>
        internal JToken Pick(JToken entry)
        {
            if (entry == null || !types.Contains((string)entry["type"]))
            {
                return null;
            }
            if (entry["ad"] is JArray list)
            {
                return list.Select(Pick).FirstOrDefault(found => found != null);
            }
            return string.IsNullOrEmpty((string)entry["id"]) ? null : entry;
        }

        internal JToken Slot(string slot)
        {
            return Pick(config?["ad"]?[slot]);
        }
    }
}

namespace com.utility.ad
{
    public class Ad
    {
        readonly string slot;
        bool loaded;
        AndroidJavaProxy listener;

        public Ad(string slot)
        {
            this.slot = slot;
        }

        public void load(AndroidJavaProxy listener)
        {
            this.listener = listener;
            loaded = true;
            listener.Invoke("onSuccess", new object[] { this });
        }

        public bool isLoaded()
        {
            return loaded;
        }

        internal bool Show(bool reward)
        {
            JToken entry = ConfigUtility.getInstance().Slot(slot);
            if (!loaded || entry == null)
            {
                return false;
            }
            loaded = false;
            listener.Invoke("onShow", new object[] { this, (string)entry["type"], (string)entry["id"] });
            if (reward)
            {
                listener.Invoke("onFinishWithReward", new object[] { this });
            }
            listener.Invoke("onDismiss", new object[] { this });
            return true;
        }
    }

    public static class AdManager
    {
        static readonly Dictionary<string, Ad> interstitials = new Dictionary<string, Ad>();
        static readonly Ad rewarded = new Ad("_rewarded");

        public static void setPreferedBannerSize(int size)
        {
            Debug.Log("AdManager banner size " + size);
        }

        public static Ad getInterstitialAd(string slot)
        {
            return interstitials[slot] = new Ad(slot);
        }

        public static bool showInterAd(string slot, int placeid)
        {
            return interstitials.TryGetValue(slot, out Ad ad) && ad.Show(false);
        }

        public static void loadRewardAd(AndroidJavaProxy listener)
        {
            rewarded.load(listener);
        }

        public static bool isRewardAdLoaded()
        {
            return rewarded.isLoaded();
        }

        public static bool showReward()
        {
            return rewarded.Show(true);
        }

        public static void onCreate(android.app.Activity activity) { Debug.Log("AdManager onCreate"); }
        public static void onStart(android.app.Activity activity) { Debug.Log("AdManager onStart"); }
        public static void onResume(android.app.Activity activity) { Debug.Log("AdManager onResume"); }
        public static void onPause(android.app.Activity activity) { Debug.Log("AdManager onPause"); }
        public static void onStop(android.app.Activity activity) { Debug.Log("AdManager onStop"); }
        public static void onDestroy(android.app.Activity activity) { Debug.Log("AdManager onDestroy"); }
    }
}

namespace com.utility.ad.parser
{
    /// <summary>Each parser names the config "type" that it builds ads from.</summary>
    public class AdParser
    {
        public readonly string type;

        protected AdParser(string type)
        {
            this.type = type;
        }
    }

    public class PriorityAdParser : AdParser
    {
        public PriorityAdParser() : base("priority") { }
    }
}

namespace com.utility.ad.google
{
    public class GoogleAdAdParser : parser.AdParser
    {
        public GoogleAdAdParser() : base("google") { }
    }
}

namespace com.utility.ad.facebook
{
    public class FacebookAdParser : parser.AdParser
    {
        public FacebookAdParser() : base("facebook") { }
    }
}

namespace com.utility.ad.chartboost
{
    public class ChartboostAdParser : parser.AdParser
    {
        public ChartboostAdParser() : base("chartboost") { }
    }
}

namespace com.utility.unity.plugin
{
    public class AdViewClient
    {
        readonly string slot;
        int position;

        public AdViewClient(string slot, android.app.Activity activity, int position)
        {
            this.slot = slot;
            this.position = position;
        }

        public void setPosition(int position)
        {
            this.position = position;
        }

        public void load(AndroidJavaProxy listener)
        {
            Debug.Log("AdViewClient " + slot + " shown at position " + position);
            listener.Invoke("onSuccess", new object[] { this });
        }

        public void setVisibility(bool visible)
        {
            Debug.Log("AdViewClient " + slot + (visible ? " visible" : " hidden"));
        }

        public void destroy()
        {
            Debug.Log("AdViewClient " + slot + " destroyed");
        }
    }
}
