/*
 * Exports car receptions and invoices from the local database to a CRM as JSON files, and reads
 * CRM data back over HTTP. EvsaLiaCreate turns each reception row into one flat dictionary, while
 * EvsaLiaCreateFactor and EvsaLiaCreateFactor1 turn invoice header and body rows into a nested
 * array holding one inner array of line objects per header; the JSON is then written to a file on
 * the FTP host or on disk. The HTTP side shares static fields: MyWebRequest builds and sends a
 * POST into `request`, and GetResponse must follow it to read the reply. ReturnCartServiceJson
 * pairs the two, and GetEvsaLiaCRMNewID and CorrectProblemPCodes read its JSON array to derive the
 * next id and to rewrite local pCode values.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace CarFix
{
    public static class EvsaLia
	{
        /// <summary>The CRM's web service: the config file's "evsaLiaServer" (this machine, host[:port]).</summary>
        public static string Host
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["evsaLiaServer"] ?? "127.0.0.1"; }
        }

        /// <summary>The CRM's FTP site: the config file's "evsaLiaFtp" (this machine, host[:port]).</summary>
        public static string FtpHost
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["evsaLiaFtp"] ?? "127.0.0.1"; }
        }

        /// <summary>
        /// Splits request1 on commas into ids, downloads a JSON array from the vehicle request
        /// service, and returns the title of every element whose id matches one of the ids, each
        /// followed by Environment.NewLine. For example, request1 "3,7" against elements with ids 3
        /// and 5 returns only the title of 3 plus a newline. Output order follows the server's
        /// array, not the input, and a repeated input id repeats its title. Ids are compared as
        /// exact strings, so " 7" does not match "7". No match gives an empty string.
        /// </summary>
        static string EvsaLiaGetRequest2(string request1)
        {
            string[] stringArray = request1.Split(new char[] { ',' });
            WebClient request = new WebClient();
            Stream stream = request.OpenRead("http://" + Host + "/crm/plugin/vendor-software/vehicle_request_json.php");
            StreamReader reader2 = new StreamReader(stream);
            string str2 = reader2.ReadToEnd();
            // The response must be a top-level JSON array, or JArray.Parse throws; nothing here
            // catches it, so the exception reaches the caller.
            JArray array = JArray.Parse(str2);
            stream.Close();
            string str3 = string.Empty;
            for (int i = 0; i < array.Count; i++)
            {
                for (int j = 0; j < stringArray.Length; j++)
                {
                    if (array[i]["id"].ToString() == stringArray[j])
                    {
                        str3 = str3 + array[i]["title"] + Environment.NewLine;
                    }
                }
            }
            return str3;
        }

        /// <summary>
        /// Builds per-line invoice objects and writes them as JSON. Type "all" takes headers whose
        /// createddate falls between date1 and date2, both bounds inclusive, and writes them to the
        /// local file at path. Type "one" takes headers created today with created = '1' and
        /// uploads them to the FTP factor file. Any other type leaves the table empty, so nothing
        /// is written. path is read only in the "all" case.
        /// </summary>
        public static void EvsaLiaCreateFactor(string date1, string date2, string type, string path)
        {
            try
            {
                DataTable table = new DataTable();
                // Null dates become empty strings, and single quotes are doubled so each value
                // stays inside its SQL string literal.
                if (type == "all")
                {
                    table = Public.DBManagement.MainAction.PublicSelect("select * from factorHeader where carreceptionpk > 0 and  factorHeader.createddate >= '" + (date1 ?? string.Empty).Replace("'", "''") + "' and factorHeader.createddate <= '" + (date2 ?? string.Empty).Replace("'", "''") + "' and factorHeader.fpCode = " + Public.PublicVars.fpCode );
                }
                if (type == "one")
                {
                    table = Public.DBManagement.MainAction.PublicSelect("select * from factorHeader where carreceptionpk > 0 and factorHeader.fpCode = " + Public.PublicVars.fpCode + " and factorHeader.createddate = '" + Public.Class1.GetCurrentDate() + "' and factorHeader.created = '1'");
                }
                // With no matching headers the method writes nothing, so an existing local or
                // remote file keeps its previous content.
                if (table.Rows.Count >= 1)
                {
                    object[] objArray = new object[1]; //arraye godal dakhele khod
                    object[] objArray2 = new object[table.Rows.Count]; //arraye baroon
                    DataTable table2 = new DataTable();
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        if (type == "all")
                        {
                            // In "all" mode every body row of the header is exported.
                            table2 = Public.DBManagement.MainAction.PublicSelect("select * from factorBody where headerCode = " + table.Rows[i]["pk"] + " and fpCode = " + Public.PublicVars.fpCode );
                        }
                        if (type == "one")
                        {
                            // In "one" mode only body rows created today with created = '1' are
                            // taken, so a header whose lines were all entered earlier yields an
                            // empty inner array.
                            table2 = Public.DBManagement.MainAction.PublicSelect("select * from factorBody where headerCode = " + table.Rows[i]["pk"] + " and fpCode = " + Public.PublicVars.fpCode  + " and factorBody.createdDate = '" + Public.Class1.GetCurrentDate() + "' and factorBody.created = '1'");
                        }
                        // A fresh inner array is allocated for each header, so every outer slot
                        // holds its own lines. For example, two headers with 3 and 1 body rows
                        // serialize as [[{..},{..},{..}],[{..}]]. The one-element array created
                        // before the loop is always replaced here and never serialized.
                        objArray = new object[table2.Rows.Count];
                        for (int j = 0; j < table2.Rows.Count; j++)
                        {
                            DataTable table3 = new DataTable();
                            // Runs once per body row even though it depends only on the header. If
                            // the reception row is missing, Rows[0] below throws and the outer
                            // catch shows the message, so nothing at all is written for any
                            // invoice.
                            table3 = Public.DBManagement.MainAction.PublicSelect("select pCode from carreception where pk = " + table.Rows[i]["carreceptionPK"]  + " and fpCode = " + Public.PublicVars.fpCode );
                            Hashtable hashtable = new Hashtable();
                            // DataRow lookups by name fall back to a case-insensitive match, so
                            // "pcode" reads the pCode column selected above.
                            hashtable["receptionCode"] = table3.Rows[0]["pcode"];
                            hashtable["factorCode"] = table.Rows[i]["code"];
                            hashtable["pkCode"] = table2.Rows[j]["pk"];
                            hashtable["HeaderDescription"] = table.Rows[i]["Description"];
                            hashtable["time"] = table.Rows[i]["time"];
                            hashtable["date"] = table.Rows[i]["date"];
                            hashtable["User"] = Public.Class1.GetUserCode(Convert.ToInt64(table.Rows[i]["userPK"]));
                            DataTable table4 = new DataTable();
                            table4 = Public.DBManagement.MainAction.PublicSelect("select type from products where pk = " + table2.Rows[j]["productPK"] + " and fpCode = " + Public.PublicVars.fpCode );
                            // Product type 1 maps to status "0" and type 2 to "1". Any other type
                            // leaves the key out, so that line's JSON object has no status
                            // property. A product row that doesn't exist makes Rows[0] throw,
                            // which ends the whole export.
                            if (table4.Rows[0]["type"].ToString() == "1")
                            {
                                hashtable["status"] = "0";
                            }
                            else if (table4.Rows[0]["type"].ToString() == "2")
                            {
                                hashtable["status"] = "1";
                            }
                            hashtable["productName"] = Public.Class1.GetProductName(Convert.ToInt64(table2.Rows[j]["productPK"]));
                            hashtable["productCode"] = Public.Class1.GetProductCode(Convert.ToInt64(table2.Rows[j]["productPK"]));
                            hashtable["depoName"] = Public.Class1.GetDepoName(Convert.ToInt64(table2.Rows[j]["depoPK"]));
                            hashtable["quantity"] = table2.Rows[j]["littleUnitQuantity"];
                            hashtable["uniqPrice"] = table2.Rows[j]["uniqPrice"];
                            // Reuses table3 to sum totalPrice3 over every body row of the header.
                            // In "one" mode this sum is not limited to today's lines, and it is
                            // recomputed for each line although it is the same for the whole
                            // header.
                            table3 = Public.DBManagement.MainAction.PublicSelect("select sum(totalPrice3) as totalPrice3 from factorBody where headerCode = " + table.Rows[i]["pk"] + " and fpCode = " + Public.PublicVars.fpCode );
                            // Header discount: type "1" copies takhfifPriceAll as an amount, and
                            // type "2" treats it as a percentage of the summed totalPrice3. For
                            // example, 10 with a sum of 125000 gives 12500. Any other type sends
                            // 0.
                            if (table.Rows[i]["takhfifTypeAll"].ToString() == "1")
                            {
                                hashtable["takhfifPriceHeader"] = table.Rows[i]["takhfifPriceAll"];
                            }
                            else if (table.Rows[i]["takhfifTypeAll"].ToString() == "2")
                            {
                                // Math.Round with no mode rounds halves to even: 5 percent of
                                // 33330 is 1666.5, which becomes 1666, while 1667.5 would become
                                // 1668.
                                hashtable["takhfifPriceHeader"] = Math.Round((double)((Convert.ToDouble(table.Rows[i]["takhfifPriceAll"]) * Convert.ToDouble(table3.Rows[0]["totalPrice3"])) / 100.0));
                            }
                            else
                            {
                                hashtable["takhfifPriceHeader"] = 0;
                            }
                            hashtable["afPriceHeader"] = table.Rows[i]["afPrice"];
                            // Line discount follows the same scheme: type "1" is an amount, and
                            // type "2" is a percentage of this line's own totalPrice1, so 15 on
                            // 2000 gives 300. Other types send 0.
                            if (table2.Rows[j]["takhfifType"].ToString() == "1")
                            {
                                hashtable["takhfifPriceBody"] = table2.Rows[j]["takhfifPrice"];
                            }
                            else if (table2.Rows[j]["takhfifType"].ToString() == "2")
                            {
                                hashtable["takhfifPriceBody"] = Math.Round((double)((Convert.ToDouble(table2.Rows[j]["takhfifPrice"]) * Convert.ToDouble(table2.Rows[j]["totalPrice1"])) / 100.0));
                            }
                            else
                            {
                                hashtable["takhfifPriceBody"] = 0;
                            }
                            hashtable["afPriceBody"] = table2.Rows[j]["afPrice"];
                            hashtable["totalPrice1"] = table2.Rows[j]["totalPrice1"];
                            hashtable["totalPrice2"] = table2.Rows[j]["totalPrice2"];
                            hashtable["totalPrice3"] = table2.Rows[j]["totalPrice3"];
                            hashtable["hazinehPrice"] = table.Rows[i]["hazinehPrice"];
                            hashtable["hazinehDescription"] = table.Rows[i]["hazinehDescription"];
                            objArray[j] = hashtable;
                        }
                        objArray2[i] = objArray;
                    }
                    // Each Hashtable serializes as a JSON object. Hashtable enumeration order is
                    // unspecified, so property order may differ between lines, and readers must go
                    // by key.
                    string str3 = JsonConvert.SerializeObject(objArray2);
                    // This upload replaces the remote file with only today's invoices.
                    // EvsaLiaCreateFactor1 appends to the same file instead.
                    if (type == "one")
                    {
                        WebClient client2 = new WebClient();
                        client2.Credentials = new NetworkCredential("CRM_USER", "CRM_PASSWORD");
                        client2.Encoding = Encoding.UTF8;
                        string address = "ftp://" + FtpHost + "/factor/factor-insert/factor-insert.txt";
                        client2.UploadString(address, str3);
                    }
                    if (type == "all")
                    {
                        // File.WriteAllText creates or overwrites the file either way, so after
                        // both branches the file holds only this export and nothing from earlier
                        // runs.
                        if (!File.Exists(path))
                        {
                            File.Create(path).Close();
                            File.WriteAllText(path, str3);
                        }
                        else if (File.Exists(path))
                        {
                            File.WriteAllText(path, str3);
                        }
                    }
                }
            }
            catch (Exception exception1)
            {
                // Any failure (query, missing row, cast, file or FTP error) ends here as a message
                // box, and the method returns normally, so callers can't tell that nothing was
                // written.
                MessageBox.Show(exception1.Message);
            }
        }

        /// <summary>
        /// Builds the same per-line objects for the single header whose pk is factorPK, using all
        /// of its body rows with no created-date filter. It then appends them to an existing JSON
        /// array, either the FTP factor file (saveMode "network") or savePath (saveMode "local").
        /// With any other saveMode the objects are built but nothing is read or written.
        /// </summary>
        public static void EvsaLiaCreateFactor1(long factorPK,string saveMode,string savePath)
        {
            try
            {
                DataTable table = new DataTable();
                // Selecting by pk gives at most one header, so the outer array normally holds a
                // single inner array of that invoice's lines.
                table = Public.DBManagement.MainAction.PublicSelect("select * from factorHeader where carreceptionpk > 0 and factorHeader.fpCode = " + Public.PublicVars.fpCode + " and pk = " + factorPK);
                if (table.Rows.Count >= 1)
                {
                    object[] objArray = new object[1]; //arraye godal dakhele khod
                    object[] objArray2 = new object[table.Rows.Count]; //arraye baroon
                    DataTable table2 = new DataTable();
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        table2 = Public.DBManagement.MainAction.PublicSelect("select * from factorBody where headerCode = " + table.Rows[i]["pk"] + " and fpCode = " + Public.PublicVars.fpCode);
                        objArray = new object[table2.Rows.Count];
                        for (int j = 0; j < table2.Rows.Count; j++)
                        {
                            DataTable table3 = new DataTable();
                            table3 = Public.DBManagement.MainAction.PublicSelect("select pCode from carreception where pk = " + table.Rows[i]["carreceptionPK"] + " and fpCode = " + Public.PublicVars.fpCode);
                            Hashtable hashtable = new Hashtable();
                            hashtable["receptionCode"] = table3.Rows[0]["pcode"];
                            hashtable["factorCode"] = table.Rows[i]["code"];
                            hashtable["pkCode"] = table2.Rows[j]["pk"];
                            hashtable["HeaderDescription"] = table.Rows[i]["Description"];
                            hashtable["time"] = table.Rows[i]["time"];
                            hashtable["date"] = table.Rows[i]["date"];
                            hashtable["User"] = Public.Class1.GetUserCode(Convert.ToInt64(table.Rows[i]["userPK"]));
                            DataTable table4 = new DataTable();
                            table4 = Public.DBManagement.MainAction.PublicSelect("select type from products where pk = " + table2.Rows[j]["productPK"] + " and fpCode = " + Public.PublicVars.fpCode);
                            if (table4.Rows[0]["type"].ToString() == "1")
                            {
                                hashtable["status"] = "0";
                            }
                            else if (table4.Rows[0]["type"].ToString() == "2")
                            {
                                hashtable["status"] = "1";
                            }
                            hashtable["productName"] = Public.Class1.GetProductName(Convert.ToInt64(table2.Rows[j]["productPK"]));
                            hashtable["productCode"] = Public.Class1.GetProductCode(Convert.ToInt64(table2.Rows[j]["productPK"]));
                            hashtable["depoName"] = Public.Class1.GetDepoName(Convert.ToInt64(table2.Rows[j]["depoPK"]));
                            hashtable["quantity"] = table2.Rows[j]["littleUnitQuantity"];
                            hashtable["uniqPrice"] = table2.Rows[j]["uniqPrice"];
                            table3 = Public.DBManagement.MainAction.PublicSelect("select sum(totalPrice3) as totalPrice3 from factorBody where headerCode = " + table.Rows[i]["pk"] + " and fpCode = " + Public.PublicVars.fpCode);
                            if (table.Rows[i]["takhfifTypeAll"].ToString() == "1")
                            {
                                hashtable["takhfifPriceHeader"] = table.Rows[i]["takhfifPriceAll"];
                            }
                            else if (table.Rows[i]["takhfifTypeAll"].ToString() == "2")
                            {
                                hashtable["takhfifPriceHeader"] = Math.Round((double)((Convert.ToDouble(table.Rows[i]["takhfifPriceAll"]) * Convert.ToDouble(table3.Rows[0]["totalPrice3"])) / 100.0));
                            }
                            else
                            {
                                hashtable["takhfifPriceHeader"] = 0;
                            }
                            hashtable["afPriceHeader"] = table.Rows[i]["afPrice"];
                            if (table2.Rows[j]["takhfifType"].ToString() == "1")
                            {
                                hashtable["takhfifPriceBody"] = table2.Rows[j]["takhfifPrice"];
                            }
                            else if (table2.Rows[j]["takhfifType"].ToString() == "2")
                            {
                                hashtable["takhfifPriceBody"] = Math.Round((double)((Convert.ToDouble(table2.Rows[j]["takhfifPrice"]) * Convert.ToDouble(table2.Rows[j]["totalPrice1"])) / 100.0));
                            }
                            else
                            {
                                hashtable["takhfifPriceBody"] = 0;
                            }
                            hashtable["afPriceBody"] = table2.Rows[j]["afPrice"];
                            hashtable["totalPrice1"] = table2.Rows[j]["totalPrice1"];
                            hashtable["totalPrice2"] = table2.Rows[j]["totalPrice2"];
                            hashtable["totalPrice3"] = table2.Rows[j]["totalPrice3"];
                            hashtable["hazinehPrice"] = table.Rows[i]["hazinehPrice"];
                            hashtable["hazinehDescription"] = table.Rows[i]["hazinehDescription"];
                            objArray[j] = hashtable;
                        }
                        objArray2[i] = objArray;
                    }
                    string oldData = string.Empty;
                    //download
                    if(saveMode == "network")
                    {
                        WebClient client = new WebClient();
                        client.Credentials = new NetworkCredential("CRM_USER", "CRM_PASSWORD");
                        client.Encoding = Encoding.UTF8;
                        string address = "ftp://" + FtpHost + "/factor/factor-insert/factor-insert.txt";
                        // DownloadString throws if the remote file doesn't exist yet; the outer
                        // catch then shows the error and nothing is uploaded, so network mode
                        // needs the file to be present.
                        oldData = client.DownloadString(address);
                        // Trimming drops the trailing newline or spaces, so the last character is
                        // the closing bracket the merge below removes.
                        oldData = oldData.Trim();
                    }

                    // If the local file is missing, oldData stays empty and the file is started
                    // with a fresh array.
                    if(saveMode == "local" && File.Exists(savePath))
                    {
                        oldData = File.ReadAllText(savePath);
                        oldData = oldData.Trim();
                    }

                    string str3 = string.Empty;
                    str3 = JsonConvert.SerializeObject(objArray2);

                    if(oldData == string.Empty)
                    {
                        str3 = JsonConvert.SerializeObject(objArray2);
                    }
                    else
                    {
                        // The merge splices the new outer array into the old one as text. For
                        // example, old "[[{a}]]" becomes "[[{a}]," and new "[[{b}]]" loses its
                        // first "[" to give "[{b}]]", so the result is "[[{a}],[{b}]]". The new
                        // invoice becomes one more element of the outer array. This relies on
                        // oldData ending in "]" and the new JSON starting with "[".
                        oldData = oldData.Remove(oldData.Length - 1, 1) + ",";
                        str3 = str3.Remove(0, 1);
                        str3 = oldData + str3;
                    }

                    //upload
                    if (saveMode == "network")
                    {
                        WebClient client2 = new WebClient();
                        client2.Credentials = new NetworkCredential("CRM_USER", "CRM_PASSWORD");
                        client2.Encoding = Encoding.UTF8;
                        string address = "ftp://" + FtpHost + "/factor/factor-insert/factor-insert.txt";
                        // The merged text replaces the remote file, so the download and upload
                        // together act as an append.
                        client2.UploadString(address, str3);
                    }

                    if (saveMode == "local")
                    {
                        if (!File.Exists(savePath))
                        {
                            File.Create(savePath).Close();
                            // StreamWriter on a path truncates an existing file. WriteLine adds a
                            // trailing newline, which the Trim above removes before the next
                            // merge.
                            TextWriter tw = new StreamWriter(savePath);
                            tw.WriteLine(str3);
                            tw.Close();
                        }
                        else if (File.Exists(savePath))
                        {
                            TextWriter tw = new StreamWriter(savePath);
                            tw.WriteLine(str3);
                            tw.Close();
                        }
                    }
                }
            }
            catch (Exception exception1)
            {
                // As in EvsaLiaCreateFactor, errors are only shown and the method returns
                // normally. A failure after the download but before the upload leaves the remote
                // file unchanged.
                MessageBox.Show(exception1.Message);
            }
        }

        /// <summary>
        /// A positive receptionPK exports that one reception. Zero or a negative value exports
        /// today's receptions marked created = 1. Each reception becomes one dictionary keyed with
        /// the CRM's field names, and the JSON array of them replaces the remote reception file. No
        /// rows means nothing is uploaded and the remote file is left as it was.
        /// </summary>
        public static void EvsaLiaCreate(long receptionPK)
        {
            try
            {
                DataTable table = new DataTable();
                if (receptionPK > 0)
                {
                    table = Public.DBManagement.MainAction.PublicSelect("select * from carreception where carreception.fpCode = " + Public.PublicVars.fpCode + " and pk = " + receptionPK);
                }
                else
                {
                    table = Public.DBManagement.MainAction.PublicSelect("select * from carreception where carreception.fpCode = " + Public.PublicVars.fpCode + " and createddate = '" + Public.Class1.GetCurrentDate() + "' and created = 1");
                }
                if (table.Rows.Count < 1)
                {
                }
                else
                {
                    Dictionary<string, object>[] dictionaryArray = new Dictionary<string, object>[table.Rows.Count];
                    DataTable table2 = new DataTable();
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        dictionaryArray[i] = new Dictionary<string, object>();
                        // The CRM record id is taken from pCode, the value that
                        // CorrectProblemPCodes overwrites with ids read back from the CRM.
                        dictionaryArray[i].Add("id", table.Rows[i]["pCode"]);
                        DataTable table3 = new DataTable();
                        table3 = Public.DBManagement.MainAction.PublicSelect("select haEmail,hahomeTel,haworkTel,hamobile,haHomeAddress,hagender,code,HOEqtesadiCode,HAName,hafamily,honame from contacts where fpCode = " + Public.PublicVars.fpCode + " and  pk = " + table.Rows[i]["customerPK"]);
                        // If the customer's contact row is missing, all the contact keys are
                        // simply left out of this reception's object.
                        if (table3.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            dictionaryArray[i].Add("firstname", table3.Rows[0]["haname"]);
                            dictionaryArray[i].Add("lastname", table3.Rows[0]["haFamily"]);
                            dictionaryArray[i].Add("sex", table3.Rows[0]["hagender"]);
                            dictionaryArray[i].Add("address", table3.Rows[0]["haHomeAddress"]);
                            dictionaryArray[i].Add("company", table3.Rows[0]["honame"]);
                            dictionaryArray[i].Add("bar_codes", table3.Rows[0]["hoEqtesadiCode"]);
                            dictionaryArray[i].Add("mobile", table3.Rows[0]["hamobile"]);
                            dictionaryArray[i].Add("h", table3.Rows[0]["hahomeTel"]);
                            dictionaryArray[i].Add("w", table3.Rows[0]["haWorkTel"]);
                            dictionaryArray[i].Add("email", table3.Rows[0]["haemail"]);
                        }
                        string str2 = Public.Class1.GetUserCode(Convert.ToInt64(table.Rows[i]["userPK"]));
                        dictionaryArray[i].Add("res", str2);
                        dictionaryArray[i].Add("sa", Public.Class1.GetUserName(Convert.ToInt64(table.Rows[i]["userPK"])));
                        // A missing car model sends type 0. The same 0 default applies to a
                        // missing color below.
                        table2 = Public.DBManagement.MainAction.PublicSelect("select * from carModel where pk = " + table.Rows[i]["modelPK"]);
                        if (table2.Rows.Count < 1)
                        {
                            dictionaryArray[i].Add("type", 0);
                        }
                        else
                        {
                            dictionaryArray[i].Add("type", table2.Rows[0]["Code"]);
                        }
                        table2 = Public.DBManagement.MainAction.PublicSelect("select * from carColor where pk = " + table.Rows[i]["colorPK"]);
                        if (table2.Rows.Count < 1)
                        {
                            dictionaryArray[i].Add("color", 0);
                        }
                        else
                        {
                            dictionaryArray[i].Add("color", table2.Rows[0]["code"]);
                        }
                        // These four fields are always sent with the same constant values whatever
                        // the reception row holds.
                        dictionaryArray[i].Add("status", 0);
                        dictionaryArray[i].Add("statustime", "0000-00-00 00:00:00");
                        dictionaryArray[i].Add("technician", "");
                        dictionaryArray[i].Add("role", 0);
                        dictionaryArray[i].Add("code", table.Rows[i]["codeModel"]);
                        // Joins the four pelakIran parts with "%". Parts "12", "B", "345" and "67"
                        // give "12%B%345%67".
                        dictionaryArray[i].Add("num", table.Rows[i]["pelakIran1"].ToString() + "%" + table.Rows[i]["pelakIran2"].ToString() + "%" + table.Rows[i]["pelakIran3"].ToString() + "%" + table.Rows[i]["pelakIran4"].ToString());
                        dictionaryArray[i].Add("pelak_kh", table.Rows[i]["pelakSayer"]);
                        dictionaryArray[i].Add("mileage", table.Rows[i]["karkardNow"]);
                        dictionaryArray[i].Add("request1", "");
                        // Replaces Environment.NewLine with "%" so multi-line text travels as one
                        // line, for example "a\r\nb" on Windows becomes "a%b". A lone "\n" is not
                        // replaced.
                        dictionaryArray[i].Add("request2", table.Rows[i]["malekProb"].ToString().Replace(Environment.NewLine, "%"));
                        dictionaryArray[i].Add("year", table.Rows[i]["year"]);
                        dictionaryArray[i].Add("des", table.Rows[i]["description"]);
                        dictionaryArray[i].Add("e_f", table.Rows[i]["fuelStatus"]);
                        dictionaryArray[i].Add("cost", table.Rows[i]["hodoodHazineh"]);
                        dictionaryArray[i].Add("delivery", table.Rows[i]["delivery"]);
                        dictionaryArray[i].Add("appointment", table.Rows[i]["visitLastTimeTik"]);
                        // When the flag is "1", the stored Shamsi date is converted, its slashes
                        // become dashes, and the stored time is appended after a space, so a
                        // converted Y/M/D with time T becomes "Y-M-D T". The user code goes in
                        // pic. Otherwise the zero datetime string and 0 are sent. The blocks for
                        // datetime3, datetime4 and datetime2 follow the same pattern.
                        if (table.Rows[i]["visitLastTimeTik"].ToString() == "1")
                        {
                            dictionaryArray[i].Add("datetime1", Public.Class1.ConvertShamsiDateToMiladiDate(table.Rows[i]["visitLastTimeDate"].ToString()).Replace("/", "-") + " " + table.Rows[i]["visitLastTimeTime"]);
                            dictionaryArray[i].Add("pic", Public.Class1.GetUserCode(Convert.ToInt64(table.Rows[i]["visitLastTimeUser"])));
                        }
                        else
                        {
                            dictionaryArray[i].Add("datetime1", "0000-00-00 00:00:00");
                            dictionaryArray[i].Add("pic", 0);
                        }
                        dictionaryArray[i].Add("sop", table.Rows[i]["orderSpecialProductTik"]);
                        if (table.Rows[i]["orderSpecialProductTik"].ToString() == "1")
                        {
                            dictionaryArray[i].Add("datetime3", Public.Class1.ConvertShamsiDateToMiladiDate(table.Rows[i]["orderSpecialProductDate"].ToString()).Replace("/", "-") + " " + table.Rows[i]["orderSpecialProductTime"]);
                            dictionaryArray[i].Add("pic3", Public.Class1.GetUserCode(Convert.ToInt64(table.Rows[i]["orderSpecialProductUser"])));
                        }
                        else
                        {
                            dictionaryArray[i].Add("datetime3", "0000-00-00 00:00:00");
                            dictionaryArray[i].Add("pic3", 0);
                        }
                        dictionaryArray[i].Add("arrived", table.Rows[i]["productRecievedTik"]);
                        if (table.Rows[i]["productRecievedTik"].ToString() == "1")
                        {
                            dictionaryArray[i].Add("datetime4", Public.Class1.ConvertShamsiDateToMiladiDate(table.Rows[i]["productRecievedDate"].ToString()).Replace("/", "-") + " " + table.Rows[i]["productRecievedtime"]);
                            dictionaryArray[i].Add("pic4", Public.Class1.GetUserCode(Convert.ToInt64(table.Rows[i]["productRecievedUser"])));
                        }
                        else
                        {
                            dictionaryArray[i].Add("datetime4", "0000-00-00 00:00:00");
                            dictionaryArray[i].Add("pic4", 0);
                        }
                        dictionaryArray[i].Add("no", table.Rows[i]["receptionParking"]);
                        dictionaryArray[i].Add("job", table.Rows[i]["tamiratTime"]);
                        dictionaryArray[i].Add("vin", table.Rows[i]["vin"]);
                        dictionaryArray[i].Add("parts", table.Rows[i]["keepParts"]);
                        dictionaryArray[i].Add("carWash", table.Rows[i]["carWash"]);
                        dictionaryArray[i].Add("start", table.Rows[i]["lastStartTime"]);
                        dictionaryArray[i].Add("appointment_date", table.Rows[i]["visitSubmitTik"]);
                        if (table.Rows[i]["visitSubmitTik"].ToString() == "1")
                        {
                            dictionaryArray[i].Add("datetime2", Public.Class1.ConvertShamsiDateToMiladiDate(table.Rows[i]["visitSubmitDate"].ToString()).Replace("/", "-") + " " + table.Rows[i]["visitSubmitTime"]);
                            dictionaryArray[i].Add("pic2", Public.Class1.GetUserCode(Convert.ToInt64(table.Rows[i]["visitSubmitUser"])));
                        }
                        else
                        {
                            dictionaryArray[i].Add("datetime2", "0000-00-00 00:00:00");
                            dictionaryArray[i].Add("pic2", 0);
                        }
                        dictionaryArray[i].Add("Internal", table.Rows[i]["actionInternal"]);
                        // visit is always built from pDate and pTime, with no flag check.
                        // CorrectProblemPCodes later parses this field's first ten characters back
                        // into a date.
                        dictionaryArray[i].Add("visit", Public.Class1.ConvertShamsiDateToMiladiDate(table.Rows[i]["pDate"].ToString()).Replace("/", "-") + " " + table.Rows[i]["pTime"].ToString());
                        dictionaryArray[i].Add("vip", table.Rows[i]["customerVIP"]);
                        dictionaryArray[i].Add("rr", table.Rows[i]["customerRR"]);
                        dictionaryArray[i].Add("waiting", table.Rows[i]["customerWaiting"]);
                        dictionaryArray[i].Add("repair", table.Rows[i]["actionMaintenance"]);
                        dictionaryArray[i].Add("warranty", table.Rows[i]["actionWarranty"]);
                        dictionaryArray[i].Add("maintenance", table.Rows[i]["periodService"]);
                        dictionaryArray[i].Add("ro", table.Rows[i]["serviceNo"]);
                        dictionaryArray[i].Add("ssc", table.Rows[i]["ssc"]);
                        DataTable table4 = new DataTable();
                        // Finds earlier receptions of the same VIN: a smaller pk, the same fpCode
                        // and a non-empty vin, ordered by pDate. The last row, the one with the
                        // latest pDate, fills the four history fields. A reception with an empty
                        // VIN never matches, so it gets the empty defaults.
                        table4 = Public.DBManagement.MainAction.PublicSelect("select * from carreception where pk < " + table.Rows[i]["pk"] + " and fpCode=" + Public.PublicVars.fpCode + " and  vin <> '' and vin = '" + table.Rows[i]["vin"].ToString().Replace("'", "''") + "' order by pDate");
                        if (table4.Rows.Count < 1)
                        {
                            dictionaryArray[i].Add("date_old", "0000-00-00 00:00:00");
                            dictionaryArray[i].Add("time6", "");
                            dictionaryArray[i].Add("ro_num", "");
                            dictionaryArray[i].Add("old", "");
                        }
                        else
                        {
                            // A failure here is shown and skipped, so this reception is still
                            // exported. Keys added before the failing call stay; if the date
                            // conversion throws, none of the four keys is added.
                            try
                            {
                                dictionaryArray[i].Add("date_old", Public.Class1.ConvertShamsiDateToMiladiDate(table4.Rows[table4.Rows.Count - 1]["pDate"].ToString()).Replace("/", "-"));
                                dictionaryArray[i].Add("time6", table4.Rows[table4.Rows.Count - 1]["karkardNow"].ToString());
                                dictionaryArray[i].Add("ro_num", table4.Rows[table4.Rows.Count - 1]["pCode"].ToString());
                                dictionaryArray[i].Add("old", table4.Rows[table4.Rows.Count - 1]["description"].ToString());
                            }
                            catch (Exception exception1)
                            {
                                MessageBox.Show(exception1.Message);
                            }
                        }
                        string str3 = string.Empty;
                        DataTable table5 = new DataTable();
                        // Collects this reception's picture file names without directories, each
                        // prefixed with "%". For example, "C:\pics\a.jpg" and "b.jpg" give
                        // "%a.jpg%b.jpg", so splitting on "%" yields an empty first item. With no
                        // pictures "file" is an empty string.
                        table5 = Public.DBManagement.MainAction.PublicSelect("select * from CarReceptionPics where fpCode = " + Public.PublicVars.fpCode + " and receptionPK = " + table.Rows[i]["pk"]);
                        if (table5.Rows.Count < 1)
                        {
                            dictionaryArray[i].Add("file", str3);
                        }
                        else
                        {
                            str3 = string.Empty;
                            for (int j = 0; j < table5.Rows.Count; j++)
                            {
                                str3 = str3 + "%" + Path.GetFileName(table5.Rows[j]["fileName"].ToString());
                            }
                            dictionaryArray[i].Add("file", str3);
                        }
                    }
                    string str5 = JsonConvert.SerializeObject(dictionaryArray);
                    WebClient client = new WebClient();
                    client.Credentials = new NetworkCredential("CRM_USER", "CRM_PASSWORD");
                    client.Encoding = Encoding.UTF8;
                    string address = "ftp://" + FtpHost + "/reception/reception-insert/reception-insert.txt";
                    // UploadString replaces the remote file, so it ends up holding only this batch
                    // of receptions.
                    client.UploadString(address, str5);
                }
            }
            catch (Exception exception1)
            {
                MessageBox.Show(exception1.Message);
            }
        }

        /// <summary>
        /// These three fields carry state between calls: MyWebRequest sets request and dataStream,
        /// and GetResponse reads request and records the last status text in status1. One
        /// MyWebRequest/GetResponse pair must finish before another starts, or the later call
        /// overwrites request.
        /// </summary>
        public static string status1 = string.Empty;
        public static WebRequest request;
        public static Stream dataStream;
        /// <summary>
        /// Must run after MyWebRequest, since request is null until then. The cast to
        /// HttpWebResponse limits it to http or https URLs. An error status makes GetResponse throw
        /// a WebException, which is not caught here. The whole body is read as text before the
        /// streams and the response are closed.
        /// </summary>
        public static string GetResponse()
        {
            WebResponse response = request.GetResponse();
            status1 = ((HttpWebResponse)response).StatusDescription;
            dataStream = response.GetResponseStream();
            StreamReader reader = new StreamReader(dataStream);
            string str2 = reader.ReadToEnd();
            reader.Close();
            dataStream.Close();
            response.Close();
            return str2;
        }

        /// <summary>
        /// Always issues a POST whose body is data as UTF-8, labelled form-encoded, so data must
        /// already be in name=value form. ContentLength counts UTF-8 bytes rather than characters,
        /// so non-ASCII text is measured correctly. Writing and closing the body stream sends the
        /// request; the reply is read later by GetResponse.
        /// </summary>
        public static void MyWebRequest(string url, string method, string data)
        {
            request = WebRequest.Create(url);
            request.Method = "POST";
            Byte[] byteArray = Encoding.UTF8.GetBytes(data);
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = byteArray.Length;
            dataStream = request.GetRequestStream();
            dataStream.Write(byteArray, 0, byteArray.Length);
            dataStream.Close();
        }

        public static void UpdateDelayedReception()
        {
        }

        public static string ReturnCartServiceJson()
        {
            // Posts the "protected" form field to the cart service and returns the raw response
            // text. Both callers parse that text as a JSON array.
            MyWebRequest("http://" + Host + "/crm/plugin/vendor-software/cart_service_json.php", "POST", "protected=API_KEY_PLACEHOLDER");
            return GetResponse();
        }

        /// <summary>
        /// Returns one more than the largest numeric id in the CRM's list. Ids 4, 12 and 9 give 13,
        /// and an empty array gives 1. An id that isn't a number makes Convert.ToInt64 throw, and
        /// nothing here catches it.
        /// </summary>
        public static long GetEvsaLiaCRMNewID()
        {
            string resp = ReturnCartServiceJson();
            JArray v = JArray.Parse(resp);
            long maxPCode = 0;

            for (int i = 0; i < v.Count; i++)
            {
                if (Convert.ToInt64(v[i]["id"]) > maxPCode)
                {
                    maxPCode = Convert.ToInt64(v[i]["id"]);
                }
                
            }

            return maxPCode + 1;
        }

        /// <summary>
        /// Works in two passes. First it deletes local receptions that no factorHeader references,
        /// either through relatedfactor or through carreceptionpk. Then it matches each CRM record
        /// to a local reception by VIN, fuel status and visit date, and copies the CRM id into
        /// pCode and pCode2. There is no catch, so any query, parse or network error propagates to
        /// the caller, and the success message only shows if both passes finish.
        /// </summary>
        public static void CorrectProblemPCodes()
        {
            bool deleteFlag = false;
            bool nothingFlag = false;
            
            DataTable tableReceptions = new DataTable();
            tableReceptions = Public.DBManagement.MainAction.PublicSelect("select pk from carreception where fpCode = " + Public.PublicVars.fpCode);
            for (int i = 0; i < tableReceptions.Rows.Count; i++)
            {
                // Both flags are reset for each reception so the previous row's results don't
                // carry over.
                deleteFlag = false;
                nothingFlag = false;
                DataTable tempTable = new DataTable();
                tempTable = Public.DBManagement.MainAction.PublicSelect("select pk from factorHeader where relatedfactor = " + tableReceptions.Rows[i]["pk"]);
                if(tempTable.Rows.Count < 1)
                {
                    deleteFlag = true;
                }
                tempTable = Public.DBManagement.MainAction.PublicSelect("select pk from factorHeader where carreceptionpk = " + tableReceptions.Rows[i]["pk"]);
                if(tempTable.Rows.Count < 1)
                {
                    nothingFlag = true;
                }
                // A reception is deleted only when both lookups find nothing. One that has an
                // invoice through carreceptionpk alone, for example, is kept.
                if(nothingFlag && deleteFlag)
                {
                    Public.DBManagement.MainAction.PublicIUD("delete from carreception where pk = " + tableReceptions.Rows[i]["pk"] + " and fpCode = " + Public.PublicVars.fpCode);
                }
            }
            
            string resp = ReturnCartServiceJson();
            JArray v = JArray.Parse(resp);

            for(int i = 0; i < v.Count; i++)
            {
                // Parsing and printing e_f with the invariant culture yields a "." decimal
                // separator, so the value can be pasted into SQL as a numeric literal even where
                // the current culture writes commas. For example, "0.5" stays "0.5".
                string fuelStatus = Convert.ToDecimal(v[i]["e_f"], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                // The visit value has its dashes turned into slashes and is cut to its first ten
                // characters, the date part. That part is parsed with Convert.ToDateTime,
                // converted to a Shamsi date and compared with pdate. A visit shorter than ten
                // characters makes Substring throw.
                tableReceptions = Public.DBManagement.MainAction.PublicSelect("select pk,pCode,pCode2 from carreception where fpCode = " + Public.PublicVars.fpCode + " and vin = '" + Convert.ToString(v[i]["vin"]).Replace("'", "''") + "' and fuelstatus = " + fuelStatus + " and pdate = '" + Public.Class1.ConvertMiladiDatetoShamsiDate(Convert.ToDateTime(v[i]["visit"].ToString().Replace("-","/").Substring(0,10))) + "'");
                // A CRM record with no local match is skipped. If several local rows match, only
                // the first one returned is updated.
                if(tableReceptions.Rows.Count < 1)
                {

                }
                else
                {
                    // Both pCode and pCode2 receive the CRM id, which keeps the id that
                    // EvsaLiaCreate later sends as "id" in step with the CRM.
                    Public.DBManagement.MainAction.PublicIUD("update carreception set pCode = " + Convert.ToInt64(v[i]["id"]) + " ,pCode2 = " + Convert.ToInt64(v[i]["id"]) + " where pk = " + tableReceptions.Rows[0]["pk"] + " and fpCode = " + Public.PublicVars.fpCode);
                }
             }

            Public.Class1.SuccessMessage();
        }

        /// <summary>Uploads the receptions made today to the CRM (EvsaLiaCreate), before a reception is picked.</summary>
        public static void EvsaLiaReceptionSubmit()
        {
            // Passing 0 takes EvsaLiaCreate's branch for today's created receptions instead of a
            // single pk.
            EvsaLiaCreate(0);
        }
        
    }

    

}
