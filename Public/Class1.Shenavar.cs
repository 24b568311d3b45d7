using System;
using System.Collections.Generic;
using System.Data;

namespace Public
{
    // A shenavar (floating tag) is a set of items, each a group and a pk, that a document or line
    // carries besides its accounts. In memory it is a table (group, pk, name, tik); in the database
    // a text of the ticked items, "group:pk" joined by ','.
    public partial class Class1
    {
        public enum ShenavarGroups
        {
            Ashkhas, Sandoq, Bank, Depo, Anbar, Project, costcenter, DaramadCenter, ErtebatSms, FactorVazn,
            Hesabdari, MaliAndBank, Daryaft, Masraf, Pole
        }

        static string GroupName(ShenavarGroups group)
        {
            return group.ToString().ToLower();
        }

        /// <summary>The table with the shenavar columns it lacks added (a new one for null).</summary>
        static DataTable NewShenavar(DataTable tbl = null)
        {
            tbl = tbl ?? new DataTable();
            if (!tbl.Columns.Contains("group"))
                tbl.Columns.Add("group", typeof(string));
            if (!tbl.Columns.Contains("pk"))
                tbl.Columns.Add("pk", typeof(long));
            if (!tbl.Columns.Contains("name"))
                tbl.Columns.Add("name", typeof(string));
            if (!tbl.Columns.Contains("tik"))
                tbl.Columns.Add("tik", typeof(bool));
            return tbl;
        }

        /// <summary>The ticked items as "group:pk,group:pk"; "" when there is none.</summary>
        public static string MakeShenavarToString(DataTable shenavar)
        {
            if (shenavar == null)
                return null;
            List<string> items = new List<string>();
            foreach (DataRow r in shenavar.Rows)
                if (r.RowState != DataRowState.Deleted && (!shenavar.Columns.Contains("tik") || r["tik"] == DBNull.Value || Convert.ToBoolean(r["tik"])))
                    items.Add(r["group"] + ":" + r["pk"]);
            return string.Join(",", items);
        }

        /// <summary>The table of a stored shenavar text ("" and "0" give an empty table).</summary>
        public static DataTable MakeStringToShenavar(string text)
        {
            DataTable tbl = NewShenavar();
            foreach (string item in (text ?? string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = item.Split(':');
                long pk;
                if (parts.Length == 2 && long.TryParse(parts[1], out pk))
                    tbl.Rows.Add(parts[0], pk, string.Empty, true);
            }
            return tbl;
        }

        /// <summary>Ticks the item in the table, adding it when it is not there.</summary>
        public DataTable AddanItemToShenavar(DataTable shenavar, ShenavarGroups group, string name, long pk)
        {
            shenavar = NewShenavar(shenavar);
            foreach (DataRow r in shenavar.Rows)
                if (r.RowState != DataRowState.Deleted && r["group"].ToString() == GroupName(group) && Convert.ToInt64(r["pk"]) == pk)
                {
                    r["tik"] = true;
                    return shenavar;
                }
            shenavar.Rows.Add(GroupName(group), pk, name, true);
            return shenavar;
        }

        /// <summary>Adds an item to a stored shenavar text, once; groupName, when given, is used instead of the group's own name.</summary>
        public string AddanItemtoShenavarString(string text, ShenavarGroups group, string pk, string groupName)
        {
            string item = (groupName != string.Empty ? groupName : GroupName(group)) + ":" + pk;
            List<string> items = new List<string>((text ?? string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            items.Remove("0");
            if (!items.Contains(item))
                items.Add(item);
            return string.Join(",", items);
        }

        /// <summary>Unticks every item of a group.</summary>
        public DataTable UnTikaShenavarGroupItems(DataTable shenavar, ShenavarGroups group)
        {
            shenavar = NewShenavar(shenavar);
            foreach (DataRow r in shenavar.Rows)
                if (r.RowState != DataRowState.Deleted && r["group"].ToString() == GroupName(group))
                    r["tik"] = false;
            return shenavar;
        }
    }
}
