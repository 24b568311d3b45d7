/*
 * Sets up the QC form: public static fields let other code hand in a reception, QC record or user
 * key, Grid1_Refresh lists the current reception's services and Grid2_Refresh lists all
 * receptions, the two clear methods reset the inputs, and PrintQC1 shows a stored carqc row in a
 * report. Grid1_Refresh reads the reception key from nTextBox1.Tag, so that Tag must hold a key
 * before it runs. FormClearAll empties the Tag and grid1 together.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace CarFix
{
    public partial class QC : Form
    {
        /// <summary>
        /// Static, so every QC instance and any other code in the program share one value.
        /// </summary>
        public static long receptionPK;
        public static long receptionCode;
        public static long qcPK;
        public static long userPK;
        private long qcPK1;
        private string status = string.Empty;

        public QC()
        {
            InitializeComponent();
        }

        /// <summary>The reception's services; "finished" is maroon once a service stands on an invoice of the reception.</summary>
        private void Grid1_Refresh()
        {
            grid1.Rows.Clear();
            // Each service row comes with its khadamatPK, which the lookup below matches against
            // the invoices of this reception.
            DataTable dt = Public.DBManagement.MainAction.PublicSelect("select description,khadamatPK from CarKhadamatToReception where fpCode = " + Public.PublicVars.fpCode + " and receptionPK = " + nTextBox1.Tag);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                grid1.Rows.Add();
                grid1["description1", i].Value = dt.Rows[i]["description"].ToString();
                // One query per service: any factorBody row with that kalaPK under a header of
                // this reception turns the cell maroon, and zero rows leave it white. Three
                // services cost one list query plus three lookups.
                DataTable f = Public.DBManagement.MainAction.PublicSelect("select factorBody.pk from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerPK where factorHeader.carreceptionPK = " + nTextBox1.Tag + " and factorBody.kalaPK = " + dt.Rows[i]["khadamatPK"] + " and factorHeader.fpCode = " + Public.PublicVars.fpCode);
                grid1["finished", i].Style.BackColor = f.Rows.Count > 0 ? Color.Maroon : Color.White;
            }
        }

        private void Grid2_Refresh()
        {
            grid2.Rows.Clear();
            // Newest receptions come first through the descending pk. The left joins keep
            // receptions with no model or customer, and their missing columns show as empty text.
            DataTable dt = Public.DBManagement.MainAction.PublicSelect("select carreception.pk,carreception.pCode,carreception.pdate,carreception.shasiNo,carreception.customerPK,carModel.description as modelName,contacts.haNationalCode,contacts.hoEqtesadiCode from carreception left join carModel on carModel.pk = carreception.modelPK left join contacts on contacts.pk = carreception.customerPK where carreception.fpCode = " + Public.PublicVars.fpCode + " order by carreception.pk desc");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                grid2.Rows.Add();
                grid2["pk2", i].Value = dt.Rows[i]["pk"].ToString();
                grid2["code2", i].Value = dt.Rows[i]["pCode"].ToString();
                grid2["date2", i].Value = dt.Rows[i]["pdate"].ToString();
                grid2["model2", i].Value = dt.Rows[i]["modelName"].ToString();
                grid2["shasi2", i].Value = dt.Rows[i]["shasiNo"].ToString();
                // A null customerPK gives an empty name without calling GetCustomerName, so
                // Convert.ToInt64 never sees DBNull.
                grid2["name2", i].Value = dt.Rows[i]["customerPK"] == DBNull.Value ? string.Empty : Public.Class1.GetCustomerName(Convert.ToInt64(dt.Rows[i]["customerPK"]));
                grid2["nationalCode2", i].Value = dt.Rows[i]["haNationalCode"].ToString();
                grid2["eqtesadiCode2", i].Value = dt.Rows[i]["hoEqtesadiCode"].ToString();
            }
        }

        private void FormClearBody()
        {
            foreach (CheckBox c in new CheckBox[] { checkBox1, checkBox2, checkBox3, checkBox4, checkBox5, checkBox6, checkBox7, checkBox8, checkBox9, checkBox10, checkBox11, checkBox12, checkBox13, checkBox14, checkBox15 })
                c.Checked = false;
            foreach (TextBox t in new TextBox[] { textBox6, textBox7, textBox8, textBox9, textBox10, textBox11, textBox12, textBox13, nTextBox2, nTextBox5 })
            {
                t.Text = string.Empty;
                t.Tag = string.Empty;
            }
            // These two are emptied in the loop above and then set to "0", so they end as zero,
            // not blank.
            nTextBox2.Text = "0";
            nTextBox5.Text = "0";
            foreach (MaskedTextBox m in new MaskedTextBox[] { maskedTextBox1, maskedTextBox2, maskedTextBox3, maskedTextBox4, maskedTextBox5, maskedTextBox6, maskedTextBox7, maskedTextBox8, maskedTextBox9, maskedTextBox10 })
                m.Text = "00";
            foreach (WindowsFormsControlLibrary1.Calendar c in new WindowsFormsControlLibrary1.Calendar[] { calendar1, calendar2, calendar3, calendar4, calendar5 })
                c.ClearDate();
            foreach (Label l in new Label[] { label19, label25, label54 })
            {
                l.Text = string.Empty;
                l.Tag = string.Empty;
            }
        }

        private void FormClearAll()
        {
            // Extends FormClearBody with the reception header: the reception field and its key
            // Tag, the five header boxes and the services grid. It also hides label31 and enables
            // buttonX7.
            FormClearBody();
            nTextBox1.Text = string.Empty;
            nTextBox1.Tag = string.Empty;
            foreach (TextBox t in new TextBox[] { textBox1, textBox2, textBox3, textBox4, textBox5 })
                t.Text = string.Empty;
            grid1.Rows.Clear();
            label31.Visible = false;
            buttonX7.Enabled = true;
        }

        private void PrintQC1(long pk)
        {
            // Only the row with this key under the current fpCode is read. With no such row, no
            // report is shown.
            DataTable dt = Public.DBManagement.MainAction.PublicSelect("select * from carqc where fpCode = " + Public.PublicVars.fpCode + " and pk = " + pk);
            if (dt.Rows.Count < 1)
                return;
            Stimulsoft.Report.StiReport report = new Stimulsoft.Report.StiReport();
            // The layout comes from the print folder under the start path and is compiled before
            // the data is registered. The reception code, model and customer come from the form's
            // current fields, not from the carqc row.
            report.Load(Application.StartupPath + "\\print\\CarFix\\QC1.mrt");
            report.Compile();
            report.RegData(dt);
            report["receptionCode"] = nTextBox1.Text;
            report["model"] = textBox1.Text;
            report["customer"] = textBox4.Text;
            report.Show(this);
        }
    }
}
