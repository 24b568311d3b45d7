/*
 * Handles keyboard navigation, lookup loading and field highlighting for the contacts form. Up,
 * Down and Return handlers pass focus along fixed chains of text boxes and buttons. For a chain to
 * work both ways, each handler and its neighbour's handler must name each other. On load the form
 * fills its job list, group combos, users grid, VIP combo, country combo and contact grid from
 * queries, keeping each row's pk in an array whose positions match the combo items. After the form
 * is shown, each listed field is checked against rules fetched per field and its label turns red
 * or black. Clicking the contact grid switches the form to edit mode for the chosen row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Public;
using Stimulsoft.Report;
using System.Data.SqlClient;
using Public.DBManagement;
using Telerik.WinControls.UI;
using Sandoq;
namespace Dossiers.Contacts
{
    public partial class Contacts : Form
    {
        #region computrName

        /// <summary>
        /// Up moves to the field above and Return or Down to the field below. The two ifs are
        /// separate, but a key can match only one of them, so at most one Focus call runs.
        /// </summary>
        private void TXTHONamayandegiURL_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up) { TXTHONamayandegiTel.Focus(); }
            // TXTHONamayandegiFax's own handler sends Up back to this box, so the pair forms a
            // two-way link.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down) { TXTHONamayandegiFax.Focus(); }
        }

        private void TXTHONamayandegiFax_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up) { TXTHONamayandegiURL.Focus(); }
            // TXTHONamayandegiManagerName is the next link. Its Up handler returns here.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down) { TXTHONamayandegiManagerName.Focus(); }
        }

        private void TXTHONamayandegiManagerName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up) { TXTHONamayandegiFax.Focus(); }
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down) { TXTHONamayandegiEmail.Focus(); }
            
        }

        /// <summary>
        /// This is the last text box of its group. Return or Down hands focus to buttonX9, whose
        /// handler sends Up back to this box.
        /// </summary>
        private void TXTHONamayandegiEmail_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up) { TXTHONamayandegiManagerName.Focus(); }
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down) { this.buttonX9.Focus(); }
        }

        /// <summary>
        /// This is the first box of the project chain, so only the forward keys are handled and Up
        /// does nothing here.
        /// </summary>
        private void TXTHOProjectName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down) { TXTHOProjectType.Focus(); }
        }

        private void TXTHOProjectType_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up) { TXTHOProjectName.Focus(); }
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down) { TXTHOProjectDescription.Focus(); }
          
        }

        private void TXTHOProjectDescription_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up) { TXTHOProjectType.Focus(); }
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down) { TXTHOProjectKarfarma.Focus(); }

        }

        private void TXTHOProjectKarfarma_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up) { TXTHOProjectDescription.Focus(); }
            // Return or Down moves on to the start date box, whose Up key returns here.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down) { TXTHOProjectStartDate.Focus(); }

          
        }

        private void TXTHOProjectStartDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up) { TXTHOProjectKarfarma.Focus(); }
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down) { TXTHOProjectEndDate.Focus();}
        }

        /// <summary>
        /// This is the end of the project chain. Forward keys move to buttonX10, and that button's
        /// handler returns Up to this box.
        /// </summary>
        private void TXTHOProjectEndDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up) { TXTHOProjectStartDate.Focus(); }
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down) { this.buttonX10.Focus(); }
        }

        /// <summary>
        /// This box has only a forward link, to the description rich text box. No handler here
        /// moves focus back to it.
        /// </summary>
        private void nTextBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down) {
                this.richTextBox1.Focus();
            }
        }

        /// <summary>
        /// The button handlers that follow react to Up only. Each returns focus to the last field
        /// of the group it closes, and Down or Return on a button moves nowhere.
        /// </summary>
        private void buttonX10_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up) { TXTHOProjectEndDate.Focus(); }
        }
        private void buttonX9_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up) { TXTHONamayandegiEmail.Focus(); }
        }

        private void buttonX8_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up) { TXTHOTolidiEmail.Focus(); }
        }

        /// <summary>
        /// This email box reacts to Up only, moving to the URL box. Return and Down leave focus
        /// where it is.
        /// </summary>
        private void TXTHOFactoryEmail_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up) { TXTHOFactoryURL.Focus(); }
        }
        private void buttonX7_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up) { TXTHOUnitsAddress.Focus(); }
        }

        private void buttonX6_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up) { TXTHAZamenMadrak.Focus(); }
        }

        private void buttonX5_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up) { TXTHAChildBirthDate.Focus(); }
        }

        /// <summary>
        /// Only Up is handled here, returning to the education box.
        /// </summary>
        private void TXTHAHamsarReshteh_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up) { TXTHAHamsarEducation.Focus(); }
        }

        private void buttonX4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up) { TXTHASavabeqDescription.Focus(); }
        }

        private void buttonX3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up) { TXTHAAmoozeshEndDate.Focus(); }
        }

        private void buttonX11_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up) { TXTHAPajhooheshType.Focus(); }
        }

        /// <summary>
        /// This button's Up target is a checkbox, not a text box.
        /// </summary>
        private void buttonX2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up) { this.checkBox2.Focus(); }
        }

        /// <summary>
        /// Down or Return leaves the text boxes for checkBox1. Up goes back to TXTHASHSH.
        /// </summary>
        private void TXTHANationalCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up) { TXTHASHSH.Focus(); }
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down) { this.checkBox1.Focus(); }
        }
        
        #endregion

        /// <summary>
        /// Return moves to the second-level group combo and opens its list.
        /// comboBoxEx2_SelectedIndexChanged has already refilled that combo for the current
        /// first-level choice.
        /// </summary>
        private void comboBoxEx2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return )
            {
                comboBoxEx4.Focus();
                comboBoxEx4.DroppedDown = true;
            }
        }
        /// <summary>
        /// Loads the first-level groups of the current fpCode into comboBoxEx2. combo2PK[i] holds
        /// the pk of item i, so a SelectedIndex can be turned into a database key.
        /// </summary>
        void combo2_Refresh()
        {
            comboBoxEx2.Items.Clear();
            DataTable dt = new DataTable();
            dt = MainAction.PublicSelect("select * from contactsGroups1 where fpCode = "+PublicVars.fpCode);
            // When there are no groups, the combo stays cleared and combo2PK keeps whatever array
            // it held before.
            if (dt.Rows.Count <1)
            {
                MessageBox.Show("هیچ گروهی تعریف نشده است","توجه",MessageBoxButtons.OK,MessageBoxIcon.Information,MessageBoxDefaultButton.Button1,MessageBoxOptions.RightAlign);
            }
            else
            {
               
                // The array is sized to the row count so that its positions line up with the combo
                // items. For example, a row with name A and pk 12 read first becomes item 0, and
                // combo2PK[0] = 12.
                combo2PK = new long[dt.Rows.Count];
  
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    comboBoxEx2.Items.Add(dt.Rows[i]["name"].ToString());
                    combo2PK[i] = Convert.ToInt64(dt.Rows[i]["pk"]);
                }
                
            }
        }

        /// <summary>
        /// Loads the second-level groups that belong to the group picked in comboBoxEx2. It reads
        /// combo2PK at comboBoxEx2's selected index, so combo2_Refresh must have filled both before
        /// this runs.
        /// </summary>
        void combo4_Refresh()
        {
            comboBoxEx4.Items.Clear();
            DataTable dt = new DataTable();
            dt = MainAction.PublicSelect("select * from contactsGroups2 where group1PK = " + combo2PK[comboBoxEx2.SelectedIndex] + " and fpCode = "+PublicVars.fpCode);
            if (dt.Rows.Count < 1)
            {
                MessageBox.Show("هیچ گروه سطح 2 تعریف نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
            else
            {
             
                // combo4PK is rebuilt here in the same way as combo2PK, matching comboBoxEx4's
                // item positions.
                combo4PK = new long[dt.Rows.Count];
   
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    comboBoxEx4.Items.Add(dt.Rows[i]["name"].ToString());
                    combo4PK[i] = Convert.ToInt64(dt.Rows[i]["pk"]);
                }
               
                
            }
        }

        /// <summary>
        /// Return moves on to comboBoxEx1 and opens its list, finishing the combo chain that starts
        /// at comboBoxEx2.
        /// </summary>
        private void comboBoxEx4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                comboBoxEx1.Focus();
                comboBoxEx1.DroppedDown = true;
            }
        }

        /// <summary>
        /// Every change of the first-level group rebuilds the second-level list. That is why
        /// comboBoxEx4 always reflects the current first-level choice.
        /// </summary>
        private void comboBoxEx2_SelectedIndexChanged(object sender, EventArgs e)
        {
            combo4_Refresh();
        }

        /// <summary>
        /// Fills grid2 with the active users of the current fpCode, ordered by family and then
        /// name. If there are none, it shows a message and closes the form.
        /// </summary>
        void grid2_Refesh()
        {
            DataTable dt = new DataTable();
            dt = MainAction.PublicSelect("select name,family,pk from users where fpCode = "+PublicVars.fpCode+" and active = 1 order by family,name");
            if (dt.Rows.Count < 1)
            {
                MessageBox.Show("هیچ کاربری تعریف نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                this.Close();
            }
            else
            {
                // This adds as many empty rows as there are users in one call, then fills rows 0
                // to count-1 by index. The grid is not cleared first.
                grid2.Rows.Add(dt.Rows.Count);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The display text puts the family first. For example, family B and name A
                    // give "B A". The pk goes into the hidden pk2 column.
                    grid2["name2", i].Value = dt.Rows[i]["family"].ToString() + " " + dt.Rows[i]["name"].ToString();
                    grid2["pk2", i].Value = dt.Rows[i]["pk"];
                }
            }

        }

        /// <summary>
        /// Loads the VIP options of the current fpCode, ordered by name, with combo8PK matching the
        /// item positions. When there are none, the combo is left empty, and Contacts_Load checks
        /// for that.
        /// </summary>
        void Combo8_Refresh()
        {
            comboBoxEx8.Items.Clear();
            DataTable dt = new DataTable();
            dt = MainAction.PublicSelect("select * from contactsVIP where fpCode = "+PublicVars.fpCode+" order by name");
            if (dt.Rows.Count < 1)
            {
                comboBoxEx8.Items.Clear();
            }
            else
            {
                combo8PK = new long[dt.Rows.Count];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    comboBoxEx8.Items.Add(dt.Rows[i]["name"].ToString());
                    combo8PK[i] = Convert.ToInt64(dt.Rows[i]["pk"]);
                }

            }
        }
        /// <summary>
        /// Loads the job list into the checked drop-down, which this query does not filter by
        /// fpCode. The name is used as both Value and Text, and the pk is kept as a string in Tag.
        /// </summary>
        void RadChecked1_Refresh()
        {
            radCheckedDropDownList1.Items.Clear();
            DataTable dt = new DataTable();
            dt = MainAction.PublicSelect("select * from contactsJob order by name");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    RadCheckedListDataItem item = new RadCheckedListDataItem();
                    item.Value = dt.Rows[i]["name"].ToString();
                    item.Text = dt.Rows[i]["name"].ToString();
                    item.Tag = dt.Rows[i]["pk"].ToString();
                    radCheckedDropDownList1.Items.Add(item);
                }
            }

        }
        /// <summary>
        /// vlc comes from class1.GetUsersFieldValidity. vlc[0] == "1" marks the field as required,
        /// and vlc[1] above zero sets an exact length the text must have. fieldName is lower-cased
        /// before each comparison, so a caller may pass it in any case. Only the label of the
        /// matching field changes colour; the text itself is never changed or rejected here.
        /// </summary>
        void FieldsValidation(string form, string fieldName) //اين تابع تعيين ميکند که کدام فيلد بايد پر شود و چه طولي داشته باشد
        {
            string[] vlc = class1.GetUsersFieldValidity(form, fieldName);
            // Every block follows the same pattern. The required check runs first, then the length
            // check, and when a length is set its colour replaces the one the required check
            // chose.
            if (fieldName.ToLower() == "haname")
            {
                if (vlc[0] == "1")
                {
                    if (TXTHAName.Text == string.Empty)
                    {
                        label2.ForeColor = Color.Red;
                    }
                    else
                    {
                        label2.ForeColor = Color.Black;
                    }
                }
                // Worked case: the field is required, its length is 10 and the text is "12345".
                // The required check sets black because the text is not empty, then this check
                // sets red because 5 is not 10. Empty text with a length rule also ends red.
                if (Convert.ToInt64(vlc[1]) > 0)
                {
                    if (TXTHAName.Text.Length != Convert.ToInt64(vlc[1]))
                    {
                        label2.ForeColor = Color.Red;

                    }
                    else
                    {
                        label2.ForeColor = Color.Black;
                    }
                }
            }

            if (fieldName.ToLower() == "hafamily")
            {
                if (vlc[0] == "1")
                {
                    if (TXTHAFamily.Text == string.Empty)
                    {
                        label3.ForeColor = Color.Red;
                    }
                    else
                    {
                        label3.ForeColor = Color.Black;
                    }
                }
              
                if (Convert.ToInt64(vlc[1]) > 0)
                {
                    if (TXTHAFamily.Text.Length != Convert.ToInt64(vlc[1]))
                    {
                        label3.ForeColor = Color.Red;

                    }
                    else
                    {
                        label3.ForeColor = Color.Black;
                    }
                }
            }

            // This block checks TXTHOName, and its result shows on label84.
            if (fieldName.ToLower() == "honame")
            {
                if (vlc[0] == "1")
                {
                    if (TXTHOName.Text == string.Empty)
                    {
                        label84.ForeColor = Color.Red;
                    }
                    else
                    {
                        label84.ForeColor = Color.Black;
                    }
                }
                if (Convert.ToInt64(vlc[1]) > 0)
                {
                    if (TXTHOName.Text.Length != Convert.ToInt64(vlc[1]))
                    {
                        label84.ForeColor = Color.Red;

                    }
                    else
                    {
                        label84.ForeColor = Color.Black;
                    }
                }
            }

            if (fieldName.ToLower() == "hahometel")
            {
                if (vlc[0] == "1")
                {
                    if (TXTHAHomeTel.Text == string.Empty)
                    {
                        label11.ForeColor = Color.Red;
                    }
                    else
                    {
                        label11.ForeColor = Color.Black;
                    }
                }
                if (Convert.ToInt64(vlc[1]) > 0)
                {
                    if (TXTHAHomeTel.Text.Length != Convert.ToInt64(vlc[1]))
                    {
                        label11.ForeColor = Color.Red;

                    }
                    else
                    {
                        label11.ForeColor = Color.Black;
                    }
                }
            }

            if (fieldName.ToLower() == "hamobile")
            {
                if (vlc[0] == "1")
                {
                    if (TXTHAMobile.Text == string.Empty)
                    {
                        label16.ForeColor = Color.Red;
                    }
                    else
                    {
                        label16.ForeColor = Color.Black;
                    }
                }
                if (Convert.ToInt64(vlc[1]) > 0)
                {
                    if (TXTHAMobile.Text.Length != Convert.ToInt64(vlc[1]))
                    {
                        label16.ForeColor = Color.Red;
                    }
                    else
                    {
                        label16.ForeColor = Color.Black;
                    }
                }
            }

            if (fieldName.ToLower() == "haworktel")
            {
                if (vlc[0] == "1")
                {
                    if (TXTHAWorkTel.Text == string.Empty)
                    {
                        label12.ForeColor = Color.Red;
                    }
                    else
                    {
                        label12.ForeColor = Color.Black;
                    }
                }
                if (Convert.ToInt64(vlc[1]) > 0)
                {
                    if (TXTHAWorkTel.Text.Length != Convert.ToInt64(vlc[1]))
                    {
                        label12.ForeColor = Color.Red;
                    }
                    else
                    {
                        label12.ForeColor = Color.Black;
                    }
                }
            }

            if (fieldName.ToLower() == "hahomeaddress")
            {
                if (vlc[0] == "1")
                {
                    if (TXTHAHomeAddress.Text == string.Empty)
                    {
                        label22.ForeColor = Color.Red;
                    }
                    else
                    {
                        label22.ForeColor = Color.Black;
                    }
                }
                if (Convert.ToInt64(vlc[1]) > 0)
                {
                    if (TXTHAHomeAddress.Text.Length != Convert.ToInt64(vlc[1]))
                    {
                        label22.ForeColor = Color.Red;
                    }
                    else
                    {
                        label22.ForeColor = Color.Black;
                    }
                }
            }

            // The caller passes "HOMainOfficeAddress" in mixed case. ToLower makes it match this
            // lower-case name.
            if (fieldName.ToLower() == "homainofficeaddress")
            {
                if (vlc[0] == "1")
                {
                    if (TXTHOMainOfficeAddress.Text == string.Empty)
                    {
                        label89.ForeColor = Color.Red;
                    }
                    else
                    {
                        label89.ForeColor = Color.Black;
                    }
                }
                if (Convert.ToInt64(vlc[1]) > 0)
                {
                    if (TXTHOMainOfficeAddress.Text.Length != Convert.ToInt64(vlc[1]))
                    {
                        label89.ForeColor = Color.Red;
                    }
                    else
                    {
                        label89.ForeColor = Color.Black;
                    }
                }
            }
            if (fieldName.ToLower() == "hanationalcode")
            {
                if (vlc[0] == "1")
                {
                    if (TXTHANationalCode.Text == string.Empty)
                    {
                        label10.ForeColor = Color.Red;
                    }
                    else
                    {
                        label10.ForeColor = Color.Black;
                    }
                }
                if (Convert.ToInt64(vlc[1]) > 0)
                {
                    if (TXTHANationalCode.Text.Length != Convert.ToInt64(vlc[1]))
                    {
                        label10.ForeColor = Color.Red;
                    }
                    else
                    {
                        label10.ForeColor = Color.Black;
                    }
                }
            }
            // This block checks txtShenasehMelli, and label150 shows the result.
            if (fieldName.ToLower() == "shenasehmelli")
            {
                if (vlc[0] == "1")
                {
                    if (txtShenasehMelli.Text == string.Empty)
                    {
                        label150.ForeColor = Color.Red;
                    }
                    else
                    {
                        label150.ForeColor = Color.Black;
                    }
                }
                if (Convert.ToInt64(vlc[1]) > 0)
                {
                    if (txtShenasehMelli.Text.Length != Convert.ToInt64(vlc[1]))
                    {
                        label150.ForeColor = Color.Red;
                    }
                    else
                    {
                        label150.ForeColor = Color.Black;
                    }
                }
            }
            
            if (fieldName.ToLower() == "hoeqtesadicode")
            {
                if (vlc[0] == "1")
                {
                    if (TXTHOEqtesadiCode.Text == string.Empty)
                    {
                        label85.ForeColor = Color.Red;
                    }
                    else
                    {
                        label85.ForeColor = Color.Black;
                    }
                }
                if (Convert.ToInt64(vlc[1]) > 0)
                {
                    if (TXTHOEqtesadiCode.Text.Length != Convert.ToInt64(vlc[1]))
                    {
                        label85.ForeColor = Color.Red;
                    }
                    else
                    {
                        label85.ForeColor = Color.Black;
                    }
                }
            }

            if (fieldName.ToLower() == "haemail")
            {
                if (vlc[0] == "1")
                {
                    if (TXTHAEmail.Text == string.Empty)
                    {
                        label23.ForeColor = Color.Red;
                    }
                    else
                    {
                        label23.ForeColor = Color.Black;
                    }
                }
                if (Convert.ToInt64(vlc[1]) > 0)
                {
                    if (TXTHAEmail.Text.Length != Convert.ToInt64(vlc[1]))
                    {
                        label23.ForeColor = Color.Red;
                    }
                    else
                    {
                        label23.ForeColor = Color.Black;
                    }
                }
            }

            if (fieldName.ToLower() == "haworkpostalcode")
            {
                if (vlc[0] == "1")
                {
                    if (TXTHAWorkPostalCode.Text == string.Empty)
                    {
                        label20.ForeColor = Color.Red;
                    }
                    else
                    {
                        label20.ForeColor = Color.Black;
                    }
                }
                if (Convert.ToInt64(vlc[1]) > 0)
                {
                    if (TXTHAWorkPostalCode.Text.Length != Convert.ToInt64(vlc[1]))
                    {
                        label20.ForeColor = Color.Red;

                    }
                    else
                    {
                        label20.ForeColor = Color.Black;
                    }
                }
            }

            if (fieldName.ToLower() == "hahomepostalcode")
            {
                if (vlc[0] == "1")
                {
                    if (TXTHAHomePostalCode.Text == string.Empty)
                    {
                        label19.ForeColor = Color.Red;
                    }
                    else
                    {
                        label19.ForeColor = Color.Black;
                    }
                }
                if (Convert.ToInt64(vlc[1]) > 0)
                {
                    if (TXTHAHomePostalCode.Text.Length != Convert.ToInt64(vlc[1]))
                    {
                        label19.ForeColor = Color.Red;
                    }
                    else
                    {
                        label19.ForeColor = Color.Black;
                    }
                }
            }

            // Here the description check reads richTextBox1, not a TXT box, and marks label130.
            if (fieldName.ToLower() == "description")
            {
                if (vlc[0] == "1")
                {
                    if (richTextBox1.Text == string.Empty)
                    {
                        label130.ForeColor = Color.Red;
                    }
                    else
                    {
                        label130.ForeColor = Color.Black;
                    }
                }
                if (Convert.ToInt64(vlc[1]) > 0)
                {
                    if (richTextBox1.Text.Length != Convert.ToInt64(vlc[1]))
                    {
                        label130.ForeColor = Color.Red;
                    }
                    else
                    {
                        label130.ForeColor = Color.Black;
                    }
                }
            }

        }

        /// <summary>
        /// Runs the rule check for each listed field of the "contacts" form, one call at a time.
        /// The calls do not depend on each other, so their order does not change any colour.
        /// </summary>
        void FieldsValidation1()
        {
            FieldsValidation("contacts", "haname");
            FieldsValidation("contacts", "hafamily");
            FieldsValidation("contacts", "honame");
            FieldsValidation("contacts", "hahometel");
            FieldsValidation("contacts", "haworktel");
            FieldsValidation("contacts", "hamobile");
            FieldsValidation("contacts", "hahomeaddress");
            FieldsValidation("contacts", "HOMainOfficeAddress");
            FieldsValidation("contacts", "hanationalcode");
            FieldsValidation("contacts", "shenasehmelli");
            FieldsValidation("contacts", "hoeqtesadicode");
            FieldsValidation("contacts", "haemail");
            FieldsValidation("contacts", "haworkpostalcode");
            FieldsValidation("contacts", "description");
            FieldsValidation("contacts", "hesabno");
        }

        /// <summary>
        /// The window title gets the fpName and userName added, joined with dashes.
        /// </summary>
        private void Contacts_Load(object sender, EventArgs e)
        {
            this.Text = this.Text + "-" + PublicVars.fpName + "-" + PublicVars.userName;
            // In CRM-only mode three tabs are hidden. The lock-level check below runs afterwards,
            // so it can make tabItem24 visible again.
            if (Public.Class1.JustIsCRM())
            {
                tabItem24.Visible = false;
                tabItem21.Visible = false;
                tabItem19.Visible = false;
            }
            // source is set on publicCode1 before any list is loaded.
            publicCode1.source = "contacts";
           
            // Each refresh runs one query, and grid2_Refesh may close the form when no users
            // exist. Combo8_Refresh has to come before the VIP check below, which reads the
            // combo's item count.
            RadChecked1_Refresh();
            combo2_Refresh();
            grid11_Refresh();
            grid2_Refesh();
            Combo8_Refresh();
            Rad2_Refresh();
            countryCBO_Refresh();
            if (Public.Class1.DetermineLockLevel(7))
            {
                tabItem24.Visible = true;
                tabItem23.Visible = true;
            }
            // With no VIP options, a message is shown and the ContactsVIP form opens as a modal
            // dialog. The combo is reloaded once that dialog closes. If it is still empty, loading
            // goes on anyway.
            if (comboBoxEx8.Items.Count == 0)
            {
                MessageBox.Show("هیچ گزینه ای برای VIP وارد نشده است . لطفا حداقل یک گزینه وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                Dossiers.Contacts.ContactsVIP vip = new ContactsVIP();
                vip.ShowDialog();
                Combo8_Refresh();
            }
        }

        /// <summary>
        /// Loads the country names, ordered by name, with countryCBOPK matching the item positions.
        /// On an empty result the combo stays cleared and the array is left unchanged.
        /// </summary>
        void countryCBO_Refresh()
        {
            countryCBO.Items.Clear();
            DataTable dt = new DataTable();
            dt = MainAction.PublicSelect("select * from country order by name");
            if (dt.Rows.Count > 0)
            {
                countryCBOPK = new long[dt.Rows.Count];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    countryCBO.Items.Add(dt.Rows[i]["name"].ToString());
                    countryCBOPK[i] = Convert.ToInt64(dt.Rows[i]["pk"]);
                }
            }
        }
        /// <summary>
        /// Rebuilds the contact grid from the search box. Empty text lists every contact of the
        /// current fpCode. Numeric text also matches the code column. Any other text searches only
        /// the three name columns with LIKE.
        /// </summary>
        void grid11_Refresh()
        {
            grid11.Rows.Clear();
            DataTable dt = new DataTable();
            // The text is trimmed and each single quote is doubled, so a quote typed in a name
            // stays inside the SQL string literal.
            string searchText = textBox1.Text.Trim().Replace("'", "''");
            // The empty test uses the untrimmed text, while the queries use the trimmed
            // searchText.
            if (textBox1.Text == string.Empty)
            {
                dt = MainAction.PublicSelect("select pk,haname,hafamily,honame,code from contacts where fpCode = "+PublicVars.fpCode+" order by haname,hafamily,honame");
            }
            else
                if (Public.Class1.IsNumber(textBox1.Text.Trim()))
                {
                    // searchText is placed after "code =" without quotes, so this branch relies on
                    // IsNumber having accepted the text.
                    dt = MainAction.PublicSelect("select pk,haname,hafamily,honame,code from contacts where (haname like '%" + searchText + "%' or hafamily like '%" + searchText + "%' or honame like '%" + searchText + "%' or code =" + searchText + ") and fpCode = "+PublicVars.fpCode+" order by haname,hafamily,honame");
                }
                else
                {
                    dt = MainAction.PublicSelect("select pk,haname,hafamily,honame,code from contacts where (haname like '%" + searchText + "%' or hafamily like '%" + searchText + "%' or honame like '%" + searchText + "%') and fpCode = "+PublicVars.fpCode+" order by haname,hafamily,honame");
                };

            if (dt.Rows.Count > 0)
            {
                grid11.Rows.Add(dt.Rows.Count);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    grid11["pk11", i].Value = dt.Rows[i]["pk"].ToString();
                    grid11["code11", i].Value = dt.Rows[i]["code"].ToString();
                    // The shown name is family, name and organisation name joined by spaces and
                    // trimmed. For example, a contact with empty first and family names and
                    // organisation X shows as "X".
                    grid11["name11", i].Value = (dt.Rows[i]["HAfamily"].ToString() + " " + dt.Rows[i]["HAName"].ToString() + " " + dt.Rows[i]["HOName"].ToString()).Trim();
                }
            }
            // The header shows the row count. For example, three matches give "نام شخص ( 3 )", and
            // no matches give "( 0 )".
            grid11.Columns["name11"].HeaderText = "نام شخص ( " + grid11.Rows.Count.ToString() + " )";
        }

        /// <summary>
        /// Loads the contact in the current grid row for editing. With no current cell it returns
        /// before any state changes.
        /// </summary>
        void Grid11_Select() {
            if (grid11.CurrentCell == null) return;
            // Every job item is unchecked first, so only checks set while loading this contact
            // remain.
            for (int i = 0; i < radCheckedDropDownList1.Items.Count; i++)
            {
                ((RadCheckedListDataItem)radCheckedDropDownList1.Items[i]).Checked = false;
            }
            // GetInfo runs before contactPK is updated, so contactPK still holds the previous
            // contact while GetInfo runs.
            status = "edit";
            GetInfo(Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value));
            contactPK = Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value);
            buttonX16.Visible = true;
        
        }

        /// <summary>
        /// Validation runs in Shown rather than Load, so the labels are coloured after the form and
        /// its fields have been set up.
        /// </summary>
        private void Contacts_Shown(object sender, EventArgs e)
        {
            FieldsValidation1();

        }

        /// <summary>
        /// Each keystroke re-runs the query and rebuilds grid11, including the count in the header.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            grid11_Refresh();
        }

        private void grid11_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }
        /// <summary>
        /// Space toggles the tik11 check of the current row, then moves the current cell to column
        /// 1 of the next row. On the last row it stays on that row. For example, in a 5-row grid,
        /// Space on row 4 ticks it and stays on row 4.
        /// </summary>
        private void grid11_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                try
                {
                    if (grid11.Rows.Count > 0)
                    {
                        // Convert.ToBoolean turns an unset cell value into false, so the first
                        // Space on a row ticks it.
                        if (!Convert.ToBoolean(grid11["tik11", grid11.CurrentCell.RowIndex].Value))
                        {
                            grid11["tik11", grid11.CurrentCell.RowIndex].Value = true;
                        }
                        else
                        {
                            grid11["tik11", grid11.CurrentCell.RowIndex].Value = false;
                        }

                        // A failure while moving the current cell is swallowed by the inner catch.
                        // Failures in the toggle itself reach the outer catch, which shows the
                        // message.
                        try
                        {
                            if (((grid11.Rows.Count - 1) == (grid11.CurrentCell.RowIndex)))
                            {
                                grid11.CurrentCell = grid11[1, grid11.CurrentCell.RowIndex];

                            }
                            else
                            {
                                grid11.CurrentCell = grid11[1, grid11.CurrentCell.RowIndex + 1];
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
        #region click
        /// <summary>
        /// A click anywhere on the grid loads the current row through Grid11_Select.
        /// </summary>
        private void grid11_MouseClick(object sender, MouseEventArgs e)
        {
            Grid11_Select();
        }
        #endregion
    }
}
