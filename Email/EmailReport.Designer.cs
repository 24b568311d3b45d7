using System.Drawing;
using System.Windows.Forms;

namespace Email
{
    public partial class EmailReport
    {
        private TextBox fromTxt, toTxt, subjectTxt, bodyTxt;
        private Label label4;
        private Button sendBtn;

        static TextBox Box(Control parent, string name, string caption, int y)
        {
            parent.Controls.Add(new Label { Text = caption, Location = new Point(330, y), Size = new Size(80, 22) });
            TextBox t = new TextBox { Name = name, Location = new Point(10, y), Size = new Size(310, 22) };
            parent.Controls.Add(t);
            return t;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            fromTxt = Box(this, "fromTxt", "فرستنده", 10);
            toTxt = Box(this, "toTxt", "گیرنده", 38);
            subjectTxt = Box(this, "subjectTxt", "موضوع", 66);
            subjectTxt.Text = "صورتحساب";
            bodyTxt = Box(this, "bodyTxt", "متن", 94);
            bodyTxt.Multiline = true;
            bodyTxt.Height = 100;
            label4 = new Label { Name = "label4", Location = new Point(10, 200), Size = new Size(400, 22) };
            sendBtn = new Button { Name = "sendBtn", Text = "ارسال", Location = new Point(10, 228), Size = new Size(90, 26) };
            sendBtn.Click += sendBtn_Click;
            Controls.Add(label4);
            Controls.Add(sendBtn);
            ClientSize = new Size(420, 264);
            Name = "EmailReport";
            Text = "ارسال ایمیل";
            RightToLeft = RightToLeft.Yes;
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }
    }
}
