// Stand-in for the Facebook SDK (Facebook.Unity): a plain local stand-in. Init succeeds, login
// signs in a local user with the asked permissions, share and API calls answer success.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        bool Cancelled { get; }
        string Error { get; }
    }

    public interface ILoginResult : IResult { }
    public interface IShareResult : IResult { }
    public interface IGraphResult : IResult { }

    class Result : ILoginResult, IShareResult, IGraphResult
    {
        public bool Cancelled { get { return false; } }
        public string Error { get { return null; } }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; internal set; }
        public IEnumerable<string> Permissions { get; internal set; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        /// <summary>What was shared or posted, for the host to see.</summary>
        public static readonly List<string> Shared = new List<string>();

        static FB()
        {
            Engine.OnReset += () =>
            {
                IsInitialized = false;
                AccessToken.CurrentAccessToken = null;
                Shared.Clear();
            };
        }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            // Init sets the flag and calls onInitComplete at once, and onHideUnity is never
            // called.
            IsInitialized = true;
            onInitComplete();
        }

        public static void ActivateApp() { }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            // No login dialog is shown and login never fails: it signs in "local-user" with the
            // requested permissions, and the result is never cancelled and never carries an error.
            AccessToken.CurrentAccessToken = new AccessToken { UserId = "local-user", Permissions = new List<string>(permissions) };
            callback(new Result());
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
        {
            Shared.Add(contentURL.ToString());
            callback(new Result());
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData)
        {
            Shared.Add(query);
            callback(new Result());
        }
    }
}
