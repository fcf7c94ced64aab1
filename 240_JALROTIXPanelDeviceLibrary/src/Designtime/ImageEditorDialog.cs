/*
 * Modal picker that lets a designer choose an image name for a text cell from two lists: images
 * belonging to the current application and system images, both read from the global data service
 * when the form loads. The dialog opens on whichever list already holds the name passed to the
 * constructor. A preview box follows the selected tab and list entry, using a thumbnail path from
 * the service or falling back to image folders on disk. On the application tab, images can be
 * imported after format, size and bit-depth checks, which copies them into the application's
 * temporary Images folder, or deleted from it. The caller reads Result after the dialog closes;
 * deleting the cell's current image makes Cancel close with OK and an empty Result, while OK still
 * returns the current selection.
 */
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Runtime.ApplicationManager;
using JALROTIX.PVcGlobalDataService.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Image = System.Drawing.Image;

namespace JALROTIX.PanelDeviceLibrary.Designtime
{
    public class ImageEditorDialog : System.Windows.Forms.Form
    {
        #region Private Members

        /// <summary>
        /// System image names shown on the second tab, filled once in ImageEditorDialog_Load.
        /// </summary>
        List<string> m_sysImageList;

        /// <summary>
        /// Application image names shown on the first tab; import adds to it and delete removes
        /// from it so that PopulateAppImageList can rebuild the list box from it.
        /// </summary>
        List<string> m_appImageList;

        /// <summary>
        /// Current application name, used as a folder name under the application temp path when
        /// copying, deleting and previewing application images.
        /// </summary>
        string m_appName = string.Empty;

        /// <summary>
        /// this field indicates that the image displayed in the image modal dialog has been removed.
        /// </summary>
        bool m_bResetImage;

        /// <summary>
        /// Root under the user's temp folder where system images and thumbnails are looked up by
        /// ShowPreview.
        /// </summary>
        readonly string m_productPath = string.Empty;

        /// <summary>
        /// Source of the image lists, application series, application name and thumbnail paths; it
        /// is used from the Load event onward, so it must be set before the form is shown.
        /// </summary>
        readonly IPVcGlobalDataService m_globalDataSvc;

        //With the installer for Graphics Framework requiring .NET 5.0, only support images that can be simulated (32 pixels or less).
        private const int MaxAllowablePixelDepth = 32;

        /// <summary>
        /// To store Text Cell Name
        /// </summary>
        readonly string m_text = string.Empty;

        /// <summary>
        /// Container for designer components, released in Dispose.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Tab 0 holds the application images and tab 1 the system images, in the order the pages
        /// are added in InitializeComponent; Result and ShowPreview rely on that order.
        /// </summary>
        private TabControl m_ImageTabControl;
        private TabPage m_userImageTabPage;
        private TabPage m_sysImageTabPage;
        /// <summary>
        /// Import button, wired to button1_Click and enabled only while the application tab is
        /// selected.
        /// </summary>
        private Button m_ImportButton;
        /// <summary>
        /// Delete button; the tab change handler enables it on the application tab, and ShowPreview
        /// turns it off again when the no-image entry is selected.
        /// </summary>
        private Button m_DeleteButton;
        private PictureBox m_previewPicBox;
        private ListBox m_sysImageListBox;
        /// <summary>
        /// OK button, wired to button3_Click.
        /// </summary>
        private Button button3;
        /// <summary>
        /// Cancel button, wired to button4_Click.
        /// </summary>
        private Button button4;
        private ListBox m_appImageListBox;
        #endregion

        #region Initialization

        /// <summary>
        /// Constructor
        /// </summary>
        public ImageEditorDialog(string text, IPVcGlobalDataService globalDataSvc)
        {
            // Controls must exist before the constructor body runs; the lists are filled later in
            // the Load handler, not here.
            InitializeComponent();

            this.ShowInTaskbar = false;

            m_globalDataSvc = globalDataSvc;
            // The name is appended straight to the temp path, so the folder is a direct child of
            // it.
            m_productPath = Path.GetTempPath() + "PVcRuntime";
            // The image name currently assigned to the cell; Load uses it to preselect an entry
            // and delete uses it to detect that this image was removed.
            m_text = text;
        }

        /// <summary>
        /// ImageEditorDialog load. All the initializations are done here.
        /// </summary>
        private void ImageEditorDialog_Load(object sender, EventArgs e)
        {
            // Output of the service call; it stays 0 if the service leaves it unchanged, which
            // selects the filtered branch.
            int applicationSeries = 0;
            List<string> imageList = null;
            try
            {
                // Retrieve system images for popular image view
                m_globalDataSvc.GetCurrentApplicationSeries(ref applicationSeries);
                // For series 0 only system image names whose first character code is 65 or higher
                // are kept; any other series gets the full list unfiltered.
                if (applicationSeries == 0)
                {
                    m_globalDataSvc.GetSystemImageList(out imageList);
                    // Indexing elem[0] requires every returned name to have at least one
                    // character.
                    m_sysImageList = imageList.Where(elem => elem[0] >= 65).ToList();
                }
                else
                {
                    m_globalDataSvc.GetSystemImageList(out m_sysImageList);
                }

                // Retrieve application images
                m_globalDataSvc.GetAppImageList(out m_appImageList);
                // Retrieve current application name
                m_globalDataSvc.GetApplicationName(out m_appName);

                // Both lists must be fetched before this point, because the populate helpers copy
                // them into the list boxes and the preselection below searches the list boxes.
                CenterToScreen();

                // Each list box starts with the no-image entry selected, which is then replaced
                // below when the cell's current name is found.
                PopulateSystemImageList(PVcPanelDeviceLibStrRes.NoImage);
                PopulateAppImageList(PVcPanelDeviceLibStrRes.NoImage);

                //Show selected image when this dialog is loaded.
                if (m_sysImageListBox.Items.Contains(m_text))
                {
                    this.m_ImageTabControl.SelectedTab = m_sysImageTabPage;
                    m_sysImageTabPage.BringToFront();
                    m_sysImageListBox.Focus();
                    // Setting SelectedItem raises SelectedIndexChanged, which calls ShowPreview
                    // for the selected tab.
                    m_sysImageListBox.SelectedItem = m_text;
                }
                else if (m_appImageListBox.Items.Contains(m_text))
                {
                    this.m_ImageTabControl.SelectedTab = m_userImageTabPage;
                    m_userImageTabPage.BringToFront();
                    m_appImageListBox.Focus();
                    m_appImageListBox.SelectedItem = m_text;
                }

                this.m_previewPicBox.SizeMode = PictureBoxSizeMode.CenterImage;

            }
            catch (Exception exp)
            {
                // Any failure while loading is reported but does not close the dialog, so it may
                // open with empty or partly filled lists.
                Trace.WriteLine(exp.Message);

                MessageBox.Show("Image Load Error:" + exp.Message, "Error");
            }
        }

        /// <summary>
        /// Helper method to populate system image name list with default images and to select default or no image
        /// </summary>
        /// <param name="selectItem">Image to be selected</param>
        private void PopulateSystemImageList(string selectItem)
        {
            // Rebuilds the list from m_sysImageList with the no-image entry always at index 0; if
            // selectItem is not in the list, no item becomes selected.
            m_sysImageListBox.Items.Clear();
            m_sysImageListBox.Items.Add(PVcPanelDeviceLibStrRes.NoImage);
            m_sysImageListBox.Items.AddRange(m_sysImageList.ToArray());
            m_sysImageListBox.SelectedItem = selectItem;
        }

        /// <summary>
        /// Helper method to populate application image name list and to select default or no image
        /// </summary>
        /// <param name="selectItem">Image to be selected</param>
        private void PopulateAppImageList(string selectItem)
        {
            // Same layout as the system list: the no-image entry first, then every name from
            // m_appImageList in stored order.
            m_appImageListBox.Items.Clear();
            m_appImageListBox.Items.Add(PVcPanelDeviceLibStrRes.NoImage);
            m_appImageListBox.Items.AddRange(m_appImageList.ToArray());
            m_appImageListBox.SelectedItem = selectItem;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The image whose name is to be used for the resultant text cell
        /// </summary>
        public string Result
        {
            get
            {
                // Returns the selected name from the visible tab, or an empty string when nothing
                // is selected, the no-image entry is chosen, or the cell's image was deleted.
                string result = string.Empty;

                // A deletion of the cell's own image overrides any selection; button3_Click clears
                // this flag, so it only takes effect when the dialog closes through Cancel.
                if (m_bResetImage)
                {
                    return string.Empty;
                }

                else
                {
                    //Check whether user-imported images tab is selected or system tab is selected
                    if (this.m_ImageTabControl.SelectedIndex == 0)
                    {
                        if (this.m_appImageListBox.SelectedItem != null && this.m_appImageListBox.SelectedItem.ToString() != string.Empty)
                        {
                            if (this.m_appImageListBox.SelectedItem.ToString() == PVcPanelDeviceLibStrRes.NoImage)
                            {
                                result = string.Empty;
                            }
                            else
                            {
                                result = this.m_appImageListBox.SelectedItem.ToString();
                            }
                        }
                    }

                    else
                    {
                        if (this.m_sysImageListBox.SelectedItem != null && this.m_sysImageListBox.SelectedItem.ToString() != string.Empty)
                        {
                            if (this.m_sysImageListBox.SelectedItem.ToString() == PVcPanelDeviceLibStrRes.NoImage)
                            {
                                result = string.Empty;
                            }
                            else
                            {
                                result = this.m_sysImageListBox.SelectedItem.ToString();
                            }
                        }
                    }
                    return result;
                }
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Button OK
        /// </summary>
        private void button3_Click(object sender, System.EventArgs e)
        {
            // Clearing the flag means OK always reports the current selection, even after the
            // cell's image was deleted.
            m_bResetImage = false;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Button Cancel handler
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            // When the image cannot be found in the image control and is showing red X for missing image file and the cancel button is clicked, 
            // this cannot be dismissed. To resolve this need to recognize only if someone changed the image through the dialog, not if it was previously set.
            if (!m_bResetImage)
            {
                // Cancel normally reports Cancel, but once the cell's image is deleted it reports
                // OK so the caller picks up the empty Result.
                this.DialogResult = DialogResult.Cancel;
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }

           this.Close();

        }

        /// <summary>
        /// Button Import event handler
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            // Flow: pick a file, check it loads as an image, reject it above 800 pixels in either
            // dimension, check its bit depth, then copy it into the application's Images folder
            // and select it.
            OpenFileDialog imgDia = new OpenFileDialog();

            //Multi-extensions filter
            imgDia.Filter = PVcPanelDeviceLibStrRes.PVcImageDialogFilter;

            if (imgDia.ShowDialog() == DialogResult.OK)
            {

                string fullFilePath = imgDia.FileName;

                string file = imgDia.SafeFileName;

                Image image = null;
                try
                {
                    // Loading through a stream that is closed right after decoding leaves the
                    // source file unlocked for the copy below.
                    using (var fs = new FileStream(fullFilePath, FileMode.Open, FileAccess.Read))
                    {
                        image = Image.FromStream(fs);
                    }
                }
                catch (ArgumentException)
                {
                    // The file does not hold a valid image format
                    image = null;
                }

                //If the selected file is not an image, show error message
                if (image == null)
                {
                    MessageBox.Show(PVcPanelDeviceLibStrRes.InvalidImageMsg, PVcPanelDeviceLibStrRes.Error,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return;
                }

                // Enforcing an image size restriction
                if (image.Size.Width > 800 || image.Size.Height > 800)
                {
                    MessageBox.Show(PVcPanelDeviceLibStrRes.ImageSizeExceedMsg, PVcPanelDeviceLibStrRes.Error,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return;
                }

                #region check BitPixel

                // The decoder is chosen from the short file name's extension, while the bytes are
                // read from the full path.
                int bitPixelCount = DeterminePixelValue(file, fullFilePath);

                // -1 is returned when decoding the file for its depth throws.
                if (bitPixelCount == -1)
                {
                    MessageBox.Show(PVcPanelDeviceLibStrRes.ImageFileCorrupt, SystemInfo.CurrentApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return;
                }

                // Depths above 32, such as 48 or 64 bits per pixel, are refused.
                if (bitPixelCount > MaxAllowablePixelDepth)
                {
                    MessageBox.Show(PVcPanelDeviceLibStrRes.ImagePixelDepth, PVcPanelDeviceLibStrRes.Error,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return;
                }
                #endregion

                // Image destination in temporary directory
                string destinedFullFilePath = PVcApplication.GetApplicationTempPath() + m_appName + "\\Images\\" + Path.GetFileName(fullFilePath);

                // An existing file is overwritten only after the user agrees; declining leaves
                // both the file and the list unchanged.
                if (File.Exists(destinedFullFilePath))
                {
                    string message = string.Format(JALROTIX.PanelDeviceLibrary.PVcPanelDeviceLibStrRes.ConfirmOverwriteExistedFileMessage,
                                Path.GetFileName(fullFilePath));

                    if (DialogResult.Yes == MessageBox.Show(message,
                            JALROTIX.PanelDeviceLibrary.PVcPanelDeviceLibStrRes.Confirm,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        // In the overwrite branch the name is not added to m_appImageList again,
                        // only reselected.
                        File.Copy(fullFilePath, destinedFullFilePath, true);
                        PopulateAppImageList(Path.GetFileName(fullFilePath));
                    }
                }
                else
                {
                    // Without the overwrite flag this copy would throw if the file already
                    // existed; the Exists check above handles that case first.
                    File.Copy(fullFilePath, destinedFullFilePath);
                    // The name is added before repopulating so the rebuilt list box contains it
                    // and can select it, which also refreshes the preview.
                    m_appImageList.Add(Path.GetFileName(fullFilePath));

                    PopulateAppImageList(Path.GetFileName(fullFilePath));
                }
            }
        }


        // Counts the number of bits per pixel.
        private int DeterminePixelValue(String File, String FileFullPath)
        {
            // Returns the decoded frame's bits per pixel, or -1 if opening or decoding throws for
            // any reason.
            try
            {
                int bitPixelCount;
                using (Stream imageStreamSource = new FileStream(FileFullPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    #region Decode Image

                    // Decodes if JPEG
                    if (File.EndsWith(ImageTypes.jpg.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        bitPixelCount = IdentifyJPGBitPixel(imageStreamSource);
                    }
                    else if (File.EndsWith(ImageTypes.png.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        bitPixelCount = IdentifyPNGBitPixel(imageStreamSource);
                    }
                    else
                    {
                        bitPixelCount = IdentifyBMPBitPixel(imageStreamSource);
                    }
                    #endregion

                }
                return bitPixelCount;
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc);
                return -1;
            }
        }

        // Identifies the number of bits per pixel for the PNG iamge.
        private int IdentifyPNGBitPixel(Stream imageStreamSource)
        {
            // Decodes if PNG
            var decoder = new PngBitmapDecoder(imageStreamSource, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
            // This BitmapSource is very similar to Bitmaps.
            BitmapSource bitmapSource = decoder.Frames[0];
            // Only the first frame is inspected, so a multi-frame file is judged by that frame
            // alone.
            return GetBitmapSourcePixelDepth(bitmapSource);
        }

        // Identifies the number of bits per pixel for the JPEG iamge.
        private int IdentifyJPGBitPixel(Stream imageStreamSource)
        {
            // Decodes if JPEG
            var decoder = new JpegBitmapDecoder(imageStreamSource, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
            // This BitmapSource is very similar to Bitmaps.
            BitmapSource bitmapSource = decoder.Frames[0];
            return GetBitmapSourcePixelDepth(bitmapSource);
        }

        // Identifies the number of bits per pixel for the BITMAP iamge.
        private int IdentifyBMPBitPixel(Stream imageStreamSource)
        {
            // Decodes if BMP
            var decoder = new BmpBitmapDecoder(imageStreamSource, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
            // This BitmapSource is very similar to Bitmaps.
            BitmapSource bitmapSource = decoder.Frames[0];
            return GetBitmapSourcePixelDepth(bitmapSource);
        }

        // Reads the bits per pixel from the pixel format of the decoded BitmapSource.
        private int GetBitmapSourcePixelDepth(BitmapSource bitmapSource)
        {
            // Depth is read from the decoded frame's own format, e.g. 24 for Bgr24 and 64 for
            // Rgba64.
            var PixelCount = bitmapSource.Format.BitsPerPixel;

            return PixelCount;
        }

        // Gets a GDI bitmap out of a BitmapSource(WPF).
        private System.Drawing.Bitmap GenerateGDIBitmap(BitmapSource bitmapsource)
        {
            // Re-encodes the frame as BMP into memory and builds a GDI+ bitmap from that stream.
            using (var outStream = new MemoryStream())
            {
                BitmapEncoder enc = new BmpBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(bitmapsource));
                enc.Save(outStream);
                return new System.Drawing.Bitmap(outStream);
            }

        }

        /// <summary>
        /// The select index changed on Image tab control. It is used for enable or disable delete button and import button.
        /// </summary>
        private void m_ImageTabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Import and delete act on application images only, so both are disabled on the system
            // tab.
            if (m_ImageTabControl.SelectedIndex == 0)
            {
                m_ImportButton.Enabled = true;
                m_DeleteButton.Enabled = true;
            }
            else
            {
                m_ImportButton.Enabled = false;
                m_DeleteButton.Enabled = false;
            }

            // Refreshes the preview for the newly shown tab; ShowPreview may disable delete again
            // if that tab's selection is the no-image entry.
            this.ShowPreview();
        }

        /// <summary>
        /// The select changed of system image list.
        /// </summary>
        private void m_sysImageListBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Update preview image
            ShowPreview();
        }

        /// <summary>
        /// The select changed of application  image list.
        /// </summary>
        private void m_appImageListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Update preview image
            ShowPreview();
        }

        /// <summary>
        /// When clicked the button of delete, this button is used for selecting from that tab control. 
        /// </summary>
        private void m_DeleteButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the application list is affected; the file is deleted only if it exists and
                // the user confirms.
                if (this.m_appImageListBox.SelectedItem != null)
                {
                    // Should not change the string typed in wording language
                    string imageName = this.m_appImageListBox.SelectedItem.ToString();

                    // Source image in temporary directory
                    string imageFileName = PVcApplication.GetApplicationTempPath() + m_appName + "\\Images\\" + imageName;

                    if (File.Exists(imageFileName))
                    {
                        string message = string.Format(PVcPanelDeviceLibStrRes.ConfirmDeleteFileMessage, imageName);

                        //Prompt delete warning message
                        if (DialogResult.Yes == MessageBox.Show(message, PVcPanelDeviceLibStrRes.Confirm, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                        {
                            File.Delete(imageFileName);
                            this.m_appImageList.Remove(imageName);

                            // Rebuilding with the no-image entry selected clears the preview
                            // through ShowPreview.
                            this.PopulateAppImageList(PVcPanelDeviceLibStrRes.NoImage);
                            // When main image for the text cell have been deleted, set this field from "false" to "true"
                            if (imageName == m_text)
                            {
                                m_bResetImage = true;
                            }
                        }

                    }
                }

            }
            catch (Exception)
            {
            }

        }

        #endregion

        #region Private Helpers

        /// <summary>
        /// Updates the preview for the selected tab: no-image clears it, otherwise a thumbnail path
        /// from the service is used when available, else the image file itself; any failure leaves
        /// the previous preview in place.
        /// </summary>
        private void ShowPreview()
        {
            try
            {
                if (m_ImageTabControl.SelectedIndex == 0)
                {
                    // On the application tab this also sets the delete button state, disabling it
                    // for the no-image entry.
                    if (this.m_appImageListBox.SelectedItem != null && this.m_appImageListBox.SelectedItem.ToString() != string.Empty)
                    {
                        if (this.m_appImageListBox.SelectedItem.ToString() == PVcPanelDeviceLibStrRes.NoImage)
                        {
                            m_previewPicBox.Image = null;

                            this.m_DeleteButton.Enabled = false;
                        }
                        else
                        {
                            this.m_DeleteButton.Enabled = true;

                            // Show app image in thumbnail folder selected.
                            string thumbnailResult = string.Empty;
                            string imageName = this.m_appImageListBox.SelectedItem.ToString();

                            bool bHaveThumbnail = m_globalDataSvc.GetImageThumbnail(imageName, out thumbnailResult);

                            if (bHaveThumbnail && thumbnailResult != string.Empty)
                            {
                                // Service paths use forward slashes; for example "thumbs/a.png"
                                // becomes the product path followed by "\www\thumbs\a.png".
                                thumbnailResult = m_productPath + "\\www\\" + thumbnailResult.Replace("/", "\\");
                            }
                            else
                            {
                                // Without a thumbnail the full image is read from the
                                // application's temp Images folder, the same place import copies
                                // to.
                                thumbnailResult = PVcApplication.GetApplicationTempPath() +
                                 m_appName +
                                 "\\Images\\" + this.m_appImageListBox.SelectedItem.ToString();
                            }

                            using (var fs = new FileStream(thumbnailResult, FileMode.Open, FileAccess.Read))
                            using (var img = Image.FromStream(fs))
                            {
                                // The image is copied into a new Bitmap so the file stream can be
                                // closed; a GDI+ image loaded from a stream needs that stream to
                                // stay open.
                                m_previewPicBox.Image = new System.Drawing.Bitmap(img);
                            }

                        }
                    }
                }
                else
                {
                    if (m_sysImageListBox.SelectedItem != null &&
                        this.m_sysImageListBox.SelectedItem.ToString() != string.Empty)
                    {
                        if (this.m_sysImageListBox.SelectedItem.ToString() == PVcPanelDeviceLibStrRes.NoImage)
                        {
                            m_previewPicBox.Image = null;
                        }
                        else
                        {
                            // Show system image in thumbnail folder selected.
                            string thumbnailResult = string.Empty;
                            string imageName = this.m_sysImageListBox.SelectedItem.ToString();

                            bool bHaveThumbnail = m_globalDataSvc.GetImageThumbnail(imageName, out thumbnailResult);

                            if (bHaveThumbnail && thumbnailResult != string.Empty)
                            {
                                thumbnailResult = m_productPath + "\\www\\" + thumbnailResult.Replace("/", "\\");
                            }
                            else
                            {
                                // System images without a thumbnail are read from the Images
                                // folder under the product path, not from the application folder.
                                thumbnailResult = m_productPath + "\\Images\\" + this.m_sysImageListBox.SelectedItem.ToString();
                            }

                            using (var fs = new FileStream(thumbnailResult, FileMode.Open, FileAccess.Read))
                            using (var img = Image.FromStream(fs))
                            {
                                m_previewPicBox.Image = new System.Drawing.Bitmap(img);
                            }
                        }

                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion 

        #region Windows Form Designer generated code

        /// <summary>
        /// Releases designer components before the base form's own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, applies layout and text from the form's resources and wires every
        /// event handler, including Load, which runs ImageEditorDialog_Load.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ImageEditorDialog));
            this.m_ImageTabControl = new TabControl();
            this.m_userImageTabPage = new TabPage();
            this.m_appImageListBox = new ListBox();
            this.m_sysImageTabPage = new TabPage();
            this.m_sysImageListBox = new ListBox();
            this.m_ImportButton = new Button();
            this.m_DeleteButton = new Button();
            this.m_previewPicBox = new PictureBox();
            this.button3 = new Button();
            this.button4 = new Button();
            this.m_ImageTabControl.SuspendLayout();
            this.m_userImageTabPage.SuspendLayout();
            this.m_sysImageTabPage.SuspendLayout();
            ((ISupportInitialize)(this.m_previewPicBox)).BeginInit();
            this.SuspendLayout();
            // 
            // m_ImageTabControl
            // 
            this.m_ImageTabControl.Controls.Add(this.m_userImageTabPage);
            this.m_ImageTabControl.Controls.Add(this.m_sysImageTabPage);
            resources.ApplyResources(this.m_ImageTabControl, "m_ImageTabControl");
            this.m_ImageTabControl.Name = "m_ImageTabControl";
            this.m_ImageTabControl.SelectedIndex = 0;
            this.m_ImageTabControl.SelectedIndexChanged += new EventHandler(this.m_ImageTabControl_SelectedIndexChanged);
            // 
            // m_userImageTabPage
            // 
            this.m_userImageTabPage.BorderStyle = BorderStyle.Fixed3D;
            this.m_userImageTabPage.Controls.Add(this.m_appImageListBox);
            resources.ApplyResources(this.m_userImageTabPage, "m_userImageTabPage");
            this.m_userImageTabPage.Name = "m_userImageTabPage";
            this.m_userImageTabPage.UseVisualStyleBackColor = true;
            // 
            // m_appImageListBox
            // 
            this.m_appImageListBox.FormattingEnabled = true;
            resources.ApplyResources(this.m_appImageListBox, "m_appImageListBox");
            this.m_appImageListBox.Name = "m_appImageListBox";
            this.m_appImageListBox.SelectedIndexChanged += new EventHandler(this.m_appImageListBox_SelectedIndexChanged);
            // 
            // m_sysImageTabPage
            // 
            this.m_sysImageTabPage.BorderStyle = BorderStyle.Fixed3D;
            this.m_sysImageTabPage.Controls.Add(this.m_sysImageListBox);
            resources.ApplyResources(this.m_sysImageTabPage, "m_sysImageTabPage");
            this.m_sysImageTabPage.Name = "m_sysImageTabPage";
            this.m_sysImageTabPage.UseVisualStyleBackColor = true;
            // 
            // m_sysImageListBox
            // 
            this.m_sysImageListBox.FormattingEnabled = true;
            resources.ApplyResources(this.m_sysImageListBox, "m_sysImageListBox");
            this.m_sysImageListBox.Name = "m_sysImageListBox";
            this.m_sysImageListBox.SelectedIndexChanged += new EventHandler(this.m_sysImageListBox_SelectedIndexChanged);
            // 
            // m_ImportButton
            // 
            resources.ApplyResources(this.m_ImportButton, "m_ImportButton");
            this.m_ImportButton.Name = "m_ImportButton";
            this.m_ImportButton.UseVisualStyleBackColor = true;
            this.m_ImportButton.Click += new EventHandler(this.button1_Click);
            // 
            // m_DeleteButton
            // 
            resources.ApplyResources(this.m_DeleteButton, "m_DeleteButton");
            this.m_DeleteButton.Name = "m_DeleteButton";
            this.m_DeleteButton.UseVisualStyleBackColor = true;
            this.m_DeleteButton.Click += new EventHandler(this.m_DeleteButton_Click);
            // 
            // m_previewPicBox
            // 
            this.m_previewPicBox.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(this.m_previewPicBox, "m_previewPicBox");
            this.m_previewPicBox.Name = "m_previewPicBox";
            this.m_previewPicBox.TabStop = false;
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler(this.button3_Click);
            // 
            // button4
            // 
            resources.ApplyResources(this.button4, "button4");
            this.button4.Name = "button4";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new EventHandler(this.button4_Click);
            // 
            // ImageEditorDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.m_previewPicBox);
            this.Controls.Add(this.m_DeleteButton);
            this.Controls.Add(this.m_ImportButton);
            this.Controls.Add(this.m_ImageTabControl);
            this.Name = "ImageEditorDialog";
            this.Load += new EventHandler(this.ImageEditorDialog_Load);
            this.m_ImageTabControl.ResumeLayout(false);
            this.m_userImageTabPage.ResumeLayout(false);
            this.m_sysImageTabPage.ResumeLayout(false);
            ((ISupportInitialize)(this.m_previewPicBox)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
