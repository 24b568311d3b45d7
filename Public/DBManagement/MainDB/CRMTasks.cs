/*
 * Holds one CRMTasks row in an instance, unlike the static row classes, so several rows can be
 * filled at once, each object passed as this to Record.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table CRMTasks: set the fields, then Insert.</summary>
    public class CRMTasks
    {
        public long CRMTasks_contactPK, CRMTasks_finished, CRMTasks_fori, CRMTasks_FpCode, CRMTasks_levelPK, CRMTasks_tarhKarPK,
            CRMTasks_userPK;
        public string CRMTasks_copiedOrMoved, CRMTasks_createDateTime, CRMTasks_deadTime, CRMTasks_description,
            CRMTasks_startDateTime;

        public void Reset()
        {
            Record.Reset(typeof(CRMTasks), this);
        }

        /// <summary>
        /// Returns Record.Insert's long result unchanged.
        /// </summary>
        public long Insert(string conString)
        {
            return Record.Insert(typeof(CRMTasks), this, conString);
        }
    }
}
