using UnityEngine;
using System;

namespace ConfigUtility
{
    /// <summary>
    /// The source and id of the ad that was shown, as the plugin reports them to onShow.
    /// </summary>
    public class AdLoadedEventArgs : EventArgs
    {
        public string Source;
        public string Id;
    }

    /// <summary>
    /// Receives the native banner callbacks. The method names must match the Java interface,
    /// because the proxy dispatches by name.
    /// </summary>
    public class BannerAdListener : AndroidJavaProxy {
        public BannerAdListener() : base("com.utility.ad.banner.BannerAdListener") {}

        public event EventHandler<EventArgs> OnSuccess;

        public event EventHandler<EventArgs> OnFailure;

        public event EventHandler<EventArgs> OnClick;

        public void onSuccess(AndroidJavaObject bannerAd) {
            Debug.Log("banner ad loaded");
            if (OnSuccess != null) {
                OnSuccess(this, EventArgs.Empty);
            }
        }

        public void onFailure(AndroidJavaObject bannerAd) {
            Debug.Log("banner ad failed to load");
            if (OnFailure != null) {
                OnFailure(this, EventArgs.Empty);
            }
        }

        void onClick(AndroidJavaObject bannerAd) {
            if (OnClick != null) {
                OnClick(this, EventArgs.Empty);
            }
        }
    }
}
