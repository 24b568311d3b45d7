/*
 * Loads Stimulsoft templates, fills them with invoice or accounting voucher data, and prints,
 * shows or saves them. Each invoice wrapper passes a fixed layout name to PrintFactor. PrintFactor
 * reads the header and lines through FactorData and picks a template: the layout's .mrt file, or a
 * customized one taken from a printCustomize row. It then applies the watermark and font settings,
 * compiles the report, registers the data and prints or shows it. Voucher printing follows the
 * same load, watermark, compile and register order and hands the result to ReportType. The
 * watermark, font and barcode settings are looked up by PublicVars.fpCode, not by an fpCode
 * argument.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Public.DBManagement;
using Stimulsoft.Report;
using Stimulsoft.Report.Viewer;

namespace Public
{
    public partial class Class1
    {
        /// <summary>Sets the watermark text kept for the form's print layout (settingPrintWatermark) on the report.</summary>
        public static StiReport SetWMText(string formName, string layout, StiReport report)
        {
            // The report variable "wmText" gets whatever text the settings row holds for this form
            // and layout.
            report["wmText"] = Text("select wmText from settingPrintWatermark where fpCode = @fp and formName = @f and layout = @l", "@fp", PublicVars.fpCode, "@f", formName, "@l", layout);
            return report;
        }

        /// <summary>Sets the watermark picture kept for the form's print layout on the report.</summary>
        public static StiReport SetWMPic(string formName, string layout, StiReport report)
        {
            // Only a byte array is turned into a picture. A null column or any other value leaves
            // the template's wmPicture variable as it was.
            object picture = MainAction.PublicScalarParams("select wmPicture from settingPrintWatermark where fpCode = @fp and formName = @f and layout = @l", "@fp", PublicVars.fpCode, "@f", formName, "@l", layout);
            if (picture is byte[])
                report["wmPicture"] = Image.FromStream(new MemoryStream((byte[])picture));
            return report;
        }

        /// <summary>Sets the font kept for the form's print layout (settingPrintFonts) on the report.</summary>
        public static void SetPrintFont(string formName, string layout, StiReport report, bool bold)
        {
            DataTable dt = MainAction.PublicSelectParams("select fontName, fontSize from settingPrintFonts where fpCode = @fp and formName = @f and layout = @l", "@fp", PublicVars.fpCode, "@f", formName, "@l", layout);
            // Only the first matching row is used. A null fontName leaves the template's font
            // variable untouched.
            if (dt.Rows.Count > 0 && dt.Rows[0]["fontName"] != DBNull.Value)
                report["font"] = new Font(dt.Rows[0]["fontName"].ToString(), Convert.ToSingle(dt.Rows[0]["fontSize"]), bold ? FontStyle.Bold : FontStyle.Regular);
        }

        /// <summary>Sets the kind of barcode the report draws for the component (settingPublic1.barcodeType).</summary>
        public static StiReport SetBarcodeType(StiReport report, string component)
        {
            // The variable name is built from the component, so component "barcode1" sets
            // "barcode1Type".
            report[component + "Type"] = Text("select barcodeType from settingPublic1 where fpCode = @fp", "@fp", PublicVars.fpCode);
            return report;
        }

        /// <summary>Shows the report ("show"/"preview", in the viewer when there is one), prints it ("print"), or writes it to path as fileType ("output", and "report" for the e-mailed report.xls).</summary>
        public static void ReportType(StiReport report, StiViewerControl viewer, string type, string path, string fileType, string printerName)
        {
            // The checks run in this order. "output" and "report" export to path in fileType.
            // "print" prints with the print dialog and "directprint" prints without it. Any other
            // type shows the report in the viewer when the viewer is attached to a parent control,
            // or otherwise in a separate window.
            if (type == "output" || type == "report")
                report.ExportDocument(fileType, path);
            else if (type == "print" || type == "directprint")
                report.Print(type == "print");
            else if (viewer != null && viewer.Parent != null)
                viewer.Report = report;
            else
                report.Show(null);
        }

        /// <summary>The header (with the customer) and the lines (with product and unit) of an invoice.</summary>
        static DataTable[] FactorData(long factorPK, long fpCode)
        {
            // The left join keeps the header row for an invoice with no matching contact; its
            // contact columns are then null.
            DataTable header = MainAction.PublicSelectParams("select factorHeader.*, contacts.haName, contacts.haFamily, contacts.hoName, contacts.haMobile, contacts.haHomeAddress from factorHeader left join contacts on contacts.pk = factorHeader.customerPK where factorHeader.pk = @pk", "@pk", factorPK);
            // RegData registers each table under its TableName, so the templates find the data as
            // "header" and "body".
            header.TableName = "header";
            // The unit name is reached through productsScale.littleUnit. Lines are ordered by
            // radif, and pk breaks ties between equal radif values.
            DataTable body = MainAction.PublicSelectParams("select factorBody.*, products.name as productName, products.code as productCode, products.serialNo, productsUnits.name as unitName from factorBody left join products on products.pk = factorBody.productPK left join productsScale on productsScale.pk = factorBody.unitPK left join productsUnits on productsUnits.pk = productsScale.littleUnit where factorBody.headerCode = @pk order by factorBody.radif, factorBody.pk", "@pk", factorPK);
            body.TableName = "body";
            return new DataTable[] { header, body };
        }

        /// <summary>Prints an invoice with a layout: its own template in print\KharidForoosh, or the customized one (printCustomize row),
        /// with the font its print menu keeps (the A5 layouts' fonts are kept without "simple");
        /// printType "directprint" prints, "preview" shows, "jpg" saves a picture of the invoice to outputPath + ".jpg".</summary>
        static void PrintFactor(string layout, long factorPK, string printType, long fpCode, string sourceForm, int copies, bool customize, long printCustomizePK, string outputPath, bool watermark, string printerName)
        {
            // The data is read before the branch so the picture path needs no template.
            DataTable[] data = FactorData(factorPK, fpCode);
            if (printType == "jpg")
            {
                // The picture path returns before any template or setting is loaded. ".jpg" is
                // appended to outputPath, so "out\f12" becomes "out\f12.jpg".
                SaveFactorPicture(data, outputPath + ".jpg");
                return;
            }
            StiReport report = new StiReport();
            // This is the default template: layout "fishprint" gives
            // StartupPath\print\KharidForoosh\fishprint.mrt.
            string template = Path.Combine(Application.StartupPath, "print", "KharidForoosh", layout + ".mrt");
            if (customize)
            {
                // When printCustomizePK matches no row, or its reportFile is not bytes, the
                // default layout template stays in use.
                DataTable pc = MainAction.PublicSelectParams("select fileName, reportFile from printCustomize where pk = @pk", "@pk", printCustomizePK);
                if (pc.Rows.Count > 0 && pc.Rows[0]["reportFile"] is byte[])
                {
                    // The stored template bytes are written to StartupPath\temp under their stored
                    // file name, and that copy is then loaded.
                    ConvertByteToFile(Path.Combine(Application.StartupPath, "temp"), pc.Rows[0]["fileName"].ToString(), (byte[])pc.Rows[0]["reportFile"]);
                    template = Path.Combine(Application.StartupPath, "temp", pc.Rows[0]["fileName"].ToString());
                }
            }
            // The template has to be loaded before watermark and font variables are set on it and
            // before Compile.
            report.Load(template);
            if (watermark)
            {
                // Watermark settings are looked up by sourceForm and the full layout name.
                SetWMPic(sourceForm, layout, report);
                SetWMText(sourceForm, layout, report);
            }
            // For layouts starting with "simplea5" the first six characters are dropped from the
            // font key, so "simplea5portrate" looks up "a5portrate". The A4 and other layouts use
            // their full name.
            SetPrintFont(sourceForm, layout.StartsWith("simplea5") ? layout.Substring(6) : layout, report, false);
            report.Compile();
            // The data is registered after Compile, then the computed variables are set.
            report.RegData(data[0]);
            report.RegData(data[1]);
            // Through GetFactorPrice, factorPrice holds the formatted invoice amount: the line
            // totals less the invoice discount plus its additions.
            report["factorPrice"] = money(GetFactorPrice(factorPK));
            report["printer"] = printerName;
            // "directprint" and "print" both print without a dialog, with copies cast to short.
            // Every other type, "preview" included, opens a window ("jpg" has already returned).
            if (printType == "directprint" || printType == "print")
                report.Print(false, (short)copies);
            else
                report.Show(null);
        }

        /// <summary>Draws the invoice's header and lines as text on a picture.</summary>
        static void SaveFactorPicture(DataTable[] data, string path)
        {
            // The text holds one header line, one line per invoice line and one total line.
            StringBuilder sb = new StringBuilder();
            // The header line and the total line are written only when the header query returned a
            // row.
            if (data[0].Rows.Count > 0)
                sb.AppendLine(GetFactorType(data[0].Rows[0]["factorType"].ToString()) + " " + data[0].Rows[0]["code"] + "  " + data[0].Rows[0]["date"] + "  " + GetCustomerName(Convert.ToInt64(data[0].Rows[0]["customerPK"])));
            foreach (DataRow r in data[1].Rows)
                sb.AppendLine(r["productName"] + "  " + r["quantity"] + " × " + money(r["uniqPrice"]) + " = " + money(r["totalPrice3"]));
            if (data[0].Rows.Count > 0)
                sb.AppendLine(money(GetFactorPrice(Convert.ToInt64(data[0].Rows[0]["pk"]))));
            // The height leaves 20 pixels per invoice line plus two rows for the header and the
            // total, so 5 lines give 40 + 20 × 7 = 180 pixels. The width is fixed at 600.
            using (Font font = new Font("Tahoma", 10))
            using (Bitmap bmp = new Bitmap(600, 40 + 20 * (data[1].Rows.Count + 2)))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                // Right-to-left layout keeps the Persian text in reading order inside the 10-pixel
                // margin.
                g.DrawString(sb.ToString(), font, Brushes.Black, new RectangleF(10, 10, 580, bmp.Height - 20), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                // The output folder is created first, because Bitmap.Save cannot create a missing
                // directory.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                bmp.Save(path, ImageFormat.Jpeg);
            }
        }

        /// <summary>
        /// The wrappers differ only in the layout name, which is also the template file name. Their
        /// defaults mean no customized template, no watermark and no output path.
        /// </summary>
        public static void PrintFactorSimpleA5Portrate(long factorPK, string printType, long fpCode, string sourceForm, int copies, bool customize = false, long printCustomizePK = 0, string outputPath = "", bool watermark = false, string printerName = "")
        {
            PrintFactor("simplea5portrate", factorPK, printType, fpCode, sourceForm, copies, customize, printCustomizePK, outputPath, watermark, printerName);
        }

        public static void PrintFactorSimpleA5Portrate2(long factorPK, string printType, long fpCode, string sourceForm, int copies, bool customize = false, long printCustomizePK = 0, string outputPath = "", bool watermark = false, string printerName = "")
        {
            PrintFactor("simplea5portrate2", factorPK, printType, fpCode, sourceForm, copies, customize, printCustomizePK, outputPath, watermark, printerName);
        }

        public static void PrintFactorSimpleA5PortrateWithSerial(long factorPK, string printType, long fpCode, string sourceForm, int copies, bool customize = false, long printCustomizePK = 0, string outputPath = "", bool watermark = false, string printerName = "")
        {
            PrintFactor("simplea5portrateWithSerial", factorPK, printType, fpCode, sourceForm, copies, customize, printCustomizePK, outputPath, watermark, printerName);
        }

        public static void PrintFactorSimpleA5PortrateWithSerialLandscape(long factorPK, string printType, long fpCode, string sourceForm, int copies, bool customize = false, long printCustomizePK = 0, string outputPath = "", bool watermark = false, string printerName = "")
        {
            PrintFactor("simplea5portrateWithSerialLandScape", factorPK, printType, fpCode, sourceForm, copies, customize, printCustomizePK, outputPath, watermark, printerName);
        }

        public static void PrintFactorSimpleA4Portrate(long factorPK, string printType, long fpCode, string sourceForm, int copies, bool customize = false, long printCustomizePK = 0, string outputPath = "", bool watermark = false, string printerName = "")
        {
            PrintFactor("simplea4portrate", factorPK, printType, fpCode, sourceForm, copies, customize, printCustomizePK, outputPath, watermark, printerName);
        }

        public static void PrintFactorSimpleA4Landscape2(long factorPK, string printType, long fpCode, string sourceForm, int copies, bool customize = false, long printCustomizePK = 0, string outputPath = "", bool watermark = false, string printerName = "")
        {
            PrintFactor("simplea4Landscape2", factorPK, printType, fpCode, sourceForm, copies, customize, printCustomizePK, outputPath, watermark, printerName);
        }

        public static void PrintFactorDaraeeA4Landscape(long factorPK, string printType, long fpCode, string sourceForm, int copies, bool customize = false, long printCustomizePK = 0, string outputPath = "", bool watermark = false, string printerName = "")
        {
            PrintFactor("daraeea4landscape", factorPK, printType, fpCode, sourceForm, copies, customize, printCustomizePK, outputPath, watermark, printerName);
        }

        public static void PrintFactorFishPrint(long factorPK, string printType, long fpCode, string sourceForm, int copies, bool customize = false, long printCustomizePK = 0, string outputPath = "", bool watermark = false, string printerName = "")
        {
            PrintFactor("fishprint", factorPK, printType, fpCode, sourceForm, copies, customize, printCustomizePK, outputPath, watermark, printerName);
        }

        /// <summary>Prints an invoice with a customized template file already written to reportFile.</summary>
        public static void PrintCustomize(long factorPK, string printType, long fpCode, string sourceForm, int copies, string reportFile, string fileType)
        {
            // Unlike PrintFactor, this applies no watermark or font settings and loads reportFile
            // exactly as given.
            DataTable[] data = FactorData(factorPK, fpCode);
            StiReport report = new StiReport();
            report.Load(reportFile);
            report.Compile();
            report.RegData(data[0]);
            report.RegData(data[1]);
            report["factorPrice"] = money(GetFactorPrice(factorPK));
            // With no viewer passed, a preview always opens its own window. An "output" type
            // exports to an empty path.
            ReportType(report, null, printType, string.Empty, fileType, string.Empty);
        }

        /// <summary>Prints an accounting voucher (header and lines with account names) on the portrait template.</summary>
        public static void SHPrintPortrate(long headerPK, bool directPrint)
        {
            // The layout name is the template file name under print\hesabdari.
            PrintSanad("SHPrintPortrate", headerPK, directPrint);
        }

        public static void SHPrintPortrate2(long headerPK, bool directPrint)
        {
            PrintSanad("SHPrintPortrate2", headerPK, directPrint);
        }

        static void PrintSanad(string layout, long headerPK, bool directPrint)
        {
            // The whole header row is passed as it is, so the voucher template's header fields
            // follow the shheader columns.
            DataTable header = MainAction.PublicSelectParams("select * from shheader where pk = @pk", "@pk", headerPK);
            header.TableName = "header";
            // Left joins keep lines whose account levels are not found; their names are null.
            // Lines are printed in radif order.
            DataTable body = MainAction.PublicSelectParams("select shbody.*, kol.code as kolCode, kol.name as kolName, moeen.code as moeenCode, moeen.name as moeenName, tafsili1.name as tafsili1Name, tafsili2.name as tafsili2Name, tafsili3.name as tafsili3Name, tafsili4.name as tafsili4Name from shbody left join kol on kol.pk = shbody.kol left join moeen on moeen.pk = shbody.moeen left join tafsili1 on tafsili1.pk = shbody.tafsili1 left join tafsili2 on tafsili2.pk = shbody.tafsili2 left join tafsili3 on tafsili3.pk = shbody.tafsili3 left join tafsili4 on tafsili4.pk = shbody.tafsili4 where shbody.headerPK = @pk order by shbody.radif", "@pk", headerPK);
            body.TableName = "body";
            StiReport report = new StiReport();
            report.Load(Path.Combine(Application.StartupPath, "print", "hesabdari", layout + ".mrt"));
            // Voucher watermarks are looked up by the fixed form name "sanadhesabdari" and the
            // layout.
            SetWMPic("sanadhesabdari", layout, report);
            SetWMText("sanadhesabdari", layout, report);
            report.Compile();
            report.RegData(header);
            report.RegData(body);
            // directPrint maps to "directprint", which prints without a dialog. Otherwise
            // "preview" opens a separate window, because no viewer is passed.
            ReportType(report, null, directPrint ? "directprint" : "preview", string.Empty, string.Empty, string.Empty);
        }
    }
}
