namespace Customization.DalriRia
{
    partial class Setting
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                grid1.CurrentCell = grid1["code", i];
                Grid1_Select();
                if (!Public.CommonHelpers.GridHasTik(grid7, "tik7") && radDropDownList3.SelectedIndex == 0 && radDropDownList4.SelectedIndex == 0 && radDropDownList10.SelectedIndex == 0)
                {
                    string pkText;
                    long pkValue;
                    if (long.TryParse(System.Convert.ToString(grid1["pkHesabdari", i].Value), out pkValue))
                        pkText = pkValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    else
                        pkText = "NULL";
                    System.Data.DataTable dt = new System.Data.DataTable();
                    dt = Public.DBManagement.MainAction.PublicSelect("select brand.name from products left join brand on products.brandPK = brand.pk where products.pk = " + pkText);
                    if (dt.Rows.Count > 0)
                    {
                        for (int r = 0; r < grid7.Rows.Count; r++)
                        {
                            if (grid7["modelcode7", r].Value.ToString().ToLower() == dt.Rows[0]["name"].ToString().ToLower())
                            {
                                grid7["tik7", r].Value = true;
                                break;
                            }
                        }
                    }
                    dt = Public.DBManagement.MainAction.PublicSelect("select brand2.name from products left join brand2 on products.brand2PK = brand2.pk where products.pk = " + pkText);
                    if (dt.Rows.Count > 0)
                    {
                        if (dt.Rows[0]["name"].ToString() != "چري" && dt.Rows[0]["name"].ToString() != "ژاپن" && dt.Rows[0]["name"].ToString() != "طرح" && dt.Rows[0]["name"].ToString() != "تايوان" && dt.Rows[0]["name"].ToString() != "کره جنوبی" && dt.Rows[0]["name"].ToString() != "مالزي" && dt.Rows[0]["name"].ToString() != "تايلند" && dt.Rows[0]["name"].ToString() != "ايران" && dt.Rows[0]["name"].ToString() != "متفرقه" && dt.Rows[0]["name"].ToString() != "چين")
                        {
                            for (int r = 1; r < radDropDownList10.Items.Count; r++)
                            {
                                if (radDropDownList10.Items[r].Value.ToString().ToLower() == dt.Rows[0]["name"].ToString().ToLower())
                                {
                                    radDropDownList10.SelectedIndex = r;
                                    break;
                                }
                            }
                        }
                        else if (dt.Rows[0]["name"].ToString() == "ژاپن" || dt.Rows[0]["name"].ToString() == "تايوان" || dt.Rows[0]["name"].ToString() == "کره جنوبی" || dt.Rows[0]["name"].ToString() == "مالزي" || dt.Rows[0]["name"].ToString() == "تايلند" || dt.Rows[0]["name"].ToString() == "ايران" || dt.Rows[0]["name"].ToString() == "چين")
                        {
                            for (int r = 1; r < radDropDownList3.Items.Count; r++)
                            {
                                if (radDropDownList3.Items[r].Value.ToString().ToLower() == dt.Rows[0]["name"].ToString().ToLower())
                                {
                                    radDropDownList3.SelectedIndex = r;
                                    break;
                                }
                            }
                        }
                        else if (dt.Rows[0]["name"].ToString() == "طرح" || dt.Rows[0]["name"].ToString() == "متفرقه")
                        {
                            for (int r = 1; r < radDropDownList4.Items.Count; r++)
                            {
                                if (radDropDownList4.Items[r].Value.ToString().ToLower() == dt.Rows[0]["name"].ToString().ToLower())
                                {
                                    radDropDownList4.SelectedIndex = r;
                                    break;
                                }
                            }
                        }
                    }
                    buttonX5.PerformClick();
                }
            }
        }
    }
}
