namespace Public
{
    public partial class Class1
    {
        /// <summary>The lock levels are the comma-separated numbers of the dongle's data partition.</summary>
        public static string[] GetLockLevels(string lockLevel)
        {
            if (string.IsNullOrEmpty(lockLevel))
                return new string[0];
            return lockLevel.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        public static bool DetermineLockLevel(int level)
        {
            return System.Array.IndexOf(PublicVars.lockLevelArray, level.ToString()) >= 0;
        }
    }
}
