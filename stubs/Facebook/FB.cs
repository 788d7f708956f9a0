// Stand-in for the Facebook SDK for Unity (Facebook.Unity): a sign-in stand-in with no network, written
// from the game's callers and the stand-in contract. The Facebook account is a local user that a test or
// the player sets with FB.SetLocalUser(id, name) (stand-in only); with no account (id null, the default)
// a login is cancelled.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);

    public interface ILoginResult { }

    internal sealed class LoginResult : ILoginResult { }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; }

        internal AccessToken(string userId) { UserId = userId; }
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

        public static void Init(Action onInitComplete = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            if (!IsInitialized) throw new InvalidOperationException("FB.Init() has not been called (Facebook stand-in)");
            if (accountId == null)
            {
                Debug.Log("FB: login cancelled");
            }
            else
            {
                AccessToken.CurrentAccessToken = new AccessToken(accountId);
                Debug.Log("FB: logged in as " + accountId + " (" + accountName + ")");
            }
            callback?.Invoke(new LoginResult());
        }

        public static void LogOut() => AccessToken.CurrentAccessToken = null;
    }
}
