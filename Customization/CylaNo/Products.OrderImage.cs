/*
 * Takes a JPEG image of the products form while a specific tab is shown and saves it to a network
 * share, named by the current date, time and product name, then goes back to the tab the user had
 * open.
 */
using System;
using System.Data.SqlClient;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Public;
using Microsoft.Office.Interop.Excel;
using System.Data.SqlTypes;
using Newtonsoft.Json;
using System.Drawing.Imaging;
using Customization.CylaNo;
using Telerik.WinControls;
using WindowsFormsControlLibrary1;

namespace Customization.CylaNo
{
    public partial class Products : Form
    {
        private void SaveOrderImage(long productPK)
        {
            if (Convert.ToDouble(nTextBox28.SimpleText) > 0)
            {
                rtlOrder();
                // The tab name is kept so it can be reselected after the capture.
                var currentTab = tabControl3.SelectedTab.Name;
                tabControl3.SelectedTab = tabControl3.Tabs["tabItem9"];
                // Repaints the form so the image shows the tab just selected.
                Refresh();
                // Slashes and colons are replaced because Windows does not allow them in file
                // names.
                var filename = $"{CommonHelpers.GetCurrentDate().Replace('/', '-')} {CommonHelpers.GetCurrentTime().Replace(":", "-")}-{CommonHelpers.GetProductName(productPK)}";
                CommonHelpers.GetControlImageJPEG(this, filename, @"\\server\Sales & Secretary\Sales & Marketing\Sales&Representation\1-Pricing\1-Cost Estimate\1-Project Cost Estimate");
                tabControl3.SelectedTab = tabControl3.Tabs[currentTab];
            }
        }

    }

}
