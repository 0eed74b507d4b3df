// Stand-in for the video ads SDK (UnityEngine.Advertisements): a plain local stand-in. An ad is
// always ready, and a shown ad reports Finished, the viewer having watched it through.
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
        public static bool IsReady() { return true; }

        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("Ad shown: " + zoneId);
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(ShowResult.Finished);
            }
        }
    }
}
