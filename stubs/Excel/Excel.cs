// Stand-in for Microsoft Office Excel's interop library (Excel is a host program over COM, not
// rebuilt): a workbook of cells in memory, saved to and opened from a tab-separated text file.
// Sheets follow each other in the file, each after the first starting at a line holding only "\f".
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat
    {
        xlWorkbookNormal = -4143
    }

    public enum XlSaveAsAccessMode
    {
        xlExclusive = 3
    }

    public enum XlPlatform
    {
        xlWindows = 2
    }

    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();

        /// <summary>
        /// Quit does nothing in this stub; Excel's Quit ends the Excel process.
        /// </summary>
        public void Quit()
        {
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class Workbooks
    {
        /// <summary>
        /// The template argument is ignored in this stub; Excel uses it to choose the file or sheet
        /// type the new workbook starts from.
        /// </summary>
        public Workbook Add(object template)
        {
            return new Workbook(null);
        }

        /// <summary>
        /// Excel's opening options are ignored, and every cell read back is a string, where Excel
        /// would give numbers as numbers.
        /// </summary>
        public Workbook Open(string fileName, params object[] options)
        {
            Workbook book = new Workbook(fileName);
            Worksheet sheet = book.Worksheets.Sheet(1);
            int row = 0;
            foreach (string line in File.ReadAllLines(fileName))
            {
                if (line == "\f")
                {
                    sheet = book.Worksheets.Sheet(book.Worksheets.Count + 1);
                    row = 0;
                    continue;
                }
                row++;
                string[] values = line.Split('\t');
                for (int c = 0; c < values.Length; c++)
                {
                    if (values[c].Length > 0)
                    {
                        sheet.Cells[row, c + 1] = values[c];
                    }
                }
            }
            return book;
        }
    }

    public class Workbook
    {
        private string path;

        public Workbook(string path)
        {
            this.path = path;
        }

        public Sheets Worksheets { get; } = new Sheets();

        /// <summary>
        /// The file format and the other options are ignored; this text format is written whatever
        /// is asked for.
        /// </summary>
        public void SaveAs(object fileName, params object[] options)
        {
            path = fileName.ToString();
            Write();
        }

        public void Close(object saveChanges, params object[] options)
        {
            if (true.Equals(saveChanges) && path != null)
            {
                Write();
            }
        }

        private void Write()
        {
            StringBuilder sb = new StringBuilder();
            for (int s = 1; s <= Worksheets.Count; s++)
            {
                if (s > 1)
                {
                    sb.Append("\f\n");
                }
                Worksheet sheet = Worksheets.Sheet(s);
                for (int r = 1; r <= sheet.LastRow; r++)
                {
                    for (int c = 1; c <= sheet.LastColumn; c++)
                    {
                        object value = sheet.Value(r, c);
                        sb.Append(c > 1 ? "\t" : "").Append(value == null ? "" : value.ToString().Replace('\t', ' ').Replace('\n', ' ').Replace("\r", ""));
                    }
                    sb.Append('\n');
                }
            }
            File.WriteAllText(path, sb.ToString());
        }
    }

    // A sheet asked for by number exists from then on, as a new sheet of a new workbook would.
    public class Sheets
    {
        private readonly List<Worksheet> sheets = new List<Worksheet>();

        public int Count
        {
            get { return sheets.Count; }
        }

        [System.Runtime.CompilerServices.IndexerName("Entry")]
        public object this[object index]
        {
            get { return Sheet(Convert.ToInt32(index)); }
        }

        public object get_Item(object index)
        {
            return this[index];
        }

        internal Worksheet Sheet(int index)
        {
            while (sheets.Count < index)
            {
                sheets.Add(new Worksheet());
            }
            return sheets[index - 1];
        }
    }

    public class Worksheet
    {
        private readonly Dictionary<long, object> cells = new Dictionary<long, object>();

        public Worksheet()
        {
            Cells = new Range(this, 1, 1, int.MaxValue, int.MaxValue);
        }

        public Range Cells { get; private set; }

        internal int FirstRow { get; private set; } = int.MaxValue;
        internal int FirstColumn { get; private set; } = int.MaxValue;
        internal int LastRow { get; private set; }
        internal int LastColumn { get; private set; }

        public Range UsedRange
        {
            get
            {
                if (LastRow == 0)
                {
                    return new Range(this, 1, 1, 1, 1);
                }
                return new Range(this, FirstRow, FirstColumn, LastRow - FirstRow + 1, LastColumn - FirstColumn + 1);
            }
        }

        internal object Value(int row, int column)
        {
            object value;
            cells.TryGetValue(((long)row << 32) | (uint)column, out value);
            return value;
        }

        internal void SetValue(int row, int column, object value)
        {
            cells[((long)row << 32) | (uint)column] = value;
            if (value != null)
            {
                FirstRow = Math.Min(FirstRow, row);
                FirstColumn = Math.Min(FirstColumn, column);
                LastRow = Math.Max(LastRow, row);
                LastColumn = Math.Max(LastColumn, column);
            }
        }
    }

    // A block of cells of one sheet; Cells[r, c] counts from the block's top left cell, from 1.
    public class Range
    {
        private readonly Worksheet sheet;
        private readonly int row;
        private readonly int column;
        private readonly int rowCount;
        private readonly int columnCount;

        internal Range(Worksheet sheet, int row, int column, int rowCount, int columnCount)
        {
            this.sheet = sheet;
            this.row = row;
            this.column = column;
            this.rowCount = rowCount;
            this.columnCount = columnCount;
        }

        public Range Cells
        {
            get { return this; }
        }

        public Range Rows
        {
            get { return new Range(sheet, row, column, rowCount, 1); }
        }

        public int Count
        {
            get { return rowCount * columnCount; }
        }

        public object this[object rowIndex, object columnIndex]
        {
            get { return new Range(sheet, row + Convert.ToInt32(rowIndex) - 1, column + Convert.ToInt32(columnIndex) - 1, 1, 1); }
            set { sheet.SetValue(row + Convert.ToInt32(rowIndex) - 1, column + Convert.ToInt32(columnIndex) - 1, value); }
        }

        /// <summary>
        /// Only the top left cell is read or written, whatever the block's size, where Excel gives
        /// and takes a two-dimensional array for a block of several cells.
        /// </summary>
        public object Value2
        {
            get { return sheet.Value(row, column); }
            set { sheet.SetValue(row, column, value); }
        }
    }
}
