// Stand-in for the Syncfusion DocIO library (Syncfusion.DocIO / Syncfusion.DocIO.DLS): only the members
// that 175_TORLELIXReporting's WordGenerator and 251_ZalveLiaWorkbenchDocumentGenerat's PrinterDoc call. It keeps the document in memory (sections, paragraphs,
// text ranges, pictures, page fields, tables, headers and footers) and WordDocument.Save writes it as a
// .docx file through the Open XML SDK (DocxWriter.cs). Open reads a Word template (Open XML content, any
// file name): its paragraph styles and its last section's page setup; Save then starts from the template,
// so its styles, headers and footers stay.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Syncfusion.DocIO
{
    /// <summary>File formats that Save can write; all of them are written as Office Open XML (.docx).</summary>
    public enum FormatType
    {
        Docx,
        Word2007,
        Word2010,
        Word2013,
    }
}

namespace Syncfusion.DocIO.DLS
{
    public enum PageOrientation
    {
        Portrait,
        Landscape,
    }

    public enum UnderlineStyle
    {
        None,
        Single,
    }

    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right,
    }

    public enum FieldType
    {
        /// <summary>The current page number.</summary>
        FieldPage,
    }

    public enum BorderStyle
    {
        None,
        Single,
    }

    /// <summary>Paper sizes in points (1/72 inch), portrait.</summary>
    public static class PageSize
    {
        public static readonly SizeF A4 = new SizeF(595.3f, 841.9f);
    }

    public class WordDocument
    {
        public List<WSection> Sections { get; } = new List<WSection>();

        public StyleCollection Styles { get; } = new StyleCollection();

        /// <summary>The template that Open read; Save writes into a copy of it.</summary>
        internal string TemplatePath { get; private set; }

        /// <summary>
        /// Opens a Word template or document: its paragraph styles and one section with its page setup.
        /// A file that is missing or holds no Word document gives an ArgumentException.
        /// </summary>
        public void Open(string fileName)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }
            try
            {
                DocxWriter.ReadTemplate(this, fileName);
            }
            catch (Exception e) when (!(e is ArgumentException))
            {
                throw new ArgumentException("Cannot open the Word document " + fileName, "fileName", e);
            }
            TemplatePath = fileName;
        }

        /// <summary>Releases the document's content.</summary>
        public void Close()
        {
            Sections.Clear();
            Styles.Clear();
            TemplatePath = null;
        }

        public WSection AddSection()
        {
            var section = new WSection();
            Sections.Add(section);
            return section;
        }

        public void Save(string fileName, FormatType formatType)
        {
            DocxWriter.Write(this, fileName);
        }
    }

    public interface IWSection
    {
        WPageSetup PageSetup { get; }
        IWParagraph AddParagraph();
    }

    public interface IStyle
    {
        string Name { get; }
    }

    /// <summary>A paragraph style of the opened template.</summary>
    public class WParagraphStyle : IStyle
    {
        internal WParagraphStyle(string name, string styleId)
        {
            Name = name;
            StyleId = styleId;
        }

        public string Name { get; }

        internal string StyleId { get; }
    }

    public class StyleCollection : IEnumerable<IStyle>
    {
        private readonly List<IStyle> styles_ = new List<IStyle>();

        public int Count
        {
            get { return styles_.Count; }
        }

        /// <summary>The style of this name, or null.</summary>
        public IStyle FindByName(string name)
        {
            return styles_.FirstOrDefault(s => s.Name == name);
        }

        internal void Add(IStyle style)
        {
            styles_.Add(style);
        }

        internal void Clear()
        {
            styles_.Clear();
        }

        public IEnumerator<IStyle> GetEnumerator()
        {
            return styles_.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class WSection : BodyItems, IWSection
    {
        public WPageSetup PageSetup { get; } = new WPageSetup();

        public WHeadersFooters HeadersFooters { get; } = new WHeadersFooters();
    }

    /// <summary>A run of paragraphs and tables: a section's body, a header, a footer.</summary>
    public class BodyItems
    {
        internal List<object> Items { get; } = new List<object>();

        public IWParagraph AddParagraph()
        {
            var paragraph = new WParagraph();
            Items.Add(paragraph);
            return paragraph;
        }

        public IWTable AddTable()
        {
            var table = new WTable();
            Items.Add(table);
            return table;
        }
    }

    public class HeaderFooter : BodyItems
    {
    }

    public class WHeadersFooters
    {
        public HeaderFooter Header { get; } = new HeaderFooter();

        public HeaderFooter Footer { get; } = new HeaderFooter();
    }

    public class MarginsF
    {
        public float Left { get; set; } = 72f;
        public float Right { get; set; } = 72f;
        public float Top { get; set; } = 72f;
        public float Bottom { get; set; } = 72f;

        public float All
        {
            set { Left = Right = Top = Bottom = value; }
        }
    }

    public class WPageSetup
    {
        private SizeF pageSize_ = Syncfusion.DocIO.DLS.PageSize.A4;
        private PageOrientation orientation_ = PageOrientation.Portrait;

        public MarginsF Margins { get; } = new MarginsF();

        /// <summary>Page size in points as laid out: the width is the long side in landscape.</summary>
        public SizeF PageSize
        {
            get { return pageSize_; }
            set { pageSize_ = value; ApplyOrientation(); }
        }

        public PageOrientation Orientation
        {
            get { return orientation_; }
            set { orientation_ = value; ApplyOrientation(); }
        }

        private void ApplyOrientation()
        {
            bool landscape = pageSize_.Width > pageSize_.Height;
            if (landscape != (orientation_ == PageOrientation.Landscape))
            {
                pageSize_ = new SizeF(pageSize_.Height, pageSize_.Width);
            }
        }
    }

    public interface IWParagraph
    {
        WParagraphFormat ParagraphFormat { get; }
        string Text { get; }
        IWTextRange AppendText(string text);
        IWPicture AppendPicture(Image image);
        IWField AppendField(string fieldName, FieldType fieldType);
        void AppendRTF(string rtfText);
        void ApplyStyle(string styleName);
    }

    public interface IWTextRange
    {
        string Text { get; }
    }

    public interface IWPicture
    {
        float Width { get; }
        float Height { get; }
        float WidthScale { get; set; }
        float HeightScale { get; set; }
    }

    public interface IWField
    {
    }

    public class WParagraphFormat
    {
        public HorizontalAlignment HorizontalAlignment { get; set; }
    }

    public class WParagraph : IWParagraph
    {
        internal List<object> Items { get; } = new List<object>();

        public WParagraphFormat ParagraphFormat { get; } = new WParagraphFormat();

        /// <summary>The name of the style applied to the paragraph, or null.</summary>
        internal string StyleName { get; private set; }

        public void ApplyStyle(string styleName)
        {
            StyleName = styleName;
        }

        public string Text
        {
            get { return string.Concat(Items.OfType<WTextRange>().Select(t => t.Text)); }
        }

        public IWTextRange AppendText(string text)
        {
            var range = new WTextRange(text);
            Items.Add(range);
            return range;
        }

        public IWPicture AppendPicture(Image image)
        {
            var picture = new WPicture(image);
            Items.Add(picture);
            return picture;
        }

        public IWField AppendField(string fieldName, FieldType fieldType)
        {
            var field = new WField(fieldName, fieldType);
            Items.Add(field);
            return field;
        }

        /// <summary>Adds formatted RTF content; Save imports it into the document after this paragraph.</summary>
        public void AppendRTF(string rtfText)
        {
            Items.Add(new WRtf(rtfText));
        }
    }

    internal class WRtf
    {
        public WRtf(string rtfText)
        {
            Rtf = rtfText ?? string.Empty;
        }

        public string Rtf { get; }
    }

    public class WCharacterFormat
    {
        public float FontSize { get; set; } = 10f;
        public bool Bold { get; set; }
        public UnderlineStyle UnderlineStyle { get; set; }
    }

    public class WTextRange : IWTextRange
    {
        public WTextRange(string text)
        {
            Text = text ?? string.Empty;
        }

        public string Text { get; }

        public WCharacterFormat CharacterFormat { get; } = new WCharacterFormat();
    }

    public class WPicture : IWPicture
    {
        public WPicture(Image image)
        {
            // The picture is kept as PNG data, so the image may be disposed (and its file deleted) after
            // it has been appended.
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                ImageBytes = stream.ToArray();
            }
            // Natural size in points, from the pixel size and the image's own resolution.
            Width = image.Width * 72f / (image.HorizontalResolution > 0 ? image.HorizontalResolution : 96f);
            Height = image.Height * 72f / (image.VerticalResolution > 0 ? image.VerticalResolution : 96f);
        }

        internal byte[] ImageBytes { get; }

        /// <summary>Natural width in points.</summary>
        public float Width { get; }

        /// <summary>Natural height in points.</summary>
        public float Height { get; }

        /// <summary>Scale of the width in percent of the natural size.</summary>
        public float WidthScale { get; set; } = 100f;

        /// <summary>Scale of the height in percent of the natural size.</summary>
        public float HeightScale { get; set; } = 100f;
    }

    public class WField : IWField
    {
        public WField(string fieldName, FieldType fieldType)
        {
            FieldName = fieldName;
            FieldType = fieldType;
        }

        public string FieldName { get; }

        public FieldType FieldType { get; }
    }

    public class Border
    {
        private BorderStyle borderType_;

        internal Border(BorderStyle borderType)
        {
            borderType_ = borderType;
        }

        /// <summary>True once the border was set, so that a cell only overrides the borders it sets.</summary>
        internal bool IsSet { get; private set; }

        public BorderStyle BorderType
        {
            get { return borderType_; }
            set { borderType_ = value; IsSet = true; }
        }
    }

    public class Borders
    {
        internal Borders(BorderStyle borderType)
        {
            Left = new Border(borderType);
            Right = new Border(borderType);
            Top = new Border(borderType);
            Bottom = new Border(borderType);
            Vertical = new Border(borderType);
            Horizontal = new Border(borderType);
        }

        public Border Left { get; }
        public Border Right { get; }
        public Border Top { get; }
        public Border Bottom { get; }
        public Border Vertical { get; }
        public Border Horizontal { get; }

        /// <summary>Sets all six borders.</summary>
        public BorderStyle BorderType
        {
            set
            {
                foreach (var border in All)
                {
                    border.BorderType = value;
                }
            }
        }

        internal IEnumerable<Border> All
        {
            get { return new[] { Top, Left, Bottom, Right, Horizontal, Vertical }; }
        }
    }

    public class RowFormat
    {
        /// <summary>A new table has single lines all round and between its cells.</summary>
        public Borders Borders { get; } = new Borders(BorderStyle.Single);
    }

    public class CellFormat
    {
        public Borders Borders { get; } = new Borders(BorderStyle.None);
    }

    public interface IWTable
    {
        RowFormat TableFormat { get; }
        List<WTableRow> Rows { get; }
        WTableCell this[int row, int column] { get; }
        void ResetCells(int rowsNum, int columnsNum);
    }

    public class WTable : IWTable
    {
        public RowFormat TableFormat { get; } = new RowFormat();

        public List<WTableRow> Rows { get; } = new List<WTableRow>();

        public WTableCell this[int row, int column]
        {
            get { return Rows[row].Cells[column]; }
        }

        /// <summary>Replaces the rows by rowsNum rows of columnsNum empty cells, sharing a 6-inch width.</summary>
        public void ResetCells(int rowsNum, int columnsNum)
        {
            Rows.Clear();
            for (int r = 0; r < rowsNum; r++)
            {
                var row = new WTableRow();
                for (int c = 0; c < columnsNum; c++)
                {
                    row.Cells.Add(new WTableCell { Width = 432f / columnsNum });
                }
                Rows.Add(row);
            }
        }
    }

    public class WTableRow
    {
        public List<WTableCell> Cells { get; } = new List<WTableCell>();
    }

    public class WTableCell : BodyItems
    {
        /// <summary>Width in points.</summary>
        public float Width { get; set; }

        public CellFormat CellFormat { get; } = new CellFormat();

        /// <summary>The last paragraph added to the cell, or null while it has none.</summary>
        public IWParagraph LastParagraph
        {
            get { return Items.OfType<IWParagraph>().LastOrDefault(); }
        }
    }
}
