// Stand-in for the Facebook SDK (a sign-in service): not logged in, and nothing reaches Facebook.
// A run plays Facebook's part through the members marked as the stand-in's own: the account a
// login gets, the answers to Graph queries and the friends an app request reaches.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult { }

    public interface IGraphResult : IResult
    {
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface IAppRequestResult : IResult
    {
        IEnumerable<string> To { get; }
    }

    public interface IShareResult : IResult { }

    class Result : ILoginResult, IGraphResult, IAppRequestResult, IShareResult
    {
        public string RawResult { get; set; }
        public bool Cancelled { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public IEnumerable<string> To { get; set; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string TokenString { get; internal set; }
    }

    public static class FB
    {
        /// <summary>Not Facebook API: the token a login gets; null makes a login fail.</summary>
        public static string StandInAccountToken;

        /// <summary>Not Facebook API: answers a Graph query with its raw result; null means an error.</summary>
        public static Func<string, string> StandInGraph;

        /// <summary>Not Facebook API: the friends an app request reaches; null means the player cancels.</summary>
        public static List<string> StandInInvitedFriends;

        /// <summary>Not Facebook API: the links shared.</summary>
        public static readonly List<Uri> StandInSharedLinks = new List<Uri>();

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        public static void ActivateApp() { }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            if (StandInAccountToken != null) AccessToken.CurrentAccessToken = new AccessToken { TokenString = StandInAccountToken };
            callback(new Result { Cancelled = !IsLoggedIn });
        }

        public static void LogOut() { AccessToken.CurrentAccessToken = null; }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
        {
            string raw = StandInGraph != null ? StandInGraph(query) : null;
            callback(new Result { RawResult = raw });
        }

        public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds,
            int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            var invited = StandInInvitedFriends;
            callback(new Result { To = invited ?? new List<string>(), Cancelled = invited == null, RawResult = invited == null ? "{}" : string.Join(",", invited) });
        }

        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            StandInSharedLinks.Add(contentURL);
        }

        internal static void Reset()
        {
            StandInAccountToken = null;
            StandInGraph = null;
            StandInInvitedFriends = null;
            StandInSharedLinks.Clear();
            AccessToken.CurrentAccessToken = null;
        }
    }

    public static class Utilities
    {
        public static string ToCommaSeparateList(this IEnumerable<string> list) { return string.Join(",", list); }
    }
}
