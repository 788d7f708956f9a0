// Stand-in for the Facebook SDK for Unity (Facebook.Unity): a sign-in stand-in with no network, written
// from the game's callers and the stand-in contract. The Facebook account is a local user that a test or
// the player sets with FB.SetLocalUser(id, name) (stand-in only); with no account (id null, the default)
// a login is cancelled. FB.API answers "/me" with that user's id and name; other queries get an error.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult { }

    internal sealed class FBResult : ILoginResult, IGraphResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
        public AccessToken AccessToken { get; set; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; }
        public string UserId { get; }
        public DateTime ExpirationTime { get; }
        public IEnumerable<string> Permissions { get; }

        internal AccessToken(string tokenString, string userId, IEnumerable<string> permissions)
        {
            TokenString = tokenString;
            UserId = userId;
            ExpirationTime = DateTime.Now.AddDays(60);
            Permissions = permissions;
        }
    }

    public static class FB
    {
        static string accountId, accountName;

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        /// Stand-in only: the Facebook account the next login uses; a null id makes logins cancelled.
        /// Changing the account logs the current one out.
        public static void SetLocalUser(string id, string name)
        {
            accountId = id;
            accountName = id == null ? null : (name ?? id);
            AccessToken.CurrentAccessToken = null;
        }

        /// Stand-in only: not initialised, no account, logged out.
        public static void ResetStandIn()
        {
            SetLocalUser(null, null);
            IsInitialized = false;
        }

        public static void Init(Action onInitComplete = null, Action<bool> onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            if (!IsInitialized) throw new InvalidOperationException("FB.Init() has not been called (Facebook stand-in)");
            var result = new FBResult();
            if (accountId == null)
            {
                result.Cancelled = true;
                result.RawResult = "{\"cancelled\":true}";
                result.ResultDictionary["cancelled"] = true;
                Debug.Log("FB: login cancelled");
            }
            else
            {
                var granted = new List<string>(permissions ?? new[] { "public_profile" });
                AccessToken.CurrentAccessToken = new AccessToken("local-token-" + accountId, accountId, granted);
                result.AccessToken = AccessToken.CurrentAccessToken;
                result.ResultDictionary["user_id"] = accountId;
                result.ResultDictionary["access_token"] = result.AccessToken.TokenString;
                result.RawResult = JsonSerializer.Serialize(result.ResultDictionary);
                Debug.Log("FB: logged in as " + accountId + " (" + accountName + ")");
            }
            callback?.Invoke(result);
        }

        public static void LogOut() => AccessToken.CurrentAccessToken = null;

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null,
            IDictionary<string, string> formData = null)
        {
            if (!IsInitialized) throw new InvalidOperationException("FB.Init() has not been called (Facebook stand-in)");
            var result = new FBResult();
            string path = (query ?? "").Split('?')[0].Trim('/');
            if (!IsLoggedIn)
                result.Error = "An active access token must be used to query information about the current user.";
            else if (path != "me" || method != HttpMethod.GET)
                result.Error = "Facebook stand-in answers only GET /me (asked " + method + " " + query + ")";
            else
            {
                result.ResultDictionary["id"] = accountId;
                result.ResultDictionary["name"] = accountName;
                result.RawResult = JsonSerializer.Serialize(result.ResultDictionary);
            }
            if (result.Error != null) result.RawResult = JsonSerializer.Serialize(new { error = result.Error });
            callback?.Invoke(result);
        }
    }
}
