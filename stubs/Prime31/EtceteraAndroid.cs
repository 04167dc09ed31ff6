// Stand-in for the Prime31 Etcetera Android plugin: toasts and alerts go to standard output, notifications are kept in a list.
using System;
using System.Collections.Generic;

namespace Prime31
{
    public class AndroidNotificationConfiguration
    {
        public long secondsFromNow;
        public string title, subtitle, tickerText, extraData;
        public int requestCode;
    }

    public static class EtceteraAndroid
    {
        public static readonly List<AndroidNotificationConfiguration> scheduledNotifications = new List<AndroidNotificationConfiguration>();

        public static void showToast(string text, bool useShortDuration) { Console.WriteLine("Toast: " + text); }

        public static void showAlert(string title, string message, string positiveButton)
        {
            Console.WriteLine("Alert: " + title + " | " + message + " [" + positiveButton + "]");
        }

        /// <summary>
        /// The body is empty, so nothing is hidden. The plugin itself dismisses a visible progress
        /// dialog.
        /// </summary>
        public static void hideProgressDialog() { }

        public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData, int requestCode)
        {
            // The notification is only recorded and printed. It is never posted on the device,
            // however much time passes.
            scheduledNotifications.Add(new AndroidNotificationConfiguration { secondsFromNow = secondsFromNow, title = title, subtitle = subtitle, tickerText = tickerText, extraData = extraData, requestCode = requestCode });
            Console.WriteLine("Notification " + requestCode + " in " + secondsFromNow + " s: " + title + " | " + subtitle);
            return requestCode;
        }

        public static void cancelNotification(int requestCode)
        {
            scheduledNotifications.RemoveAll(n => n.requestCode == requestCode);
            Console.WriteLine("Notification " + requestCode + " cancelled");
        }

        public static void cancelAllNotifications()
        {
            scheduledNotifications.Clear();
            Console.WriteLine("All notifications cancelled");
        }
    }
}
