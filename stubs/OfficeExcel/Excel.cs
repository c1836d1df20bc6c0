// Stand-in for Microsoft.Office.Interop.Excel (Excel automation over COM): the course editor imports a student
// roster from a user-picked .xls/.xlsx with it (first sheet, cells by 1-based row and column, UsedRange, Text
// and Value2). There is no Excel here and Mono has no COM: Workbooks.Open reads the file with ExcelDataReader
// (NuGet) into memory, and these are plain objects (not COM objects).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>An "Excel instance": only its workbook list is used.</summary>
    public class Application
    {
        public Application()
        {
            this.Workbooks = new Workbooks();
        }

        public Workbooks Workbooks { get; private set; }

        /// <summary>Ends the instance: every workbook still open is closed.</summary>
        public void Quit()
        {
            this.Workbooks.Close();
        }
    }

    public class Workbooks
    {
        private readonly List<Workbook> _open = new List<Workbook>();

        /// <summary>
        /// Reads the workbook at filename (.xls or .xlsx, read-only). The other arguments are Excel's open options
        /// (update links, read-only, format, passwords, ...), which a read-only roster import passes as Missing.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
            object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null,
            object Delimiter = null, object Editable = null, object Notify = null, object Converter = null, object AddToMru = null,
            object Local = null, object CorruptLoad = null)
        {
            string path = Path.DirectorySeparatorChar == '/' ? Filename.Replace('\\', '/') : Filename;
            List<List<object[]>> sheets = new List<List<object[]>>();
            using (FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    List<object[]> rows = new List<object[]>();
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                        {
                            row[i] = reader.GetValue(i);
                        }
                        rows.Add(row);
                    }
                    sheets.Add(rows);
                }
                while (reader.NextResult());
            }
            Workbook workbook = new Workbook(this, sheets);
            _open.Add(workbook);
            return workbook;
        }

        /// <summary>Closes every open workbook.</summary>
        public void Close()
        {
            _open.Clear();
        }

        internal void Remove(Workbook workbook)
        {
            _open.Remove(workbook);
        }
    }

    public class Workbook
    {
        private readonly Workbooks _owner;

        internal Workbook(Workbooks owner, List<List<object[]>> sheets)
        {
            _owner = owner;
            this.Worksheets = new Sheets(sheets);
        }

        public Sheets Worksheets { get; private set; }

        /// <summary>Closes the workbook. The file is only read, so there is never anything to save.</summary>
        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            _owner.Remove(this);
        }
    }

    public class Sheets
    {
        private readonly List<Worksheet> _sheets = new List<Worksheet>();

        internal Sheets(List<List<object[]>> sheets)
        {
            foreach (List<object[]> rows in sheets)
            {
                _sheets.Add(new Worksheet(rows));
            }
        }

        /// <summary>The sheet at a 1-based index, as a Worksheet.</summary>
        public object get_Item(object Index)
        {
            return _sheets[Convert.ToInt32(Index, CultureInfo.InvariantCulture) - 1];
        }
    }

    public class Worksheet
    {
        private readonly List<object[]> _rows;

        internal Worksheet(List<object[]> rows)
        {
            _rows = rows;
            this.Cells = new Range(this, 1, 1, int.MaxValue, int.MaxValue);
        }

        /// <summary>All cells; index it with [row, column] (1-based) for one cell.</summary>
        public Range Cells { get; private set; }

        /// <summary>From the first to the last row and column holding a value.</summary>
        public Range UsedRange
        {
            get
            {
                int top = 0, left = 0, bottom = 0, right = 0;
                for (int r = 0; r < _rows.Count; r++)
                {
                    for (int c = 0; c < _rows[r].Length; c++)
                    {
                        if (IsEmpty(_rows[r][c]))
                        {
                            continue;
                        }
                        top = top == 0 ? r + 1 : Math.Min(top, r + 1);
                        left = left == 0 ? c + 1 : Math.Min(left, c + 1);
                        bottom = Math.Max(bottom, r + 1);
                        right = Math.Max(right, c + 1);
                    }
                }
                if (bottom == 0)
                {
                    return new Range(this, 1, 1, 1, 1);
                }
                return new Range(this, top, left, bottom, right);
            }
        }

        /// <summary>The value read at a 1-based row and column (null when empty).</summary>
        internal object ValueAt(int row, int column)
        {
            if (row < 1 || row > _rows.Count || column < 1 || column > _rows[row - 1].Length)
            {
                return null;
            }
            object value = _rows[row - 1][column - 1];
            return IsEmpty(value) ? null : value;
        }

        private static bool IsEmpty(object value)
        {
            return value == null || value is DBNull || (value is string && ((string)value).Length == 0);
        }
    }

    /// <summary>A block of cells from (Row, Column) to (LastRow, LastColumn), 1-based.</summary>
    public class Range
    {
        private readonly Worksheet _sheet;
        private readonly int _lastRow;
        private readonly int _lastColumn;

        internal Range(Worksheet sheet, int row, int column, int lastRow, int lastColumn)
        {
            _sheet = sheet;
            this.Row = row;
            this.Column = column;
            _lastRow = lastRow;
            _lastColumn = lastColumn;
        }

        public int Row { get; private set; }

        public int Column { get; private set; }

        /// <summary>One cell, 1-based relative to this range's top-left cell.</summary>
        public Range this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int row = this.Row + Convert.ToInt32(RowIndex, CultureInfo.InvariantCulture) - 1;
                int column = this.Column + Convert.ToInt32(ColumnIndex, CultureInfo.InvariantCulture) - 1;
                return new Range(_sheet, row, column, row, column);
            }
        }

        /// <summary>The range's rows (Count is the number of rows).</summary>
        public Range Rows
        {
            get { return this; }
        }

        /// <summary>The range's columns (Count is the number of columns).</summary>
        public Range Columns
        {
            get { return new ColumnsRange(_sheet, this.Row, this.Column, _lastRow, _lastColumn); }
        }

        public virtual int Count
        {
            get { return _lastRow - this.Row + 1; }
        }

        /// <summary>
        /// The top-left cell's value as Excel stores it: a number as double (a date as its OLE date number), text as
        /// string, true/false as bool; null when the cell is empty.
        /// </summary>
        public object Value2
        {
            get
            {
                object value = _sheet.ValueAt(this.Row, this.Column);
                if (value is DateTime)
                {
                    return ((DateTime)value).ToOADate();
                }
                if (value is TimeSpan)
                {
                    return ((TimeSpan)value).TotalDays;
                }
                if (value != null && !(value is string) && !(value is bool) && !(value is double))
                {
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                }
                return value;
            }
        }

        /// <summary>The top-left cell's value as text ("" when empty; a whole number without decimals).</summary>
        public object Text
        {
            get
            {
                object value = _sheet.ValueAt(this.Row, this.Column);
                if (value == null)
                {
                    return string.Empty;
                }
                if (value is bool)
                {
                    return (bool)value ? "TRUE" : "FALSE";
                }
                if (value is DateTime)
                {
                    DateTime date = (DateTime)value;
                    return date.TimeOfDay == TimeSpan.Zero ? date.ToString("yyyy/M/d", CultureInfo.InvariantCulture) : date.ToString("yyyy/M/d H:mm", CultureInfo.InvariantCulture);
                }
                if (value is IFormattable)
                {
                    return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
                }
                return value.ToString();
            }
        }

        private sealed class ColumnsRange : Range
        {
            public ColumnsRange(Worksheet sheet, int row, int column, int lastRow, int lastColumn)
                : base(sheet, row, column, lastRow, lastColumn)
            {
            }

            public override int Count
            {
                get { return _lastColumn - this.Column + 1; }
            }
        }
    }
}
