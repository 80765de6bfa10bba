// Stand-in for the Facebook SDK (Facebook.Unity: FB and its result types): a sign-in service,
// plain. Init succeeds, the device's one user logs in, and a shared link is posted; each answers
// on the next frame, as the SDK's answers come back later. Logging out is at once. A fresh engine
// is a fresh run of the game: not logged in.
using System;
using System.Collections.Generic;
using UnityStandIn;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult { }

    public interface IShareResult : IResult { }

    public static class FB
    {
        class Result : ILoginResult, IShareResult
        {
            public string Error { get { return null; } }
            public bool Cancelled { get { return false; } }
        }

        static FB() { Engine.Resetting += () => IsLoggedIn = false; }

        public static bool IsLoggedIn { get; private set; }

        public static void Init(InitDelegate onInitComplete = null)
        {
            Engine.Answer(() => onInitComplete?.Invoke());
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            Engine.Answer(() =>
            {
                IsLoggedIn = true;
                callback?.Invoke(new Result());
            });
        }

        public static void LogOut() { IsLoggedIn = false; }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Engine.Answer(() => callback?.Invoke(new Result()));
        }
    }
}
