using System;
using System.Configuration;
using System.IO;

namespace Public
{
    public static partial class PublicVars
    {
        public static long fpCode;
        public static string fpName = string.Empty;
        public static long userPK;
        public static string userName = string.Empty;
        public static string publicConString = string.Empty;

        public static bool hasLock;
        public static string lockServer = string.Empty;
        public static string lockLevel = string.Empty;
        public static string[] lockLevelArray = new string[0];
        public static string lockID = string.Empty;
        public static int onLineUsersCount;

        /// <summary>The SQLite file named by the config file's "database" setting, beside the exe when relative.</summary>
        public static string GetDatabaseFile()
        {
            string file = ConfigurationManager.AppSettings["database"];
            if (string.IsNullOrEmpty(file))
                file = "enterprise.db";
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
        }

        /// <summary>A soft (file) licence is not part of this program: none is ever found.</summary>
        public static void GetSoftLock()
        {
            lockLevel = string.Empty;
        }
    }
}
