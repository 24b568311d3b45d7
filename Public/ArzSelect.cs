/*
 * Lets the user choose a currency of the current fiscal period from a PickerForm list. On
 * acceptance, the row's pk and name are written through DialogData.SetCaller into the static
 * fields of the type mapped from source. A source that is not in the map still accepts but writes
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Public
{
    /// <summary>Currency picker; the choice goes to the static arzPK and arzName of the caller named by source, read right after ShowDialog.</summary>
    public class ArzSelect : PickerForm
    {
        /// <summary>
        /// Keys compare without regard to case, so "MainFormFactor" and "mainformfactor" reach the
        /// same target. Each value is a type name to which ".arzPK" and ".arzName" are appended.
        /// </summary>
        static readonly Dictionary<string, string> callers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "productsavaledore", "Dossiers.Product.Products" },
            { "mainformfactor", "Kharidforoosh.MainFormFactor" }
        };

        string source;

        public ArzSelect(string source)
        {
            this.source = source;
            Text = "انتخاب ارز";
            Fill("select pk, name from arz where fpCode = @fp order by name", "@fp", PublicVars.fpCode);
        }

        protected override bool Accept()
        {
            DataRow row = CurrentRow;
            // With no current row, the picker returns false and so refuses the choice.
            if (row == null)
                return false;
            string type;
            if (callers.TryGetValue(source, out type))
            {
                DialogData.SetCaller(Convert.ToInt64(row["pk"]), type + ".arzPK");
                DialogData.SetCaller(row["name"].ToString(), type + ".arzName");
            }
            return true;
        }
    }
}
