// Stand-in for the Android device and the Java classes that the game names through Unity's
// bridge (not Android): the activity with a UI thread of its own, intents that are logged when
// started, real file checks, content uris and the telephony country.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static android.app.Activity currentActivity = new android.app.Activity();
    }
}

namespace android.app
{
    public class Activity
    {
        readonly BlockingCollection<AndroidJavaRunnable> posted = new BlockingCollection<AndroidJavaRunnable>();

        public Activity()
        {
            new Thread(() =>
            {
                foreach (AndroidJavaRunnable runnable in posted.GetConsumingEnumerable())
                {
                    runnable();
                }
            }) { IsBackground = true, Name = "UI thread" }.Start();
        }

        /// <summary>Runs each runnable in order on the UI thread.</summary>
        public void runOnUiThread(AndroidJavaRunnable runnable)
        {
            posted.Add(runnable);
        }

        public void startActivity(android.content.Intent intent)
        {
            // Only logs the intent, where Android would start the activity it names.
            Debug.Log("startActivity " + intent);
        }

        public object getSystemService(string name)
        {
            // Only the telephony service exists here, and any other name gives null, where Android
            // returns its other services.
            return name == android.content.Context.TELEPHONY_SERVICE ? new android.telephony.TelephonyManager() : null;
        }
    }
}

namespace android.telephony
{
    public class TelephonyManager
    {
        public string getNetworkCountryIso()
        {
            // A fixed country code, where Android reports the current network's.
            return "us";
        }
    }
}

namespace android.content
{
    public static class Context
    {
        public const string TELEPHONY_SERVICE = "phone";
    }

    public class Intent
    {
        public const string ACTION_SEND = "android.intent.action.SEND";
        public const string EXTRA_TITLE = "android.intent.extra.TITLE";
        public const string EXTRA_TEXT = "android.intent.extra.TEXT";
        public const string EXTRA_SUBJECT = "android.intent.extra.SUBJECT";
        public const string EXTRA_STREAM = "android.intent.extra.STREAM";
        public const int FLAG_GRANT_READ_URI_PERMISSION = 1;

        string action;
        string type;
        int flags;
        readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent setAction(string action)
        {
            this.action = action;
            return this;
        }

        public Intent setType(string type)
        {
            this.type = type;
            return this;
        }

        public Intent putExtra(string name, object value)
        {
            extras[name] = value;
            return this;
        }

        public Intent addFlags(int flags)
        {
            this.flags |= flags;
            return this;
        }

        public override string ToString()
        {
            return "Intent { act=" + action + " typ=" + type + " flg=" + flags + " extras={"
                + string.Join(", ", extras.Select(extra => extra.Key + "=" + extra.Value)) + "} }";
        }
    }
}

namespace android.support.v4.content
{
    public static class FileProvider
    {
        public static Uri getUriForFile(android.app.Activity context, string authority, java.io.File file)
        {
            // Builds the uri from the authority and the file name alone and returns a System.Uri.
            // Android's FileProvider returns an android.net.Uri and throws when the file lies
            // outside its configured paths.
            return new Uri("content://" + authority + "/" + System.IO.Path.GetFileName(file.path));
        }
    }
}

namespace java.io
{
    public class File
    {
        internal readonly string path;

        public File(string path)
        {
            this.path = path;
        }

        public bool exists()
        {
            return System.IO.File.Exists(path);
        }
    }
}

namespace java.util
{
    public class ArrayList : List<object>
    {
        public bool add(object item)
        {
            Add(item);
            return true;
        }
    }
}
