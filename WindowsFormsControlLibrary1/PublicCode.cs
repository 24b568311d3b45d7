using System;
using System.Drawing;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace WindowsFormsControlLibrary1
{
    /// <summary>The public code of a contact or product: one number for the same record in every fiscal period.
    /// A new record takes the code of the same record (same key fields) in another period, else the next free code.</summary>
    public class PublicCode : UserControl
    {
        /// <summary>"contacts", "products" or "khadamat": the table whose codes these are.</summary>
        public string source = "contacts";
        long code;
        readonly Label label1;

        public PublicCode()
        {
            label1 = new Label { Name = "label1", Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleRight };
            Controls.Add(label1);
            Tag = 0L;
            Size = new Size(300, 30);
        }

        static string Table(string source)
        {
            return string.Equals(source, "contacts", StringComparison.OrdinalIgnoreCase) ? "contacts" : "products";
        }

        /// <summary>The key fields joined by '%', in the order the callers build their key.</summary>
        static string KeyOf(string table)
        {
            return table == "contacts"
                ? "ifnull(haName,'') || '%' || ifnull(haFamily,'') || '%' || ifnull(hoName,'') || '%' || ifnull(haNationalCode,'') || '%' || ifnull(hoEqtesadiCode,'') || '%' || ifnull(shenasehMelli,'')"
                : "ifnull(name,'') || '%' || ifnull(serialNo,'')";
        }

        void ShowCode(long value, string name)
        {
            code = value;
            Tag = value;
            label1.Text = "کد عمومی : " + value + (name == string.Empty ? string.Empty : " - " + name);
        }

        /// <summary>Takes the next free public code of the table for a new record.</summary>
        public void setNewNumber()
        {
            string table = Table(source);
            ShowCode(Convert.ToInt64(MainAction.PublicScalarParams("select ifnull(max(cast(publicCode as integer)), 0) + 1 from " + table)), string.Empty);
        }

        /// <summary>Shows the public code of the record being edited.</summary>
        public void SetPublicCode(long publicCode, string name)
        {
            ShowCode(publicCode, name);
        }

        public object GetPublicCode()
        {
            return code;
        }

        /// <summary>The code to store: that of the same record in another fiscal period when there is one, else this control's code (a new one when none is set).</summary>
        public string SavePublicCode(string key, string source)
        {
            string table = Table(source);
            object found = MainAction.PublicScalarParams("select publicCode from " + table + " where fpCode <> @fp and " + KeyOf(table) + " = @k and ifnull(publicCode, '') <> '' limit 1", "@fp", PublicVars.fpCode, "@k", key);
            if (found != null && found != DBNull.Value)
                ShowCode(Convert.ToInt64(found), string.Empty);
            else if (code == 0)
            {
                this.source = source;
                setNewNumber();
            }
            return code.ToString();
        }
    }
}
