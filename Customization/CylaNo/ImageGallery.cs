using System;
using System.IO;
using System.Windows.Forms;
using Public;

namespace Customization.CylaNo
{
    /// <summary>
    /// The pictures an invoice can show (imageGallery: a code and the image, per fiscal period).
    /// Add stores a picture file under the next code; OK hands the chosen code to
    /// MainFormFactor.imageCode, which the invoice shows in the box it named when it is active again.
    /// </summary>
    public class ImageGallery : TableDialog
    {
        public ImageGallery()
        {
            Text = "گالری تصاویر";
            label1.Visible = textBox1.Visible = false;
        }

        protected override void RefreshRows()
        {
            Fill("select pk, code from imageGallery where fpCode = @fp order by code", "@fp", PublicVars.fpCode);
        }

        protected override void AddRow(string text)
        {
            using (OpenFileDialog open = new OpenFileDialog())
            {
                open.Filter = "Images|*.jpg;*.jpeg;*.png;*.gif;*.bmp";
                if (open.ShowDialog() == DialogResult.OK)
                {
                    Execute("insert into imageGallery (code, image, fpCode) values ((select ifnull(max(code), 0) + 1 from imageGallery where fpCode = @fp), @i, @fp)",
                        "@i", File.ReadAllBytes(open.FileName), "@fp", PublicVars.fpCode);
                }
            }
        }

        protected override void DeleteRow(long pk)
        {
            Execute("delete from imageGallery where pk = @pk", "@pk", pk);
        }

        protected override void Accept()
        {
            if (SelectedPK == 0)
            {
                return;
            }
            MainFormFactor.imageCode = Convert.ToInt64(grid1.CurrentRow.Cells["code"].Value);
            Close();
        }
    }
}
