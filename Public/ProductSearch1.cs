using System;
using System.Collections.Generic;
using System.Data;

namespace Public
{
    /// <summary>Product picker. The chosen product's pk, code, name and serial go to the static fields of the caller named by source, which reads them when it is activated again or right after ShowDialog.</summary>
    public class ProductSearch1 : PickerForm
    {
        /// <summary>Source -> the caller's type and the field that takes the pk; code, name and serial go to the fields of that type named productCode, productName, serial1 or serialNo, where it has them.</summary>
        static readonly Dictionary<string, string> callers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "KhadamatFactor", "CarFix.KhadamatFactor.productPk" },
            { "CarResidHavaleh", "CarFix.CarResidHavaleh.productPk" },
            { "MainForm", "Kharidforoosh.MainFormFactor.productPk" },
            { "bkhadamatcarfix", "Kharidforoosh.MainFormFactor.productPk" },
            { "CylaNoMainForm", "Customization.CylaNo.MainFormFactor.productPk" },
            { "AnbarToAnbar", "Kharidforoosh.AnbarToAnbar.productPk" },
            { "ResidHavaleh", "Kharidforoosh.ResidHavaleh.productPk" },
            { "toliddastoor", "Tolid.TolidDastoor.productPK" },
            { "TolidFormule", "Tolid.TolidFormule.productPK" },
            { "products", "Dossiers.Product.Products.productMoshabehPK" },
            { "khadamat", "Dossiers.Product.Khadamat.productMoshabehPK" },
            { "cylaNoProducts", "Customization.CylaNo.Products.cylaNoProductPK" }
        };

        /// <summary>Set by the invoice before ShowDialog.</summary>
        public static long customerPK;
        public static string factorDate = string.Empty;
        public bool useFeatures;

        string source;

        public ProductSearch1(string source, List<int> types)
            : this(source, types, string.Empty)
        {
        }

        /// <summary>text is the key the user began typing; the search starts with it.</summary>
        public ProductSearch1(string source, List<int> types, string text)
        {
            this.source = source;
            Text = "جستجوی کالا";
            List<object> p = new List<object> { "@fp", PublicVars.fpCode };
            Fill("select pk, code, name, serialNo, barCode from products where fpCode = @fp"
                + (types == null || types.Count == 0 ? "" : " and type in (" + InList(types, "@t", p) + ")") + " order by code", p.ToArray());
            textBox1.Text = text;
            textBox1.SelectionStart = textBox1.Text.Length;
        }

        protected override bool Accept()
        {
            DataRow row = CurrentRow;
            if (row == null)
                return false;
            string path;
            if (callers.TryGetValue(source, out path))
            {
                string type = path.Substring(0, path.LastIndexOf('.'));
                DialogData.SetCaller(row["code"].ToString(), type + ".productCode");
                DialogData.SetCaller(row["name"].ToString(), type + ".productName");
                DialogData.SetCaller(row["serialNo"].ToString(), type + ".serial1", type + ".serialNo");
                DialogData.SetCaller(Convert.ToInt64(row["pk"]), path);
            }
            return true;
        }
    }
}
