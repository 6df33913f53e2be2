// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that is not rebuilt: no ad
// ever loads here, so IsReady is false and Show shows nothing.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady()
        {
            return false;
        }

        public static void Show()
        {
        }
    }
}
