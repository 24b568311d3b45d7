/*
 * Adds helpers to Class1 for clock parts, product units, deleting invoices and receipts, importing
 * web shop customers, image conversion and resizing, and FTP transfer. The database helpers build
 * SQL and pass it to Class1's Text and Number or to MainAction.Execute on the main connection
 * string. The image helpers work on System.Drawing images and return new bitmaps or encoded bytes.
 * The FTP methods are instance members built on one private request factory, so they need a
 * CommonHelpers instance; the others are static.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using Public.DBManagement;

namespace Public
{
    /// <summary>The same helpers as Class1 under the name part 003 uses; only what Class1 lacks is here.</summary>
    public class CommonHelpers : Class1
    {
        /// <summary>
        /// Two-digit 24-hour parts of the local clock, e.g. "09", "05" and "07" at 9:05:07; each
        /// call reads the clock again, so separate calls can straddle a change of minute.
        /// </summary>
        public static string GetCurrentTimeHour() { return DateTime.Now.ToString("HH"); }
        public static string GetCurrentTimeMinute() { return DateTime.Now.ToString("mm"); }
        public static string GetCurrentTimeSecond() { return DateTime.Now.ToString("ss"); }

        /// <summary>Whether the user may see purchase prices (right "kharidprice").</summary>
        public static bool KharidPriceAccess(long userPK, long fpCode)
        {
            // Only the user's "kharidprice" right is checked.
            return UserHasRight(userPK, "kharidprice");
        }

        public static bool GridHasTikTelerik(Telerik.WinControls.UI.RadGridView grid, string column)
        {
            return GridHasTik(grid, column);
        }

        /// <summary>
        /// Shared tail of the two queries below: it joins the product to its scale, then to that
        /// scale's littleUnit row in productsUnits, filtered by product pk.
        /// </summary>
        const string littleUnitSql = " from products inner join productsScale on productsScale.pk = products.scale inner join productsUnits on productsUnits.pk = productsScale.littleUnit where products.pk = @p";

        public static string GetProductLittleUnitName(long productPK)
        {
            return Text("select productsUnits.name" + littleUnitSql, "@p", productPK);
        }

        public static long GetProductLittleUnitPK(long productPK)
        {
            return (long)Number("select productsUnits.pk" + littleUnitSql, "@p", productPK);
        }

        /// <summary>The product's scale (its productsScale pk), the unit its lines are entered in.</summary>
        public static long GetProductScale(long productPK)
        {
            return (long)Number("select scale from products where pk = @p", "@p", productPK);
        }

        /// <summary>Deletes an invoice: its vouchers, lines and header.</summary>
        public static void DeleteFactor(long factorPK, long fpCode)
        {
            // The header record call comes first, while the header and its lines still exist. Then
            // the vouchers of types 4 through 23 (Range(4, 20)) and types 46, 47 and 49 to 52 are
            // removed, and the lines are deleted before the header.
            TablesRec.factorHeaderRec(factorPK, "delete", fpCode);
            SodooreAsnad.DeleteWithSomeType(factorPK, new ArrayList(Enumerable.Range(4, 20).Concat(new[] { 46, 47, 49, 50, 51, 52 }).ToArray()), fpCode);
            MainAction.Execute("delete from factorBody where headerCode = @pk; delete from factorHeader where pk = @pk", PublicVars.publicConString, "@pk", factorPK);
        }

        /// <summary>Deletes a receipt: its vouchers, its bank and cheque lines and itself.</summary>
        public static void DeleteDaryaftSanad(long daryaftPK)
        {
            // The receipt's fiscal period is read from its own row before that row is deleted, so
            // the voucher deletion gets the matching fpCode.
            long fpCode = (long)Number("select fpCode from daryaft where pk = @pk", "@pk", daryaftPK);
            SodooreAsnad.DeleteWithSomeType(daryaftPK, new ArrayList(new[] { 2, 24, 25, 43, 69 }), fpCode);
            MainAction.Execute("delete from daryaftBank where daryaftPK = @pk; delete from daryaftCheque where daryaftPK = @pk; delete from daryaft where pk = @pk", PublicVars.publicConString, "@pk", daryaftPK);
        }

        /// <summary>Brings a web shop customer into contacts: found by mobile it is updated, else added to the groups; gives its pk.</summary>
        public static long SyncWebSiteContacts(long contactWebPK, string conStringWeb, long contactGroup1PK, long contactGroup2PK)
        {
            DataTable web = MainAction.PublicSelectParamsWithConString("select * from customers where pk = @pk", conStringWeb, "@pk", contactWebPK);
            // An unknown web customer gives 0 and changes nothing.
            if (web.Rows.Count == 0)
                return 0;
            string mobile = web.Rows[0]["mobile"].ToString(), name = web.Rows[0]["name"].ToString(), address = web.Rows[0]["address"].ToString();
            // Matching is by mobile within the current fiscal period only; a result of 0 is taken
            // as no match.
            long pk = (long)Number("select pk from contacts where haMobile = @m and fpCode = @fp", "@m", mobile, "@fp", PublicVars.fpCode);
            if (pk != 0)
            {
                MainAction.Execute("update contacts set haHomeAddress = @a, haName = @n where pk = @pk", PublicVars.publicConString, "@a", address, "@n", name, "@pk", pk);
                return pk;
            }
            // The new contact gets 79 field values, all empty strings except address at 1, mobile
            // at 4, type "customer" at 12 and the fiscal period at 78. Its code is the value
            // maxNumber gives for contacts in this period.
            object[] fields = new object[79];
            for (int i = 0; i < fields.Length; i++)
                fields[i] = string.Empty;
            fields[1] = address;
            fields[4] = mobile;
            fields[12] = "customer";
            fields[78] = PublicVars.fpCode;
            return CreateContact(contactGroup1PK, contactGroup2PK, maxNumber("code", "contacts", PublicVars.fpCode), name, "", "", fields);
        }

        public static bool CheckInternetConnection()
        {
            // Reports only whether some network interface other than loopback or tunnel is up, not
            // whether the internet can be reached.
            return NetworkInterface.GetIsNetworkAvailable();
        }

        public static byte[] ConvertFileToByte(string path)
        {
            return File.ReadAllBytes(path);
        }

        /// <summary>The image the bytes hold; none for no bytes (a file the FTP site does not have).</summary>
        public static Image ConvertByteArrayToImage(byte[] bytes)
        {
            // The stream is left undisposed because an image made by Image.FromStream needs its
            // stream open for the image's lifetime.
            return bytes == null ? null : Image.FromStream(new MemoryStream(bytes));
        }

        public static byte[] ConvertImageToByteArray(Image image)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // Always JPEG at the encoder's default quality, whatever the image's own format.
                image.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        /// <summary>The image encoded in the format of the extension, JPEG at the quality (0-100) when it is a JPEG.</summary>
        public static byte[] CompressImageFromImage(Image image, int quality, string extension)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // A leading dot and case are ignored, so ".PNG" and "png" match. Png, gif and bmp
                // are saved with no quality setting; any other extension, known or not, becomes
                // JPEG at the given quality.
                string ext = extension.TrimStart('.').ToLower();
                if (ext == "png" || ext == "gif" || ext == "bmp")
                    image.Save(ms, ext == "png" ? ImageFormat.Png : ext == "gif" ? ImageFormat.Gif : ImageFormat.Bmp);
                else
                {
                    EncoderParameters parameters = new EncoderParameters(1);
                    parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);
                    image.Save(ms, ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid), parameters);
                }
                return ms.ToArray();
            }
        }

        /// <summary>The image scaled so that its longer side is the given size (the shop's picture size).</summary>
        public static Image CustomizeImageSizeWebSiteStore(Image image, int size, string kind)
        {
            // A size of zero or less returns the same image object, not a copy.
            if (size <= 0)
                return image;
            // Example: 800x600 at size 200 gives scale 0.25 and a 200x150 bitmap; a size above the
            // longer side enlarges the image. Each side is truncated and kept at least 1, so
            // 1000x2 at 100 becomes 100x1.
            double scale = (double)size / Math.Max(image.Width, image.Height);
            Bitmap bmp = new Bitmap(Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(image, 0, 0, bmp.Width, bmp.Height);
            }
            return bmp;
        }

        /// <summary>The image with another (a logo) drawn on it at a point.</summary>
        public static Image InsertImageOnOtherImage(Image image, Image logo, int x, int y)
        {
            // Drawing goes on a copy, so the source image is untouched; the logo is drawn at its
            // own size, and any part past the edges is cut off.
            Bitmap bmp = new Bitmap(image);
            using (Graphics g = Graphics.FromImage(bmp))
                g.DrawImage(logo, x, y, logo.Width, logo.Height);
            return bmp;
        }

        FtpWebRequest Ftp(string url, string user, string password, string method)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(url);
            request.Credentials = new NetworkCredential(user, password);
            request.Method = method;
            return request;
        }

        /// <summary>Uploads bytes as a file into an FTP folder; gives the server's reply, or the error.</summary>
        public string UploadFileFTP(string folderUrl, string user, string password, byte[] data, string fileName)
        {
            try
            {
                FtpWebRequest request = Ftp(folderUrl.TrimEnd('/') + "/" + fileName, user, password, WebRequestMethods.Ftp.UploadFile);
                using (Stream s = request.GetRequestStream())
                    s.Write(data, 0, data.Length);
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                    return response.StatusDescription;
            }
            catch (Exception ex)
            {
                // Any failure is returned as its message in place of the status text, so the
                // caller gets a string either way.
                return ex.Message;
            }
        }

        /// <summary>The bytes of an FTP file, null when it cannot be read.</summary>
        public byte[] DownloadFileFTPToByteArray(string url, string user, string password)
        {
            try
            {
                // Only WebException becomes null; other exceptions reach the caller.
                using (WebResponse response = Ftp(url, user, password, WebRequestMethods.Ftp.DownloadFile).GetResponse())
                using (MemoryStream ms = new MemoryStream())
                {
                    response.GetResponseStream().CopyTo(ms);
                    return ms.ToArray();
                }
            }
            catch (WebException)
            {
                return null;
            }
        }

        public void DownloadFileFTPToFile(string url, string user, string password, string path)
        {
            byte[] data = DownloadFileFTPToByteArray(url, user, password);
            // When the download gives null, nothing is written and any existing file at path stays
            // as it was.
            if (data != null)
                File.WriteAllBytes(path, data);
        }

        public void DeleteFileFTP(string folderUrl, string fileName, string user, string password)
        {
            // The response is closed at once; failures are not caught here.
            Ftp(folderUrl.TrimEnd('/') + "/" + fileName, user, password, WebRequestMethods.Ftp.DeleteFile).GetResponse().Close();
        }
    }
}
