// Stand-in for the Android Goodies plugin (DeadMosquito.AndroidGoodies): the package check and
// the mail intent, on the stand-in device.
using System.Collections.Generic;
using android.content;

namespace DeadMosquito.AndroidGoodies
{
    public static class AndroidUtils
    {
        /// <summary>The stand-in device's packages; a test may change them.</summary>
        public static readonly HashSet<string> InstalledPackages = new HashSet<string> { "com.android.vending" };

        public static bool IsPackageInstalled(string package)
        {
            return InstalledPackages.Contains(package);
        }
    }

    public static class AndroidShare
    {
        public static void SendEmail(string[] recipients, string subject, string body, bool withChooser, string chooserTitle)
        {
            Intent intent = new Intent().setAction("android.intent.action.SENDTO").setType("message/rfc822")
                .putExtra("android.intent.extra.EMAIL", string.Join(",", recipients))
                .putExtra(Intent.EXTRA_SUBJECT, subject).putExtra(Intent.EXTRA_TEXT, body);
            if (withChooser)
            {
                intent.putExtra(Intent.EXTRA_TITLE, chooserTitle);
            }
            com.unity3d.player.UnityPlayer.currentActivity.startActivity(intent);
        }
    }
}
