// Stand-in for the Facebook SDK for Unity (Facebook.Unity), which can't be had here: only what
// FbManager calls. Init initialises at once; ShareLink answers through its callback with a
// completed share (no error, not cancelled, no post id) unless a test sets ShareCancels or ShareError.
using System;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
    }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        // Stand-in only: how the next shares answer.
        public static bool ShareCancels;
        public static string ShareError;

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            if (onInitComplete != null)
                onInitComplete();
        }

        public static void ActivateApp()
        {
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            if (callback != null)
                callback(new ShareResult { Cancelled = ShareCancels, Error = ShareError });
        }

        class ShareResult : IShareResult
        {
            public string Error { get; set; }
            public bool Cancelled { get; set; }
            public string PostId { get; set; }
        }
    }
}
