/*
 * Connects Unity C# to an Android ad library through JNI. initialize reads the current activity
 * and builds a local JSON ad config from the static unit IDs. It passes that config and a list of
 * parser objects to the Java config singleton, then creates the Java ad manager, interstitial and
 * banner objects and starts the manager's lifecycle on the UI thread. Most load, show and query
 * methods post their Java calls to the Android UI thread, and the query and show methods block the
 * caller on one shared ManualResetEvent until the posted work signals it. The listener proxies
 * turn Java callbacks into C# events.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Threading; 

namespace ConfigUtility
{
    /// <summary>
    /// One instance owns the Java ad objects. initialize must run before any other instance method,
    /// because until then admanager, adview and interad are null.
    /// </summary>
    public class ConfigUtilityClient
    {
             
        /************************************
		 * The following should be your Admob Ad unit IDs
		 * which can be retrieved from http://www.admob.com
		 */
        public static string[] BannerADID = new string[]
        {
            "ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_AD_UNIT_ID"
        };

        /// <summary>
        /// Read only by getLocalConfig, so it has to be assigned before initialize. It becomes the
        /// first banner entry, typed "facebook", ahead of the "google" one.
        /// </summary>
        public static string fbbanner = string.Empty;

        /// <summary>
        /// Only element 0 is used, as the "google" entry of the inter priority list.
        /// </summary>
        public static string[] InterADID = new string[]
        {
            "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_AD_UNIT_ID"
        };

        /// <summary>
        /// Read only by getLocalConfig, as the first "inter" entry, typed "facebook".
        /// </summary>
        public static string fbinter = string.Empty;

        /// <summary>
        /// Goes into the "_rewarded" node as a single "google" entry, with no priority list.
        /// </summary>
        public static string RewardADID = "ca-app-pub-XXXXXXXXXXXXXXXX/REWARDED_AD_UNIT_ID";


        /// <summary>
        /// Sent to Java as its int: Top is 1 and Bottom is 2.
        /// </summary>
        public enum BannerPosition
        {
            Top = 1,
            Bottom
        }

        /// <summary>
        /// Sent to Java as its int: Banner_Smart is 1, Banner_Height_50 is 2 and Banner_Height_90
        /// is 3.
        /// </summary>
        public enum BannerSize
        {
            Banner_Smart = 1,
            Banner_Height_50,
            Banner_Height_90
        }

        private AndroidJavaClass admanager;
        /// <summary>
        /// Banner wrapper created in initialAdManager. ShowBanner, SetBannerVisibility and CleanUp
        /// call it directly, so it must not be null when they run.
        /// </summary>
        private AndroidJavaObject adview;
        /// <summary>
        /// Java interstitial fetched by the "inter" key. The interstitial methods return early or
        /// log when it is null.
        /// </summary>
        private AndroidJavaObject interad;
        public InterstitialAdListener interadListener;
        public BannerAdListener bannerListener;
        public RewardedVideoAdListener rewardListener;

        /// <summary>
        /// Read only in initialAdManager, so a size set after initialize is never sent to Java.
        /// </summary>
        private BannerSize preferedBannerSize;
        /// <summary>
        /// Starts signaled. Each blocking method resets it, posts a runnable that sets it, and then
        /// waits on it. Since all of them share this one event, only one blocking call may be in
        /// flight at a time.
        /// </summary>
        private ManualResetEvent _mre = new ManualResetEvent(true);

        /// <summary>
        /// Defaults to the smart banner until setPreferedBannerSize changes it.
        /// </summary>
        public ConfigUtilityClient()
        {
            preferedBannerSize = BannerSize.Banner_Smart;
        }

        public void setPreferedBannerSize(BannerSize size)
        {
            preferedBannerSize = size;
        }

        /// <summary>
        /// The config step runs before the ad manager step, so the Java side has the local JSON and
        /// parsers before AdManager is touched.
        /// </summary>
        public void initialize()
        {
            AndroidJNIHelper.debug = false;
            var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            initialConfigUtility(activity);
            initialAdManager(activity);
        }

        /// <summary>
        /// Builds {"ad":{"banner":{"type":"priority","ad":[facebook, google]},"inter":{same
        /// shape},"_rewarded":{"type":"google","id":...}}}. Each list puts the facebook ID first
        /// and the google ID second, and the string is logged before it is returned.
        /// </summary>
        string getLocalConfig()
        {
            JSONObject entries = new JSONObject();
            JSONObject entry = new JSONObject();
            entry.AddField("type", "facebook");
            entry.AddField("id", fbbanner);
            entries.Add(entry);
            entry = new JSONObject();
            entry.AddField("type", "google");
            entry.AddField("id", BannerADID[0]);
            entries.Add(entry);
            JSONObject bannerpriority = new JSONObject();
            bannerpriority.AddField("type", "priority");
            bannerpriority.AddField("ad", entries);
            entries = new JSONObject();
            entry = new JSONObject();
            entry.AddField("type", "facebook");
            entry.AddField("id", fbinter);
            entries.Add(entry);
            entry = new JSONObject();
            entry.AddField("type", "google");
            entry.AddField("id", InterADID[0]);
            entries.Add(entry);
            JSONObject interpriority = new JSONObject();
            interpriority.AddField("type", "priority");
            interpriority.AddField("ad", entries);
            JSONObject reward = new JSONObject();
            reward.AddField("type", "google");
            reward.AddField("id", RewardADID);
            
            JSONObject ad = new JSONObject();
            ad.AddField("banner", bannerpriority);
            ad.AddField("inter", interpriority);
            ad.AddField("_rewarded", reward);
            JSONObject ret = new JSONObject();
            ret.AddField("ad", ad);
            Debug.Log(ret.ToString());
            return ret.ToString();
        }

        /// <summary>
        /// Registers four ad parsers in an ArrayList, then calls initialize on the Java singleton
        /// with the activity, a domain string, the local JSON and that list. checkConfigUD is
        /// called after initialize.
        /// </summary>
        private void initialConfigUtility(AndroidJavaObject activity)
        {
            AndroidJavaClass configUtility = new AndroidJavaClass("com.utility.ConfigUtility");
            AndroidJavaObject instance = configUtility.CallStatic<AndroidJavaObject>("getInstance");
            AndroidJavaObject list = new AndroidJavaObject("java.util.ArrayList");
            AndroidJavaObject googleParser = new AndroidJavaObject("com.utility.ad.google.GoogleAdAdParser");
            // add returns a Java boolean, so each add call is typed Call<bool>.
            list.Call<bool>("add", googleParser);
            AndroidJavaObject priorityParser = new AndroidJavaObject("com.utility.ad.parser.PriorityAdParser");
            list.Call<bool>("add", priorityParser); 
            AndroidJavaObject fbParser = new AndroidJavaObject("com.utility.ad.facebook.FacebookAdParser");
            list.Call<bool>("add", fbParser);

            AndroidJavaObject chartboostParser = new AndroidJavaObject("com.utility.ad.chartboost.ChartboostAdParser");
            list.Call<bool>("add", chartboostParser);
               
            instance.Call("initialize", activity, "miritec.com", getLocalConfig(), list);
            instance.Call("checkConfigUD", activity);
        }

        /// <summary>
        /// setPreferedBannerSize is sent before the interstitial and banner objects are created, so
        /// they can use it. The three listeners are made here and handed to Java later by the load
        /// calls.
        /// </summary>
        private void initialAdManager(AndroidJavaObject activity)
        {
            admanager = new AndroidJavaClass("com.utility.ad.AdManager");
            admanager.CallStatic("setPreferedBannerSize", (int)preferedBannerSize);
            interadListener = new InterstitialAdListener();
            bannerListener = new BannerAdListener();
            rewardListener = new RewardedVideoAdListener();
            interad = admanager.CallStatic<AndroidJavaObject>("getInterstitialAd", "inter");
            // The banner wrapper is bound to the "banner" config key and the activity.
            adview = new AndroidJavaObject("com.utility.unity.plugin.AdViewClient", "banner", activity, 2);
            // The lifecycle calls run in Android order on the UI thread. This method does not wait
            // for them.
            activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                admanager.CallStatic("onCreate", activity);
                admanager.CallStatic("onStart", activity);
                admanager.CallStatic("onResume", activity);
            }));
        }
        

        /// <summary>
        /// Does nothing before initialize. Load results come back through interadListener's events,
        /// not a return value.
        /// </summary>
        public void LoadInterstitial()
        {
            if (null != interad)
            {
                  var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                  var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                  activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
                 {
                     interad.Call("load", interadListener);
                 }));
            }

        }

        /// <summary>
        /// Blocks the calling thread until the UI thread has read isLoaded. placeid is not passed
        /// on.
        /// </summary>
        public bool IsInterstitialLoaded(int placeid)
        {
            if (interad == null)
            {
                Debug.Log("initial error");
                return false;
            }
  
                   // The event is reset before posting, so the WaitOne below cannot pass on a
                   // signal left from an earlier call.
                   _mre.Reset();
                   
                   bool loaded = false;
                   var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                   var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                   activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
                  {
                       loaded = interad.Call<bool>("isLoaded");
                       _mre.Set();
                  }));
                   _mre.WaitOne();
                   return loaded;
        }
        

        /// <summary>
        /// Shows the interstitial for the "inter" key and placeid on the UI thread, then returns
        /// Java's result after the wait. It returns false without waiting when initialize has not
        /// run.
        /// </summary>
        public bool ShowInterstitial(int placeid)
        {
            if (interad == null)
            {
                Debug.Log("initial error");
                return false;
            }
                   _mre.Reset();
                   bool succ = false;
                   var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                   var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                   activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
                  {
                       succ = admanager.CallStatic<bool>("showInterAd", "inter", placeid);
                       // Logs the show result as "true" or "false" through testEvent before the
                       // caller is released.
                       testEvent.Gaevent("加载成功:" + (succ == false ? "false" : "true"));
                       _mre.Set();
                  }));
                   _mre.WaitOne(); 
                   return succ;
        }
        

        /// <summary>
        /// Runs on the calling thread, with no UI-thread post. The position is set before load, so
        /// it applies to the banner that load brings in. placeid is not passed on.
        /// </summary>
        public void ShowBanner(int placeid, BannerPosition pos)
        {
            adview.Call("setPosition", (int)pos);
            adview.Call("load", bannerListener);

        }

        /// <summary>
        /// Passes the flag straight to the Java banner wrapper on the calling thread.
        /// </summary>
        public void SetBannerVisibility(bool show)
        {
            adview.Call("setVisibility", show);
        }

     

        /// <summary>
        /// Unlike the interstitial checks, this has no null guard. admanager must have been set by
        /// initialize, or the posted runnable throws and the wait never ends.
        /// </summary>
        public bool IsRewardLoaded()
        {
            _mre.Reset();
                   
                   bool loaded = false;
                   var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                   var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                   activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
                  {
                       loaded = admanager.CallStatic<bool>("isRewardAdLoaded");
                       _mre.Set();
                  }));
                   _mre.WaitOne();
                   return loaded;
        }
        

        /// <summary>
        /// Results arrive through rewardListener's events.
        /// </summary>
        public void LoadRewardVideo()
        {
             var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
             var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
             activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                 admanager.CallStatic("loadRewardAd",rewardListener);
            }));
        }

        /// <summary>
        /// Blocks until Java's showReward returns on the UI thread. True or false is Java's answer,
        /// and the reward itself comes later through OnFinishWithReward.
        /// </summary>
        public bool ShowRewardAd()
        {
            _mre.Reset();
                   
                   bool show = false;
                   var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                   var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                   activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
                  {
                      show= admanager.CallStatic<bool>("showReward");
                       _mre.Set();
                  }));
                   _mre.WaitOne();
                   return show;
        }

        /// <summary>
        /// Destroys the banner on the calling thread first. Then it runs the pause, stop and
        /// destroy lifecycle calls on the UI thread, the reverse of initialAdManager's order, and
        /// blocks until they finish.
        /// </summary>
        public void CleanUp()
        {
          
            adview.Call("destroy");
            
            _mre.Reset();
            var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                admanager.CallStatic("onPause", activity);
                admanager.CallStatic("onStop", activity);
                admanager.CallStatic("onDestroy", activity);
                _mre.Set();
            }));
            _mre.WaitOne();
        }
        
      
    }

    /// <summary>
    /// The Java side calls these methods by name through the proxy, so the method names and
    /// parameter lists must match the Java interface. A C# event is raised only when it has
    /// subscribers.
    /// </summary>
    public class InterstitialAdListener : AndroidJavaProxy {
        public InterstitialAdListener() : base("com.utility.ad.interstitial.InterstitialAdListener") {}

        public event EventHandler<EventArgs> OnSuccess;

        public event EventHandler<EventArgs> OnFailure;

        public event EventHandler<EventArgs> OnShow;

        public event EventHandler<EventArgs> OnClick;

        public event EventHandler<EventArgs> OnDismiss;
        
        public void onSuccess(AndroidJavaObject interstitialAd) {
            Debug.Log("inter ad loaded");
            if (OnSuccess != null) {
                OnSuccess(this, EventArgs.Empty);
            }
        }
        
        public void onFailure(AndroidJavaObject interstitialAd) {
            Debug.Log("inter ad failed to load");
            if (OnFailure != null) {
                OnFailure(this, EventArgs.Empty);
            }
        }
        
        /// <summary>
        /// This is the only callback that passes data on: Java's source and id are wrapped in
        /// AdLoadedEventArgs, while the others send EventArgs.Empty.
        /// </summary>
        public void onShow(AndroidJavaObject interstitialAd,string source,string id) {
            if (OnShow != null) {
                AdLoadedEventArgs eventArgs = new AdLoadedEventArgs();
                eventArgs.Source = source;
                eventArgs.Id = id;
                OnShow(this, eventArgs);
            }
        }
        
        void onClick(AndroidJavaObject interstitialAd) {
            if (OnClick != null) {
                OnClick(this, EventArgs.Empty);
            }
        }
        
        public void onDismiss(AndroidJavaObject interstitialAd) {
            
            if (OnDismiss != null) {
                OnDismiss(this, EventArgs.Empty);
            }
        }
    }

      /// <summary>
      /// Same shape as InterstitialAdListener, plus onFinishWithReward for the rewarded-video
      /// interface.
      /// </summary>
      public class RewardedVideoAdListener : AndroidJavaProxy {
        public RewardedVideoAdListener() : base("com.utility.ad.rewarded.RewardedAdListener") {}

        public event EventHandler<EventArgs> OnSuccess;

        public event EventHandler<EventArgs> OnFailure;

        public event EventHandler<EventArgs> OnShow;

        public event EventHandler<EventArgs> OnFinishWithReward;

        public event EventHandler<EventArgs> OnClick;

        public event EventHandler<EventArgs> OnDismiss;
        
        public void onSuccess(AndroidJavaObject interstitialAd) {
            Debug.Log("inter ad loaded");
            if (OnSuccess != null) {
                OnSuccess(this, EventArgs.Empty);
            }
        }
        
        public void onFailure(AndroidJavaObject interstitialAd) {
            Debug.Log("inter ad failed to load");
            if (OnFailure != null) {
                OnFailure(this, EventArgs.Empty);
            }
        }
        
        public void onShow(AndroidJavaObject interstitialAd,string source,string id) {
            if (OnShow != null) {
                AdLoadedEventArgs eventArgs = new AdLoadedEventArgs();
                eventArgs.Source = source;
                eventArgs.Id = id;
                OnShow(this, eventArgs);
            }
        }
        
        /// <summary>
        /// Raises OnFinishWithReward, the event to grant a reward on, separate from OnDismiss.
        /// </summary>
        void onFinishWithReward(AndroidJavaObject interstitialAd) {
            if (OnFinishWithReward != null) {
                OnFinishWithReward(this, EventArgs.Empty);
            }
        }

        void onClick(AndroidJavaObject interstitialAd) {
            if (OnClick != null) {
                OnClick(this, EventArgs.Empty);
            }
        }
        
        public void onDismiss(AndroidJavaObject interstitialAd) {
            
            if (OnDismiss != null) {
                OnDismiss(this, EventArgs.Empty);
            }
        }
    }
}
