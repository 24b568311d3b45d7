/*
 * Lists the deleted vouchers of the current period and restores the ticked ones on accept. Each
 * header is copied back from deletedShHeader into shHeader, and its lines from deletedShBody into
 * shBody, pointing at the new header pk. The kept copies are then removed. If the old voucher
 * number is already used in that period, the restored voucher gets a fresh number from
 * Class1.maxNumberWithFpCode.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Public;
using Public.DBManagement;

namespace Hesabdari
{
    /// <summary>The vouchers kept by Class1.SaveDeletedSanadHesabdari (deletedShHeader/deletedShBody); the ticked ones go back to shHeader and shBody, under a new number when theirs is taken.</summary>
    public class RestoreDeletedSanad : PickerForm
    {
        public RestoreDeletedSanad()
        {
            Text = "بازیابی اسناد حذف شده";
            checkable = true;
            Fill("select pk, code, mabna, date, description from deletedShHeader where fpCode = @fp order by code", "@fp", PublicVars.fpCode);
            grid1.Columns["mabna"].HeaderText = "مبنا";
            grid1.Columns["description"].HeaderText = "شرح";
        }

        protected override bool Accept()
        {
            List<DataRow> rows = CheckedRows();
            if (rows.Count == 0)
                return false;
            foreach (DataRow row in rows)
                Restore(Convert.ToInt64(row["pk"]));
            return true;
        }

        /// <summary>
        /// Works on one deleted voucher. The header goes in first because its new pk is needed for
        /// the lines. The kept rows are deleted only after all inserts have run.
        /// </summary>
        static void Restore(long deletedPK)
        {
            DataRow header = MainAction.PublicSelectParams("select * from deletedShHeader where pk = @pk", "@pk", deletedPK).Rows[0];
            long fpCode = Convert.ToInt64(header["fpCode"]);
            object code = header["code"];
            // Example: a deleted voucher 12 is restored as 12 while no shHeader row of its period
            // has code 12. Otherwise its code becomes the value returned by maxNumberWithFpCode
            // for that period.
            if (MainAction.PublicSelectParams("select pk from shHeader where code = @code and fpCode = @fp", "@code", code, "@fp", fpCode).Rows.Count > 0)
                code = Class1.maxNumberWithFpCode("code", "shheader", fpCode);
            long headerPK = Insert("shHeader", header, "code", code);
            // Each line is inserted with headerPK swapped for the new header's pk. All its other
            // columns are copied as read.
            foreach (DataRow line in MainAction.PublicSelectParams("select * from deletedShBody where headerPK = @pk", "@pk", deletedPK).Rows)
                Insert("shBody", line, "headerPK", headerPK);
            // The lines go before their header, using the old deleted pk, which the new rows no
            // longer carry.
            MainAction.Execute("delete from deletedShBody where headerPK = @pk", PublicVars.publicConString, "@pk", deletedPK);
            MainAction.Execute("delete from deletedShHeader where pk = @pk", PublicVars.publicConString, "@pk", deletedPK);
        }

        /// <summary>Inserts a copy of the row (all columns but pk) into the table, with one column set to the given value; returns the new pk.</summary>
        static long Insert(string table, DataRow row, string column, object value)
        {
            // values alternates a parameter name and its value. With columns code and date it
            // holds "@p1", code, "@p2", date. The loop below takes the names from the even
            // positions.
            List<string> columns = new List<string>();
            List<object> values = new List<object>();
            foreach (DataColumn c in row.Table.Columns)
            {
                // pk is left out of the insert, so the database assigns a new key instead of
                // reusing the kept one.
                if (c.ColumnName.ToLower() == "pk")
                    continue;
                columns.Add("[" + c.ColumnName + "]");
                values.Add("@p" + columns.Count);
                // The column to replace is matched case-insensitively. Every other column takes
                // the kept row's value.
                values.Add(c.ColumnName.ToLower() == column.ToLower() ? value : row[c]);
            }
            List<string> names = new List<string>();
            for (int i = 0; i < values.Count; i += 2)
                names.Add((string)values[i]);
            return MainAction.Execute("insert into " + table + " (" + string.Join(", ", columns) + ") values (" + string.Join(", ", names) + ")", PublicVars.publicConString, values.ToArray());
        }
    }
}
