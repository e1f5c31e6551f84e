// Stand-in for the Heyzap SDK, an ad service: no ad is shown. A fetched video is available; Show
// ends it at once and tells the display listener how it ended.
namespace Heyzap
{
    public static class HeyzapAds
    {
        internal static int options = -1;

        /// <summary>With options 0 the next video is fetched as soon as one is shown.</summary>
        public static void Start(string publisherId, int options) => HeyzapAds.options = options;
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static AdDisplayListener listener;
        static bool available;

        /// <summary>Set by a test's own call: the viewer stops the next videos early.</summary>
        public static bool viewerStopsEarly;

        public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;
        public static void Fetch() => available = true;
        public static bool IsAvailable() => available;

        public static void Show()
        {
            if (!available) return;
            available = false;
            listener?.Invoke(viewerStopsEarly ? "incentivized_result_incomplete" : "incentivized_result_complete", "default");
            if (HeyzapAds.options == 0) Fetch();
        }

        internal static void Clear()
        {
            listener = null;
            available = false;
            viewerStopsEarly = false;
            HeyzapAds.options = -1;
        }
    }
}
