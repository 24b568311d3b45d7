using System;
using System.Collections.Generic;
using System.Data;

namespace Public
{
    /// <summary>Vouchers of the stock documents: transfer between warehouses (42) and production (64), on the products' purchase (kharid) accounts.</summary>
    public partial class SodooreAsnad
    {
        /// <summary>One anbarToAnbar row: its value leaves the source warehouse and enters the destination.</summary>
        public static void AnbarToAnbar(string pk, DataTable shenavar, long fpCode)
        {
            DataRow r = FirstRow("select * from anbarToAnbar where pk = @pk and fpCode = @fp", "@pk", Convert.ToInt64(pk), "@fp", fpCode);
            if (r == null)
                return;
            string description = "انتقال بین انبار شماره " + Text(r, "sanadNo");
            long[] goods = Coding(new Dictionary<long, DataRow>(), r["productPK"], "kharid", fpCode);
            List<Line> lines = new List<Line>();
            Pair(lines, goods, goods, Num(r, "totalPrice"), description);
            Post(42, Convert.ToInt64(pk), r, description, shenavar, fpCode, lines);
        }

        /// <summary>A production order: the accepted materials at their buyPrice become the made product. Returns the voucher's shHeader pk.</summary>
        public static string[] Tolid(string pk, DataTable shenavar, long fpCode)
        {
            DataRow h = FirstRow("select * from TolidDastoorHeader where pk = @pk and fpCode = @fp", "@pk", Convert.ToInt64(pk), "@fp", fpCode);
            if (h == null)
                return new string[0];
            string description = "ساخت محصول شماره " + Text(h, "code");
            DataTable materials = Query("select * from TolidDastoorBody where headerPK = @pk and accepted = 1", "@pk", Convert.ToInt64(pk));
            Dictionary<long, DataRow> coding = new Dictionary<long, DataRow>();
            long[] product = Coding(coding, h["productPK"], "kharid", fpCode);
            List<Line> lines = new List<Line>();
            foreach (DataRow m in materials.Rows)
                Pair(lines, product, Coding(coding, m["productPK"], "kharid", fpCode), Num(m, "quantity") * BuyPrice(m["productPK"]), description);
            return new[] { Post(64, Convert.ToInt64(pk), h, description, shenavar, fpCode, lines).ToString() };
        }
    }
}
