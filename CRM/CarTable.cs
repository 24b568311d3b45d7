/*
 * Shows a car table control filling the window, appends the names from Public.PublicVars to the
 * title on load, starts the control's data loading once shown, and has the control close
 * everything when closing.
 */
using System;
using System.Windows.Forms;

namespace CRM
{
    public partial class CarTable : Form
    {
        public CarTable()
        {
            InitializeComponent();
        }

        private void CarTable_Load(object sender, EventArgs e)
        {
            this.Text = this.Text + "-" + Public.PublicVars.fpName + "-" + Public.PublicVars.userName;
            
        }

        private void CarTable_Shown(object sender, EventArgs e)
        {
            // Shown fires after Load and the first display, so the window is already visible when
            // GetInfoLoad runs.
            carTable1.GetInfoLoad();
        }

        private void carTable1_Load(object sender, EventArgs e)
        {

        }

        private void CarTable_FormClosing(object sender, FormClosingEventArgs e)
        {
            carTable1.CloseEveryThing();
        }
    }
}
