using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using Public.DBManagement;

namespace Public
{
    public partial class Class1
    {
        /// <summary>Inserts a copy of a row into a table with the same columns (the pk left to the database), some values replaced: column, value, ...</summary>
        static long CopyRow(string table, DataRow row, params object[] replace)
        {
            List<string> columns = new List<string>();
            List<object> values = new List<object>();
            foreach (DataColumn c in row.Table.Columns)
            {
                if (c.ColumnName.ToLower() == "pk")
                    continue;
                int i = Array.FindIndex(replace, o => o is string && ((string)o).ToLower() == c.ColumnName.ToLower());
                columns.Add(c.ColumnName);
                values.Add("@p" + columns.Count);
                values.Add(i >= 0 && i % 2 == 0 ? replace[i + 1] : row[c]);
            }
            List<string> names = new List<string>();
            for (int i = 0; i < values.Count; i += 2)
                names.Add((string)values[i]);
            return MainAction.Execute("insert into " + table + " ([" + string.Join("], [", columns) + "]) values (" + string.Join(", ", names) + ")", PublicVars.publicConString, values.ToArray());
        }

        /// <summary>A text of a row's filled columns, "column: value" joined by " | ", for the users' history.</summary>
        public static string HistorySubmit(string table, long pk, string mode)
        {
            DataTable dt = MainAction.PublicSelectParams("select * from [" + table.Replace("]", "") + "] where pk = @pk", "@pk", pk);
            if (dt.Rows.Count == 0)
                return string.Empty;
            List<string> parts = new List<string>();
            foreach (DataColumn c in dt.Columns)
                if (!(dt.Rows[0][c] is byte[]) && dt.Rows[0][c].ToString().Trim() != string.Empty)
                    parts.Add(c.ColumnName + ": " + dt.Rows[0][c]);
            return string.Join(" | ", parts);
        }

        /// <summary>Copies an invoice (header and lines) into a new invoice of another type, today, with the next code of that type, and posts its vouchers as its own screen does.</summary>
        public static void CopyFactor(long factorPK, long fpCode, string factorType)
        {
            DataTable header = MainAction.PublicSelectParams("select * from factorHeader where pk = @pk", "@pk", factorPK);
            if (header.Rows.Count == 0)
                return;
            long newPK = CopyRow("factorHeader", header.Rows[0], "factorType", factorType, "code", maxNumberFactor(factorType, fpCode), "date", GetCurrentDate(), "time", GetCurrentTime(), "fpCode", fpCode, "relatedFactor", factorPK, "userPK", PublicVars.userPK);
            foreach (DataRow r in MainAction.PublicSelectParams("select * from factorBody where headerCode = @pk", "@pk", factorPK).Rows)
                CopyRow("factorBody", r, "headerCode", newPK, "fpCode", fpCode);
            TablesRec.factorHeaderRec(newPK, "insert", fpCode);
            SodooreAsnad sa = new SodooreAsnad();
            DataTable shenavar = MakeStringToShenavar(header.Rows[0]["shenavar"].ToString());
            switch (factorType)
            {
                case "foroosh": sa.SodooreAsnadForoosh(newPK, shenavar); break;
                case "kharid": sa.SodooreAsnadKharid(newPK, shenavar); break;
                case "bforoosh": sa.SodooreAsnadBForoosh(newPK, shenavar); break;
                case "bkharid": sa.SodooreAsnadBKharid(newPK, shenavar); break;
                case "pamani": sa.SodooreAsnadPAmani(newPK, shenavar); break;
                case "damani": sa.SodooreAsnadDAmani(newPK, shenavar); break;
            }
            SuccessMessage();
        }

        /// <summary>Copies a voucher as a new hand-made draft of today; gives { its code, its mabna number }.</summary>
        public static long[] CopySanad(long headerPK, long fpCode)
        {
            DataTable header = MainAction.PublicSelectParams("select * from shheader where pk = @pk", "@pk", headerPK);
            long code = maxNumberWithFpCode("code", "shheader", fpCode), mabna = maxNumberWithFpCode("mabna", "shheader", fpCode);
            if (header.Rows.Count == 0)
                return new long[] { 0, 0 };
            long newPK = CopyRow("shheader", header.Rows[0], "code", code, "mabna", mabna, "date", GetCurrentDate(), "time", GetCurrentTime(), "status", 2, "type", 1, "fpCode", fpCode);
            foreach (DataRow r in MainAction.PublicSelectParams("select * from shbody where headerPK = @pk", "@pk", headerPK).Rows)
                CopyRow("shbody", r, "headerPK", newPK, "status", 2, "type", 1, "fpCode", fpCode);
            return new long[] { code, mabna };
        }

        /// <summary>Keeps a copy of a voucher about to be deleted in deletedShHeader and deletedShBody, from where it can be restored.</summary>
        public static void SaveDeletedSanadHesabdari(long headerPK, long fpCode)
        {
            DataTable header = MainAction.PublicSelectParams("select * from shheader where pk = @pk", "@pk", headerPK);
            if (header.Rows.Count == 0)
                return;
            long newPK = CopyRow("deletedShHeader", header.Rows[0]);
            foreach (DataRow r in MainAction.PublicSelectParams("select * from shbody where headerPK = @pk", "@pk", headerPK).Rows)
                CopyRow("deletedShBody", r, "headerPK", newPK);
        }

        /// <summary>Removes what refers to a cheque (its lines in receipts, payments and returns); the caller deletes the cheque itself.</summary>
        public static void DeleteChequeCompletely(long chequePK, long fpCode)
        {
            foreach (string table in new string[] { "daryaftCheque", "pardakhtChequeCustomer", "pardakhtChequeUS", "bargashtChequeCustomer", "bargashtChequeUS" })
                MainAction.Execute("delete from " + table + " where chequePK = @c", PublicVars.publicConString, "@c", chequePK);
        }

        /// <summary>Keeps the pictures of a document (images table); "edit" replaces the kept ones.</summary>
        public static void SaveImage(DataTable images, long sourcePK, string source, long fpCode, string mode)
        {
            if (mode == "edit")
                DeleteImage(sourcePK, source, fpCode);
            if (images == null || !images.Columns.Contains("image"))
                return;
            foreach (DataRow r in images.Rows)
                if (r.RowState != DataRowState.Deleted && r["image"] is byte[])
                    MainAction.Execute("insert into images (source, sourcePK, fpCode, image) values (@s, @sp, @fp, @i)", PublicVars.publicConString, "@s", source, "@sp", sourcePK, "@fp", fpCode, "@i", r["image"]);
        }

        /// <summary>The kept pictures of a document: rows with an "image" column.</summary>
        public static DataTable GetImage(long sourcePK, string source, long fpCode)
        {
            return MainAction.PublicSelectParams("select pk, image from images where source = @s and sourcePK = @sp and fpCode = @fp order by pk", "@s", source, "@sp", sourcePK, "@fp", fpCode);
        }

        public static void DeleteImage(long sourcePK, string source, long fpCode)
        {
            MainAction.Execute("delete from images where source = @s and sourcePK = @sp and fpCode = @fp", PublicVars.publicConString, "@s", source, "@sp", sourcePK, "@fp", fpCode);
        }

        /// <summary>Writes bytes to a file in a folder, creating the folder.</summary>
        public static void ConvertByteToFile(string folder, string fileName, byte[] bytes)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, fileName), bytes);
        }

        /// <summary>Adds a contact with its ledger account one level under the default contacts accounts (ContactsDefCodes).
        /// After the names come the other fields in the callers' order: [1] address, [4] mobile, [12] type, [14] gender,
        /// [40] address and [41] telephone (long lists only); the last is the fiscal period.</summary>
        public static long CreateContact(long group1PK, long group2PK, long code, string haName, string haFamily, string hoName, params object[] fields)
        {
            Func<int, string> field = i => i < fields.Length - 1 ? Convert.ToString(fields[i]) : string.Empty;
            long fpCode = Convert.ToInt64(fields[fields.Length - 1]);
            string name = (haName + " " + haFamily + " " + hoName).Trim();
            long[] codes = new long[6];
            DataTable def = MainAction.PublicSelectParams("select kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4 from ContactsDefCodes where fpCode = @fp", "@fp", fpCode);
            if (def.Rows.Count > 0)
            {
                for (int i = 0; i < 6; i++)
                    codes[i] = def.Rows[0][i] == DBNull.Value ? 0 : Convert.ToInt64(def.Rows[0][i]);
                int level = LastLevel(codes) + 1;
                if (level > 0 && level < 6)
                    codes = CreateMaliCodes3(codes[0], codes[1], codes[2], codes[3], codes[4], codes[5], maxNumberWithFpCode("code", levels[level], fpCode), name, "contacts", code, fpCode);
            }
            string address = field(1) != string.Empty ? field(1) : field(40);
            return MainAction.Execute("insert into contacts (group1PK, group2PK, code, haName, haFamily, hoName, haHomeAddress, haMobile, type, haGender, haHomeTel, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4, createDate, createUserPK, fpCode) " +
                "values (@g1, @g2, @c, @n, @f, @o, @a, @m, @t, @g, @tel, @k, @mo, @t1, @t2, @t3, @t4, @d, @u, @fp)", PublicVars.publicConString,
                "@g1", group1PK, "@g2", group2PK, "@c", code, "@n", haName, "@f", haFamily, "@o", hoName, "@a", address, "@m", field(4), "@t", field(12), "@g", field(14), "@tel", field(41),
                "@k", codes[0], "@mo", codes[1], "@t1", codes[2], "@t2", codes[3], "@t3", codes[4], "@t4", codes[5], "@d", GetCurrentDate(), "@u", PublicVars.userPK, "@fp", fpCode);
        }

        /// <summary>Adds a product with the next code: name, serial, barcode, description, then the callers' numbers; [10] is its type and [11] its scale.</summary>
        public void SubmitProduct(string name, string serialNo, string barcode, string description, string technicalNo, int brandPK, string brand2, int salePrice, int minForooshPrice, int buyPrice, int type, int scale, int arzPK, long fpCode)
        {
            MainAction.Execute("insert into products (code, name, serialNo, barcode, description, brandPK, salePrice, minForooshPrice, buyPrice, type, scale, arzPK, fpCode) values (@c, @n, @s, @b, @d, @br, @sp, @mp, @bp, @t, @sc, @a, @fp)", PublicVars.publicConString,
                "@c", maxNumber("code", "products", fpCode), "@n", name, "@s", serialNo, "@b", barcode, "@d", description, "@br", brandPK, "@sp", salePrice, "@mp", minForooshPrice, "@bp", buyPrice, "@t", type, "@sc", scale, "@a", arzPK, "@fp", fpCode);
        }

        /// <summary>The repairman's share (percent) of a service, for the car's model, else for any model (carfixTamirkarPercent, modelPK 0).</summary>
        public double GetCarfixPriceCalcPercent(long userPK, long khedmatPK, long brandPK, long modelPK)
        {
            return Number("select [percent] from carfixTamirkarPercent where userPK = @u and khedmatPK = @k and (modelPK = @m or modelPK = 0) order by modelPK desc limit 1", "@u", userPK, "@k", khedmatPK, "@m", modelPK);
        }
    }
}
