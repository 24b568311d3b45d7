using System.Drawing;
using System.Windows.Forms;

namespace WindowsFormsControlLibrary1
{
    public partial class DescriptionMngDef
    {
        private DataGridView grid1;
        private TextBox textBox1;
        private Button addBtn, deleteBtn;

        private void InitializeComponent()
        {
            grid1 = new DataGridView { Name = "grid1", Location = new Point(10, 40), Size = new Size(420, 260), AllowUserToAddRows = false, ReadOnly = true, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            grid1.Columns.Add("pk", "pk");
            grid1.Columns["pk"].Visible = false;
            grid1.Columns.Add("title", "متن");
            grid1.Columns["title"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            textBox1 = new TextBox { Name = "textBox1", Location = new Point(150, 10), Size = new Size(280, 22) };
            addBtn = new Button { Name = "addBtn", Text = "افزودن", Location = new Point(80, 9), Size = new Size(64, 24) };
            addBtn.Click += addBtn_Click;
            deleteBtn = new Button { Name = "deleteBtn", Text = "حذف", Location = new Point(10, 9), Size = new Size(64, 24) };
            deleteBtn.Click += deleteBtn_Click;
            SuspendLayout();
            Controls.AddRange(new Control[] { grid1, textBox1, addBtn, deleteBtn });
            ClientSize = new Size(440, 310);
            Name = "DescriptionMngDef";
            Text = "تعریف متن ها";
            RightToLeft = RightToLeft.Yes;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
