using System;
using System.Drawing;
using System.Windows.Forms;

namespace Customization.Web
{
    /// <summary>
    /// Places logos on a product picture: Logo adds a logo picture (dragged into place with the
    /// mouse); OK hands the picture with its logos to Setting.changedImage1, which the shop screen
    /// stamps onto the image when it is active again.
    /// </summary>
    public partial class AddImages : Form
    {
        Point dragStart;

        public AddImages(Image image, string conStringWeb)
        {
            InitializeComponent();
            pictureBox1.Image = image;
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            PictureBox logo = new PictureBox();
            logo.Image = Image.FromFile(openFileDialog1.FileName);
            logo.SizeMode = PictureBoxSizeMode.Zoom;
            logo.Size = new Size(80, 80);
            logo.Location = new Point(1, 1);
            logo.MouseDown += (s, a) => dragStart = a.Location;
            logo.MouseMove += (s, a) =>
            {
                if (a.Button == MouseButtons.Left)
                {
                    logo.Left += a.X - dragStart.X;
                    logo.Top += a.Y - dragStart.Y;
                }
            };
            pictureBox1.Controls.Add(logo);
        }

        private void buttonX2_Click(object sender, EventArgs e)
        {
            Setting.changedImage1 = pictureBox1;
            Close();
        }
    }
}
