// Stand-in for the Heyzap ads SDK: no ad is ever available; answers reach the display listener on a later frame.
using System.Collections.Generic;
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        /// <summary>
        /// Ignores the publisher id and options and starts no SDK; it only creates the receiver
        /// that later delivers answers.
        /// </summary>
        public static void Start(string publisher_id, int options) { HZIncentivizedAd.InitReceiver(); }

        public static bool OnBackPressed() => false;
    }

    public class HZIncentivizedAd : MonoBehaviour
    {
        public delegate void AdDisplayListener(string state, string tag);
        public static AdDisplayListener displayListener;
        static HZIncentivizedAd receiver;
        readonly Queue<string> answers = new Queue<string>();

        internal static void InitReceiver()
        {
            if (receiver) return;
            GameObject go = new GameObject("HZIncentivizedAd");
            DontDestroyOnLoad(go);
            receiver = go.AddComponent<HZIncentivizedAd>();
        }

        public static void SetDisplayListener(AdDisplayListener listener) { displayListener = listener; }

        public static void Fetch() { Answer("fetch_failed"); }

        /// <summary>
        /// Always false, because no fetch ever succeeds in this stub.
        /// </summary>
        public static bool IsAvailable() => false;

        public static void Show() { Answer("failed"); }

        static void Answer(string state) { InitReceiver(); receiver.answers.Enqueue(state); }

        void Update()
        {
            for (int n = answers.Count; n > 0; n--)
            {
                string state = answers.Dequeue();
                if (displayListener != null) displayListener(state, "");
            }
        }
    }

    public static class HZInterstitialAd
    {
        public static void Show() { Debug.Log("HZInterstitialAd.Show: no ad available"); }
    }
}
