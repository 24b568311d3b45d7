/*
 * Drives the CRM forms end to end against a test database. Each test calls TestDatabase.Start,
 * seeds rows with raw SQL through Insert, and works a form by reading its private controls with
 * Get and clicking its buttons inside Ui.Run. It then checks the tables through Select and the
 * texts gathered in Ui.Shown. Ui.Answer is set before a click whose form asks a question; a test
 * that sets it to Yes puts it back to OK afterwards. TarhKar and CopyLead hold the setup shared by
 * the lead copy, move and refusal cases.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using Xunit;

namespace Tests
{
    public class CRMTests
    {
        /// <summary>
        /// Reads a field by name, looking first on the object's own type and then on each base type
        /// in turn. GetField on a derived type does not return private fields declared in a base
        /// class, so this walk is needed. Gives MissingFieldException when no type in the chain has
        /// the field.
        /// </summary>
        static T Get<T>(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null)
                    return (T)f.GetValue(owner);
            }
            throw new MissingFieldException(name);
        }

        /// <summary>
        /// Runs one statement on the shared connection string; the tests use the value it returns
        /// as the key of the row just added.
        /// </summary>
        static long Insert(string sql)
        {
            return MainAction.Execute(sql, PublicVars.publicConString);
        }

        static DataTable Select(string sql)
        {
            return MainAction.PublicSelect(sql);
        }

        static long Lead(string family)
        {
            // Adds a contact of type lead with fpCode 0 and only the family name filled, and
            // returns its key.
            return Insert("insert into contacts (code, haName, haFamily, hoName, type, fpCode, relatedcrmContact) values (0, '', '" + family + "', '', 'lead', 0, 0)");
        }

        /// <summary>A campaign ending on etmamDate with one stage (radif 1) whose only user is the admin.</summary>
        static long TarhKar(string name, string etmamDate, out long levelPK)
        {
            long t = Insert("insert into CRMTarhKar (name, active, etmamDate, fpCode) values ('" + name + "', 1, '" + etmamDate + "', 1)");
            // The stage has deadTimeDays 3, which the copy test expects to see added to the start
            // date.
            levelPK = Insert("insert into CRMLevels (tarhKarPK, name, radif, deadTimeDays) values (" + t + ", 'تماس', 1, 3)");
            Insert("insert into CRMLevelsUsers (levelPK, userPK, active) values (" + levelPK + ", 1, 1)");
            return t;
        }

        /// <summary>Opens LeadCopy for a lead of campaign oldT (with its open task), the lists it refreshes open too, and submits it for the campaign named target.</summary>
        static Form CopyLead(long oldT, long contact, long oldTask, string operation, string target, string startDate)
        {
            new WindowsFormsControlLibrary1.CRM1.Lead.LeadList();
            new WindowsFormsControlLibrary1.CRM1.Lead.LeadCard2();
            CRM.Lead.LeadCopy copy = new CRM.Lead.LeadCopy(oldT, contact, 1, oldTask, "پیگیری");
            copy.Show();
            // The operation list is matched on each item's Tag ("copy" or "move") and the campaign
            // list on its visible Text. If no item matches, the selection is left as the form set
            // it.
            Telerik.WinControls.UI.RadDropDownList ops = Get<Telerik.WinControls.UI.RadDropDownList>(copy, "radDropDownList3");
            for (int i = 0; i < ops.Items.Count; i++)
                if (ops.Items[i].Tag.ToString() == operation)
                    ops.SelectedIndex = i;
            Telerik.WinControls.UI.RadDropDownList tarhKars = Get<Telerik.WinControls.UI.RadDropDownList>(copy, "radDropDownList1");
            for (int i = 0; i < tarhKars.Items.Count; i++)
                if (tarhKars.Items[i].Text == target)
                    tarhKars.SelectedIndex = i;
            // The third list just takes its first item.
            Get<Telerik.WinControls.UI.RadDropDownList>(copy, "radDropDownList2").SelectedIndex = 0;
            Get<WindowsFormsControlLibrary1.Calendar>(copy, "calendar1").SetDate(startDate);
            // Yes answers the form's confirmation question. Shown is emptied so the caller sees
            // only the texts from this submit.
            Ui.Answer = DialogResult.Yes;
            Ui.Shown.Clear();
            Ui.Run(() => Get<DevComponents.DotNetBar.ButtonX>(copy, "buttonX1").PerformClick());
            // OK is put back so later clicks in other tests do not get a Yes they did not set.
            Ui.Answer = DialogResult.OK;
            return copy;
        }

        [Fact]
        public void LeadCopyGivesTheLeadATaskInTheOtherCampaign()
        {
            TestDatabase.Start();
            long level;
            long a = TarhKar("الف", "1450/01/01", out level);
            // Both calls write level, so after this one it holds the stage of campaign b, which is
            // where the copied task must land.
            long b = TarhKar("ب", "1450/01/01", out level);
            long c = Lead("رضایی");
            Insert("insert into CRMTarhKarContacts (contactPK, tarhkarPK) values (" + c + ", " + a + ")");
            // The open task in campaign a that the copy starts from.
            long old = Insert("insert into CRMTasks (contactPK, tarhKarPK, userPK, finished, FpCode, startDateTime) values (" + c + ", " + a + ", 1, 0, 1, '1403/01/01 10:00:00')");
            CopyLead(a, c, old, "copy", "ب", "1403/02/01").Dispose();
            DataTable t = Select("select * from CRMTasks where tarhKarPK = " + b);
            Assert.Single(t.Rows);
            Assert.Equal(level, Convert.ToInt64(t.Rows[0]["levelPK"]));
            Assert.Equal("copy", t.Rows[0]["copiedOrMoved"].ToString());
            // A start of 1403/02/01 plus the stage's deadTimeDays of 3 gives a deadTime on
            // 1403/02/04.
            Assert.StartsWith("1403/02/04", t.Rows[0]["deadTime"].ToString());
            // A copy adds no membership row: the lead still has just one. The task in campaign a
            // also stays open, with finished still 0.
            Assert.Single(Select("select * from CRMTarhKarContacts where contactPK = " + c).Rows);
            Assert.Equal("0", Select("select finished from CRMTasks where pk = " + old).Rows[0][0].ToString());
        }

        [Fact]
        public void LeadMoveLeavesTheOldCampaignAndClosesTheOldTask()
        {
            TestDatabase.Start();
            long level;
            long a = TarhKar("الف", "1450/01/01", out level);
            long b = TarhKar("ب", "1450/01/01", out level);
            long c = Lead("رضایی");
            Insert("insert into CRMTarhKarContacts (contactPK, tarhkarPK) values (" + c + ", " + a + ")");
            long old = Insert("insert into CRMTasks (contactPK, tarhKarPK, userPK, finished, FpCode, startDateTime, description) values (" + c + ", " + a + ", 1, 0, 1, '1403/01/01 10:00:00', 'پیگیری')");
            // The action form of the old task stays open during the move, and the move must close
            // it, as the last assert checks.
            CRM.Lead.LeadAction action = new CRM.Lead.LeadAction(old);
            action.Show();
            CopyLead(a, c, old, "move", "ب", "1403/02/01").Dispose();
            // After a move the lead has no membership row at all. The old task is marked finished
            // and records campaign b in erjaTarhkarPK.
            Assert.Empty(Select("select * from CRMTarhKarContacts where contactPK = " + c).Rows);
            DataTable t = Select("select * from CRMTasks where pk = " + old);
            Assert.Equal("1", t.Rows[0]["finished"].ToString());
            Assert.Equal(b, Convert.ToInt64(t.Rows[0]["erjaTarhkarPK"]));
            Assert.Single(Select("select * from CRMTasks where copiedOrMoved = 'move' and tarhKarPK = " + b).Rows);
            Assert.True(action.IsDisposed);
        }

        [Fact]
        public void LeadCopyRefusesACampaignTheLeadIsInOrThatEndsBeforeTheStart()
        {
            TestDatabase.Start();
            long level;
            long a = TarhKar("الف", "1450/01/01", out level);
            long b = TarhKar("ب", "1450/01/01", out level);
            // Campaign ج ends 1403/01/15, which is before the 1403/02/01 start tried below.
            TarhKar("ج", "1403/01/15", out level);
            long c = Lead("رضایی");
            // The lead is already a member of b, so the first try fails on membership even though
            // b runs until 1450.
            Insert("insert into CRMTarhKarContacts (contactPK, tarhkarPK) values (" + c + ", " + b + ")");
            // No old task is passed in either try.
            CopyLead(a, c, 0, "copy", "ب", "1403/01/10").Dispose();
            Assert.Contains("این سرنخ در حال حاضر عضو طرح کاری است که انتخاب کرده اید", Ui.Shown);
            CopyLead(a, c, 0, "copy", "ج", "1403/02/01").Dispose();
            Assert.Contains("تاریخی که وارد کرده اید از تاریخ انقضاء این طرح کار بیشتر است", Ui.Shown);
            // Neither refused submit may write a task.
            Assert.Empty(Select("select * from CRMTasks").Rows);
        }

        [Fact]
        public void LeadDefineSavesALeadIntoACampaignAndRefusesANameless()
        {
            TestDatabase.Start();
            long level;
            long t = TarhKar("الف", "1450/01/01", out level);
            // leadPK is static, so a value left by another test would reach this form; 0 is set
            // before the form is made.
            CRM.Lead.LeadDefine.leadPK = 0;
            using (CRM.Lead.LeadDefine define = new CRM.Lead.LeadDefine())
            {
                define.Show();
                // The first click comes with no family name and must be refused with the name
                // message.
                Ui.Run(() => Get<DevComponents.DotNetBar.ButtonX>(define, "buttonX1").PerformClick());
                Assert.Contains("کاربر گرامی، لطفا نام خانوادگی یا نام شرکت را وارد نمائید", Ui.Shown);
                Get<TextBox>(define, "textBox2").Text = "رضایی";
                Get<TextBox>(define, "textBox4").Text = "09120000000";
                Get<ComboBox>(define, "comboBox1").SelectedIndex = 0;
                Ui.Run(() => Get<DevComponents.DotNetBar.ButtonX>(define, "buttonX1").PerformClick());
            }
            // The saved lead has fpCode 0 and joins campaign t. It also gets a task at the
            // campaign's stage for user 1, who is that stage's only user.
            DataTable c = Select("select * from contacts where type = 'lead'");
            Assert.Single(c.Rows);
            Assert.Equal("0", c.Rows[0]["fpCode"].ToString());
            Assert.Single(Select("select * from CRMTarhKarContacts where tarhkarPK = " + t).Rows);
            Assert.Single(Select("select * from CRMTasks where levelPK = " + level + " and userPK = 1 and contactPK = " + c.Rows[0]["pk"]).Rows);
        }

        [Fact]
        public void LeadActionRefersTheTaskToTheNextStage()
        {
            TestDatabase.Start();
            long level;
            long t = TarhKar("الف", "1450/01/01", out level);
            // A second stage, with radif 2 and deadTimeDays 0, is where the task should be
            // referred.
            long level2 = Insert("insert into CRMLevels (tarhKarPK, name, radif, deadTimeDays) values (" + t + ", 'جلسه', 2, 0)");
            Insert("insert into CRMLevelsUsers (levelPK, userPK, active) values (" + level2 + ", 1, 1)");
            long c = Lead("رضایی");
            long task = Insert("insert into CRMTasks (contactPK, tarhKarPK, levelPK, userPK, finished, FpCode, startDateTime) values (" + c + ", " + t + ", " + level + ", 1, 0, 1, '1403/01/01 10:00:00')");
            using (CRM.Lead.LeadAction action = new CRM.Lead.LeadAction(task))
            {
                action.Show();
                // Without a result text the save is refused.
                Ui.Run(() => Get<DevComponents.DotNetBar.ButtonX>(action, "buttonX2").PerformClick());
                Assert.Contains("کاربر گرامی، لطفا نتیجه پیگیری را وارد نمائید", Ui.Shown);
                Get<TextBox>(action, "textBox1").Text = "تماس گرفته شد";
                Ui.Run(() => Get<DevComponents.DotNetBar.ButtonX>(action, "buttonX2").PerformClick());
            }
            // The old task points to stage 2 through erjaLevelPK, and a new open task exists at
            // that stage.
            Assert.Equal(level2, Convert.ToInt64(Select("select erjaLevelPK from CRMTasks where pk = " + task).Rows[0][0]));
            Assert.Single(Select("select * from CRMTasks where finished = 0 and levelPK = " + level2).Rows);
        }

        [Fact]
        public void MizKarFindsLeadsAndCustomersAndHidesManagerTabsFromOthers()
        {
            TestDatabase.Start();
            Lead("رضایی");
            // Together with the lead this makes three contacts, and two of them share the family
            // name رضایی.
            Insert("insert into contacts (code, haName, haFamily, type, fpCode, relatedcrmContact) values (5, 'علی', 'رضایی', 'customer', 1, 0)");
            Insert("insert into contacts (code, haName, haFamily, type, fpCode, relatedcrmContact) values (6, 'مینا', 'کریمی', 'customer', 1, 0)");
            // With no supervisor set, user 1 is not the one named there, so the manager tabs
            // checked at the end must be hidden.
            Insert("update settingCRM set sarparastPK = 0");
            using (CRM.MizKar desk = new CRM.MizKar())
            {
                Ui.Run(() => desk.Show());
                DataGridView grid = Get<DataGridView>(desk, "grid1");
                Assert.Equal(3, grid.Rows.Count);
                // Typing in the search box filters at once, leaving the lead and the one matching
                // customer. The lead button then keeps only the lead, whose type cell carries the
                // tag lead.
                Get<ToolStripTextBox>(desk, "CustomerSearchBox").Text = "رضایی";
                Assert.Equal(2, grid.Rows.Count);
                Get<ToolStripMenuItem>(desk, "leadBtn").PerformClick();
                Assert.Equal(1, grid.Rows.Count);
                Assert.Equal("lead", grid["type1", 0].Tag);
                Assert.False(Get<DevComponents.DotNetBar.TabControl>(desk, "tabControl2").Tabs["tabItem1"].Visible);
                Assert.False(Get<DevComponents.DotNetBar.TabControl>(desk, "tabControl1").Tabs["shenavarManagementListTabItem"].Visible);
            }
        }

        /// <summary>A double-clicked lead opens its own dialog alone, whatever row the refreshed list makes current; a double click on an empty list does nothing.</summary>
        [Fact]
        public void MizKarOpensADoubleClickedLeadAloneAndIgnoresAnEmptyList()
        {
            TestDatabase.Start();
            Lead("رضایی");
            Insert("insert into contacts (code, haName, haFamily, type, fpCode, relatedcrmContact) values (5, 'علی', 'احمدی', 'customer', 1, 0)");
            using (CRM.MizKar desk = new CRM.MizKar())
            {
                Ui.Run(() => desk.Show());
                DataGridView grid = Get<DataGridView>(desk, "grid1");
                // The handler is private, so it is found by reflection and called with a null
                // event argument.
                MethodInfo doubleClick = desk.GetType().GetMethod("grid1_MouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance);
                // In this grid's order the lead is row 1, and it is made current before the double
                // click.
                Assert.Equal("lead", grid["type1", 1].Tag);
                grid.CurrentCell = grid["name1", 1];
                Ui.Shown.Clear();
                Ui.Run(() => doubleClick.Invoke(desk, new object[] { grid, null }));
                // Exactly one entry must appear in Ui.Shown, and it must be the LeadDefine form.
                Assert.Single(Ui.Shown);
                Assert.StartsWith("LeadDefine", Ui.Shown[0]);
                // A search with no match empties the grid. The second double click passes as long
                // as it throws nothing.
                Get<ToolStripTextBox>(desk, "CustomerSearchBox").Text = "نیست";
                Assert.Equal(0, grid.Rows.Count);
                doubleClick.Invoke(desk, new object[] { grid, null });
            }
        }

        [Fact]
        public void ForsatSavesEditsAndDeletesAnOpportunityAndRefusesOneWithoutTitle()
        {
            TestDatabase.Start();
            Insert("insert into contacts (code, haName, haFamily, type, fpCode) values (5, 'علی', 'رضایی', 'customer', 1)");
            using (CRM.Forsat form = new CRM.Forsat())
            {
                form.Show();
                WindowsFormsControlLibrary1.CRM1.Forsat f = Get<WindowsFormsControlLibrary1.CRM1.Forsat>(form, "forsat1");
                // A contact is chosen but no title is given, so the save must be refused.
                Get<ComboBox>(f, "comboBox1").SelectedIndex = 0;
                Ui.Run(() => Get<Button>(f, "buttonX1").PerformClick());
                Assert.Contains("کاربر گرامی، لطفا مخاطب و عنوان فرصت را وارد نمائید", Ui.Shown);
                Get<ComboBox>(f, "comboBox1").SelectedIndex = 0;
                Get<TextBox>(f, "textBox1").Text = "فروش دستگاه";
                Get<NumericUpDown>(f, "numericUpDown1").Value = 5000;
                Ui.Run(() => Get<Button>(f, "buttonX1").PerformClick());
                // The key of the saved opportunity is read back so that it can be reopened for
                // editing.
                long pk = Convert.ToInt64(Select("select pk from CRMForsat where title = 'فروش دستگاه' and price = 5000").Rows[0][0]);
                // Loads that row into the control in edit mode, so the next save changes its price
                // to 7000.
                f.GetInfoLoad("edit", pk);
                Get<NumericUpDown>(f, "numericUpDown1").Value = 7000;
                Ui.Run(() => Get<Button>(f, "buttonX1").PerformClick());
                Assert.Equal("7000", Select("select price from CRMForsat where pk = " + pk).Rows[0][0].ToString());
                f.GetInfoLoad("edit", pk);
                // Yes answers the delete question, and the table must be empty afterwards.
                Ui.Answer = DialogResult.Yes;
                Ui.Run(() => Get<Button>(f, "buttonX2").PerformClick());
                Ui.Answer = DialogResult.OK;
            }
            Assert.Empty(Select("select * from CRMForsat").Rows);
        }

        [Fact]
        public void CarTableListsTheDocumentsSentToTheUserAndMarksOneDone()
        {
            TestDatabase.Start();
            // Two open tasks for user 1 with contactPK 0, and both must be listed.
            Insert("insert into CRMTasks (userPK, contactPK, description, createDateTime, startDateTime, finished, FpCode) values (1, 0, 'فاکتور 12', '1403/01/01 10:00:00', '1403/01/01 10:00:00', 0, 1)");
            Insert("insert into CRMTasks (userPK, contactPK, description, createDateTime, startDateTime, finished, FpCode) values (1, 0, 'رسید 3', '1403/01/01 11:00:00', '1403/01/01 11:00:00', 0, 1)");
            using (CRM.CarTable form = new CRM.CarTable())
            {
                Ui.Run(() => form.Show());
                WindowsFormsControlLibrary1.CarTable table = Get<WindowsFormsControlLibrary1.CarTable>(form, "carTable1");
                DataGridView grid = Get<DataGridView>(table, "grid1");
                Assert.Equal(2, grid.Rows.Count);
                // Making a cell of row 0 current picks the task that buttonX1 marks done. The grid
                // then lists one task, and the table holds one finished row.
                grid.CurrentCell = grid[1, 0];
                Get<Button>(table, "buttonX1").PerformClick();
                Assert.Equal(1, grid.Rows.Count);
                form.Close();
            }
            Assert.Single(Select("select * from CRMTasks where finished = 1").Rows);
        }
    }
}
