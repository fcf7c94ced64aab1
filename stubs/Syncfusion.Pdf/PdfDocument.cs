// Stand-in for the Syncfusion Pdf library (Syncfusion.Pdf / Syncfusion.Pdf.Graphics): only the members
// that 251_ZalveLiaWorkbenchDocumentGenerat's PrinterPdf calls. Pages, text and images are drawn through
// PdfSharpCore (NuGet), which writes the PDF file.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using PdfSharpCore.Drawing;
using Sharp = PdfSharpCore.Pdf;

namespace Syncfusion.Pdf
{
    public class PdfDocument
    {
        internal Sharp.PdfDocument Document { get; } = new Sharp.PdfDocument();

        public PdfDocument()
        {
            Sections = new PdfSectionCollection(this);
            Pages = new PdfDocumentPageCollection(this);
        }

        public PdfSectionCollection Sections { get; }

        /// <summary>The pages of all sections; a page added here goes into the last section.</summary>
        public PdfDocumentPageCollection Pages { get; }

        /// <summary>Writes the PDF; a document without pages gets one blank page, as a PDF needs one.</summary>
        public void Save(string fileName)
        {
            if (Document.PageCount == 0)
            {
                Pages.Add();
            }
            Document.Save(fileName);
        }
    }

    public class PdfSectionCollection : IEnumerable<PdfSection>
    {
        private readonly PdfDocument document_;
        private readonly List<PdfSection> sections_ = new List<PdfSection>();

        internal PdfSectionCollection(PdfDocument document)
        {
            document_ = document;
        }

        public int Count
        {
            get { return sections_.Count; }
        }

        public PdfSection Add()
        {
            var section = new PdfSection(document_);
            sections_.Add(section);
            return section;
        }

        internal PdfSection Last
        {
            get { return sections_.Count > 0 ? sections_[sections_.Count - 1] : Add(); }
        }

        public IEnumerator<PdfSection> GetEnumerator()
        {
            return sections_.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class PdfSection
    {
        internal PdfSection(PdfDocument document)
        {
            Pages = new PdfSectionPageCollection(document);
        }

        public PdfSectionPageCollection Pages { get; }
    }

    public class PdfSectionPageCollection
    {
        private readonly PdfDocument document_;
        private readonly List<PdfPage> pages_ = new List<PdfPage>();

        internal PdfSectionPageCollection(PdfDocument document)
        {
            document_ = document;
        }

        public int Count
        {
            get { return pages_.Count; }
        }

        /// <summary>Adds an A4 page at the end of the document.</summary>
        public PdfPage Add()
        {
            var page = new PdfPage(document_.Document.AddPage());
            pages_.Add(page);
            return page;
        }
    }

    public class PdfDocumentPageCollection
    {
        private readonly PdfDocument document_;

        internal PdfDocumentPageCollection(PdfDocument document)
        {
            document_ = document;
        }

        public int Count
        {
            get { return document_.Document.PageCount; }
        }

        public PdfPage Add()
        {
            return document_.Sections.Last.Pages.Add();
        }
    }

    public class PdfPage
    {
        private readonly Sharp.PdfPage page_;
        private Graphics.PdfGraphics graphics_;

        internal PdfPage(Sharp.PdfPage page)
        {
            page_ = page;
            page_.Size = PdfSharpCore.PageSize.A4;
        }

        public Graphics.PdfGraphics Graphics
        {
            get { return graphics_ ?? (graphics_ = new Graphics.PdfGraphics(XGraphics.FromPdfPage(page_))); }
        }
    }
}

namespace Syncfusion.Pdf.Graphics
{
    public enum PdfFontFamily
    {
        Helvetica,
        Courier,
        TimesRoman,
    }

    public abstract class PdfFont
    {
        protected PdfFont(float size)
        {
            Size = size;
        }

        /// <summary>Size in points.</summary>
        public float Size { get; }

        internal abstract XFont ToXFont();
    }

    /// <summary>One of the standard PDF fonts, drawn with the closest font installed on the machine.</summary>
    public class PdfStandardFont : PdfFont
    {
        public PdfStandardFont(PdfFontFamily fontFamily, float size)
            : base(size)
        {
            FontFamily = fontFamily;
        }

        public PdfFontFamily FontFamily { get; }

        internal override XFont ToXFont()
        {
            string[] names;
            switch (FontFamily)
            {
                case PdfFontFamily.Courier:
                    names = new[] { "Courier New", "Liberation Mono", "DejaVu Sans Mono" };
                    break;
                case PdfFontFamily.TimesRoman:
                    names = new[] { "Times New Roman", "Liberation Serif", "DejaVu Serif" };
                    break;
                default:
                    names = new[] { "Arial", "Liberation Sans", "DejaVu Sans" };
                    break;
            }
            var resolver = PdfSharpCore.Fonts.GlobalFontSettings.FontResolver ?? new PdfSharpCore.Utils.FontResolver();
            var name = names.FirstOrDefault(n => resolver.ResolveTypeface(n, false, false) != null) ?? names[names.Length - 1];
            return new XFont(name, Size);
        }
    }

    public abstract class PdfBrush
    {
        internal abstract XBrush ToXBrush();
    }

    public class PdfSolidBrush : PdfBrush
    {
        public PdfSolidBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; }

        internal override XBrush ToXBrush()
        {
            return new XSolidBrush(XColor.FromArgb(Color.A, Color.R, Color.G, Color.B));
        }
    }

    public class PdfImage
    {
        private PdfImage(XImage image)
        {
            Image = image;
        }

        internal XImage Image { get; }

        public static PdfImage FromFile(string path)
        {
            return new PdfImage(XImage.FromFile(path));
        }
    }

    public class PdfGraphics
    {
        private readonly XGraphics graphics_;

        internal PdfGraphics(XGraphics graphics)
        {
            graphics_ = graphics;
        }

        /// <summary>Draws the text with its top left corner at the point (in points from the page's top left).</summary>
        public void DrawString(string s, PdfFont font, PdfBrush brush, PointF point)
        {
            graphics_.DrawString(s, font.ToXFont(), brush.ToXBrush(), new XPoint(point.X, point.Y), XStringFormats.TopLeft);
        }

        /// <summary>Draws the image at its natural size with its top left corner at the point.</summary>
        public void DrawImage(PdfImage image, PointF point)
        {
            graphics_.DrawImage(image.Image, point.X, point.Y);
        }
    }
}
