// Stand-in for Aspose.Cells (Aspose's spreadsheet library): the teacher's question-result window exports the
// students' answers to an .xlsx with it (new or reopened workbook, cells by index, a bordered centred style,
// inserted rows and a new column per question, auto-fitted columns). It hands on to NPOI (NuGet), which reads and
// writes real .xlsx (and .xls) files under Mono. As the export expects, inserting a column at MaxColumn + 1 makes
// that the new MaxColumn. The style's font is reached through Style.Font of type StyleFont (no type named Font
// here: the callers also import System.Drawing).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Aspose.Cells
{
    public enum BorderType
    {
        LeftBorder,
        RightBorder,
        TopBorder,
        BottomBorder
    }

    public enum CellBorderType
    {
        None = 0,
        Thin = 1
    }

    public enum TextAlignmentType
    {
        General = 0,
        Left,
        Center,
        Right
    }

    public class Workbook
    {
        private readonly IWorkbook _book;
        private readonly Dictionary<string, ICellStyle> _cellStyles = new Dictionary<string, ICellStyle>();

        /// <summary>A new workbook with one empty sheet.</summary>
        public Workbook()
        {
            _book = new XSSFWorkbook();
            _book.CreateSheet("Sheet1");
            this.Init();
        }

        /// <summary>Opens an existing .xlsx (or .xls) file; the file is read whole and left closed.</summary>
        public Workbook(string fileName)
        {
            byte[] content = File.ReadAllBytes(LocalPath(fileName));
            _book = WorkbookFactory.Create(new MemoryStream(content));
            if (_book.NumberOfSheets == 0)
            {
                _book.CreateSheet("Sheet1");
            }
            this.Init();
        }

        public WorksheetCollection Worksheets { get; private set; }

        public StyleCollection Styles { get; private set; }

        /// <summary>Writes the workbook to fileName (.xlsx; an .xls source keeps its own format).</summary>
        public void Save(string fileName)
        {
            // The extension of fileName does not choose the format here: the workbook is written
            // in the format it was created or opened in (.xlsx for a new one). Aspose.Cells picks
            // the output format from the extension instead.
            using (FileStream stream = new FileStream(LocalPath(fileName), FileMode.Create, FileAccess.Write))
            {
                _book.Write(stream);
            }
        }

        internal IWorkbook Book
        {
            get { return _book; }
        }

        /// <summary>The NPOI cell style for the settings style has now (one per distinct set of settings).</summary>
        internal ICellStyle CellStyleFor(Style style)
        {
            string key = style.Key;
            ICellStyle cellStyle;
            if (_cellStyles.TryGetValue(key, out cellStyle))
            {
                return cellStyle;
            }
            cellStyle = _book.CreateCellStyle();
            cellStyle.BorderLeft = ToNpoi(style.Borders[BorderType.LeftBorder].LineStyle);
            cellStyle.BorderRight = ToNpoi(style.Borders[BorderType.RightBorder].LineStyle);
            cellStyle.BorderTop = ToNpoi(style.Borders[BorderType.TopBorder].LineStyle);
            cellStyle.BorderBottom = ToNpoi(style.Borders[BorderType.BottomBorder].LineStyle);
            cellStyle.Alignment = ToNpoi(style.HorizontalAlignment);
            if (style.Font.Name != null || style.Font.Size > 0)
            {
                IFont font = _book.CreateFont();
                if (style.Font.Name != null)
                {
                    font.FontName = style.Font.Name;
                }
                if (style.Font.Size > 0)
                {
                    font.FontHeightInPoints = (short)style.Font.Size;
                }
                cellStyle.SetFont(font);
            }
            _cellStyles.Add(key, cellStyle);
            return cellStyle;
        }

        internal static string LocalPath(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }

        private void Init()
        {
            this.Worksheets = new WorksheetCollection(this);
            this.Styles = new StyleCollection();
        }

        private static NPOI.SS.UserModel.BorderStyle ToNpoi(CellBorderType type)
        {
            return type == CellBorderType.Thin ? NPOI.SS.UserModel.BorderStyle.Thin : NPOI.SS.UserModel.BorderStyle.None;
        }

        private static NPOI.SS.UserModel.HorizontalAlignment ToNpoi(TextAlignmentType type)
        {
            switch (type)
            {
                case TextAlignmentType.Left:
                    return NPOI.SS.UserModel.HorizontalAlignment.Left;
                case TextAlignmentType.Center:
                    return NPOI.SS.UserModel.HorizontalAlignment.Center;
                case TextAlignmentType.Right:
                    return NPOI.SS.UserModel.HorizontalAlignment.Right;
                default:
                    return NPOI.SS.UserModel.HorizontalAlignment.General;
            }
        }
    }

    public class WorksheetCollection
    {
        private readonly Workbook _workbook;
        private readonly Dictionary<int, Worksheet> _sheets = new Dictionary<int, Worksheet>();

        internal WorksheetCollection(Workbook workbook)
        {
            _workbook = workbook;
        }

        public Worksheet this[int index]
        {
            get
            {
                Worksheet sheet;
                if (!_sheets.TryGetValue(index, out sheet))
                {
                    sheet = new Worksheet(_workbook, _workbook.Book.GetSheetAt(index));
                    _sheets.Add(index, sheet);
                }
                return sheet;
            }
        }
    }

    public class Worksheet
    {
        private readonly ISheet _sheet;

        internal Worksheet(Workbook workbook, ISheet sheet)
        {
            _sheet = sheet;
            this.Cells = new Cells(workbook, sheet);
        }

        public Cells Cells { get; private set; }

        /// <summary>Widens each used column to its longest text (a CJK character counts as two).</summary>
        public void AutoFitColumns()
        {
            for (int column = 0; column <= this.Cells.MaxColumn; column++)
            {
                int longest = 0;
                for (int row = 0; row <= this.Cells.MaxRow; row++)
                {
                    // Widths come from a count of characters, with no measuring of the font or its
                    // size. Aspose.Cells sizes a column by measuring the rendered text, so the
                    // widths here can differ from the library's.
                    longest = Math.Max(longest, DisplayWidth(this.Cells[row, column].StringValue));
                }
                // Units of 1/256 of a character; two characters of margin; Excel's limit is 255 characters.
                _sheet.SetColumnWidth(column, Math.Min(255, longest + 2) * 256);
            }
        }

        private static int DisplayWidth(string text)
        {
            int width = 0;
            foreach (char c in text)
            {
                width += c > 0x2E7F ? 2 : 1;
            }
            return width;
        }
    }

    /// <summary>The cells of a sheet, by 0-based row and column.</summary>
    public class Cells
    {
        private readonly Workbook _workbook;
        private readonly ISheet _sheet;
        private int _insertedColumn = -1;

        internal Cells(Workbook workbook, ISheet sheet)
        {
            _workbook = workbook;
            _sheet = sheet;
        }

        public Cell this[int row, int column]
        {
            get { return new Cell(_workbook, _sheet, row, column); }
        }

        /// <summary>The highest row index holding a cell (-1 for an empty sheet).</summary>
        public int MaxRow
        {
            get
            {
                int max = -1;
                for (int i = 0; i <= _sheet.LastRowNum; i++)
                {
                    IRow row = _sheet.GetRow(i);
                    if (row != null && row.LastCellNum > 0)
                    {
                        max = i;
                    }
                }
                return max;
            }
        }

        /// <summary>The highest column index holding a cell or inserted by InsertColumn (-1 for an empty sheet).</summary>
        public int MaxColumn
        {
            get
            {
                int max = _insertedColumn;
                for (int i = 0; i <= _sheet.LastRowNum; i++)
                {
                    IRow row = _sheet.GetRow(i);
                    if (row != null)
                    {
                        max = Math.Max(max, row.LastCellNum - 1);
                    }
                }
                return max;
            }
        }

        /// <summary>Inserts count empty rows at rowIndex; the rows from there on move down.</summary>
        public void InsertRows(int rowIndex, int count)
        {
            if (count > 0 && rowIndex <= _sheet.LastRowNum && _sheet.PhysicalNumberOfRows > 0)
            {
                _sheet.ShiftRows(rowIndex, _sheet.LastRowNum, count);
            }
        }

        /// <summary>Inserts an empty column at columnIndex; the cells from there on move right.</summary>
        public void InsertColumn(int columnIndex, bool updateReference)
        {
            // updateReference is ignored. Formulas are moved with their text unchanged, so no cell
            // reference is adjusted for the new column. Aspose.Cells does update references when
            // it inserts a column.
            for (int i = 0; i <= _sheet.LastRowNum; i++)
            {
                IRow row = _sheet.GetRow(i);
                if (row == null)
                {
                    continue;
                }
                for (int column = row.LastCellNum - 1; column >= columnIndex; column--)
                {
                    ICell source = row.GetCell(column);
                    if (source == null)
                    {
                        continue;
                    }
                    ICell target = row.GetCell(column + 1) ?? row.CreateCell(column + 1);
                    Cell.Copy(source, target);
                    row.RemoveCell(source);
                }
            }
            _insertedColumn = Math.Max(_insertedColumn + (columnIndex <= _insertedColumn ? 1 : 0), columnIndex);
        }
    }

    public class Cell
    {
        private readonly Workbook _workbook;
        private readonly ISheet _sheet;
        private readonly int _row;
        private readonly int _column;

        internal Cell(Workbook workbook, ISheet sheet, int row, int column)
        {
            _workbook = workbook;
            _sheet = sheet;
            _row = row;
            _column = column;
        }

        /// <summary>The value as text ("" for an empty cell).</summary>
        public string StringValue
        {
            get
            {
                IRow row = _sheet.GetRow(_row);
                ICell cell = row == null ? null : row.GetCell(_column);
                if (cell == null)
                {
                    return string.Empty;
                }
                switch (cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType)
                {
                    case CellType.Numeric:
                        // A numeric cell gives its bare invariant-culture number here, with the
                        // cell's number format ignored. Aspose.Cells' StringValue gives the value
                        // as formatted for display.
                        return cell.NumericCellValue.ToString(CultureInfo.InvariantCulture);
                    case CellType.Boolean:
                        return cell.BooleanCellValue ? "TRUE" : "FALSE";
                    case CellType.String:
                        return cell.StringCellValue;
                    default:
                        return string.Empty;
                }
            }
        }

        public void PutValue(string value)
        {
            this.GetOrCreate().SetCellValue(value);
        }

        public void PutValue(int value)
        {
            this.GetOrCreate().SetCellValue(value);
        }

        /// <summary>Gives the cell the style's present settings.</summary>
        public void SetStyle(Style style)
        {
            this.GetOrCreate().CellStyle = _workbook.CellStyleFor(style);
        }

        internal static void Copy(ICell source, ICell target)
        {
            target.CellStyle = source.CellStyle;
            switch (source.CellType)
            {
                case CellType.Numeric:
                    target.SetCellValue(source.NumericCellValue);
                    break;
                case CellType.Boolean:
                    target.SetCellValue(source.BooleanCellValue);
                    break;
                case CellType.String:
                    target.SetCellValue(source.StringCellValue);
                    break;
                case CellType.Formula:
                    target.SetCellFormula(source.CellFormula);
                    break;
                default:
                    target.SetCellType(CellType.Blank);
                    break;
            }
        }

        private ICell GetOrCreate()
        {
            IRow row = _sheet.GetRow(_row) ?? _sheet.CreateRow(_row);
            return row.GetCell(_column) ?? row.CreateCell(_column);
        }
    }

    public class StyleCollection
    {
        private readonly List<Style> _styles = new List<Style>();

        /// <summary>Adds a new default style and returns its index.</summary>
        public int Add()
        {
            _styles.Add(new Style());
            return _styles.Count - 1;
        }

        public Style this[int index]
        {
            get { return _styles[index]; }
        }
    }

    public class Style
    {
        public Style()
        {
            this.Borders = new BorderCollection();
            this.Font = new StyleFont();
        }

        public BorderCollection Borders { get; private set; }

        public TextAlignmentType HorizontalAlignment { get; set; }

        public StyleFont Font { get; private set; }

        internal string Key
        {
            get
            {
                return string.Join("|", this.Borders[BorderType.LeftBorder].LineStyle, this.Borders[BorderType.RightBorder].LineStyle,
                    this.Borders[BorderType.TopBorder].LineStyle, this.Borders[BorderType.BottomBorder].LineStyle,
                    this.HorizontalAlignment, this.Font.Name, this.Font.Size);
            }
        }
    }

    public class BorderCollection
    {
        private readonly Dictionary<BorderType, Border> _borders = new Dictionary<BorderType, Border>();

        public Border this[BorderType type]
        {
            get
            {
                Border border;
                if (!_borders.TryGetValue(type, out border))
                {
                    border = new Border();
                    _borders.Add(type, border);
                }
                return border;
            }
        }
    }

    public class Border
    {
        public CellBorderType LineStyle { get; set; }
    }

    /// <summary>The font settings of a Style (Style.Font).</summary>
    public class StyleFont
    {
        public string Name { get; set; }

        /// <summary>In points (0: the workbook's default).</summary>
        public int Size { get; set; }
    }
}
