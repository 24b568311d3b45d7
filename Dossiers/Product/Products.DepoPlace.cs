/*
 * Checks the treeView2 node named by a '%'-separated path, and handles focus, key, menu and button
 * events for the Products form's grids and text boxes. The path walk goes down treeView2 one level
 * per segment, matching node text without regard to case, and sets Checked on the nodes found at
 * the last level. Several handlers run SQL through MainAction against PublicVars.publicConString,
 * filtered by PublicVars.fpCode, and then reload grid1 or call Rad2_Refresh after a modal dialog
 * closes. The grid1 'tik1' column is shared state: the type-3 conversion reads it, and
 * CellValidated recolours a row from it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Public;
using Public.DBManagement;
using Telerik.WinControls.UI;

namespace Dossiers.Product
{
    public partial class Products : Form
    {
        #region Event Handlers

        /// <summary>
        /// This method checks the depo place node named by the path
        /// </summary>
        /// <param name="valueStr"> '%'-separated depo place path</param>
        void CalcDepoPlaceString(string valueStr)
        {
            // Any failure during the walk, such as a null or empty path, goes to the catch below
            // and is shown as a message. Nodes checked before the failure stay checked.
            try
            {
                #region ---

                // Split keeps empty entries, so a leading or trailing '%' gives empty first or
                // last elements. For example, "%Store%Shelf%" gives ["", "Store", "Shelf", ""].
                string[] spitValueStr = valueStr.Split('%');
                // Drops one leading empty segment. Only one is removed, so "%%Store" still leaves
                // ["", "Store"], a two-segment path whose first segment is empty.
                if (spitValueStr[0] == string.Empty)
                {
                    List<string> lst1 = new List<string>(spitValueStr);
                    lst1.RemoveAt(0);
                    spitValueStr = lst1.ToArray();
                }
                // Drops one trailing empty segment the same way, which turns the example into
                // ["Store", "Shelf"]. An empty input has already been cut to an empty array by the
                // previous step, so indexing Length - 1 here throws and the catch reports it.
                if (spitValueStr[spitValueStr.Length - 1] == string.Empty)
                {
                    List<string> lst1 = new List<string>(spitValueStr);
                    lst1.RemoveAt(spitValueStr.Length - 1);
                    spitValueStr = lst1.ToArray();
                }

                // Only one of the following blocks runs, chosen by the path depth from 1 to 10. A
                // path with more than ten segments matches no block and checks nothing. Here a
                // single segment checks every root whose text matches, because the loop does not
                // stop at the first hit.
                if (spitValueStr.Length == 1)
                {
                    foreach (TreeNode TN in treeView2.Nodes)
                    {
                        // ToLower uses the current culture, so matching follows that culture's
                        // casing rules. Both sides are lowered, so the segment "STORE" matches a
                        // node named "Store".
                        if (TN.Text.ToLower() == spitValueStr[0].ToLower())
                        {
                            // Setting Checked on a WinForms TreeNode raises the tree's BeforeCheck
                            // and AfterCheck events, so any handlers wired to them run for each
                            // node checked here.
                            TN.Checked = true;
                        }
                    }
                }
                // Two segments: find the roots that match the first segment, then check the
                // children of those roots that match the second.
                if (spitValueStr.Length == 2)
                {
                    // i counts every root visited, so when TN matches, treeView2.Nodes[i] is TN
                    // itself. The deeper blocks use counters the same way to reach a matched node
                    // by index.
                    int i = -1;
                    foreach (TreeNode TN in treeView2.Nodes)
                    {
                        i++;
                        if (TN.Text.ToLower() == spitValueStr[0].ToLower())
                        {
                            foreach (TreeNode TN2 in treeView2.Nodes[i].Nodes)
                            {
                                // This comparison lowers neither side, so at this depth the child
                                // text must match the second segment's case exactly. Every other
                                // level of the walk ignores case.
                                if (TN2.Text == spitValueStr[1])
                                {
                                    // Only the node at the end of the path is checked. The matched
                                    // root above it keeps its current Checked state.
                                    TN2.Checked = true;
                                }
                            }
                        }
                    }

                }
                // Three segments: the same walk one level deeper, with ii indexing the children of
                // the matched root.
                if (spitValueStr.Length == 3)
                {
                    int i = -1;
                    // ii starts at -1 and is incremented only while scanning the children of a
                    // matching root. When TN2 matches, it therefore equals TN2's position in that
                    // root's Nodes.
                    int ii = -1;
                    foreach (TreeNode TN in treeView2.Nodes)
                    {
                        i++;
                        if (TN.Text.ToLower() == spitValueStr[0].ToLower())
                        {
                            foreach (TreeNode TN2 in treeView2.Nodes[i].Nodes)
                            {
                                ii++;
                                if (TN2.Text.ToLower() == spitValueStr[1].ToLower())
                                {
                                    // Example: for "A%B%C", with root "a" at index 2 and its child
                                    // "b" at index 0, i is 2 and ii is 0 here. The loop below then
                                    // scans treeView2.Nodes[2].Nodes[0].Nodes for "c".
                                    foreach (TreeNode TN3 in treeView2.Nodes[i].Nodes[ii].Nodes)
                                    {
                                        if (TN3.Text.ToLower() == spitValueStr[2].ToLower())
                                        {
                                            // The third-level match is checked. Its matched parent
                                            // and grandparent are left unchanged.
                                            TN3.Checked = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Four segments: adds a third counter, iii, for the matched third-level node. The
                // last level needs no counter of its own, because no deeper index is taken from
                // it.
                if (spitValueStr.Length == 4)
                {
                    int i = -1;
                    int ii = -1;
                    int iii = -1;
                    foreach (TreeNode TN in treeView2.Nodes)
                    {
                        i++;
                        if (TN.Text.ToLower() == spitValueStr[0].ToLower())
                        {
                            foreach (TreeNode TN2 in treeView2.Nodes[i].Nodes)
                            {
                                ii++;
                                if (TN2.Text.ToLower() == spitValueStr[1].ToLower())
                                {
                                    foreach (TreeNode TN3 in treeView2.Nodes[i].Nodes[ii].Nodes)
                                    {
                                        // iii advances once for each child of the matched
                                        // second-level node. This gives the index that the next
                                        // level's indexer chain uses.
                                        iii++;
                                        if (TN3.Text.ToLower() == spitValueStr[2].ToLower())
                                        {
                                            // The chain re-walks from treeView2's roots using the
                                            // collected indexes, instead of reading TN3.Nodes
                                            // directly.
                                            foreach (TreeNode TN4 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes)
                                            {
                                                if (TN4.Text.ToLower() == spitValueStr[3].ToLower())
                                                {
                                                    TN4.Checked = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Five segments: the same structure, with iiii indexing the fourth level.
                if (spitValueStr.Length == 5)
                {
                    int i = -1;
                    int ii = -1;
                    int iii = -1;
                    int iiii = -1;
                    foreach (TreeNode TN in treeView2.Nodes)
                    {
                        i++;
                        if (TN.Text.ToLower() == spitValueStr[0].ToLower())
                        {
                            foreach (TreeNode TN2 in treeView2.Nodes[i].Nodes)
                            {
                                ii++;
                                if (TN2.Text.ToLower() == spitValueStr[1].ToLower())
                                {
                                    foreach (TreeNode TN3 in treeView2.Nodes[i].Nodes[ii].Nodes)
                                    {
                                        iii++;
                                        if (TN3.Text.ToLower() == spitValueStr[2].ToLower())
                                        {
                                            foreach (TreeNode TN4 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes)
                                            {
                                                // iiii advances once per fourth-level child of the
                                                // matched third-level node. Like the other counters,
                                                // it starts at -1 so the first increment gives index
                                                // 0.
                                                iiii++;
                                                if (TN4.Text.ToLower() == spitValueStr[3].ToLower())
                                                {
                                                    foreach (TreeNode TN5 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes[iiii].Nodes)
                                                    {
                                                        if (TN5.Text.ToLower() == spitValueStr[4].ToLower())
                                                        {
                                                            TN5.Checked = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Six segments: adds iiiii for the fifth level. The sixth segment is compared at
                // the innermost loop.
                if (spitValueStr.Length == 6)
                {
                    int i = -1;
                    int ii = -1;
                    int iii = -1;
                    int iiii = -1;
                    int iiiii = -1;
                    foreach (TreeNode TN in treeView2.Nodes)
                    {
                        i++;
                        if (TN.Text.ToLower() == spitValueStr[0].ToLower())
                        {
                            foreach (TreeNode TN2 in treeView2.Nodes[i].Nodes)
                            {
                                ii++;
                                if (TN2.Text.ToLower() == spitValueStr[1].ToLower())
                                {
                                    foreach (TreeNode TN3 in treeView2.Nodes[i].Nodes[ii].Nodes)
                                    {
                                        iii++;
                                        if (TN3.Text.ToLower() == spitValueStr[2].ToLower())
                                        {
                                            foreach (TreeNode TN4 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes)
                                            {
                                                iiii++;
                                                if (TN4.Text.ToLower() == spitValueStr[3].ToLower())
                                                {
                                                    foreach (TreeNode TN5 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes[iiii].Nodes)
                                                    {
                                                        // iiiii advances once per fifth-level child visited
                                                        // under the matched fourth-level node.
                                                        iiiii++;
                                                        if (TN5.Text.ToLower() == spitValueStr[4].ToLower())
                                                        {
                                                            foreach (TreeNode TN6 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes[iiii].Nodes[iiiii].Nodes)
                                                            {
                                                                if (TN6.Text.ToLower() == spitValueStr[5].ToLower())
                                                                {
                                                                    TN6.Checked = true;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Seven segments: six counters index levels one through six, and the seventh
                // segment is matched at the innermost loop.
                if (spitValueStr.Length == 7)
                {
                    int i = -1;
                    int ii = -1;
                    int iii = -1;
                    int iiii = -1;
                    int iiiii = -1;
                    int iiiiii = -1;
                    foreach (TreeNode TN in treeView2.Nodes)
                    {
                        i++;
                        if (TN.Text.ToLower() == spitValueStr[0].ToLower())
                        {
                            foreach (TreeNode TN2 in treeView2.Nodes[i].Nodes)
                            {
                                ii++;
                                if (TN2.Text.ToLower() == spitValueStr[1].ToLower())
                                {
                                    foreach (TreeNode TN3 in treeView2.Nodes[i].Nodes[ii].Nodes)
                                    {
                                        iii++;
                                        if (TN3.Text.ToLower() == spitValueStr[2].ToLower())
                                        {
                                            foreach (TreeNode TN4 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes)
                                            {
                                                iiii++;
                                                if (TN4.Text.ToLower() == spitValueStr[3].ToLower())
                                                {
                                                    foreach (TreeNode TN5 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes[iiii].Nodes)
                                                    {
                                                        iiiii++;
                                                        if (TN5.Text.ToLower() == spitValueStr[4].ToLower())
                                                        {
                                                            foreach (TreeNode TN6 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes[iiii].Nodes[iiiii].Nodes)
                                                            {
                                                                iiiiii++;
                                                                if (TN6.Text.ToLower() == spitValueStr[5].ToLower())
                                                                {
                                                                    foreach (TreeNode TN7 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes[iiii].Nodes[iiiii].Nodes[iiiiii].Nodes)
                                                                    {
                                                                        if (TN7.Text.ToLower() == spitValueStr[6].ToLower())
                                                                        {
                                                                            // Only the seventh-level match is checked. The
                                                                            // indexer chain above reaches it through the six
                                                                            // counters.
                                                                            TN7.Checked = true;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Eight segments: seven counters, with each block declaring one more counter than
                // the block before it.
                if (spitValueStr.Length == 8)
                {
                    int i = -1;
                    int ii = -1;
                    int iii = -1;
                    int iiii = -1;
                    int iiiii = -1;
                    int iiiiii = -1;
                    int iiiiiii = -1;
                    foreach (TreeNode TN in treeView2.Nodes)
                    {
                        i++;
                        if (TN.Text.ToLower() == spitValueStr[0].ToLower())
                        {
                            foreach (TreeNode TN2 in treeView2.Nodes[i].Nodes)
                            {
                                ii++;
                                if (TN2.Text.ToLower() == spitValueStr[1].ToLower())
                                {
                                    foreach (TreeNode TN3 in treeView2.Nodes[i].Nodes[ii].Nodes)
                                    {
                                        iii++;
                                        if (TN3.Text.ToLower() == spitValueStr[2].ToLower())
                                        {
                                            foreach (TreeNode TN4 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes)
                                            {
                                                iiii++;
                                                if (TN4.Text.ToLower() == spitValueStr[3].ToLower())
                                                {
                                                    foreach (TreeNode TN5 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes[iiii].Nodes)
                                                    {
                                                        iiiii++;
                                                        if (TN5.Text.ToLower() == spitValueStr[4].ToLower())
                                                        {
                                                            foreach (TreeNode TN6 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes[iiii].Nodes[iiiii].Nodes)
                                                            {
                                                                iiiiii++;
                                                                if (TN6.Text.ToLower() == spitValueStr[5].ToLower())
                                                                {
                                                                    foreach (TreeNode TN7 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes[iiii].Nodes[iiiii].Nodes[iiiiii].Nodes)
                                                                    {
                                                                        iiiiiii++;
                                                                        if (TN7.Text.ToLower() == spitValueStr[6].ToLower())
                                                                        {
                                                                            foreach (TreeNode TN8 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes[iiii].Nodes[iiiii].Nodes[iiiiii].Nodes[iiiiiii].Nodes)
                                                                            {
                                                                                if (TN8.Text.ToLower() == spitValueStr[7].ToLower())
                                                                                {
                                                                                    TN8.Checked = true;
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Nine segments: eight counters, and TN9 is compared with spitValueStr[8].
                if (spitValueStr.Length == 9)
                {
                    int i = -1;
                    int ii = -1;
                    int iii = -1;
                    int iiii = -1;
                    int iiiii = -1;
                    int iiiiii = -1;
                    int iiiiiii = -1;
                    int iiiiiiii = -1;
                    foreach (TreeNode TN in treeView2.Nodes)
                    {
                        i++;
                        if (TN.Text.ToLower() == spitValueStr[0].ToLower())
                        {
                            foreach (TreeNode TN2 in treeView2.Nodes[i].Nodes)
                            {
                                ii++;
                                if (TN2.Text.ToLower() == spitValueStr[1].ToLower())
                                {
                                    foreach (TreeNode TN3 in treeView2.Nodes[i].Nodes[ii].Nodes)
                                    {
                                        iii++;
                                        if (TN3.Text.ToLower() == spitValueStr[2].ToLower())
                                        {
                                            foreach (TreeNode TN4 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes)
                                            {
                                                iiii++;
                                                if (TN4.Text.ToLower() == spitValueStr[3].ToLower())
                                                {
                                                    foreach (TreeNode TN5 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes[iiii].Nodes)
                                                    {
                                                        iiiii++;
                                                        if (TN5.Text.ToLower() == spitValueStr[4].ToLower())
                                                        {
                                                            foreach (TreeNode TN6 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes[iiii].Nodes[iiiii].Nodes)
                                                            {
                                                                iiiiii++;
                                                                if (TN6.Text.ToLower() == spitValueStr[5].ToLower())
                                                                {
                                                                    foreach (TreeNode TN7 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes[iiii].Nodes[iiiii].Nodes[iiiiii].Nodes)
                                                                    {
                                                                        iiiiiii++;
                                                                        if (TN7.Text.ToLower() == spitValueStr[6].ToLower())
                                                                        {
                                                                            foreach (TreeNode TN8 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes[iiii].Nodes[iiiii].Nodes[iiiiii].Nodes[iiiiiii].Nodes)
                                                                            {
                                                                                iiiiiiii++;
                                                                                if (TN8.Text.ToLower() == spitValueStr[7].ToLower())
                                                                                {
                                                                                    foreach (TreeNode TN9 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes[iiii].Nodes[iiiii].Nodes[iiiiii].Nodes[iiiiiii].Nodes[iiiiiiii].Nodes)
                                                                                    {
                                                                                        if (TN9.Text.ToLower() == spitValueStr[8].ToLower())
                                                                                        {
                                                                                            TN9.Checked = true;
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Ten segments: the deepest path this method handles. TN10 is compared with
                // spitValueStr[9].
                if (spitValueStr.Length == 10)
                {
                    int i = -1;
                    int ii = -1;
                    int iii = -1;
                    int iiii = -1;
                    int iiiii = -1;
                    int iiiiii = -1;
                    int iiiiiii = -1;
                    int iiiiiiii = -1;
                    int iiiiiiiii = -1;
                    foreach (TreeNode TN in treeView2.Nodes)
                    {
                        i++;
                        if (TN.Text.ToLower() == spitValueStr[0].ToLower())
                        {
                            foreach (TreeNode TN2 in treeView2.Nodes[i].Nodes)
                            {
                                ii++;
                                if (TN2.Text.ToLower() == spitValueStr[1].ToLower())
                                {
                                    foreach (TreeNode TN3 in treeView2.Nodes[i].Nodes[ii].Nodes)
                                    {
                                        iii++;
                                        if (TN3.Text.ToLower() == spitValueStr[2].ToLower())
                                        {
                                            foreach (TreeNode TN4 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes)
                                            {
                                                iiii++;
                                                if (TN4.Text.ToLower() == spitValueStr[3].ToLower())
                                                {
                                                    foreach (TreeNode TN5 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes[iiii].Nodes)
                                                    {
                                                        iiiii++;
                                                        if (TN5.Text.ToLower() == spitValueStr[4].ToLower())
                                                        {
                                                            foreach (TreeNode TN6 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes[iiii].Nodes[iiiii].Nodes)
                                                            {
                                                                iiiiii++;
                                                                if (TN6.Text.ToLower() == spitValueStr[5].ToLower())
                                                                {
                                                                    foreach (TreeNode TN7 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes[iiii].Nodes[iiiii].Nodes[iiiiii].Nodes)
                                                                    {
                                                                        iiiiiii++;
                                                                        if (TN7.Text.ToLower() == spitValueStr[6].ToLower())
                                                                        {
                                                                            foreach (TreeNode TN8 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes[iiii].Nodes[iiiii].Nodes[iiiiii].Nodes[iiiiiii].Nodes)
                                                                            {
                                                                                iiiiiiii++;
                                                                                if (TN8.Text.ToLower() == spitValueStr[7].ToLower())
                                                                                {
                                                                                    foreach (TreeNode TN9 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes[iiii].Nodes[iiiii].Nodes[iiiiii].Nodes[iiiiiii].Nodes[iiiiiiii].Nodes)
                                                                                    {
                                                                                        iiiiiiiii++;
                                                                                        if (TN9.Text.ToLower() == spitValueStr[8].ToLower())
                                                                                        {
                                                                                            foreach (TreeNode TN10 in treeView2.Nodes[i].Nodes[ii].Nodes[iii].Nodes[iiii].Nodes[iiiii].Nodes[iiiiii].Nodes[iiiiiii].Nodes[iiiiiiii].Nodes[iiiiiiiii].Nodes)
                                                                                            {
                                                                                                if (TN10.Text.ToLower() == spitValueStr[9].ToLower())
                                                                                                {
                                                                                                    // Only the tenth-level node is checked. Matching
                                                                                                    // nodes on the way down are left as they were.
                                                                                                    TN10.Checked = true;
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                #endregion ---
            }
            catch (Exception ex)
            {
                // Exceptions are shown to the user and not rethrown, so the caller gets no signal
                // that the path could not be walked.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Highlights nTextBox12 in yellow while it has focus. The paired Leave handler restores
        /// white.
        /// </summary>
        private void nTextBox12_Enter(object sender, EventArgs e)
        {
            this.nTextBox12.BackColor = Color.Yellow;
        }

        /// <summary>
        /// Highlights nTextBox13 in yellow while it has focus.
        /// </summary>
        private void nTextBox13_Enter(object sender, EventArgs e)
        {
            this.nTextBox13.BackColor = Color.Yellow;
        }

        /// <summary>
        /// Restores nTextBox13's white background when focus leaves it.
        /// </summary>
        private void nTextBox13_Leave(object sender, EventArgs e)
        {
            this.nTextBox13.BackColor = Color.White;
        }

        /// <summary>
        /// Restores nTextBox12's white background when focus leaves it.
        /// </summary>
        private void nTextBox12_Leave(object sender, EventArgs e)
        {
            this.nTextBox12.BackColor = Color.White;
        }

        /// <summary>
        /// Pressing Enter in nTextBox12 moves focus to nTextBox13, so entry can continue from the
        /// keyboard. Other keys are left to the box.
        /// </summary>
        private void nTextBox12_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                this.nTextBox13.Focus();
        }

        /// <summary>
        /// Opens ProductsSelect modally with the mode string "changeproductdefdepo". Nothing on
        /// this form is reloaded when it closes.
        /// </summary>
        private void buttonX24_Click(object sender, EventArgs e)
        {
            ProductsSelect f = new ProductsSelect("changeproductdefdepo");
            f.ShowDialog();
        }

        /// <summary>
        /// Opens MFProductsType modally, then reloads the list behind Rad2_Refresh.
        /// </summary>
        private void buttonX25_Click(object sender, EventArgs e)
        {
            Public.MoamelatFasli.MFProductsType f = new Public.MoamelatFasli.MFProductsType();
            f.ShowDialog();
            // ShowDialog blocks until MFProductsType closes, so Rad2_Refresh runs only after any
            // changes made in that dialog.
            Rad2_Refresh();
        }

        /// <summary>
        /// Opens ForooshPricing modally. No grid is reloaded when it closes.
        /// </summary>
        private void قیمتگذاریثابتToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ForooshPricing f = new ForooshPricing();
            f.ShowDialog();
        }

        /// <summary>
        /// Opens PooyaPricing modally. No grid is reloaded when it closes.
        /// </summary>
        private void قیمتگذاریپویاToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PooyaPricing f = new PooyaPricing();
            f.ShowDialog();
        }

        /// <summary>
        /// Highlights nTextBox14 in yellow while it has focus.
        /// </summary>
        private void nTextBox14_Enter(object sender, EventArgs e)
        {
            this.nTextBox14.BackColor = Color.Yellow;
        }

        /// <summary>
        /// Restores nTextBox14's white background when focus leaves it.
        /// </summary>
        private void nTextBox14_Leave(object sender, EventArgs e)
        {
            this.nTextBox14.BackColor = Color.White;
        }

        /// <summary>
        /// Pressing Enter in nTextBox14 moves focus to textBox1.
        /// </summary>
        private void nTextBox14_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                this.textBox1.Focus();
        }

        /// <summary>
        /// After a Yes/No confirmation, turns each ticked grid1 row whose type is "3" into a type-1
        /// product with a newly assigned code.
        /// </summary>
        private void تبدیلکالاهایمتفرقهانتخابشدهبهکالاهایاصلیToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Any database or conversion error ends the whole loop and is shown as a message. Rows
            // updated before the error keep their new code and type.
            try
            {
                // On an empty grid nothing happens, so the confirmation appears only when rows
                // exist.
                if (this.grid1.Rows.Count > 0)
                {
                    // Button1 is the default button, so pressing Enter in the dialog answers Yes.
                    if (MessageBox.Show("آیا مطمئن هستید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                    {
                        MainAction c = new MainAction();
                        for (int i = 0; i < this.grid1.Rows.Count; i++)
                        {
                            // Rows whose tik1 cell was never set have a null value and are skipped
                            // before Convert.ToBoolean is reached.
                            if (this.grid1.Rows[i].Cells["tik1"].Value != null)
                            {
                                // Both conditions must hold: the row is of type "3" and it is
                                // ticked. Ticked rows of other types are left alone.
                                if (this.grid1.Rows[i].Cells["type"].Value.ToString() == "3" && Convert.ToBoolean(this.grid1.Rows[i].Cells["tik1"].Value) == true)
                                {
                                    Int64 maxNumber = 0;
                                    DataTable dt = new DataTable();
                                    // The maximum is read again for every converted row, so codes
                                    // follow on. If the current type-1 maximum is 57, the first
                                    // converted row gets 58 and the next gets 59.
                                    dt = c.PublicSelectThread("select max(code) as maxNum from products where type = 1 and fpCode = " + PublicVars.fpCode,
                                        PublicVars.publicConString);
                                    // If no type-1 product exists for this fpCode, max returns
                                    // NULL, Convert.ToInt64 throws on DBNull, and the catch starts
                                    // numbering at 1.
                                    try
                                    {
                                        maxNumber = Convert.ToInt64(dt.Rows[0]["maxNum"]);
                                        maxNumber++;
                                    }
                                    catch
                                    {
                                        maxNumber = 1;
                                    }
                                    // Code and type change together in one statement, keyed by the
                                    // row's pk.
                                    c.PublicIUDThread("update products set code =" + maxNumber + ",type = 1 where pk = " + this.grid1.Rows[i].Cells["pk"].Value,
                                        PublicVars.publicConString);
                                    // The DataTable is disposed each iteration, because the next
                                    // row gets a new one from PublicSelectThread.
                                    dt.Dispose();
                                }
                            }
                        }
                        // grid1 is reloaded once, after the loop, so converted rows show their new
                        // type and code. Not reloading inside the loop keeps the row indexes
                        // stable while iterating.
                        grid1_Refresh("");
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        /// <summary>
        /// Passes "tahoma" to PublicVars.setProductsListFont and applies a regular 10-point Tahoma
        /// font to grid1.
        /// </summary>
        private void نمایشبافونتانگلیسیToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PublicVars.setProductsListFont("tahoma");
            Font FF = new Font("tahoma", 10, FontStyle.Regular);
            this.grid1.Font = FF;
        }

        /// <summary>
        /// Passes "b traffic" to PublicVars.setProductsListFont and applies a bold 10-point font of
        /// that family to grid1.
        /// </summary>
        private void نمایشبافونتفارسیToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PublicVars.setProductsListFont("b traffic");
            Font FF = new Font("b traffic", 10, FontStyle.Bold);
            this.grid1.Font = FF;
        }

        /// <summary>
        /// Opens ProductsSelect modally with the mode string "changepricecparzi".
        /// </summary>
        private void buttonX1_Click(object sender, EventArgs e)
        {
            ProductsSelect f = new ProductsSelect("changepricecparzi");
            f.ShowDialog();
        }

        /// <summary>
        /// Highlights nTextBox15 in yellow while it has focus.
        /// </summary>
        private void nTextBox15_Enter(object sender, EventArgs e)
        {
            this.nTextBox15.BackColor = Color.Yellow;
        }

        /// <summary>
        /// When focus leaves nTextBox15, restores its colour and recomputes nTextBox10 from its
        /// value if the settings row for this fpCode enables the automatic calculation.
        /// </summary>
        private void nTextBox15_Leave(object sender, EventArgs e)
        {
            this.nTextBox15.BackColor = Color.White;
            MainAction c = new MainAction();
            DataTable dtSetting = new DataTable();
            // Settings are read fresh from SettingKharidForoosh on every Leave, so a change to
            // them takes effect the next time focus leaves the box.
            dtSetting = c.PublicSelectThread("select * from SettingKharidForoosh where fpCode = " + PublicVars.fpCode, PublicVars.publicConString);
            Class1 c2 = new Class1();
            if (this.nTextBox15.Text != string.Empty)
            {
                if (Convert.ToDouble(this.nTextBox15.SimpleText) > 0)
                {
                    if (dtSetting.Rows.Count > 0)
                    {
                        if (dtSetting.Rows[0]["changeForooshPriceArziAuto"].ToString() == "1")//محاسبه خودکار مبلغ ریالی و فی دلاری فعال است
                        {
                            // Both a selected radDropDownList1 item and a current grid1 cell are
                            // required. The calculation takes the selected item's Tag and the PK
                            // of the current grid row.
                            if (this.radDropDownList1.SelectedIndex != -1 && this.grid1.CurrentCell != null)
                            {
                                // With rounding on, Math.Round rounds to the nearest whole number,
                                // sending ties to the even value. For example, 1234.5 becomes 1234
                                // and 1235.5 becomes 1236.
                                if (dtSetting.Rows[0]["changeForooshPriceArziAutoRound"].ToString() == "1")//رند کردن ریالی فعال است
                                {
                                    this.nTextBox10.Text = Math.Round(c2.ViewArziForooshPrice(Convert.ToInt64(this.grid1["PK", this.grid1.CurrentCell.RowIndex].Value),
                                        Convert.ToInt64(this.radDropDownList1.SelectedItem.Tag), true, Convert.ToDouble(this.nTextBox15.SimpleText))).ToString();
                                }
                                else
                                {
                                    // Without rounding, the full double result is written as text
                                    // in the current culture's format.
                                    this.nTextBox10.Text = c2.ViewArziForooshPrice(Convert.ToInt64(this.grid1["PK", this.grid1.CurrentCell.RowIndex].Value),
                                        Convert.ToInt64(this.radDropDownList1.SelectedItem.Tag), true, Convert.ToDouble(this.nTextBox15.SimpleText)).ToString();
                                }
                            }
                        }
                    }
                }
            }
        }

        private void grid1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
        }

        /// <summary>
        /// After any cell in a row is validated, recolours the row from its tik1 value.
        /// </summary>
        private void grid1_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Convert.ToBoolean(null) returns false, so a never-set tik1 cell takes this branch.
            // It is stored as an explicit false, and the type-3 conversion treats it as unticked.
            if (Convert.ToBoolean(this.grid1.Rows[e.RowIndex].Cells["tik1"].Value) == false)
            {
                this.grid1.Rows[e.RowIndex].Cells["tik1"].Value = false;
                // SetRowColor restores the unticked row's colour, which replaces the yellow that a
                // tick applied.
                SetRowColor(e.RowIndex);
            }
            else
            {
                // A ticked row is painted yellow across all its cells through the row's default
                // style.
                this.grid1.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.Yellow;
            }
        }

        /// <summary>
        /// Opens ProductsSelect modally with the mode string "KharidArziSoodChange".
        /// </summary>
        private void buttonX4_Click(object sender, EventArgs e)
        {
            ProductsSelect f = new ProductsSelect("KharidArziSoodChange");
            f.ShowDialog();
        }

        /// <summary>
        /// Opens ProductsSelect modally with the mode string "ns".
        /// </summary>
        private void buttonX5_Click(object sender, EventArgs e)
        {
            ProductsSelect f = new ProductsSelect("ns");
            f.ShowDialog();
        }

        /// <summary>
        /// Opens ProductsSelect modally with the mode string "nsDepo".
        /// </summary>
        private void buttonX6_Click(object sender, EventArgs e)
        {
            ProductsSelect f = new ProductsSelect("nsDepo");
            f.ShowDialog();
        }

        private void nTextBox15_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Copies the barcode5 value of grid5's current row to the clipboard. An empty grid5 does
        /// nothing.
        /// </summary>
        private void کپیبهکلیپبوردToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.grid5.Rows.Count > 0)
            {
                Clipboard.SetText(this.grid5["barcode5", this.grid5.CurrentCell.RowIndex].Value.ToString());
            }
        }

        private void contextMenuStrip4_Opening(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// Marks duplicate names and serials in grid1 in light green. It sorts the grid so that
        /// equal values sit next to each other, then compares neighbouring rows.
        /// </summary>
        private void کالاهایتکراریToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The bar's maximum is the row count, while i stops at Count - 1, so the bar ends one
            // step short of full before it is hidden.
            progressBar1.Maximum = this.grid1.Rows.Count;
            progressBar1.Visible = true;
            for (int i = 0; i < this.grid1.Rows.Count; i++)
            {
                progressBar1.Value = i;
                // The last row has no next row, so it takes part only as the second row of the
                // previous pair.
                if (i != this.grid1.Rows.Count - 1)
                {
                    // Sorting by Name puts equal names next to each other. For example, a run of
                    // three rows named "Nut" gets all three cells coloured, because pairs (1,2)
                    // and (2,3) both match.
                    this.grid1.Sort(this.grid1.Columns["Name"], ListSortDirection.Ascending);
                    if (this.grid1["name", i].Value.ToString() == this.grid1["name", i + 1].Value.ToString())
                    {
                        this.grid1["name", i].Style.BackColor = Color.LightGreen;
                        this.grid1["name", i + 1].Style.BackColor = Color.LightGreen;
                    }
                    // The grid is re-sorted by serial to compare serials at the same position i.
                    // Cell styles stay with their cells when rows are reordered, so colours
                    // already applied survive each sort.
                    this.grid1.Sort(this.grid1.Columns["serial"], ListSortDirection.Ascending);
                    if (this.grid1["serial", i].Value.ToString() == this.grid1["serial", i + 1].Value.ToString())
                    {
                        this.grid1["serial", i].Style.BackColor = Color.LightGreen;
                        this.grid1["serial", i + 1].Style.BackColor = Color.LightGreen;
                    }
                    // Sorting back by Name keeps the next iteration's name comparison working on a
                    // name-ordered grid.
                    this.grid1.Sort(this.grid1.Columns["Name"], ListSortDirection.Ascending);
                }
            }
            // The bar is hidden once every adjacent pair has been compared.
            progressBar1.Visible = false;
        }

        /// <summary>
        /// After confirmation, sets the product in grid1's current row to type 4 and removes that
        /// row from the grid without a full reload.
        /// </summary>
        private void تبدیلکالایانتخابشدهبهخدمتToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.grid1.Rows.Count > 0)
            {
                // Button2 is the default button here, so pressing Enter answers No, unlike the
                // type-3 conversion.
                if (MessageBox.Show("آیا مطمئن هستید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                {
                    MainAction c = new MainAction();
                    // Only the current row is changed, keyed by its pk. The tik1 ticks play no
                    // part here.
                    c.PublicIUDThread("update products set type = 4 where pk = " + this.grid1.Rows[this.grid1.CurrentCell.RowIndex].Cells["pk"].Value, PublicVars.publicConString);
                    // The row is removed from the grid directly after the update, avoiding a
                    // reload from the database.
                    this.grid1.Rows.RemoveAt(this.grid1.CurrentCell.RowIndex);
                    Class1.SuccessMessage();
                }
            }
        }

        /// <summary>
        /// Opens DataImport in "productsdetail" mode and reloads grid1 after the dialog closes, so
        /// imported changes appear in the list.
        /// </summary>
        private void ورودیواصلاحاطلاعاتکالاهایثبتشدهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataImport f = new DataImport("productsdetail");
            f.ShowDialog();
            grid1_Refresh("");
        }

        /// <summary>
        /// Highlights textBox10 in yellow while it has focus.
        /// </summary>
        private void textBox10_Enter(object sender, EventArgs e)
        {
            this.textBox10.BackColor = Color.Yellow;
        }

        /// <summary>
        /// Restores textBox10's white background when focus leaves it.
        /// </summary>
        private void textBox10_Leave(object sender, EventArgs e)
        {
            this.textBox10.BackColor = Color.White;
        }

        /// <summary>
        /// Down, Page Down (Keys.Next) or Enter moves focus from textBox10 into grid7.
        /// </summary>
        private void textBox10_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Next || e.KeyCode == Keys.Enter)
                this.grid7.Focus();
        }

        /// <summary>
        /// Highlights nTextBox16 in yellow while it has focus.
        /// </summary>
        private void nTextBox16_Enter(object sender, EventArgs e)
        {
            this.nTextBox16.BackColor = Color.Yellow;
        }

        /// <summary>
        /// Restores nTextBox16's white background when focus leaves it.
        /// </summary>
        private void nTextBox16_Leave(object sender, EventArgs e)
        {
            this.nTextBox16.BackColor = Color.White;
        }

        /// <summary>
        /// Highlights nTextBox17 in yellow while it has focus.
        /// </summary>
        private void nTextBox17_Enter(object sender, EventArgs e)
        {
            this.nTextBox17.BackColor = Color.Yellow;
        }

        /// <summary>
        /// Restores nTextBox17's white background when focus leaves it.
        /// </summary>
        private void nTextBox17_Leave(object sender, EventArgs e)
        {
            this.nTextBox17.BackColor = Color.White;
        }

        #endregion



    }
}
