/*
 * Lists the period's manual and type 56 vouchers with tick boxes and deletes the ticked ones after
 * one confirmation. For each voucher, a line is written to UsersHistory and a copy is kept by
 * Class1.SaveDeletedSanadHesabdari. Each line's shenavar entries are deleted, then the voucher's
 * images, then the header and its lines. The steps run one voucher at a time, in tick order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using MainDB = Public.DBManagement.MainDB;

namespace Hesabdari
{
    /// <summary>Deletes the ticked vouchers that SanadHesabdari may delete (types 1 and 56), as its delete button does: each is kept for RestoreDeletedSanad first.</summary>
    public class SHDelete : PickerForm
    {
        public SHDelete()
        {
            Text = "حذف گروهی اسناد حسابداری";
            checkable = true;
            Fill("select pk, code, mabna, date, description from shHeader where fpCode = @fp and (type = 1 or type = 56) order by code", "@fp", PublicVars.fpCode);
            grid1.Columns["mabna"].HeaderText = "مبنا";
            grid1.Columns["description"].HeaderText = "شرح";
        }

        protected override bool Accept()
        {
            List<DataRow> rows = CheckedRows();
            if (rows.Count == 0)
                return false;
            // The question shows how many vouchers are ticked. Any answer but Yes leaves
            // everything as it was.
            if (MessageBox.Show("آیا مطمئن هستید که می خواهید " + rows.Count + " سند را حذف نمائید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return false;
            long fpCode = PublicVars.fpCode;
            foreach (DataRow row in rows)
            {
                long pk = Convert.ToInt64(row["pk"]);
                // UsersHistory is one shared record, so it is reset for each voucher before its
                // fields are filled and inserted.
                MainDB.UsersHistory.Reset();
                MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                MainDB.UsersHistory.UsersHistory_description = "حذف سند حسابداری به شماره " + row["code"] + " و شماره مبنای " + row["mabna"] + " و تاریخ " + row["date"];
                MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                MainDB.UsersHistory.UsersHistory_fpCode = fpCode;
                MainDB.UsersHistory.UsersHistory_source = "sanadHesabdari";
                MainDB.UsersHistory.Insert(PublicVars.publicConString);
                // The copy is saved before any delete, while the header and lines still exist to
                // be copied.
                Class1.SaveDeletedSanadHesabdari(pk, fpCode);
                // The shenavar cleanup needs each line's pk, so the lines are read before shBody
                // is deleted.
                foreach (DataRow line in MainAction.PublicSelectParams("select pk from shBody where headerPK = @pk", "@pk", pk).Rows)
                    SodooreAsnad.DeleteShenavarHesabdari(Convert.ToInt64(line["pk"]), 1, fpCode);
                Class1.DeleteImage(pk, "sanadhesabdari", fpCode);
                MainAction.Execute("delete from shHeader where pk = @pk", PublicVars.publicConString, "@pk", pk);
                MainAction.Execute("delete from shBody where headerPK = @pk", PublicVars.publicConString, "@pk", pk);
            }
            return true;
        }
    }
}
