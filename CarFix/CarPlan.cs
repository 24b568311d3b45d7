using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Public;

namespace CarFix
{
    /// <summary>The car diagram of a reception: the lower and upper views (downMS, upMS), by default the brand's picture,
    /// on which a click marks a damaged spot; the marked pictures are kept in downMS and upMS when the dialog closes.</summary>
    public class CarPlan : Form
    {
        public static byte[] downMS;
        public static byte[] upMS;
        private readonly PictureBox down = new PictureBox();
        private readonly PictureBox up = new PictureBox();
        private readonly string source;

        public CarPlan(string source, long brandPK)
        {
            this.source = source;
            Text = "نقشه خودرو";
            ClientSize = new Size(820, 420);
            foreach (PictureBox p in new[] { down, up })
            {
                p.Size = new Size(400, 400);
                p.SizeMode = PictureBoxSizeMode.Zoom;
                p.BorderStyle = BorderStyle.FixedSingle;
                p.MouseClick += Mark;
                Controls.Add(p);
            }
            up.Location = new Point(410, 10);
            down.Location = new Point(10, 10);
            // The caller sets downMS and upMS after making the dialog, so they are read when it shows.
            Load += (s, e) =>
            {
                if (downMS == null)
                {
                    DataTable dt = Class1.GetImage(brandPK, "carbrand", PublicVars.fpCode);
                    if (dt.Rows.Count > 0 && dt.Rows[0]["image"] is byte[])
                        downMS = (byte[])dt.Rows[0]["image"];
                }
                down.Image = ToImage(downMS);
                up.Image = ToImage(upMS);
            };
            FormClosed += (s, e) =>
            {
                downMS = ToBytes(down.Image) ?? downMS;
                upMS = ToBytes(up.Image) ?? upMS;
            };
        }

        private static Image ToImage(byte[] bytes)
        {
            if (bytes == null)
                return new Bitmap(400, 400);
            try
            {
                using (MemoryStream ms = new MemoryStream(bytes))
                    return new Bitmap(Image.FromStream(ms));
            }
            catch
            {
                return new Bitmap(400, 400);
            }
        }

        private static byte[] ToBytes(Image image)
        {
            if (image == null)
                return null;
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                return ms.ToArray();
            }
        }

        /// <summary>Draws a red ring where the picture was clicked (in picture coordinates).</summary>
        private void Mark(object sender, MouseEventArgs e)
        {
            PictureBox p = (PictureBox)sender;
            float scale = Math.Min((float)p.ClientSize.Width / p.Image.Width, (float)p.ClientSize.Height / p.Image.Height);
            float x = (e.X - (p.ClientSize.Width - p.Image.Width * scale) / 2) / scale;
            float y = (e.Y - (p.ClientSize.Height - p.Image.Height * scale) / 2) / scale;
            using (Graphics g = Graphics.FromImage(p.Image))
            using (Pen pen = new Pen(Color.Red, 3))
                g.DrawEllipse(pen, x - 8, y - 8, 16, 16);
            p.Invalidate();
        }
    }
}
