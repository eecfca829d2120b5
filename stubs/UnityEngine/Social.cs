// Stand-in for the Unity engine's Social API: the default platform never signs in; a plug-in may set Social.Active.
using System;

namespace UnityEngine.SocialPlatforms
{
    public enum UserState
    {
        Online,
        OnlineAndAway,
        OnlineAndBusy,
        Offline,
        Playing
    }

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        bool isFriend { get; }
        UserState state { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        void Authenticate(Action<bool, string> callback);
        bool authenticated { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    // The default platform: no account, every sign-in fails, nothing is reported.
    public sealed class Local : ISocialPlatform
    {
        sealed class User : ILocalUser
        {
            public string userName { get { return ""; } }
            public string id { get { return ""; } }
            public bool isFriend { get { return false; } }
            public UserState state { get { return UserState.Offline; } }
            public Texture2D image { get { return null; } }
            /// <summary>
            /// Sign-in always fails here, unlike Unity's Local platform, which signs in a local
            /// user.
            /// </summary>
            public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
            public void Authenticate(Action<bool, string> callback) { if (callback != null) callback(false, "not signed in"); }
            public bool authenticated { get { return false; } }
        }

        readonly User m_User = new User();

        public ILocalUser localUser { get { return m_User; } }
        /// <summary>
        /// Reports always fail here, unlike Unity's Local platform, which keeps them locally and
        /// reports success.
        /// </summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) { if (callback != null) callback(false); }
        public void ReportScore(long score, string board, Action<bool> callback) { if (callback != null) callback(false); }
        public void ShowAchievementsUI() { }
        public void ShowLeaderboardUI() { }
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        static ISocialPlatform s_Active;

        public static ISocialPlatform Active
        {
            get { if (s_Active == null) s_Active = new Local(); return s_Active; }
            set { s_Active = value; }
        }

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }

        internal static void Reset() { s_Active = null; }
    }
}
