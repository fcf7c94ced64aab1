/*
 * Builds a Word document from Workbench project elements with Syncfusion DocIO. The constructor
 * opens one of three .dot templates from the installation bin folder, keeps that template's last
 * section and looks up the ISA_LEVEL1 to ISA_LEVEL5 and ISA_NORMAL styles. Each Print override
 * then appends headings and body paragraphs to that section in call order. Elements implementing
 * IWbPrintablePart supply their own title, details, RTF body or diagrams; all others get a fixed
 * text layout. Diagrams are split into page-sized tiles, scaled to fit the printable area, or
 * inserted as they are after their uniform right and bottom border is trimmed. FinishPrinting
 * comes last: it saves the file as Word 2007, closes the document and opens the file.
 */
using ZalveLia.Workbench.Galvara.DocumentGenerator;
using Syncfusion.DocIO;
using System.Runtime.InteropServices;
using Syncfusion.DocIO.DLS;
using log4net;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.VsxBase.Utility;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using ZalveLia.Acf.Core.Authoring;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.ComponentModel;
using System.Windows.Forms;
using ZalveLia.ObviFen.Legacy;

namespace ZalveLia.Workbench.DocumentGenerator
{
    internal class PrinterDoc : Printer
    {
        /// <summary>
        /// The document built from the template. FinishPrinting sets it to null after a successful
        /// save, so no Print call can follow that.
        /// </summary>
        protected WordDocument document;
        /// <summary>
        /// The section that receives every paragraph. It is null if the template gave no section,
        /// and then Valid is false.
        /// </summary>
        protected IWSection section;
        /// <summary>
        /// Heading styles by depth. heading1 is for projects, heading2 for configurations, heading3
        /// for resources and printable POUs and variables, heading4 for plain POUs and heading5 for
        /// plain variables. Any of them is null when the template lacks that style, and SetStyle
        /// then applies nothing.
        /// </summary>
        protected IStyle heading1;
        protected IStyle heading2;
        protected IStyle heading3;
        protected IStyle heading4;
        protected IStyle heading5;
        /// <summary>
        /// The body style for details, RTF, images and the fixed text lines. It may be null, as the
        /// headings may.
        /// </summary>
        protected IStyle normal;
        /// <summary>
        /// The path that Save writes to in FinishPrinting, and the file that is opened afterwards.
        /// </summary>
        protected string outputFileName;
        /// <summary>
        /// Chooses the CreateImage branch: Split, Scale, or NoProcessing, which is also used for
        /// any other value.
        /// </summary>
        ImageProcessing _imageProcessing;
        /// <summary>
        /// The template file names, combined with dotFolder in GetTemplate.
        /// </summary>
        static string dotFileHeader = "Zalvelia_Header.dot";
        static string dotFileFooter = "Zalvelia_Footer.dot";
        static string dotFilePlain = "Zalvelia_NoHeader.dot";
        /// <summary>
        /// The cached template folder. It stays null until Home reports itself valid.
        /// </summary>
        string _dotFolder = null;
        private string dotFolder
        {
            get
            {
                // The folder is cached only once Home.IsValid is true. While the cache is null or
                // empty, each read tries again, so a Home that becomes valid later is still picked
                // up.
                if (string.IsNullOrEmpty(_dotFolder) && ZalveLia.ObviFen.Legacy.Home.IsValid)
                {
                    _dotFolder = Home.BinPath;
                }
                // This can return null, and Path.Combine in GetTemplate then throws
                // ArgumentNullException, which the constructor catches.
                return _dotFolder;
            }
        }

        /// <summary>
        /// Set once, at the end of the constructor, and read through Valid.
        /// </summary>
        bool _IsValid = false;
        /// <summary>
        /// Puts the localized reinstall text on a new line after the error and shows both through
        /// ShowMessage.
        /// </summary>
        private void DisplayTemplateError(string error)
        {
            ShowMessage(error + "\n" + ZalveLia.ObviFen.Globalization.DocGenerator.ReInstallError);
        }

        /// <summary>
        /// Used by subclasses such as PrinterPdf. It opens no template, so document, section and
        /// all styles stay null.
        /// </summary>
        protected PrinterDoc()
        {
        }

        /// <summary>
        /// Template failures are reported but never thrown, so the object is always built. Callers
        /// must check Valid before printing.
        /// </summary>
        public PrinterDoc(string outputFile, Template template, bool isOrientationLandscape, ImageProcessing imageProcessing)
        {
            // The braces mark entry to and exit from the constructor in the log.
            _logger.Info((object)"{");
            _imageProcessing = imageProcessing;
            outputFileName = outputFile;
            Reporting.WriteLine(ZalveLia.ObviFen.Globalization.DocGenerator.CreateWordDoc + outputFile);
            document = new WordDocument();
            // Declared outside the try so that the catch blocks and the report after them can name
            // the path.
            string dotfile = string.Empty;
            try
            {
                dotfile = this.GetTemplate(template);
                document.Open(dotfile);

            }
            catch (ArgumentNullException)
            {
                _logger.Info((object)("document.Open(" + dotfile + ") return ArgumentNullException"));
                this.DisplayTemplateError(ZalveLia.ObviFen.Globalization.DocGenerator.TemplateError + " " + dotfile);
            }
            catch (ArgumentException)
            {
                _logger.Info((object)("document.Open(" + dotfile + ") return ArgumentException"));
                this.DisplayTemplateError(ZalveLia.ObviFen.Globalization.DocGenerator.TemplateError + " " + dotfile);
            }
            catch (ExternalException)
            {
                _logger.Info((object)("document.Open(" + dotfile + ") return ExternalException"));
                this.DisplayTemplateError(ZalveLia.ObviFen.Globalization.DocGenerator.TemplateError + " " + dotfile);
            }
            
            Reporting.WriteLine(ZalveLia.ObviFen.Globalization.DocGenerator.UsingTemplate + dotfile);
            
            // Each pass overwrites section, so the last section of a multi-section template
            // receives the content. If there are no sections, section stays null.
            foreach (IWSection sec in document.Sections)
            {
                section = sec;
            }
            
            // The names must match styles defined in the template. A missing style gives null,
            // which GetStyle reports.
            heading1 = GetStyle("ISA_LEVEL1");
            heading2 = GetStyle("ISA_LEVEL2");
            heading3 = GetStyle("ISA_LEVEL3");
            heading4 = GetStyle("ISA_LEVEL4");
            heading5 = GetStyle("ISA_LEVEL5");
            normal = GetStyle("ISA_NORMAL");

            // The orientation is set only on this last section.
            if (section != null)
                section.PageSetup.Orientation = isOrientationLandscape ? Syncfusion.DocIO.DLS.PageOrientation.Landscape : Syncfusion.DocIO.DLS.PageOrientation.Portrait;
            else
                _logger.Info((object)"section is null in constructor PrinterDoc()");

            // Validity depends only on having a section; missing styles do not make the printer
            // invalid.
            _IsValid = (section != null);
            
            _logger.Info((object)"}");
        }

        public bool Valid
        {
            get { return _IsValid; }
        }

        /// <summary>
        /// Maps the Template choice to a file in dotFolder. NoHeaderFooter and any value not listed
        /// use the plain template.
        /// </summary>
        string GetTemplate(Template template)
        {
            string dotfile;
            switch (template)
            {
                case Template.Header:
                    dotfile = Path.Combine(dotFolder, dotFileHeader);
                    break;
                case Template.Footer:
                    dotfile = Path.Combine(dotFolder, dotFileFooter);
                    break;
                case Template.NoHeaderFooter:
                default:
                    dotfile = Path.Combine(dotFolder, dotFilePlain);
                    break;
            }
            return dotfile;
        }

        /// <summary>
        /// Returns null when the name is absent. The report says Normal is used because SetStyle
        /// then skips the style.
        /// </summary>
        protected IStyle GetStyle(string name)
        {
            IStyle heading = document.Styles.FindByName(name);
            if (heading == null)
            {
                _logger.Error((object)("Style not found: " + name));
                Reporting.WriteLine("  Style " + name + " not found, using Normal instead.");
            }
            else
            {
                _logger.Info((object)("Style found: " + name));
                Reporting.WriteLine("  Got style " + name);
            }
            return heading;
        }

        /// <summary>
        /// Applies the style by name, so it must exist in this document's styles. A null style
        /// leaves the paragraph untouched.
        /// </summary>
        protected void SetStyle(IWParagraph paragraph, IStyle style)
        {
            if (style != null)
                paragraph.ApplyStyle(style.Name);
        }

        /// <summary>
        /// Each call adds a new paragraph at the end of section, so the order of calls is the order
        /// in the document. The text goes in as plain text.
        /// </summary>
        protected virtual void CreateParagraph(IStyle style, string text)
        {
            IWParagraph paragraph = section.AddParagraph();
            paragraph.AppendText(text);
            SetStyle(paragraph, style);
        }

        /// <summary>
        /// Same as CreateParagraph, except the text is parsed as RTF so its formatting is kept. The
        /// style is applied after the content.
        /// </summary>
        protected virtual void CreateRtfParagraph(IStyle style, string text)
        {
            IWParagraph paragraph = section.AddParagraph();
            paragraph.AppendRTF(text);
            SetStyle(paragraph, style);
        }

        /// <summary>
        /// The paragraph gets its style first and is then filled according to _imageProcessing. In
        /// the Scale and NoProcessing branches, a successful trim disposes the passed image here
        /// and inserts the trimmed copy instead.
        /// </summary>
        protected virtual void CreateImage(IStyle style, Image image)
        {
            IWParagraph paragraph = section.AddParagraph();
            SetStyle(paragraph, style);
            Size newImageSize = Size.Empty;
            Image clipedImage = null;
            IWPicture pic = null;
            switch (_imageProcessing)
            {
                case ImageProcessing.Split:
                    {
                        // The printable area is the page size minus the margins. For example, an
                        // 842-point page with 72-point top and bottom margins gives 842 - 72 - 72
                        // = 698. The area is passed to Split as the tile size.
                        float height = section.PageSetup.PageSize.Height - section.PageSetup.Margins.Bottom - section.PageSetup.Margins.Top;
                        float width = section.PageSetup.PageSize.Width -section.PageSetup.Margins.Left - section.PageSetup.Margins.Right;
                        Image[] imgs = Split(image, width, height);
                        // All tiles go into the one paragraph in row order. The Split branch
                        // neither trims nor disposes the source image.
                        foreach (var img in imgs) paragraph.AppendPicture(img);
                        return;
                    }
                case ImageProcessing.Scale:
                    {
                        // The border is trimmed first. If no size is found, the untrimmed image is
                        // used with no message; if clipping fails, an error is logged and the
                        // original image is kept.
                        if (GetLastPixelFromImage(image, ref newImageSize))
                            if (ClipImageNoScaling(image, out clipedImage, newImageSize))
                            {
                                if (image != null)
                                {
                                    // The original is disposed only once the clipped copy exists.
                                    image.Dispose();
                                    image = null;
                                }
                                image = clipedImage;
                            }
                            else
                                DocGenLogger.WriteError("Could not chop image in Document Generator Image Rescaling Chopper");

                        try
                        {
                            pic = paragraph.AppendPicture(image);
                        }
                        catch (ArgumentException)
                        {
                            DocGenLogger.WriteError("Could not append picture to document in document generator");
                            // Leaves the switch with pic still null, so the scaling below is not
                            // reached.
                            break;
                        }
                        // Calculate the appropriate scale factor.
                        float scaleFactor1 = 100.00f;
                        // Both factors are percentages, where 100 means unchanged. scaleFactor1
                        // limits the width and scaleFactor2 limits the height.
                        float scaleFactor2 = 100.00f;

                        float height = pic.Height;
                        float heightMax = section.PageSetup.PageSize.Height - section.PageSetup.Margins.Bottom - section.PageSetup.Margins.Top;
                        if (height > heightMax)
                        {
                            // This is the percentage that makes the height fit exactly, reduced by
                            // a further 10 %. For example, height 1000 and heightMax 700 give 100
                            // - 30 = 70, and 70 × 0.9 = 63.
                            scaleFactor2 = 100.00f - (((height - heightMax) / height) * 100.00f);
                            scaleFactor2 = scaleFactor2 * 0.9f;
                        }

                        float width = pic.Width;
                        float widthMax = section.PageSetup.PageSize.Width - section.PageSetup.Margins.Left - section.PageSetup.Margins.Right;
                        if (width > widthMax)
                        {
                            // This is an exact fit for the width, with no extra reduction. For
                            // example, width 800 and widthMax 500 give 100 - 37.5 = 62.5.
                            scaleFactor1 = 100.00f - (((width - widthMax) / width) * 100.00f);
                        }
                        // The smaller factor wins, so both dimensions fit. With the two examples
                        // above, the result is 62.5.
                        float scaleFactor = Math.Min(scaleFactor1, scaleFactor2);
                        //resize the picture
                        if (scaleFactor > 0 && scaleFactor < 100f)
                        {
                            // Using the same factor on both axes keeps the aspect ratio. A factor
                            // of 100 or more leaves the picture at its natural size, so pictures
                            // are never enlarged.
                            pic.HeightScale = pic.WidthScale = scaleFactor;
                        }
                        return;
                    }
                case ImageProcessing.NoProcessing:
                default:
                    // The same border trim as in the Scale branch; the picture is then inserted at
                    // its natural size.
                    if (GetLastPixelFromImage(image, ref newImageSize))
                        if (ClipImageNoScaling(image, out clipedImage, newImageSize))
                        {
                            if (image != null)
                            {
                                image.Dispose();
                                image = null;
                            }
                            image = clipedImage;
                        }
                        else
                            DocGenLogger.WriteError("Could not chop image in Document Generator Image Rescaling Chopper");
                    try
                    {
                        paragraph.AppendPicture(image);
                    }
                    catch (ArgumentException)
                    {
                        DocGenLogger.WriteError("Could not append picture to document in document generator");
                    }
                    
                    break;
            }
        }

        /// <summary>
        /// Prints any element that implements IWbPrintablePart, with a suggested header style.
        /// </summary>
        /// <param name="headerStyle">The header style to use for printing.</param>
        /// <param name="p">The IWbPrintablePart element to print.</param>
        protected virtual void PrintPrintable(IStyle headerStyle, IWbPrintablePart p)
        {
            // The title comes first, in the caller's heading style, then each detail line as a
            // normal paragraph.
            CreateParagraph(headerStyle, p.Title);
            string[] details = p.Details;
            if (details != null)
            {
                foreach (string det in details)
                    CreateParagraph(normal, det);
            }
            // An RTF body replaces the diagrams: when RtfString is present, Diagrams is never
            // read, so those images are not disposed here. The RTF is added as formatted
            // paragraph content.
            string rtf = p.RtfString;
            if (rtf != null)
            {
                this.CreateRtfParagraph(this.normal, rtf);
                return;
            }

            Image[] diagrams = p.Diagrams;
            if (diagrams != null)
            {
                foreach (Image im in diagrams)
                {
                    CreateImage(this.normal, im);
                    // Each diagram is disposed as soon as it has been inserted, so p must not use
                    // these images afterwards.
                    im.Dispose();
                }
            }
        }

        /// <summary>
        /// Prints the project. If the project implements IWbPrintablePart, its presentation parameters are used.
        /// Otherwise, standard presentation methods are used.
        /// </summary>
        /// <param name="project">The project to print.</param>
        public override void PrintProject(IAcfProject project)
        {
            _logger.Info((object)"{");
            Reporting.WriteLine("Printing project " + project.Name);
            // A printable project uses its own title and body under heading1. Any other project
            // gets a fixed title and a placeholder paragraph.
            IWbPrintablePart printableProj = project as IWbPrintablePart;
            if (printableProj != null)
                PrintPrintable(heading1, printableProj);
            else
            {
                CreateParagraph(heading1, "Project " + project.Name);
                CreateParagraph(normal, "This is the body of a section for project. It should contain some general introduction of the project and its properties.");
            }
            _logger.Info((object)"}");
        }

        /// <summary>
        /// Prints the configuration. If the configuration implements IWbPrintablePart, its presentation parameters are used.
        /// Otherwise, standard presentation methods are used.
        /// </summary>
        /// <param name="configuration">The configuration to print.</param>
        public override void PrintConfiguration(IAcfConfiguration configuration)
        {
            _logger.Info((object)"{");
            Reporting.WriteLine("  Printing configuration " + configuration.Name);
            IWbPrintablePart printableConfig = configuration as IWbPrintablePart;
            if (printableConfig != null)
                PrintPrintable(heading2, printableConfig);
            else
            {
                CreateParagraph(heading2, "Configuration " + configuration.Name);
                CreateParagraph(normal, "The detailed description of the configuration goes here.");
            }
            // Variables are printed after the configuration's own text, whichever branch ran.
            PrintVariables(GetVariables(configuration));
            _logger.Info((object)"}");
        }

        /// <summary>
        /// Prints the resource. If the resource implements IWbPrintablePart, its presentation parameters are used.
        /// Otherwise, standard presentation methods are used.
        /// </summary>
        /// <param name="resource">The resource to print.</param>
        public override void PrintResource(IAcfResource resource)
        {
            _logger.Info((object)"{");
            Reporting.WriteLine("    Printing resource " + resource.Name + " of type " + resource.GetType().ToString());
            IWbPrintablePart printableRes = resource as IWbPrintablePart;
            if (printableRes != null)
            {
                PrintPrintable(heading3, printableRes);
            }
            else
            {
                CreateParagraph(heading3, "Resource " + resource.Name);
                // The description is written only when it is non-empty. The comment line is always
                // written; a null Comment gives "(*  *)".
                if (resource.Description != null && resource.Description.Length > 0)
                  CreateParagraph(normal, resource.Description);
                CreateParagraph(normal, "(* " + resource.Comment + " *)");
                CreateParagraph(normal, "");
                CreateParagraph(normal, "Status:           " + resource.Status);
                CreateParagraph(normal, "");

                // Only the number of variables is printed here, not the variables themselves.
                IAcfCollection<IAcfVariable> variables = GetVariables(resource);
                
                // A null collection counts as having no variables.
                if (variables == null || variables.Count == 0)
                    CreateParagraph(normal, "The resource does not define any variables.");
                else
                    CreateParagraph(normal, "The resource defines " + variables.Count + " variable(s).");
                CreateParagraph(normal, "");
            }
            _logger.Info((object)"}");
        }
        
        /// <summary>
        /// Prints the POU. If the POU implements IWbPrintablePart, its presentation parameters are used.
        /// Otherwise, standard presentation methods are used.
        /// </summary>
        /// <param name="pou">The POU to print.</param>
        public override void PrintPou(IAcfPou pou)
        {
            _logger.Info((object)"{");
            Reporting.WriteLine("      Printing POU " + pou.Name + " of type " + pou.GetType().ToString());
            
            bool doCloseDoc;
            uint docCookie;
            // doCloseDoc and docCookie come back from this call and decide whether the document is
            // closed below.
            IntPtr pDocData = Utilities.GetRdtDocument(pou, true, out doCloseDoc, out docCookie);

            if (pDocData != IntPtr.Zero)
            {
                // The IUnknown pointer becomes a managed object, so the editor's document data can
                // be tested for IWbPrintablePart.
                object docData = Marshal.GetObjectForIUnknown(pDocData);
                IWbPrintablePart printableRtfPou = docData as IWbPrintablePart;
                if (printableRtfPou != null)
                    PrintPrintable(heading3, printableRtfPou);
                
                // The running document table closes the document, identified by docCookie, only
                // when doCloseDoc is set.
                if (doCloseDoc)
                {
                    IVsRunningDocumentTable2 vsRdt = Package.GetGlobalService(typeof(SVsRunningDocumentTable)) as IVsRunningDocumentTable2;
                    if (vsRdt != null)
                        vsRdt.CloseDocuments(0x10100u, null, docCookie);
                }
                // The reference held through pDocData is released whether or not the document was
                // closed.
                Marshal.Release(pDocData);
            }

            // The POU object is checked apart from its document data, so a POU can print twice:
            // once from its editor data and once from itself.
            IWbPrintablePart printablePou = pou as IWbPrintablePart;
            if (printablePou != null)
                PrintPrintable(heading3, printablePou);
            else
            {
                // Plain POUs use heading4, one level below resources, while printable POUs use
                // heading3.
                CreateParagraph(heading4, "POU " + pou.Name);

                IAcfCollection<IAcfVariable> variables = GetVariables(pou);
                if (variables == null || variables.Count == 0)
                    CreateParagraph(normal, "The POU does not define any variables.");
                else
                    CreateParagraph(normal, "The POU defines " + variables.Count + " variable(s).");
                CreateParagraph(normal, "");
            }

            // pou.Document is read in every case, only for this report line.
            Reporting.WriteLine("        Pou has doc " + pou.Document.Moniker + " of type " + pou.Document.GetType().ToString());

            _logger.Info((object)"}");
        }

        /// <summary>
        /// Prints the variable. If the variable implements IWbPrintablePart, its presentation parameters are used.
        /// Otherwise, standard presentation methods are used.
        /// </summary>
        /// <param name="var">The variable to print.</param>
        public override void PrintVariable(IAcfVariable var)
        {
            Reporting.WriteLine("        Printing variable " + var.Name);
            IWbPrintablePart printableVar = var as IWbPrintablePart;
            if (printableVar != null)
            {
                PrintPrintable(heading3, printableVar);
                // Printable variables skip the fixed layout entirely.
                return;
            }

            // A missing data type is shown as a placeholder instead of failing on DataType.Name.
            string dt = var.DataType == null ? "-- Unknown --" : var.DataType.Name;
            CreateParagraph(heading5, "Variable " + var.Name);
            CreateParagraph(normal, "(* " + var.Comment + " *)");
            CreateParagraph(normal, "Direction:        " + var.Kind);
            CreateParagraph(normal, "Data type:        " + dt);
            CreateParagraph(normal, "Attribute:        " + var.AccessRights);
            CreateParagraph(normal, "Direct variable (Channel):  " + var.Channel);
            CreateParagraph(normal, "");
        }

        /// <summary>
        /// Called when all project elements are printed, to save the file and close it.
        /// </summary>
        public override void FinishPrinting()
        {
            try
            {
                // The document is closed and dropped only if Save succeeds. When Save throws,
                // document stays open and the call can be repeated.
                document.Save(outputFileName, FormatType.Word2007);
                document.Close();
                document = null;
                // A Win32Exception here means the file could not be opened. By then the document
                // has already been saved and closed.
                System.Diagnostics.Process.Start(outputFileName);
            }
            catch (DriveNotFoundException e)
            {
                //Drive doesn't exist, cant save document
                DocGenLogger.WriteError(e.Message);
                // Drive, path-length and directory errors all show the same directory-not-found
                // message with the output path.
                string msg = string.Format(ZalveLia.ObviFen.Globalization.DocGenerator.ErrorDirectoryNotFound, outputFileName);
                Reporting.WriteLine(msg);
                MessageBox.Show(msg, ZalveLia.ObviFen.Globalization.DocGenerator.DocumentGeneratorErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (PathTooLongException e)
            {
                DocGenLogger.WriteError(e.Message);
                string msg = string.Format(ZalveLia.ObviFen.Globalization.DocGenerator.ErrorDirectoryNotFound, outputFileName);
                Reporting.WriteLine(msg);
                MessageBox.Show(msg, ZalveLia.ObviFen.Globalization.DocGenerator.DocumentGeneratorErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (DirectoryNotFoundException e)
            {
                DocGenLogger.WriteError(e.Message);
                string msg = string.Format(ZalveLia.ObviFen.Globalization.DocGenerator.ErrorDirectoryNotFound, outputFileName);
                Reporting.WriteLine(msg);
                MessageBox.Show(msg, ZalveLia.ObviFen.Globalization.DocGenerator.DocumentGeneratorErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (IOException e)
            {
                //i.e. File in use
                DocGenLogger.WriteError(e.Message);
                Reporting.WriteLine(e.Message);
                // This handler comes after its more specific IOException subclasses, so it
                // receives the remaining I/O failures, such as a file in use.
                string msg = string.Format(ZalveLia.ObviFen.Globalization.DocGenerator.WarningFileInUseMessage, outputFileName);
                DialogResult result = MessageBox.Show(msg, ZalveLia.ObviFen.Globalization.DocGenerator.DocumentGeneratorWarningCaption, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Retry)
                {
                    // Retry calls FinishPrinting again with the same document and file name,
                    // adding one stack frame per retry. Cancel leaves the document unsaved.
                    FinishPrinting();
                }
            }
            catch (System.ArgumentException)
            {
                // Only logged; the user sees no message.
                DocGenLogger.WriteError("Could not finish printing word document in document generator");
            }
            catch (Win32Exception)
            {
                DocGenLogger.WriteError("Could not find associated application for docx file");
            }
        }
        #region ImageProcessing

        /// <summary>
        /// Cuts the source into width × height tiles, row by row from the top, and the tiles in the
        /// last row and column may be smaller. For example, a 250 × 120 image with 100 × 50 tiles
        /// gives rows at 0, 50 and 100, each with tile widths 100, 100 and 50. That makes nine
        /// tiles, the last row 20 high.
        /// </summary>
        private static Image[] Split(Image source, float width, float height)
        {
            System.Collections.Generic.List<Image> images = new System.Collections.Generic.List<Image>();
            RectangleF rect = new RectangleF(0 , 0, width, height);
            // The loop stops once the next row would start at or below the bottom edge.
            while (rect.Top < source.Height)
            {
                splitLine(source, ref rect, ref images);
                // The next row starts one tile height lower, back at the left edge. Of the changes
                // splitLine made to rect, only its Top carries over.
                rect = new RectangleF(0, rect.Top + height, width, height);
            }
            return images.ToArray();
        }

        /// <summary>
        /// Cuts one row of tiles, left to right, starting at rect. rect is passed to Clone, which
        /// takes pixels, so it is bounded by the image's pixel size. Only this row is cut; the
        /// caller moves down to the next row.
        /// </summary>
        private static void splitLine(Image source, ref RectangleF rect, ref System.Collections.Generic.List<Image> images)
        {
            bool newLine = false;
            float width = rect.Width;
            // Works on a Bitmap copy because cropping with Clone needs a Bitmap. The copy is
            // disposed at the end; each tile is a separate bitmap.
            Bitmap img = new Bitmap(source);
            float height = (float)source.Height;
            float widthf = (float)source.Width;
            // Shortens the last row to the part of the image that remains.
            if (rect.Bottom > height)
                rect.Height = height - rect.Top;

            while (!rect.IsEmpty && !newLine)
            {
                if (rect.Right > widthf)
                    rect.Width = widthf - rect.Left;
                images.Add((Image)img.Clone(rect, PixelFormat.Format24bppRgb));
                // A narrowed tile means the right edge was reached, which ends the row. Otherwise
                // the rectangle moves right by one tile width.
                if (rect.Width != width)
                    newLine = true;
                else
                    rect.Offset(width, 0);
            }
            img.Dispose();
            img = null;
        }

        /// <summary>
        /// Returns a resized version of an image.
        /// </summary>
        /// <param name="source">A handle to the original image.</param>
        /// <param name="Percent">The percentage to which to rescale the image.</param>
        private static Image ScaleByPercent(Image source, int Percent)
        {
            float nPercent = ((float)Percent / 100);

            int sourceWidth = source.Width;
            int sourceHeight = source.Height;

            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);

            Bitmap bmPhoto = new Bitmap(destWidth, destHeight, PixelFormat.Format24bppRgb);
            bmPhoto.SetResolution(source.HorizontalResolution, source.VerticalResolution);

            using (Graphics grPhoto = Graphics.FromImage(bmPhoto))
            {
                grPhoto.InterpolationMode = InterpolationMode.HighQualityBicubic;
                grPhoto.DrawImage(source,
                    new Rectangle(0, 0, destWidth, destHeight),
                    new Rectangle(0, 0, sourceWidth, sourceHeight),
                    GraphicsUnit.Pixel);
            }

            return bmPhoto;
        }

        /// <summary>
        /// Finds the size of an image without the uniform border added at its right and bottom
        /// by the Image Highlights renderer. The image is not changed; the caller clips it
        /// and disposes of it afterwards.
        /// </summary>
        /// <param name="image">Input image</param>
        /// <param name="newImageSize">New size of the resultant clipped image</param>
        /// <returns>Whether or not a size was found.</returns>
        private static bool GetLastPixelFromImage(Image image, ref Size newImageSize)
        {
            if (image == null)
                return false;

            if (image.Width <= 0 || image.Height <= 0)
                return false;

            Bitmap b = null;
            try
            {
                // The Bitmap copy allows GetPixel. An image too large for a bitmap ends the search
                // with false.
                b = new Bitmap(image);
            }
            catch (ArgumentException)
            {
                DocGenLogger.WriteError("Could not create bitmap from image because it was too large...");
                return false;
            }
            
            // The border colour is the pixel one in from the bottom-right corner, so the outermost
            // row and column are not taken as the border colour.
            Color c = b.GetPixel(b.Width - 2, b.Height - 2);
            
            // These are the results if every scanned pixel matches: one pixel less than the full
            // size in each direction.
            int minimumWidth = b.Width - 1;
            int minimumHeight = b.Height - 1;
            
            bool foundBreak = false;
            int currentPointX, currentPointY;
            // Scans columns from right to left, each one bottom to top. The first column holding
            // any other colour sets the width to that column + 1. For example, content ending at x
            // = 79 gives a width of 80.
            for (currentPointX = b.Width - 2; currentPointX >= 0 && !foundBreak; currentPointX--)
                for (currentPointY = b.Height - 2; currentPointY >= 0; currentPointY--)
                {
                    if (b.GetPixel(currentPointX, currentPointY) != c)
                    {
                        foundBreak = true;
                        minimumWidth = currentPointX + 1;
                        break;
                    }
                }
            foundBreak = false;
            int currY, currX;
            // The same scan from the bottom row upwards gives the height from the lowest row that
            // holds content.
            for (currY = b.Height - 2; currY >= 0; currY--)
                for (currX = b.Width - 2; currX >= 0 && !foundBreak; currX--)
                {
                    if (b.GetPixel(currX, currY) != c)
                    {
                        foundBreak = true;
                        minimumHeight = currY + 1;
                        break;
                    }
                }
            b.Dispose();
            b = null;

            newImageSize = new Size(minimumWidth, minimumHeight);
            return true;
        }

        /// <summary>
        /// Clips an image to a given width and height. Original size is retained.
        /// </summary>
        /// <param name="inputImage">The image to be clipped</param>
        /// <param name="outputImage">The image to be returned</param>
        /// <param name="newSize">The new size of the clipped image</param>
        /// <returns>Whether or not success or fail</returns>
        private static bool ClipImageNoScaling(Image inputImage, out Image outputImage, Size newSize)
        {
            outputImage = null;
            if (inputImage == null)
                return false;

            // Rejects empty or non-positive sizes, and any target larger than the input, because
            // this only crops.
            if (Size.Empty == newSize || 0 >= newSize.Width || 0 >= newSize.Height)
                return false;

            if (Size.Empty == inputImage.Size || 0 >= inputImage.Width || 0 >= inputImage.Height)
                return false;

            if (inputImage.Height < newSize.Height)
                return false;
            if (inputImage.Width < newSize.Width)
                return false;

            Bitmap bitMapImage = null;
            try
            {
                // Keeps the top-left newSize pixels at the source resolution.
                // DrawImageUnscaledAndClipped draws without scaling and drops whatever falls
                // outside.
                bitMapImage = new Bitmap(newSize.Width, newSize.Height, PixelFormat.Format24bppRgb);
                bitMapImage.SetResolution(inputImage.HorizontalResolution, inputImage.VerticalResolution);

                using (Graphics gfx = Graphics.FromImage(bitMapImage))
                    gfx.DrawImageUnscaledAndClipped(inputImage, new Rectangle(0, 0, newSize.Width, newSize.Height));

                // The caller owns outputImage; the input image is left untouched.
                outputImage = bitMapImage;

                return true;
            }
            catch (ArgumentException)
            {
                DocGenLogger.WriteError("Could not clip bitmap from image because it was too large...");
                return false;
            }
        }

        #endregion ImageProcessing

        /// <summary>
        /// Writes the message to Reporting, then shows a modal OK box in the Visual Studio shell
        /// with the localized title. A failing HRESULT becomes an exception through ThrowOnFailure.
        /// </summary>
        public static void ShowMessage(string message)
        {
            _logger.Info((object)"{");
            Reporting.WriteLine(message);
            IVsUIShell uiShell = (IVsUIShell)Package.GetGlobalService(typeof(SVsUIShell));
            int pnResult;
            Guid rclsidComp = Guid.Empty;
            ErrorHandler.ThrowOnFailure(uiShell.ShowMessageBox(
                0,
                ref rclsidComp,
                ZalveLia.ObviFen.Globalization.DocGenerator.DocGen,
                message,
                string.Empty,
                0,
                OLEMSGBUTTON.OLEMSGBUTTON_OK,
                OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_FIRST,
                OLEMSGICON.OLEMSGICON_INFO,
                0,
                out pnResult));
            _logger.Info((object)"}");
        }
        
    }
}
