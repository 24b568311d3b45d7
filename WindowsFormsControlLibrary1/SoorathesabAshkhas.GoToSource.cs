/*
 * Opens the document behind the current row of grid1, or a fresh document for the control's
 * contact, and refreshes the grid afterwards. GoToSource reads the row's source and pk cells,
 * checks a permission key through Class1.HasAccess, and shows the matching form modally. After
 * that form closes, StartGetInfo reloads the grid from the contactPK, firstDate, secondDate and
 * hfName fields. gotoCurrentPosition then reselects the row whose pk was kept in currentPosition.
 * The menu handlers open forms for the contact and reload with GetInfo, or open general forms
 * without reloading. Every path that opens a form first sets the static refresh flag to true.
 */
using System;
using System.Windows.Forms;
using CarFix;
using CRM;
using Customization.CylaNo;
using DevComponents.DotNetBar;
using Hesabdari;
using Kharidforoosh;
using Khazaneh;
using Public;
using Sandoq;

namespace WindowsFormsControlLibrary1
{
    public partial class SoorathesabAshkhas : UserControl
    {
        /// <summary>
        /// Static, so one value is shared by every instance of the control. The methods here only
        /// ever assign it true, just before a form is shown, so after the first form has been
        /// opened it stays true here.
        /// </summary>
        public static bool refresh = false;

        /// <summary>
        /// Dispatches on the source text of the current row. The first six sources are tested with
        /// separate if statements, each of which returns once its form closes. When permission is
        /// denied, the message box is shown and the remaining comparisons fail, because the same
        /// source value is tested again. From "order" onward the tests form a single else-if chain.
        /// A source that matches none of the listed values does nothing.
        /// </summary>
        private void GoToSource()
        {
            // With an empty grid the method does nothing and no cell is read.
            if (grid1.Rows.Count > 0)
            {
                // Source values are compared with exact, case-sensitive equality, so a cell
                // holding "CarFix" would match no branch.
                if (grid1["source", grid1.CurrentCell.RowIndex].Value.ToString() == "carfix")
                {
                    if (Class1.HasAccess("khadamatFactor"))
                    {

                        // The pk is stored before the dialog opens, so that after the reload
                        // gotoCurrentPosition can find the same row again. For example, a pk cell
                        // holding 125 gives currentPosition 125.
                        currentPosition = Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        refresh = true;
                        // KhadamatFactor receives the pk twice: first through its static factorPK,
                        // assigned before the instance is created, and then through its
                        // constructor.
                        KhadamatFactor.factorPK = Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        KhadamatFactor ff = new KhadamatFactor(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value));
                        // ShowDialog blocks until the user closes the form, so the reload below
                        // sees whatever was saved in it.
                        ff.ShowDialog();
                        // Reloads with the contact and range held in the control's fields, then
                        // restores the selection. The reload must come first, because
                        // gotoCurrentPosition searches the rows it produces.
                        StartGetInfo(contactPK, firstDate, secondDate, hfName);
                        gotoCurrentPosition();
                        return;
                    }
                    else
                        MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                if (grid1["source", grid1.CurrentCell.RowIndex].Value.ToString() == "hesabdari")
                {
                    if (Class1.HasAccess("SanadHesabdari"))
                    {
                        currentPosition = Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        refresh = true;
                        // SanadHesabdari is given the pk as text rather than as a long.
                        SanadHesabdari h = new SanadHesabdari(grid1["pk", grid1.CurrentCell.RowIndex].Value.ToString());
                        h.ShowDialog();
                        StartGetInfo(contactPK, firstDate, secondDate, hfName);
                        gotoCurrentPosition();
                        return;
                    }
                    else
                        MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                if (grid1["source", grid1.CurrentCell.RowIndex].Value.ToString() == "hesabtohesab")
                {
                    if (Class1.HasAccess("hesabToHesab"))
                    {
                        currentPosition = Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        refresh = true;
                        // The instance is created before the static sanadPK is set. The value only
                        // has to be in place before ShowDialog runs.
                        SHShowHesabToHesab h = new SHShowHesabToHesab();
                        SHShowHesabToHesab.sanadPK = Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        h.ShowDialog();
                        StartGetInfo(contactPK, firstDate, secondDate, hfName);
                        gotoCurrentPosition();
                        return;
                    }
                    else
                        MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                if (grid1["source", grid1.CurrentCell.RowIndex].Value.ToString() == "foroosh")
                {
                    if (Class1.HasAccess("MainFormforoosh"))
                    {
                        currentPosition = Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        refresh = true;
                        // The customization name selects one of two MainFormFactor classes with
                        // the same constructor shape. Both receive the pk plus the source text as
                        // the document type, here "foroosh".
                        if (PublicVars.customizeName == "CylaNo")
                        {
                            Customization.CylaNo.MainFormFactor fs = new Customization.CylaNo.MainFormFactor(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), "foroosh");
                            fs.ShowDialog();
                        }
                        else
                        {
                            Kharidforoosh.MainFormFactor fs = new Kharidforoosh.MainFormFactor(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), "foroosh");
                            fs.ShowDialog();
                        }
                        // The reload and reselect follow either form, which is why they come after
                        // the customization switch.
                        StartGetInfo(contactPK, firstDate, secondDate, hfName);
                        gotoCurrentPosition();
                        return;

                    }
                    else
                        MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                // Same pattern as the "foroosh" branch, with "pishfactorforoosh" passed as the
                // type.
                if (grid1["source", grid1.CurrentCell.RowIndex].Value.ToString() == "pishfactorforoosh")
                {
                    if (Class1.HasAccess("MainFormpishfactorforoosh"))
                    {
                        currentPosition = Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        refresh = true;
                        if (PublicVars.customizeName == "CylaNo")
                        {
                            Customization.CylaNo.MainFormFactor fs = new Customization.CylaNo.MainFormFactor(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), "pishfactorforoosh");
                            fs.ShowDialog();
                        }
                        else
                        {
                            Kharidforoosh.MainFormFactor fs = new Kharidforoosh.MainFormFactor(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), "pishfactorforoosh");
                            fs.ShowDialog();
                        }

                        StartGetInfo(contactPK, firstDate, secondDate, hfName);
                        gotoCurrentPosition();
                        return;

                    }
                    else
                        MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }


                if (grid1["source", grid1.CurrentCell.RowIndex].Value.ToString() == "pishfactorquick")
                {
                    // Uses the same permission key as the "pishfactorforoosh" branch, but opens
                    // PishFactorForoosh and has no customization switch.
                    if (Class1.HasAccess("MainFormpishfactorforoosh"))
                    {
                        currentPosition = Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        refresh = true;

                        PishFactorForoosh fs = new PishFactorForoosh(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value));
                        fs.ShowDialog();


                        StartGetInfo(contactPK, firstDate, secondDate, hfName);
                        gotoCurrentPosition();
                        return;

                    }
                    else
                        MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }




                // Order rows need no permission check, and this branch has no return. It heads the
                // else-if chain, so none of the later tests run after it anyway.
                if (grid1["source", grid1.CurrentCell.RowIndex].Value.ToString() == "order")
                {
                    currentPosition = Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                    refresh = true;




                    // Orders takes, in this order, the contact converted to long, the row's exPK
                    // and exType cells, and the row's pk. The reload below still passes contactPK
                    // unconverted.
                    Orders fa = new Orders(Convert.ToInt64(contactPK), Convert.ToInt64(grid1["exPK", grid1.CurrentCell.RowIndex].Value), Convert.ToString(grid1["exType", grid1.CurrentCell.RowIndex].Value), Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value));



                    fa.ShowDialog();
                    StartGetInfo(contactPK, firstDate, secondDate, hfName);
                    gotoCurrentPosition();
                }
                else if (grid1["source", grid1.CurrentCell.RowIndex].Value.ToString() == "sandoq")
                {
                    if (Class1.HasAccess("sandoq"))
                    {
                        currentPosition = Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        refresh = true;
                        // Like SHShowHesabToHesab, SandoqMain gets its pk through a static, dPK,
                        // which is set after the instance is made and before it is shown.
                        SandoqMain fr = new SandoqMain();
                        SandoqMain.dPK = Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        fr.ShowDialog();
                        StartGetInfo(contactPK, firstDate, secondDate, hfName);
                        gotoCurrentPosition();
                        return;
                    }
                    else
                        MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else if (grid1["source", grid1.CurrentCell.RowIndex].Value.ToString() == "kharid")
                {
                    // For the factor sources, the permission key is "MainForm" followed by the
                    // source text, for example "MainFormkharid". The bkhadamatcarfix key breaks
                    // this with a capital K.
                    if (Class1.HasAccess("MainFormkharid"))
                    {
                        currentPosition = Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        refresh = true;
                        if (PublicVars.customizeName == "CylaNo")
                        {
                            Customization.CylaNo.MainFormFactor fs = new Customization.CylaNo.MainFormFactor(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), "kharid");
                            fs.ShowDialog();
                        }
                        else
                        {
                            Kharidforoosh.MainFormFactor fs = new Kharidforoosh.MainFormFactor(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), "kharid");
                            fs.ShowDialog();
                        }
                        StartGetInfo(contactPK, firstDate, secondDate, hfName);
                        gotoCurrentPosition();
                        return;
                    }
                    else
                        MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else if (grid1["source", grid1.CurrentCell.RowIndex].Value.ToString() == "bforoosh")
                {
                    if (Class1.HasAccess("MainFormbforoosh"))
                    {
                        currentPosition = Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        refresh = true;
                        if (PublicVars.customizeName == "CylaNo")
                        {
                            Customization.CylaNo.MainFormFactor fs = new Customization.CylaNo.MainFormFactor(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), "bforoosh");
                            fs.ShowDialog();
                        }
                        else
                        {
                            Kharidforoosh.MainFormFactor fs = new Kharidforoosh.MainFormFactor(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), "bforoosh");
                            fs.ShowDialog();
                        }


                        StartGetInfo(contactPK, firstDate, secondDate, hfName);
                        gotoCurrentPosition();
                        return;
                    }
                    else
                        MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                else if (grid1["source", grid1.CurrentCell.RowIndex].Value.ToString() == "bkhadamatcarfix")
                {
                    // bkhadamatcarfix always opens the standard Kharidforoosh form, whatever the
                    // customization name is.
                    if (Class1.HasAccess("MainFormbKhadamatCarfix"))
                    {
                        currentPosition = Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        refresh = true;
                        Kharidforoosh.MainFormFactor fs = new Kharidforoosh.MainFormFactor(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), "bkhadamatcarfix");
                        fs.ShowDialog();
                        StartGetInfo(contactPK, firstDate, secondDate, hfName);
                        gotoCurrentPosition();
                        return;
                    }
                    else
                        MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else if (grid1["source", grid1.CurrentCell.RowIndex].Value.ToString() == "bkharid")
                {
                    if (Class1.HasAccess("MainFormbkharid"))
                    {
                        currentPosition = Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        refresh = true;
                        if (PublicVars.customizeName == "CylaNo")
                        {
                            Customization.CylaNo.MainFormFactor fs = new Customization.CylaNo.MainFormFactor(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), "bkharid");
                            fs.ShowDialog();
                        }
                        else
                        {
                            Kharidforoosh.MainFormFactor fs = new Kharidforoosh.MainFormFactor(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), "bkharid");
                            fs.ShowDialog();
                        }

                        StartGetInfo(contactPK, firstDate, secondDate, hfName);
                        gotoCurrentPosition();
                        return;
                    }
                    else
                        MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                else if (grid1["source", grid1.CurrentCell.RowIndex].Value.ToString() == "pamani")
                {
                    // As in the other factor branches, the type string passed to the form equals
                    // the source value, here "pamani", and "damani" in the next branch.
                    if (Class1.HasAccess("MainFormpamani"))
                    {
                        currentPosition = Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        refresh = true;

                        if (PublicVars.customizeName == "CylaNo")
                        {
                            Customization.CylaNo.MainFormFactor fs = new Customization.CylaNo.MainFormFactor(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), "pamani");
                            fs.ShowDialog();
                        }
                        else
                        {
                            Kharidforoosh.MainFormFactor fs = new Kharidforoosh.MainFormFactor(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), "pamani");
                            fs.ShowDialog();
                        }
                        StartGetInfo(contactPK, firstDate, secondDate, hfName);
                        gotoCurrentPosition();
                        return;
                    }
                    else
                        MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else if (grid1["source", grid1.CurrentCell.RowIndex].Value.ToString() == "damani")
                {
                    if (Class1.HasAccess("MainFormdamani"))
                    {
                        currentPosition = Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        refresh = true;

                        if (PublicVars.customizeName == "CylaNo")
                        {
                            Customization.CylaNo.MainFormFactor fs = new Customization.CylaNo.MainFormFactor(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), "damani");
                            fs.ShowDialog();
                        }
                        else
                        {
                            Kharidforoosh.MainFormFactor fs = new Kharidforoosh.MainFormFactor(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value), "damani");
                            fs.ShowDialog();
                        }
                        StartGetInfo(contactPK, firstDate, secondDate, hfName);
                        gotoCurrentPosition();
                        return;
                    }
                    else
                        MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }


                else if (grid1["source", grid1.CurrentCell.RowIndex].Value.ToString() == "daryaft")
                {
                    // Here the pk goes to the Daryaft constructor. The menu handler below uses the
                    // parameterless constructor plus static customer fields instead.
                    if (Class1.HasAccess("Daryaft"))
                    {
                        currentPosition = Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        refresh = true;
                        Daryaft fr = new Daryaft(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value));
                        fr.ShowDialog();
                        StartGetInfo(contactPK, firstDate, secondDate, hfName);
                        gotoCurrentPosition();
                        return;
                    }
                    else
                        MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                else if (grid1["source", grid1.CurrentCell.RowIndex].Value.ToString() == "pardakht")
                {
                    if (Class1.HasAccess("Pardakht"))
                    {
                        currentPosition = Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value);
                        refresh = true;
                        Pardakht fr = new Pardakht(Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value));
                        fr.ShowDialog();
                        StartGetInfo(contactPK, firstDate, secondDate, hfName);
                        gotoCurrentPosition();
                        return;
                    }
                    else
                        MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Makes the baseCode cell current in the row whose pk equals currentPosition. The loop
        /// does not stop at a match, so the last matching row in grid order wins. Rows from
        /// different sources that carry the same pk number also match. Example: currentPosition 125
        /// with rows whose pks are 40, 125 and 7 selects baseCode in the second row.
        /// </summary>
        private void gotoCurrentPosition()
        {
            // A zero position is skipped, which leaves whichever cell the reload made current.
            if (currentPosition != 0)
            {
                for (int c = 0; c < grid1.Rows.Count; c++)
                {
                    // Both sides are compared as text, so the pk cell must print the same digits
                    // as the long, for example "125".
                    if (grid1["pk", c].Value.ToString() == currentPosition.ToString())
                    {
                        grid1.CurrentCell = grid1["baseCode", c];
                    }
                }

            }

        }

        /// <summary>
        /// Opens a Daryaft form with no pk. The contact reaches it only through Daryaft's static
        /// customerPK and customerName, which are set after the instance is made and before
        /// ShowDialog. GetInfo then reloads the grid, but no earlier row is reselected because
        /// currentPosition is not updated here.
        /// </summary>
        private void دریافتToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Class1.HasAccess("Daryaft"))
            {
                refresh = true;
                Khazaneh.Daryaft f22 = new Khazaneh.Daryaft();
                Daryaft.customerPK = Convert.ToInt64(contactPK);
                // The name is fetched from the same contact id, so both statics describe one
                // contact.
                Daryaft.customerName = Class1.GetCustomerName(Convert.ToInt64(contactPK));
                f22.ShowDialog();
                GetInfo();
            }
            else
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Same pattern as the Daryaft handler, using Pardakht's static fields and the Pardakht
        /// permission key.
        /// </summary>
        private void پرداختToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Class1.HasAccess("Pardakht"))
            {
                refresh = true;
                Pardakht f22 = new Pardakht();
                Pardakht.customerPK = Convert.ToInt64(contactPK);
                Pardakht.customerName = Class1.GetCustomerName(Convert.ToInt64(contactPK));
                f22.ShowDialog();
                GetInfo();
            }
            else
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Opens a new kharid document for the contact and reloads the grid with GetInfo once it
        /// closes.
        /// </summary>
        private void خریدToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Class1.HasAccess("MainFormkharid"))
            {
                refresh = true;
                // The document type comes from the constructor text, while the contact is passed
                // through the static customerPK. Here the standard form is used even when the
                // customization name is "CylaNo".
                Kharidforoosh.MainFormFactor f22 = new Kharidforoosh.MainFormFactor("kharid", "advance");
                Kharidforoosh.MainFormFactor.customerPK = Convert.ToInt64(contactPK);
                f22.ShowDialog();
                GetInfo();
            }
            else
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void فروشToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Class1.HasAccess("MainFormforoosh"))
            {
                refresh = true;
                // Same as the kharid handler, with "foroosh" as the type. In all four of these
                // handlers the second constructor argument is "advance".
                Kharidforoosh.MainFormFactor f22 = new Kharidforoosh.MainFormFactor("foroosh", "advance");
                Kharidforoosh.MainFormFactor.customerPK = Convert.ToInt64(contactPK);
                f22.ShowDialog();
                GetInfo();
            }
            else
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void برگشتازخریدToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Class1.HasAccess("MainFormbkharid"))
            {
                refresh = true;
                // Return-type variant of the same handler, with the "bkharid" type and permission
                // key.
                Kharidforoosh.MainFormFactor f22 = new Kharidforoosh.MainFormFactor("bkharid", "advance");
                Kharidforoosh.MainFormFactor.customerPK = Convert.ToInt64(contactPK);
                f22.ShowDialog();
                GetInfo();
            }
            else
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void برگشتازفروشToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Class1.HasAccess("MainFormbforoosh"))
            {
                refresh = true;
                // Same again for "bforoosh". The contact is set through the static customerPK,
                // which these handlers share.
                Kharidforoosh.MainFormFactor f22 = new Kharidforoosh.MainFormFactor("bforoosh", "advance");
                Kharidforoosh.MainFormFactor.customerPK = Convert.ToInt64(contactPK);
                f22.ShowDialog();
                GetInfo();
            }
            else
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Opens a Hazineh form without passing the contact. The form is disposed after it closes,
        /// since a form shown with ShowDialog is not disposed when it closes. The grid is not
        /// reloaded here, so new entries show up only after a later reload.
        /// </summary>
        private void ثبتهزینهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Class1.HasAccess("Hazineh"))
            {
                refresh = true;
                Khazaneh.Hazineh f = new Khazaneh.Hazineh();
                f.ShowDialog();
                f.Dispose();
            }
            else
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Same pattern as the Hazineh handler, with the sayerDaramadha permission key and the
        /// Daramad form.
        /// </summary>
        private void سایردرآمدهاToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Class1.HasAccess("sayerDaramadha"))
            {
                refresh = true;
                Khazaneh.Daramad f = new Khazaneh.Daramad();
                f.ShowDialog();
                f.Dispose();
            }
            else
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Same pattern again, with VarizSoodeBanki as both the permission key and the form.
        /// </summary>
        private void واریزسودبانکیToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Class1.HasAccess("VarizSoodeBanki"))
            {
                refresh = true;
                Khazaneh.VarizSoodeBanki f = new Khazaneh.VarizSoodeBanki();
                f.ShowDialog();
                f.Dispose();
            }
            else
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Same pattern, with VarizNaqdi as both the permission key and the form.
        /// </summary>
        private void جابجاییبینصندوقوبانکToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Class1.HasAccess("VarizNaqdi"))
            {
                refresh = true;
                Khazaneh.VarizNaqdi f = new Khazaneh.VarizNaqdi();
                f.ShowDialog();
                f.Dispose();
            }
            else
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// SanadHesabdari is created here without a pk, unlike the grid branch, which passes the
        /// row's pk as text.
        /// </summary>
        private void سندحسابداریToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Class1.HasAccess("SanadHesabdari"))
            {
                refresh = true;
                Hesabdari.SanadHesabdari h = new Hesabdari.SanadHesabdari();
                h.ShowDialog();
                h.Dispose();
            }
            else
                MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
