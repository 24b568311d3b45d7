/*
 * Shows the saved photos of one car reception in a grid with a tick column, and prints the ticked
 * ones through a Stimulsoft report. The constructor stores the reception key and a layout choice.
 * Shown fills the grid from CarReceptionPics rows filtered by that key and PublicVars.fpCode, and
 * keeps each file path in the hidden address column. The print button reads the ticked rows back,
 * fills report variables from carreception and contacts, and opens the report viewer.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Public;
using Public.DBManagement;
using Telerik.WinControls.UI;
using Telerik.WinControls.Data;
using MainForm;
using Stimulsoft.Report;

namespace CarFix
{
    public partial class PicturePrint : Form
    {
        #region Public Var
        /// <summary>
        /// receptionPK filters both the picture query and the reception query. pictureNo picks the
        /// template: "1" uses PicturePrint1.mrt and "4" uses PicturePrint4.mrt; any other value
        /// makes the print button do nothing.
        /// </summary>
        long receptionPK;
        string pictureNo;
        #endregion

        public PicturePrint(long receptionPK, string pictureNo)
        {
            // Both values are set before InitializeComponent, so they are ready when the Shown
            // handler and the print button read them later.
            this.receptionPK = receptionPK;
            this.pictureNo = pictureNo;
            InitializeComponent();
        }

        /// <summary>
        /// Each CarReceptionPics row's fileName is loaded from disk. Rows whose file cannot be
        /// loaded are reported and skipped, so the grid can hold fewer rows than the table. For
        /// example, with three rows and a missing second file, a message shows that path and the
        /// error, and the grid ends with two rows.
        /// </summary>
        private void PicturePrint_Shown(object sender, EventArgs e)
        {
            try
            {
                DataTable tmp = new DataTable();

                tmp =
                    MainAction.PublicSelect(
                        "select * from CarReceptionPics where receptionpk = " + this.receptionPK + " and fpCode = " + PublicVars.fpCode);
               
                if(tmp.Rows.Count < 1)
                {
                    radGridView1.Rows.Clear();
                }
                else
                {
                    for (int i = 0; i < tmp.Rows.Count; i++)
                    {
                        Image img;
                        try
                        {
                            img = Image.FromFile(tmp.Rows[i]["fileName"].ToString());
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(tmp.Rows[i]["fileName"].ToString() + "\n" + ex.Message);
                            continue;
                        }
                        // AddNew appends the row at the end, so index Count - 1 addresses it. A
                        // height of 100 gives the zoomed image room to show.
                        radGridView1.Rows.AddNew();
                        radGridView1.Rows[radGridView1.Rows.Count - 1].Cells["picture"].Value =
                            img;
                        // The path is stored in the hidden address column because the print button
                        // reads the image path from this cell, not from the database.
                        radGridView1.Rows[radGridView1.Rows.Count - 1].Cells["address"].Value = tmp.Rows[i]["fileName"].ToString();
                        radGridView1.Rows[radGridView1.Rows.Count - 1].Height = 100;
                    }
                }
            }
            catch { }
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            try
            {
                if (pictureNo == "1")
                {
                    StiReport report = new StiReport();
                    Stimulsoft.Report.Viewer.StiViewerControl show = new Stimulsoft.Report.Viewer.StiViewerControl();
                    show.Report = report;
                    report.Load(Application.StartupPath + "\\print\\CarFix\\PicturePrint1.mrt");
                    report.Compile();

                    string address = string.Empty;

                    // Only the first ticked row is used, and later ticks are ignored. If no row is
                    // ticked, Image1's File is set to the empty string.
                    for (int i = 0; i < radGridView1.Rows.Count; i++)
                    {
                        if (Convert.ToBoolean(radGridView1.Rows[i].Cells["tik"].Value) == true)
                        {
                            address = radGridView1.Rows[i].Cells["address"].Value.ToString();
                            break;
                        }
                    }

                    //گرفتن شماره پرونده و مشخصات مدل خودرو و نام صاحب خودرو
                    DataTable tbl = new DataTable();
                    // Report variables come from the first matching carreception row. If there is
                    // none, they keep whatever the template holds. The plate is pelakIran4,
                    // pelakIran3, pelakIran2, pelakIran1 and pelakSayer, each trimmed and joined
                    // by single spaces.
                    tbl = MainAction.PublicSelect("select * from carreception where pk = " + receptionPK + " and fpCode = " + PublicVars.fpCode);
                    if (tbl.Rows.Count < 1)
                    { }
                    else
                    {
                        report["receptionNo"] = tbl.Rows[0]["pCode"].ToString();
                        report["motorNo"] = tbl.Rows[0]["motorNo"].ToString();
                        report["shasiNo"] = tbl.Rows[0]["shasiNo"].ToString();
                        report["pelak"] = (tbl.Rows[0]["pelakIran4"].ToString().Trim() + " " + tbl.Rows[0]["pelakIran3"].ToString().Trim() + " " + tbl.Rows[0]["pelakIran2"].ToString().Trim() + " " + tbl.Rows[0]["pelakIran1"].ToString().Trim() + " " + tbl.Rows[0]["pelakSayer"].ToString().Trim());

                        DataTable tbl1 = new DataTable();
                        // The owner is looked up by the reception's customerPK. The name is
                        // family, first name and HOName joined by spaces and then trimmed. Reading
                        // "HAFamily" works although the query selects "hafamily", because
                        // DataTable column lookup falls back to a case-insensitive match.
                        tbl1 = MainAction.PublicSelect("select HAname,hafamily,honame from contacts where pk = " + tbl.Rows[0]["customerPK"] + " and fpCode = " + PublicVars.fpCode);
                        if (tbl1.Rows.Count < 1)
                        { }
                        else
                        {
                            report["name"] = (tbl1.Rows[0]["HAFamily"] + " " + tbl1.Rows[0]["HAName"] + " " + tbl1.Rows[0]["HOName"]).Trim();
                        }
                    }

                    (report["Image1"] as Stimulsoft.Report.Components.StiImage).File = address;

                    // Show(this) opens the viewer with this form as its owner.
                    show.Report.Show(this);

                }

                // This is a separate if rather than else-if, but pictureNo can equal only one of
                // the two strings, so at most one branch runs.
                if (pictureNo == "4")
                {
                    StiReport report = new StiReport();
                    Stimulsoft.Report.Viewer.StiViewerControl show = new Stimulsoft.Report.Viewer.StiViewerControl();
                    show.Report = report;
                    report.Load(Application.StartupPath + "\\print\\CarFix\\PicturePrint4.mrt");
                    report.Compile();

                    string address = string.Empty;
                    // zarbdar counts how many image slots are filled, and ticked rows go into
                    // Image1 to Image4 in grid order. For example, if rows 0, 2 and 5 are ticked,
                    // Image1 gets row 0, Image2 gets row 2, Image3 gets row 5, and Image4 is left
                    // as the template has it. The loop stops after the fourth slot.
                    int zarbdar = 0;

                    for (int i = 0; i < radGridView1.Rows.Count; i++) 
                    {
                        if (Convert.ToBoolean(radGridView1.Rows[i].Cells["tik"].Value) == true)
                        {
                            address = radGridView1.Rows[i].Cells["address"].Value.ToString();
                            if (zarbdar == 0)
                            {
                                (report["Image1"] as Stimulsoft.Report.Components.StiImage).File = address;
                                zarbdar = 1;
                            }
                            else if (zarbdar == 1)
                            {
                                (report["Image2"] as Stimulsoft.Report.Components.StiImage).File = address;
                                zarbdar = 2;
                            }
                            else if (zarbdar == 2)
                            {
                                (report["Image3"] as Stimulsoft.Report.Components.StiImage).File = address;
                                zarbdar = 3;
                            }
                            else if (zarbdar == 3)
                            {
                                (report["Image4"] as Stimulsoft.Report.Components.StiImage).File = address;
                                zarbdar = 4;
                                break;
                            }
                        }
                    }
                    //گرفتن شماره پرونده و مشخصات مدل خودرو و نام صاحب خودرو
                    DataTable tbl = new DataTable();
                    // The reception and owner variables are filled the same way as in layout "1".
                    tbl = MainAction.PublicSelect("select * from carreception where pk = " + receptionPK + " and fpCode = " + PublicVars.fpCode);
                    if (tbl.Rows.Count < 1)
                    { }
                    else
                    {
                        report["receptionNo"] = tbl.Rows[0]["pCode"].ToString();
                        report["motorNo"] = tbl.Rows[0]["motorNo"].ToString();
                        report["shasiNo"] = tbl.Rows[0]["shasiNo"].ToString();
                        report["pelak"] = (tbl.Rows[0]["pelakIran4"].ToString().Trim() + " " + tbl.Rows[0]["pelakIran3"].ToString().Trim() + " " + tbl.Rows[0]["pelakIran2"].ToString().Trim() + " " + tbl.Rows[0]["pelakIran1"].ToString().Trim() + " " + tbl.Rows[0]["pelakSayer"].ToString().Trim());

                        DataTable tbl1 = new DataTable();
                        tbl1 = MainAction.PublicSelect("select HAname,hafamily,honame from contacts where pk = " + tbl.Rows[0]["customerPK"] + " and fpCode = " + PublicVars.fpCode);
                        if (tbl1.Rows.Count < 1)
                        { }
                        else
                        {
                            report["name"] = (tbl1.Rows[0]["HAFamily"] + " " + tbl1.Rows[0]["HAName"] + " " + tbl1.Rows[0]["HOName"]).Trim();
                        }
                    }

                    show.Report.Show(this);
                }
            }
            catch (Exception ex)
            {
                // An exception from either layout, such as a template file that will not load, is
                // shown as a message and nothing is printed.
                MessageBox.Show(ex.Message);
            }
        }

        private void PicturePrint_Load(object sender, EventArgs e)
        {}
        

        private void MasterTemplate_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void PicturePrint_KeyDown(object sender, KeyEventArgs e)
        {
            // The key code is passed as an int to MainForm's hotkey handler. KeyPreview is set on
            // this form, so keys pressed in the grid reach this handler as well.
            MainForm.MainForm.CallHotWideKey(Convert.ToInt32(e.KeyCode));
        }
    }
}
