/*
 * Shows a modal options dialog for document generation and exposes the user's choices to the
 * caller through read-only properties. One instance is created lazily and reused, so selections
 * from one showing remain in the next. The constructor builds the controls, then replaces the
 * designer's default path and captions with a path in the user's personal folder and localized
 * strings. Pressing OK runs ValidateOutputFile, which checks the path, asks before overwriting and
 * deletes an existing file; only when it succeeds does the dialog close with DialogResult.OK. F1
 * is intercepted to open a help topic resolved through the workbench solution.
 */
using System;
using System.Windows.Forms;
using System.IO;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.Setup;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core;
using System.Linq;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.VSHelp;
using Help = Microsoft.VisualStudio.VSHelp.Help;

namespace ZalveLia.Workbench.DocumentGenerator
{
    public class DocumentGeneratorForm : Form
    {
        static private DocumentGeneratorForm singleton;

        /// <summary>
        /// Created on first access and returned on every later access, so the controls keep their
        /// last selections between showings.
        /// </summary>
        static public DocumentGeneratorForm Singleton
        {
            get
            {
                if (singleton == null)
                {
                    singleton = new DocumentGeneratorForm();
                }

                return singleton;
            }
        }

        /// <summary>
        /// Returns false unless Landscape is checked; Portrait starts checked in
        /// InitializeComponent.
        /// </summary>
        public bool IsOrientationLandscape
        {
            get
            {
                return this.radioBtnLandscape.Checked;
            }
        }

        /// <summary>
        /// Private so instances come only from Singleton.
        /// </summary>
        private DocumentGeneratorForm()
        {
            InitializeComponent();

            // Replaces the path set in InitializeComponent, so this must follow that call; the
            // default becomes Document1.docx in the user's personal folder.
            this.filename.Text = Path.Combine(SpecialPath.UserPersonalFolder, "Document1.docx");

            // Globalization
            this.Text = DocGenerator.DocGen;
            // Each caption set by the designer is overwritten with its localized resource string;
            // a control added later needs a matching line here to be localized.
            this.groupBoxOutputType.Text = DocGenerator.OutputType;
            this.radioButtonWord.Text = DocGenerator.MSWord;
            this.radioButtonPdf.Text = DocGenerator.PDF;
            this.groupBoxOrientation.Text = DocGenerator.Orientation;
            this.radioBtnPortrait.Text = DocGenerator.Portrait;
            this.radioBtnLandscape.Text = DocGenerator.Landscape;
            this.groupBoxImageOpt.Text = DocGenerator.ImageOption;
            this.radioBtnImageNone.Text = DocGenerator.None;
            this.radioBtnImageScale.Text = DocGenerator.Scale;
            this.radioBtnImageSplit.Text = DocGenerator.Split;
            this.groupBoxHeader.Text = DocGenerator.HeaderFooterOptions;
            this.radioBtnNoHeaderFooter.Text = DocGenerator.NoHeaderOrFooter;
            this.radioBtnHeader.Text = DocGenerator.Header;
            this.radioBtnFooter.Text = DocGenerator.Footer;
            this.groupBoxOutputFile.Text = DocGenerator.OutputFile;
            this.buttonBrowse.Text = DocGenerator.Browse;
            this.buttonOk.Text = DocGenerator.Ok;
            this.buttonCancel.Text = DocGenerator.Cancel;

            // The tooltip texts set in InitializeComponent are likewise replaced by localized
            // ones.
            this.toolTipImageOpt.ToolTipTitle = DocGenerator.ImageOption;
            this.toolTipImageOpt.SetToolTip(this.radioBtnImageSplit, DocGenerator.SplitImage);
            this.toolTipImageOpt.SetToolTip(this.radioBtnImageScale, DocGenerator.ScaleImage);
            this.toolTipImageOpt.SetToolTip(this.radioBtnImageNone, DocGenerator.NoProcessImage);
        }

        /// <summary>
        /// Returns the raw box text, untrimmed, the same value as the FileName getter.
        /// </summary>
        public string GetFilename()
        {
            return this.filename.Text;
        }

        public string FileName
        {
            get
            {
                return this.filename.Text;
            }

            set
            {
                this.filename.Text = value;
            }
        }

        /// <summary>
        /// With the designer settings (Word checked, PDF disabled) this returns "DOCX"; "unknown
        /// type" is reached only if neither button is checked.
        /// </summary>
        public string GetDocumentType()
        {
            if (this.radioButtonWord.Checked)
            {
                return "DOCX";
            }

            if (this.radioButtonPdf.Checked)
            {
                return "PDF";
            }

            return "unknown type";
        }

        /// <summary>
        /// Header wins over Footer when checked; with neither checked, NoHeaderFooter is returned.
        /// </summary>
        public Template HeaderFooter
        {
            get
            {
                Template headerFooter = Template.NoHeaderFooter;

                if (this.radioBtnHeader.Checked)
                {
                    headerFooter = Template.Header;
                }
                else
                    if (this.radioBtnFooter.Checked)
                    {
                        headerFooter = Template.Footer;
                    }

                return (headerFooter);
            }
        }

        /// <summary>
        /// Scale starts checked and Split disabled, so the default result is ImageProcessing.Scale,
        /// not NoProcessing; NoProcessing comes back when None is checked or nothing is.
        /// </summary>
        public ImageProcessing ImageOption
        {
            get
            {
                ImageProcessing imageOption = ImageProcessing.NoProcessing;

                if (this.radioBtnImageScale.Checked)
                {
                    imageOption = ImageProcessing.Scale;
                }
                else
                    if (this.radioBtnImageSplit.Checked)
                    {
                        imageOption = ImageProcessing.Split;
                    }

                return (imageOption);
            }
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            //
            // Show SaveFileDialog
            //
            DialogResult result = this.saveFileDialog1.ShowDialog();
            // A cancelled dialog leaves the typed path unchanged.
            if (result == DialogResult.OK)
            {
                this.filename.Text = this.saveFileDialog1.FileName;
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // On failure the dialog stays open with its current values, so the user can correct
            // the path.
            if (!ValidateOutputFile())
            {
                return;
            }
            
            // Setting DialogResult before Close is what makes the caller's ShowDialog return OK.
            this.DialogResult = DialogResult.OK;
            
            // Hide the form..
            // Will return control to caller which calls ShowDialog
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Cancel neither validates nor touches any file.
            this.DialogResult = DialogResult.Cancel;
            
            // Hide the form..
            // Will return control to caller which calls ShowDialog
            this.Close();
        }

        #region Private Methods
        /// <summary>
        /// Returns true only when the trimmed path has a file name, any directory part exists, and
        /// either no file is there or the user agreed and it was deleted. An existing file is
        /// therefore removed at validation time, before the dialog closes.
        /// </summary>
        private bool ValidateOutputFile()
        {
            string errorMessage = null;
            string filename = this.filename.Text.Trim();

            try
            {
                string directoryName = Path.GetDirectoryName(filename);
                string fileName = Path.GetFileName(filename);

                // A bare name such as "report.docx" has an empty directory part and skips this
                // check, leaving it relative to the process's current directory.
                if (!string.IsNullOrEmpty(directoryName) && !Directory.Exists(directoryName))
                {
                    errorMessage = string.Format(DocGenerator.ErrorDirectoryNotFound, filename);
                }

                // Checked second so it overrides a directory error: for "C:\missing\" the file
                // name is empty, and this message is shown instead of the directory one.
                if (string.IsNullOrEmpty(fileName))
                {
                    errorMessage = DocGenerator.ErrorMissingFileName;
                }
            }
            catch (PathTooLongException)
            {
                // Invalid path characters or an over-long path are reported with the same
                // directory-not-found message.
                errorMessage = string.Format(DocGenerator.ErrorDirectoryNotFound, filename);
            }
            catch (ArgumentException)
            {
                errorMessage = string.Format(DocGenerator.ErrorDirectoryNotFound, filename);
            }
            
            if (!string.IsNullOrEmpty(errorMessage))
            {
                MessageBox.Show(
                    errorMessage,
                    DocGenerator.DocumentGeneratorErrorCaption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                return false;
            }

            // Reached only with a valid path; declining the overwrite prompt returns false and the
            // dialog stays open.
            if (File.Exists(filename))
            {
                DialogResult okToOverwrite = MessageBox.Show(
                    string.Format(DocGenerator.WarningFileExists, filename),
                    DocGenerator.DocumentGeneratorWarningCaption, 
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1);

                if (okToOverwrite == DialogResult.Yes)
                {
                    bool retryOrCancel = true;
                    
                    // Loops until the delete succeeds or the user cancels; an IOException, such as
                    // the file being open elsewhere, offers Retry or Cancel, while an access error
                    // ends validation at once.
                    while (retryOrCancel)
                    {
                        try
                        {
                            File.Delete(filename);
                            retryOrCancel = false;
                        }
                        catch (IOException ex)
                        {
                            DocGenLogger.WriteError(ex.Message);
                            DialogResult tryAgain = MessageBox.Show(
                            string.Format(DocGenerator.WarningFileInUseMessage, filename),
                            DocGenerator.DocumentGeneratorWarningCaption,
                            MessageBoxButtons.RetryCancel,
                            MessageBoxIcon.Warning,
                            MessageBoxDefaultButton.Button1);

                            if (tryAgain == DialogResult.Cancel)
                            {
                                return false;
                            }
                        }
                        catch (UnauthorizedAccessException ex)
                        {
                            DocGenLogger.WriteError(ex.Message);
                            // Access errors are both logged and written to Reporting, then
                            // validation fails with no retry.
                            Reporting.WriteLine(ex.Message);
                            return false;
                        }
                    }

                }
                else
                {
					// stop the processing..
					return false;
                }
            }
            return true;
        }
        #endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the tooltip, which was created with it as its container, so
            // disposing it releases the tooltip.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Handles F1 pressed in case of Help
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // F1 is always consumed by returning true, even when no help service, solution,
            // project or link is found and nothing is shown.
            if (keyData == Keys.F1)
            {
                //
                // Show help
                //
                Help vsHelp = Package.GetGlobalService(typeof(Help)) as Help;
                if (vsHelp != null)
                {
                    IAcfSolution solution = Package.GetGlobalService(typeof(IAcfSolution)) as IAcfSolution;
                    if (solution != null)
                    {
                        // Only the first project of the solution is consulted; with no projects,
                        // project and camProject stay null and no help is shown.
                        IAcfProject project = solution.Projects.FirstOrDefault();
                        IAcfCamProject camProject = project == null ? null : project.CamProject;
                        if (camProject != null)
                        {
                            IAcfHelpLinkProvider helpLinkProvider = camProject.GetService(typeof(IAcfHelpLinkProvider)) as IAcfHelpLinkProvider;
                            if (helpLinkProvider != null)
                            {
                                IAcfHelpLinkedPart helpLinkedPart = helpLinkProvider.GetHelpLink(typeof(DocumentGeneratorForm), null);
                                // A missing linked part still opens help, with an empty keyword.
                                string helpLink = helpLinkedPart == null ? string.Empty : helpLinkedPart.HelpLink;
                                vsHelp.DisplayTopicFromF1Keyword(helpLink);
                            }
                        }
                    }
                }

                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Designer layout and defaults: Word, Portrait, no header or footer and Scale start
        /// checked, while PDF and Split start disabled. The constructor overwrites the path and all
        /// texts set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.radioButtonWord = new System.Windows.Forms.RadioButton();
            this.radioButtonPdf = new System.Windows.Forms.RadioButton();
            this.filename = new System.Windows.Forms.TextBox();
            this.groupBoxOutputType = new System.Windows.Forms.GroupBox();
            this.groupBoxHeader = new System.Windows.Forms.GroupBox();
            this.radioBtnFooter = new System.Windows.Forms.RadioButton();
            this.radioBtnHeader = new System.Windows.Forms.RadioButton();
            this.radioBtnNoHeaderFooter = new System.Windows.Forms.RadioButton();
            this.groupBoxOutputFile = new System.Windows.Forms.GroupBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.radioBtnPortrait = new System.Windows.Forms.RadioButton();
            this.radioBtnLandscape = new System.Windows.Forms.RadioButton();
            this.groupBoxImageOpt = new System.Windows.Forms.GroupBox();
            this.radioBtnImageSplit = new System.Windows.Forms.RadioButton();
            this.radioBtnImageScale = new System.Windows.Forms.RadioButton();
            this.radioBtnImageNone = new System.Windows.Forms.RadioButton();
            this.groupBoxOrientation = new System.Windows.Forms.GroupBox();
            this.toolTipImageOpt = new System.Windows.Forms.ToolTip(this.components);
            this.groupBoxOutputType.SuspendLayout();
            this.groupBoxHeader.SuspendLayout();
            this.groupBoxOutputFile.SuspendLayout();
            this.groupBoxImageOpt.SuspendLayout();
            this.groupBoxOrientation.SuspendLayout();
            this.SuspendLayout();
            //
            // buttonOk
            //
            this.buttonOk.Location = new System.Drawing.Point(12, 218);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 4;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            //
            // buttonCancel
            //
            this.buttonCancel.Location = new System.Drawing.Point(93, 218);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            //
            // radioButtonWord
            //
            this.radioButtonWord.AutoSize = true;
            this.radioButtonWord.Checked = true;
            this.radioButtonWord.Location = new System.Drawing.Point(6, 19);
            this.radioButtonWord.Name = "radioButtonWord";
            this.radioButtonWord.Size = new System.Drawing.Size(97, 17);
            this.radioButtonWord.TabIndex = 7;
            this.radioButtonWord.TabStop = true;
            this.radioButtonWord.Text = "Microsoft Word";
            this.radioButtonWord.UseVisualStyleBackColor = true;
            //
            // radioButtonPdf
            //
            this.radioButtonPdf.AutoSize = true;
            this.radioButtonPdf.Enabled = false;
            this.radioButtonPdf.Location = new System.Drawing.Point(6, 42);
            this.radioButtonPdf.Name = "radioButtonPdf";
            this.radioButtonPdf.Size = new System.Drawing.Size(46, 17);
            this.radioButtonPdf.TabIndex = 8;
            this.radioButtonPdf.Text = "PDF";
            this.radioButtonPdf.UseVisualStyleBackColor = true;
            //
            // filename
            //
            this.filename.Location = new System.Drawing.Point(6, 19);
            this.filename.Name = "filename";
            this.filename.Size = new System.Drawing.Size(330, 20);
            this.filename.TabIndex = 11;
            this.filename.Text = "c:\\zalveliaProject.docx";
            //
            // groupBoxOutputType
            //
            this.groupBoxOutputType.Controls.Add(this.radioButtonWord);
            this.groupBoxOutputType.Controls.Add(this.radioButtonPdf);
            this.groupBoxOutputType.Location = new System.Drawing.Point(13, 13);
            this.groupBoxOutputType.Name = "groupBoxOutputType";
            this.groupBoxOutputType.Size = new System.Drawing.Size(130, 85);
            this.groupBoxOutputType.TabIndex = 12;
            this.groupBoxOutputType.TabStop = false;
            this.groupBoxOutputType.Text = "Output type";
            //
            // groupBoxHeader
            //
            this.groupBoxHeader.Controls.Add(this.radioBtnFooter);
            this.groupBoxHeader.Controls.Add(this.radioBtnHeader);
            this.groupBoxHeader.Controls.Add(this.radioBtnNoHeaderFooter);
            this.groupBoxHeader.Location = new System.Drawing.Point(13, 104);
            this.groupBoxHeader.Name = "groupBoxHeader";
            this.groupBoxHeader.Size = new System.Drawing.Size(423, 47);
            this.groupBoxHeader.TabIndex = 13;
            this.groupBoxHeader.TabStop = false;
            this.groupBoxHeader.Text = "Header/Footer options";
            //
            // radioBtnFooter
            //
            this.radioBtnFooter.AutoSize = true;
            this.radioBtnFooter.Location = new System.Drawing.Point(325, 19);
            this.radioBtnFooter.Name = "radioBtnFooter";
            this.radioBtnFooter.Size = new System.Drawing.Size(55, 17);
            this.radioBtnFooter.TabIndex = 12;
            this.radioBtnFooter.Text = "Footer";
            this.radioBtnFooter.UseVisualStyleBackColor = true;
            //
            // radioBtnHeader
            //
            this.radioBtnHeader.AutoSize = true;
            this.radioBtnHeader.Location = new System.Drawing.Point(196, 19);
            this.radioBtnHeader.Name = "radioBtnHeader";
            this.radioBtnHeader.Size = new System.Drawing.Size(66, 17);
            this.radioBtnHeader.TabIndex = 11;
            this.radioBtnHeader.Text = "Header2";
            this.radioBtnHeader.UseVisualStyleBackColor = true;
            //
            // radioBtnNoHeaderFooter
            //
            this.radioBtnNoHeaderFooter.AutoSize = true;
            this.radioBtnNoHeaderFooter.Checked = true;
            this.radioBtnNoHeaderFooter.Location = new System.Drawing.Point(6, 19);
            this.radioBtnNoHeaderFooter.Name = "radioBtnNoHeaderFooter";
            this.radioBtnNoHeaderFooter.Size = new System.Drawing.Size(117, 17);
            this.radioBtnNoHeaderFooter.TabIndex = 10;
            this.radioBtnNoHeaderFooter.TabStop = true;
            this.radioBtnNoHeaderFooter.Text = "No header or footer";
            this.radioBtnNoHeaderFooter.UseVisualStyleBackColor = true;
            //
            // groupBoxOutputFile
            //
            this.groupBoxOutputFile.Controls.Add(this.buttonBrowse);
            this.groupBoxOutputFile.Controls.Add(this.filename);
            this.groupBoxOutputFile.Location = new System.Drawing.Point(13, 157);
            this.groupBoxOutputFile.Name = "groupBoxOutputFile";
            this.groupBoxOutputFile.Size = new System.Drawing.Size(423, 55);
            this.groupBoxOutputFile.TabIndex = 14;
            this.groupBoxOutputFile.TabStop = false;
            this.groupBoxOutputFile.Text = "Output file";
            //
            // buttonBrowse
            //
            this.buttonBrowse.Location = new System.Drawing.Point(342, 17);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.TabIndex = 12;
            this.buttonBrowse.Text = "Browse";
            this.buttonBrowse.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            //
            // saveFileDialog1
            //
            this.saveFileDialog1.Filter = "Word 2007 documents (*.docx)|*.docx|PDF files (*.pdf)|*.pdf|All files (*.*)|*.*";
            //
            // radioBtnPortrait
            //
            this.radioBtnPortrait.AutoSize = true;
            this.radioBtnPortrait.Checked = true;
            this.radioBtnPortrait.Location = new System.Drawing.Point(6, 19);
            this.radioBtnPortrait.Name = "radioBtnPortrait";
            this.radioBtnPortrait.Size = new System.Drawing.Size(58, 17);
            this.radioBtnPortrait.TabIndex = 9;
            this.radioBtnPortrait.TabStop = true;
            this.radioBtnPortrait.Text = "Portrait";
            this.radioBtnPortrait.UseVisualStyleBackColor = true;
            //
            // radioBtnLandscape
            //
            this.radioBtnLandscape.AutoSize = true;
            this.radioBtnLandscape.Location = new System.Drawing.Point(6, 42);
            this.radioBtnLandscape.Name = "radioBtnLandscape";
            this.radioBtnLandscape.Size = new System.Drawing.Size(78, 17);
            this.radioBtnLandscape.TabIndex = 10;
            this.radioBtnLandscape.Text = "Landscape";
            this.radioBtnLandscape.UseVisualStyleBackColor = true;
            //
            // groupBoxImageOpt
            //
            this.groupBoxImageOpt.Controls.Add(this.radioBtnImageSplit);
            this.groupBoxImageOpt.Controls.Add(this.radioBtnImageScale);
            this.groupBoxImageOpt.Controls.Add(this.radioBtnImageNone);
            this.groupBoxImageOpt.Location = new System.Drawing.Point(281, 13);
            this.groupBoxImageOpt.Name = "groupBoxImageOpt";
            this.groupBoxImageOpt.Size = new System.Drawing.Size(155, 85);
            this.groupBoxImageOpt.TabIndex = 10;
            this.groupBoxImageOpt.TabStop = false;
            this.groupBoxImageOpt.Text = "Image options";
            //
            // radioBtnImageSplit
            //
            this.radioBtnImageSplit.AutoSize = true;
            this.radioBtnImageSplit.Enabled = false;
            this.radioBtnImageSplit.Location = new System.Drawing.Point(6, 65);
            this.radioBtnImageSplit.Name = "radioBtnImageSplit";
            this.radioBtnImageSplit.Size = new System.Drawing.Size(45, 17);
            this.radioBtnImageSplit.TabIndex = 2;
            this.radioBtnImageSplit.Text = "Split";
            this.toolTipImageOpt.SetToolTip(this.radioBtnImageSplit, "Each image will be splitted on multiple page(s).");
            this.radioBtnImageSplit.UseVisualStyleBackColor = true;
            //
            // radioBtnImageScale
            //
            this.radioBtnImageScale.AutoSize = true;
            this.radioBtnImageScale.Checked = true;
            this.radioBtnImageScale.Location = new System.Drawing.Point(6, 42);
            this.radioBtnImageScale.Name = "radioBtnImageScale";
            this.radioBtnImageScale.Size = new System.Drawing.Size(52, 17);
            this.radioBtnImageScale.TabIndex = 1;
            this.radioBtnImageScale.TabStop = true;
            this.radioBtnImageScale.Text = "Scale";
            this.toolTipImageOpt.SetToolTip(this.radioBtnImageScale, "Each image will be re scale to fit into one page.");
            this.radioBtnImageScale.UseVisualStyleBackColor = true;
            //
            // radioBtnImageNone
            //
            this.radioBtnImageNone.AutoSize = true;
            this.radioBtnImageNone.Location = new System.Drawing.Point(6, 19);
            this.radioBtnImageNone.Name = "radioBtnImageNone";
            this.radioBtnImageNone.Size = new System.Drawing.Size(51, 17);
            this.radioBtnImageNone.TabIndex = 0;
            this.radioBtnImageNone.TabStop = true;
            this.radioBtnImageNone.Text = "None";
            this.toolTipImageOpt.SetToolTip(this.radioBtnImageNone, "No special processing will be done on images.\r\nThis is the default value.");
            this.radioBtnImageNone.UseVisualStyleBackColor = true;
            //
            // groupBoxOrientation
            //
            this.groupBoxOrientation.Controls.Add(this.radioBtnLandscape);
            this.groupBoxOrientation.Controls.Add(this.radioBtnPortrait);
            this.groupBoxOrientation.Location = new System.Drawing.Point(149, 13);
            this.groupBoxOrientation.Name = "groupBoxOrientation";
            this.groupBoxOrientation.Size = new System.Drawing.Size(126, 85);
            this.groupBoxOrientation.TabIndex = 11;
            this.groupBoxOrientation.TabStop = false;
            this.groupBoxOrientation.Text = "Orientation";
            //
            // toolTipImageOpt
            //
            this.toolTipImageOpt.IsBalloon = true;
            this.toolTipImageOpt.Tag = "";
            this.toolTipImageOpt.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTipImageOpt.ToolTipTitle = "Image options";
            //
            // DocumentGeneratorForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(452, 256);
            this.Controls.Add(this.groupBoxOrientation);
            this.Controls.Add(this.groupBoxImageOpt);
            this.Controls.Add(this.groupBoxOutputFile);
            this.Controls.Add(this.groupBoxHeader);
            this.Controls.Add(this.groupBoxOutputType);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.MinimumSize = new System.Drawing.Size(460, 290);
            this.Name = "DocumentGeneratorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Generate Document";
            this.groupBoxOutputType.ResumeLayout(false);
            this.groupBoxOutputType.PerformLayout();
            this.groupBoxHeader.ResumeLayout(false);
            this.groupBoxHeader.PerformLayout();
            this.groupBoxOutputFile.ResumeLayout(false);
            this.groupBoxOutputFile.PerformLayout();
            this.groupBoxImageOpt.ResumeLayout(false);
            this.groupBoxImageOpt.PerformLayout();
            this.groupBoxOrientation.ResumeLayout(false);
            this.groupBoxOrientation.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
        #region Private Members
        /// <summary>
        /// Owns the tooltip and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.RadioButton radioButtonWord;
        private System.Windows.Forms.RadioButton radioButtonPdf;
        private System.Windows.Forms.TextBox filename;
        private System.Windows.Forms.GroupBox groupBoxOutputType;
        private System.Windows.Forms.GroupBox groupBoxHeader;
        private System.Windows.Forms.GroupBox groupBoxOutputFile;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.RadioButton radioBtnPortrait;
        private System.Windows.Forms.RadioButton radioBtnLandscape;
        private System.Windows.Forms.GroupBox groupBoxImageOpt;
        private System.Windows.Forms.GroupBox groupBoxOrientation;
        private System.Windows.Forms.RadioButton radioBtnNoHeaderFooter;
        private System.Windows.Forms.RadioButton radioBtnFooter;
        private System.Windows.Forms.RadioButton radioBtnHeader;
        private System.Windows.Forms.RadioButton radioBtnImageNone;
        private System.Windows.Forms.RadioButton radioBtnImageSplit;
        private System.Windows.Forms.RadioButton radioBtnImageScale;
        private System.Windows.Forms.ToolTip toolTipImageOpt;
        #endregion Private Members
    }
}
