/*
 * Checks a TINY hardware lock through one shared static Tiny object and records the outcome in
 * PublicVars. CheckLock first calls PublicVars.GetSoftLock and uses the hardware lock only when
 * that leaves lockLevel empty. It then starts the lock over the network when lockServer is longer
 * than seven characters, or locally otherwise, and copies the lock's serial, online users and data
 * partition into PublicVars. Counter repeats the same setup, increments the lock's counter and
 * closes the application once a limit is passed.
 */
using TINYLib;
using Public;
 
namespace Security
{
    public class Lock
    {
        /// <summary>
        /// Both methods use this one instance, so settings made in one persist into calls of the
        /// other.
        /// </summary>
        public static Tiny tiny = new TinyClass();

        /// <summary>
        /// In network mode the limit scales with NTUser: with NTUser 3, the exit happens once
        /// Counter exceeds 1800; locally it is a fixed 600.
        /// </summary>
        public static void Counter()
        {
            if (PublicVars.lockServer.Length > 7)
            {
                tiny.ServerIP = PublicVars.lockServer;
            }
            else
            {
                tiny.Initialize = true;
            }
            tiny.UserPassWord = "USER_PASSWORD_PLACEHOLDER";        
            if (PublicVars.lockServer.Length > 7)
            {

            }
            else
            {
                // Automatic checking is switched on only in local mode.
                tiny.AutoCheckingTiny = true;
            }
            tiny.ShowTinyInfo = true;
            tiny.Counter++;
            if (PublicVars.lockServer.Length > 7)
            {
                if (tiny.Counter > 600 * tiny.NTUser)
                {
                    System.Windows.Forms.MessageBox.Show("کاربر گرامی ، اعتبار قفل شما به پایان رسیده است ، جهت تمدید قفل با شماره تلفن همراه 09120000000 تماس حاصل فرمائید", "توجه", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    System.Windows.Forms.Application.Exit();
                }
            }
            else
            {
                if (tiny.Counter > 600)
                {
                    System.Windows.Forms.MessageBox.Show("کاربر گرامی ، اعتبار قفل شما به پایان رسیده است ، جهت تمدید قفل با شماره تلفن همراه 09120000000 تماس حاصل فرمائید", "توجه", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    System.Windows.Forms.Application.Exit();
                }
            }
        }

        public static void CheckLock()
        {            
            PublicVars.GetSoftLock();
            // A non-empty software lock level counts as having a lock and skips the hardware lock
            // entirely.
            if (PublicVars.lockLevel != string.Empty)
                PublicVars.hasLock = true;
            else
            {                
                if (PublicVars.lockServer.Length > 7)
                {
                    tiny.ServerIP = PublicVars.lockServer;
                    tiny.NetWorkINIT = true;
                    // hasLock starts true here and is cleared by the later error-code and
                    // SpecialID checks.
                    PublicVars.hasLock = true;
                }
                else
                {
                    tiny.Initialize = true;
                    PublicVars.hasLock = true;
                }
                if (tiny.TinyErrCode != 0)
                    PublicVars.hasLock = false;

                tiny.UserPassWord = "USER_PASSWORD_PLACEHOLDER";
                if (PublicVars.lockServer.Length > 7)
                {

                }
                else
                {
                    tiny.AutoCheckingTiny = true;
                }

                tiny.ShowTinyInfo = true;

                if (tiny.TinyErrCode != 0)
                    PublicVars.hasLock = false;

                if (tiny.SpecialID != "SPECIAL_ID_PLACEHOLDER")
                    PublicVars.hasLock = false;

                // lockID is left empty whenever any check has failed.
                if (PublicVars.hasLock)
                    PublicVars.lockID = tiny.SerialNumber;
                else
                    PublicVars.lockID = string.Empty;
                // These fields are assigned even when hasLock is false.
                PublicVars.onLineUsersCount = tiny.OnLineUsers;
                PublicVars.lockLevel = tiny.DataPartition;
                PublicVars.lockLevelArray = Class1.GetLockLevels(PublicVars.lockLevel);
            }
        }

    }
}
