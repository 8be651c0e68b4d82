// Stand-in for the ads service (UnityEngine.Advertisements): not the service. It is supported and
// records its start, but no ad is ever ready here unless a test's own call makes one ready.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static ShowResult? readyAd;

        public static bool isSupported => true;
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode) => isInitialized = true;

        public static bool IsReady() => readyAd != null;

        /// <summary>Hands the ready ad's result to the callback; with no ad ready the show fails.</summary>
        public static void Show(ShowOptions options)
        {
            ShowResult result = readyAd ?? ShowResult.Failed;
            readyAd = null;
            options?.resultCallback?.Invoke(result);
        }

        /// <summary>For tests only: makes one ad ready that ends with the given result.</summary>
        internal static void MakeReady(ShowResult result) => readyAd = result;
    }
}
