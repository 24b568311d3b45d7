/*
 * Builds and sends one SMTP message from the form's sender, recipient, subject and body boxes. The
 * constructor fixes once whether report.xls is attached. The send handler checks both addresses,
 * attaches the file if it exists, and sends. It then closes the form on success, or shows the
 * exception text and stays open.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net.Mail;
using System.Windows.Forms;

namespace Email
{
    /// <summary>E-mails a report: the statement writes report.xls beside the program first and this form sends it as an attachment.
    /// The mail server is named by the appSettings keys smtpHost and smtpPort (default 127.0.0.1:8025, a local SMTP receiver).</summary>
    public partial class EmailReport : Form
    {
        readonly bool attachReport;

        public EmailReport(bool attachReport)
        {
            InitializeComponent();
            this.attachReport = attachReport;
            label4.Text = attachReport ? ReportFile : string.Empty;
        }

        static string ReportFile
        {
            get { return Path.Combine(Application.StartupPath, "report.xls"); }
        }

        private void sendBtn_Click(object sender, EventArgs e)
        {
            // Whitespace-only addresses count as empty, so nothing is sent.
            if (toTxt.Text.Trim() == string.Empty || fromTxt.Text.Trim() == string.Empty)
            {
                MessageBox.Show("لطفا آدرس فرستنده و گیرنده را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try
            {
                using (MailMessage mail = new MailMessage(fromTxt.Text.Trim(), toTxt.Text.Trim(), subjectTxt.Text.Trim(), bodyTxt.Text))
                using (SmtpClient client = new SmtpClient(ConfigurationManager.AppSettings["smtpHost"] ?? "127.0.0.1", Convert.ToInt32(ConfigurationManager.AppSettings["smtpPort"] ?? "8025")))
                {
                    // A missing report file is skipped, so the mail still goes without an
                    // attachment.
                    if (attachReport && File.Exists(ReportFile))
                        mail.Attachments.Add(new Attachment(ReportFile));
                    client.Send(mail);
                }
                MessageBox.Show("ایمیل ارسال شد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
