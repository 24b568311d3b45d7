using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Public.DBManagement;

namespace Public
{
    public partial class Class1
    {
        /// <summary>Queues a message in smsBuffer for the program that sends the buffer; nothing is sent from here.</summary>
        public void SendSMSToBuffer(string source, string part, long customerPK, long sanadPK, string text, string mobile, int status, long fpCode)
        {
            MainAction.Execute("insert into smsBuffer (source, part, customerPK, sanadPK, text, mobile, status, date, time, userPK, fpCode) values (@s, @p, @c, @sp, @t, @m, @st, @d, @ti, @u, @fp)", PublicVars.publicConString,
                "@s", source, "@p", part, "@c", customerPK, "@sp", sanadPK, "@t", text, "@m", mobile, "@st", status, "@d", GetCurrentDate(), "@ti", GetCurrentTime(), "@u", PublicVars.userPK, "@fp", fpCode);
        }

        /// <summary>Queues the message of a part (its smsPattern) to the customer's mobiles when SettingSMS turns the part on.</summary>
        static void SendPartSMS(string part, long customerPK, long sanadPK)
        {
            if (customerPK == 0 || Text("select [" + part + "] from SettingSMS where fpCode = @fp", "@fp", PublicVars.fpCode) != "1")
                return;
            string pattern = Text("select pattern from smsPattern where part = @p and fpCode = @fp", "@p", part, "@fp", PublicVars.fpCode);
            if (pattern == string.Empty)
                return;
            Class1 c = new Class1();
            foreach (string mobile in GetCustomerMobileArray(customerPK))
                c.SendSMSToBuffer(part + "SM", part, customerPK, sanadPK, pattern, mobile, 0, PublicVars.fpCode);
        }

        public static void SendSMSDeleteDaryaft(long daryaftPK)
        {
            SendPartSMS("daryaftDelete", (long)Number("select customerPK from daryaft where pk = @pk", "@pk", daryaftPK), daryaftPK);
        }

        public static void SendSMSDeletePardakht(long pardakhtPK)
        {
            SendPartSMS("pardakhtDelete", (long)Number("select customerPK from pardakht where pk = @pk", "@pk", pardakhtPK), pardakhtPK);
        }

        /// <summary>Queues to each repairman of a service invoice the message of his work on it (part carfixFactorUserKarkard).</summary>
        public void SendSMSCarfixFactorUserKarkard(long headerPK)
        {
            const string part = "carfixFactorUserKarkard";
            if (Text("select [" + part + "] from SettingSMS where fpCode = @fp", "@fp", PublicVars.fpCode) != "1")
                return;
            string pattern = Text("select pattern from smsPattern where part = @p and fpCode = @fp", "@p", part, "@fp", PublicVars.fpCode);
            foreach (DataRow r in MainAction.PublicSelectParams("select distinct users.pk, users.mobile from factorBody inner join users on users.pk = factorBody.carFixUserPK where factorBody.headerCode = @pk", "@pk", headerPK).Rows)
                if (pattern != string.Empty && r["mobile"].ToString() != string.Empty)
                    SendSMSToBuffer(part + "SM", part, 0, headerPK, pattern, r["mobile"].ToString(), 0, PublicVars.fpCode);
        }

        /// <summary>The bot token kept in SettingSMS.telegramToken, "" when there is none.</summary>
        public string GetTelegramToken()
        {
            return Text("select telegramToken from SettingSMS where fpCode = @fp", "@fp", PublicVars.fpCode);
        }

        /// <summary>The messaging server's address (setting telegramApi); the bot API is reached only through it.</summary>
        static string TelegramApi(string token, string method)
        {
            string api = ConfigurationManager.AppSettings["telegramApi"];
            return (string.IsNullOrEmpty(api) ? "http://localhost:8081" : api.TrimEnd('/')) + "/bot" + token + "/" + method;
        }

        /// <summary>The chat id of a user or channel name, 0 without a token or name.</summary>
        public Task<long> GetChannelIDByUserNameTelegram(string userName, string token)
        {
            return Task.Run(() =>
            {
                if (token == string.Empty || userName == string.Empty)
                    return 0L;
                using (WebClient web = new WebClient())
                {
                    string json = web.DownloadString(TelegramApi(token, "getChat?chat_id=" + Uri.EscapeDataString("@" + userName.TrimStart('@'))));
                    Match m = Regex.Match(json, "\"id\"\\s*:\\s*(-?\\d+)");
                    return m.Success ? long.Parse(m.Groups[1].Value) : 0L;
                }
            });
        }

        /// <summary>Sends a picture file to a chat, with a caption; nothing without a token, chat or file.</summary>
        public Task SendImageViaTelegram(string token, string chatID, string path, string caption, string replyMarkup, long sanadPK, string factorType, int silent)
        {
            return Task.Run(() =>
            {
                if (token == string.Empty || chatID == "0" || !File.Exists(path))
                    return;
                string boundary = "----" + Guid.NewGuid().ToString("N");
                MemoryStream body = new MemoryStream();
                Action<string> write = s => { byte[] b = Encoding.UTF8.GetBytes(s); body.Write(b, 0, b.Length); };
                write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"chat_id\"\r\n\r\n" + chatID + "\r\n");
                write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"caption\"\r\n\r\n" + caption + "\r\n");
                write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"photo\"; filename=\"" + Path.GetFileName(path) + "\"\r\nContent-Type: image/jpeg\r\n\r\n");
                byte[] file = File.ReadAllBytes(path);
                body.Write(file, 0, file.Length);
                write("\r\n--" + boundary + "--\r\n");
                using (WebClient web = new WebClient())
                {
                    web.Headers[HttpRequestHeader.ContentType] = "multipart/form-data; boundary=" + boundary;
                    web.UploadData(TelegramApi(token, "sendPhoto"), body.ToArray());
                }
            });
        }

        /// <summary>Hands an amount to the card reader of the bank account; the reader library offers no payment call
        /// and finds no device here, so the user is told that nothing was paid.</summary>
        public static void SendToPos(long bankPK, long amount, string customerName)
        {
            MSPOSBAN.MSPOS pos = new MSPOSBAN.MSPOS();
            pos.POS_Search_Devices();
            if (pos.POS_DeviceCount() == 0 || !pos.POS_Select_Device(1))
                MessageBox.Show("کارتخوان " + GetBankUSName(bankPK) + " پیدا نشد ، مبلغ " + money(amount) + " برای " + customerName + " پرداخت نشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
        }
    }
}
