/*
 * A PrinterDoc subclass that keeps its output in a Syncfusion PdfDocument. It uses the
 * parameterless base constructor, so no Word template, section or style is set, and every style it
 * passes is null. Its paragraph and image overrides have empty bodies. FinishPrinting saves
 * pdfDocument to the output file and opens it.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Workbench.Galvara.DocumentGenerator;
using Syncfusion.Pdf;
using System.Diagnostics;
using System.Drawing;
using Syncfusion.Pdf.Graphics;
using Syncfusion.DocIO.DLS;

namespace ZalveLia.Workbench.DocumentGenerator
{
    internal class PrinterPdf : PrinterDoc
    {
        protected PdfDocument pdfDocument;
        protected PdfSection pdfSection;

        public PrinterPdf(string outputFile)
        {
            _logger.Info((object)"{");
            outputFileName = outputFile;
            Reporting.WriteLine("Creating a Microsoft Word (C) document " + outputFile);

            pdfDocument = new PdfDocument();
            // Keeps the last existing section. A new PdfDocument may have none, so one is added if
            // needed.
            foreach (PdfSection sec in pdfDocument.Sections)
            {
                pdfSection = sec;
            }
            if (pdfSection == null)
            {
                pdfSection = pdfDocument.Sections.Add();
            }
            PdfDocument doc = new PdfDocument();
            PdfPage page = doc.Pages.Add();
            PdfGraphics graphics = page.Graphics;
            PdfBrush brush = new PdfSolidBrush(Color.Black);
            float x = 16;

            PdfFont font = new PdfStandardFont(
                PdfFontFamily.Helvetica, x);
            graphics.DrawString("1. TestProjectFBD (* Project 1 Config, 1 Resource *)", font, brush, new PointF(20, 20));
            graphics.DrawString("1.1 Networks", font, brush, new PointF(20, 60));
            graphics.DrawString("ETCP(* protocol based on TCP/IP *))", font, brush, new PointF(20, 90));
            
            // Load an image and draw it on the page
            PdfImage image = PdfImage.FromFile("T6200.bmp");
            graphics.DrawImage(image, new PointF(20, 120));
        
            doc.Save("SampleFN.pdf");
            Process.Start("SampleFN.pdf");
            _logger.Info((object)"}");
        }

        /// <summary>
        /// An empty override. The base version would write to section, which is never set under
        /// this constructor.
        /// </summary>
        protected override void CreateParagraph(Syncfusion.DocIO.DLS.IStyle style, string text)
        {
        }

        /// <summary>
        /// An empty override for the same reason. Images passed in are neither inserted nor
        /// disposed here.
        /// </summary>
        protected override void CreateImage(Syncfusion.DocIO.DLS.IStyle style, Image image)
        {
        }

        /// <summary>
        /// Prints any element that implements IWbPrintablePart, with a suggested header style.
        /// </summary>
        /// <param name="headerStyle">The header style to use for printing.</param>
        /// <param name="p">The IWbPrintablePart element to print.</param>
        protected override void PrintPrintable(IStyle headerStyle, IWbPrintablePart p)
        {
            CreateParagraph(headerStyle, p.Title);
            string[] details = p.Details;
            if (details != null)
            {
                foreach (string det in details)
                    CreateParagraph(normal, det);
            }
            Image[] diagrams = p.Diagrams;
            if (diagrams != null)
            {
                foreach (Image im in diagrams)
                {
                    CreateImage(normal, im);
                    im.Dispose();
                }
            }
        }

        /// <summary>
        /// Called when all project elements are printed, to save the file and close it.
        /// </summary>
        public override void FinishPrinting()
        {
            // Saves to outputFileName, then opens it. Exceptions from saving or opening are not
            // caught here.
            pdfDocument.Save(outputFileName);
            System.Diagnostics.Process.Start(outputFileName);
        }
    }
}
