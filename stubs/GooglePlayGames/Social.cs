// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms) and the Google Play Games
// plugin (GooglePlayGames): a sign-in stand-in with no network, written from the game's callers.
// The device's account is a local user that a test or the player sets with Social.SetLocalUser(id, name)
// (stand-in only); with no account (id null, the default) signing in is cancelled.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    /// The one local user of this stand-in: signs in (at once, no network) when an account is set.
    internal sealed class LocalUserStandIn : ILocalUser
    {
        internal string accountId, accountName;
        public bool authenticated { get; internal set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = accountId != null;
            Debug.Log("Social: sign-in " + (authenticated ? "as " + accountId + " (" + accountName + ")" : "cancelled"));
            callback?.Invoke(authenticated);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static readonly LocalUserStandIn user = new LocalUserStandIn();

        /// Every ReportProgress call, in order (success = the user was signed in).
        public static readonly List<(string id, double progress, bool success)> reported =
            new List<(string id, double progress, bool success)>();

        public static ILocalUser localUser => user;

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = user.authenticated;
            reported.Add((achievementID, progress, ok));
            Debug.Log("Social: ReportProgress " + achievementID + " " + progress + (ok ? "" : " (not signed in)"));
            callback?.Invoke(ok);
        }

        /// Stand-in only: the account the next sign-in uses; a null id makes the sign-in cancelled.
        /// Changing the account signs the current one out.
        public static void SetLocalUser(string id, string name)
        {
            user.accountId = id;
            user.accountName = id == null ? null : (name ?? id);
            user.authenticated = false;
        }

        /// Stand-in only: no account, signed out, no reports.
        public static void ResetStandIn()
        {
            SetLocalUser(null, null);
            reported.Clear();
        }
    }
}

namespace GooglePlayGames
{
    /// Google Play Games as Social's platform: the same local user.
    public sealed class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        PlayGamesPlatform() { }

        /// Makes Google Play Games the Social platform: nothing to switch here, Social already has the one local user.
        public static PlayGamesPlatform Activate() => Instance;

        public ILocalUser localUser => Social.localUser;
    }
}

namespace GooglePlayGames.BasicApi
{
    // Imported by the game, nothing of it is used.
    internal static class BasicApiPlaceholder { }
}
