/*
 * Backs an image picker: it builds one observable list of selectable symbols, lets the user import
 * or delete application images, and tracks the selected symbol and whether deleting it is allowed.
 * InitSymbolCategoriesInfo must run first, because it creates the shared empty entry and reads the
 * application name that refresh and import use to build paths. The list holds that empty entry,
 * then the application's own images under the User category, then built-in images described in an
 * embedded XML resource with localized category names. Import checks a picked file with GDI+ and
 * WPF decoders, copies it into the application's image folder and tells the global data service.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Xml.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Linq;
using JALROTIX.CommonLibrary.Runtime.ApplicationManager;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.PVcGlobalDataService.Interfaces;
using System.IO;

namespace JALROTIX.PanelDeviceLibrary.Designtime
{
    /// <summary>
    /// Raises PropertyChanged for SelectedSymbol, SymbolList and IsDeleteButtonEnabled so that a
    /// bound view stays in step with the list and the selection.
    /// </summary>
    public class SymbolCategoriesVM : INotifyPropertyChanged
    {
        private readonly IPVcGlobalDataService m_globalDataSvc = null;

        private readonly string m_productPath;

        private String m_appName;

        /// <summary>
        /// Import rejects any image whose decoded pixel format uses more bits than this. For
        /// example, a 64-bit Rgba64 PNG is refused, while a 32-bit Bgra32 one passes.
        /// </summary>
        private const int MaxAllowablePixelDepth = 32;

        private static readonly string User = PVcPanelDeviceLibStrRes.User;
        /// <summary>
        /// Shared empty entry with an empty title. It stays in the list across refreshes and is the
        /// fallback selection. Its empty title keeps the delete button disabled while it is
        /// selected.
        /// </summary>
        private SymbolInfo m_symbolNone;

        private SymbolInfo m_selectSymbol;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Only stores the service and the install folder. The list stays empty until
        /// InitSymbolCategoriesInfo is called.
        /// </summary>
        public SymbolCategoriesVM(IPVcGlobalDataService globalDataSvc)
        {
            m_globalDataSvc = globalDataSvc;
            m_productPath = SystemInfo.GetInstallFolder();
        }

        /// <summary>
        /// Fills the list in a fixed order: the empty entry, the application images, then the
        /// built-in symbols from the embedded XML. Call it once, because it appends without
        /// clearing.
        /// </summary>
        public void InitSymbolCategoriesInfo()
        {
            try
            {
                List<String> appImageList;
                // Both values come back through out parameters. m_appName is kept so that
                // RefreshAppImageList and ImportImage can build the same image paths.
                m_globalDataSvc.GetAppImageList(out appImageList);
                m_globalDataSvc.GetApplicationName(out m_appName);


                // Added first so it heads the list. It shares the User category, so
                // RefreshAppImageList has to skip it by reference.
                m_symbolNone = new SymbolInfo() { Title = "", Category = User, Picture = m_productPath + @"\Images\none.bmp" };
                m_symbolList.Add(m_symbolNone);

                // user major
                var appSymbols = appImageList.Select(p => new SymbolInfo()
                {
                    Title = p,
                    Picture = PVcApplication.GetApplicationTempPath() + m_appName + @"\Images\" + p,
                    Category = User
                });

                // appSymbols is a deferred query, so each SymbolInfo and its bitmap is created
                // only while this loop enumerates it.
                foreach (var panelSymbol in appSymbols)
                {
                    m_symbolList.Add(panelSymbol);
                }

                // load xml resource
                Assembly _assembly = Assembly.GetAssembly(typeof(ImageEditorCategories));
                XDocument xDoc = XDocument.Load(_assembly.GetManifestResourceStream("JALROTIX.PanelDeviceLibrary.Designtime.ImageEditorCategories.SymbolInfo.xml"));


                // Each SymbolInfo element supplies a file name as Title. That name serves both as
                // the display title and as the file under the install folder's Images directory.
                var result = from xElm in
                xDoc.Descendants("SymbolInfo")
                             let imageInfo = xElm
                             let title = (string)imageInfo.Element("Title")
                             let category = (string)imageInfo.Element("Category")
                             select new SymbolInfo
                             {
                                 Title = title,
                                 Category = category,
                                 Picture = m_productPath + @"\Images\" + title
                             };

                foreach (var panelSymbol in result)
                {
                    // Replaces the raw category title with its text for the current UI culture.
                    // For example, under de-DE it uses the de-DE child element of the matching
                    // CategoryInfo.
                    panelSymbol.Category = GetCategoryDisplayLLName(xDoc, panelSymbol.Category, CultureInfo.CurrentUICulture);
                    m_symbolList.Add(panelSymbol);
                }
            }
            catch (Exception ex)
            {
                // Any failure stops loading here, including a missing resource or a category with
                // no CategoryInfo entry. Entries added before the failure stay in the list.
                MessageBox.Show("Image Load Error:" + ex.Message, "Error");
            }
        }

        public void RefreshAppImageList()
        {
            // Walks backwards so that RemoveAt does not shift indices still to be visited. It
            // removes every User entry except the shared empty one. The re-read images are then
            // appended after the built-in symbols.
            for (int index = m_symbolList.Count - 1; index >= 0; --index)
            {
                if (m_symbolList[index].Category == User && m_symbolList[index] != m_symbolNone)
                {
                    m_symbolList.RemoveAt(index);
                }
            }

            List<String> appImageList;
            m_globalDataSvc.GetAppImageList(out appImageList);
            // Re-read because the application name is part of each image path.
            m_globalDataSvc.GetApplicationName(out m_appName);

            var appSymbols = appImageList.Select(p => new SymbolInfo()
            {
                Title = p,
                Picture = PVcApplication.GetApplicationTempPath() + m_appName + @"\Images\" + p,
                Category = User
            });

            foreach (var panelSymbol in appSymbols)
            {
                m_symbolList.Add(panelSymbol);
            }
        }

        /// <summary>
        /// Finds the first CategoryInfo whose Title attribute equals categoryTitle and returns the
        /// text of its child element named after the culture, such as en-US. With no such child it
        /// returns categoryTitle unchanged. With no matching CategoryInfo, First throws, and the
        /// caller's catch reports the error.
        /// </summary>
        private string GetCategoryDisplayLLName(XDocument xDoc, string categoryTitle, CultureInfo cultureInfo)
        {
            var lcName = cultureInfo.Name;

            var xeCategoryInfos = from xEle in xDoc.Descendants("CategoryInfo")
                                  let title = (String)xEle.Attribute("Title")
                                  where title == categoryTitle
                                  select xEle.Element(lcName);

            var xeCategoryInfo = xeCategoryInfos.First();
            if (xeCategoryInfo == null)
            {
                return categoryTitle;
            }

            return xeCategoryInfo.Value;
        }

        public SymbolInfo SelectedSymbol
        {
            get { return m_selectSymbol; }
            set
            {
                // A null assignment is ignored, so the previous selection and button state stay as
                // they were.
                if (value == null)
                {
                    return;
                }
                m_selectSymbol = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectedSymbol"));
                }
                // Delete is enabled only for User images with a non-empty title, which rules out
                // the shared empty entry.
                IsDeleteButtonEnabled = m_selectSymbol.Category == User && m_selectSymbol.Title.Length > 0;

            }
        }

        private ObservableCollection<SymbolInfo> m_symbolList = new ObservableCollection<SymbolInfo>();

        public ObservableCollection<SymbolInfo> SymbolList
        {
            get { return m_symbolList; }
            set
            {
                m_symbolList = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SymbolList"));
                }
            }
        }

        private bool m_isDeleteButtonEnabled = false;
        public bool IsDeleteButtonEnabled
        {
            get
            {
                return m_isDeleteButtonEnabled;
            }
            set
            {
                m_isDeleteButtonEnabled = value;
                if(PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IsDeleteButtonEnabled"));
                }
            }
        }


        /// <summary>
        /// Lets the user pick an image file and rejects it if its name matches a built-in symbol or
        /// it fails validation. Each rejection shows an error and returns before anything is
        /// copied. Otherwise the file is copied into the application image folder and its entry is
        /// selected.
        /// </summary>
        internal void ImportImage()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = PVcPanelDeviceLibStrRes.PVcImageDialogFilter;
            if (ofd.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            string fullPathFileName = ofd.FileName;
            string file = ofd.SafeFileName;

            // Only titles outside the User category block the import. A name already used by an
            // application image goes to the overwrite path below instead.
            for (int index = 0; index < m_symbolList.Count; index++)
            {
                if (m_symbolList[index].Category != User && m_symbolList[index].Title == file)
                {
                    MessageBox.Show(PVcPanelDeviceLibStrRes.NotAllowImportSameNameFile, SystemInfo.CurrentApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            #region 1. Validating image

              System.Drawing.Image sourceImage = null;
                // Image.FromStream throws ArgumentException for data it cannot read as an image.
                // That exception becomes null here and is reported as an invalid image.
                using (var stream = new FileStream(fullPathFileName, FileMode.Open, FileAccess.Read))
                {
                    try
                    {
                        sourceImage = System.Drawing.Image.FromStream(stream);
                    }
                    catch (ArgumentException)
                    {
                        sourceImage = null;
                    }
                }

                if (sourceImage == null)
                {
                    MessageBox.Show(PVcPanelDeviceLibStrRes.InvalidImageMsg, SystemInfo.CurrentApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The maximum image size is 800x800 pixels
                if ((sourceImage.Size.Width > 800) || (sourceImage.Size.Height > 800))
                {
                    MessageBox.Show(PVcPanelDeviceLibStrRes.ImageSizeExceedMsg, SystemInfo.CurrentApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // This is the Colour Depth
                int bitsPixel = DeterminePixelValue(file, fullPathFileName);
                // -1 means the WPF decoder chosen by extension could not read the file, even
                // though GDI+ loaded it above.
                if (bitsPixel == -1)
                {
                    MessageBox.Show(PVcPanelDeviceLibStrRes.ImageFileCorrupt, SystemInfo.CurrentApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (bitsPixel > MaxAllowablePixelDepth)
                {
                    MessageBox.Show(PVcPanelDeviceLibStrRes.ImagePixelDepth, SystemInfo.CurrentApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                
            #endregion

            // Built the same way as the paths in InitSymbolCategoriesInfo and RefreshAppImageList.
            // This lets the Picture comparison below find an existing entry for the same file.
            string destFile = PVcApplication.GetApplicationTempPath() + m_appName + @"\Images\" + Path.GetFileName(fullPathFileName);
            if (File.Exists(destFile))
            {
                string message = String.Format(PVcPanelDeviceLibStrRes.ConfirmOverwriteExistedFileMessage, Path.GetFileName(fullPathFileName));
                if (MessageBox.Show(message, PVcPanelDeviceLibStrRes.Confirm,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Overwrites only on Yes. In either case the entry below is looked up and
                    // selected.
                    File.Copy(fullPathFileName, destFile, true);
                }

                var existedSymbols = from s in m_symbolList
                                     where s.Picture == destFile
                                     select s;
                SymbolInfo si = existedSymbols.FirstOrDefault();
                if (si != null)
                {
                    // Reassigning the same path still runs the Picture setter, which reloads the
                    // bitmap from disk so the list shows the current file content.
                    si.Picture = destFile;
                }
                else
                {
                    si = new SymbolInfo()
                    {
                        Category = User,
                        Picture = destFile,
                        Title = Path.GetFileName(fullPathFileName)
                    };
                    m_symbolList.Add(si);
                }

                SelectedSymbol = si;
            }
            else
            {
                // Copies without overwrite, since File.Exists has just reported the destination
                // absent.
                File.Copy(fullPathFileName, destFile);

                SymbolInfo si = new SymbolInfo()
                {
                    Category = User,
                    Picture = destFile,
                    Title = Path.GetFileName(fullPathFileName)
                };
                m_symbolList.Add(si);
                SelectedSymbol = si;
            }

            // Reached from both branches, so the service is told after every import that gets past
            // validation.
            m_globalDataSvc.SetAppModifiedWhenImageCountChange();
            
        }

        /// <summary>
        /// Chooses a WPF decoder by file extension. Names ending in jpg or png get their own
        /// decoder, and any other name is read as BMP. Any exception while opening or decoding
        /// returns -1.
        /// </summary>
        private int DeterminePixelValue(string file, String fileFullPath)
        {
            try
            {
                int pixelSize;
                using (Stream imageStreamSource = new FileStream(fileFullPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    if (file.EndsWith(ImageTypes.jpg.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        pixelSize = IdentifyJPGBitPixel(imageStreamSource);
                    }
                    else if (file.EndsWith(ImageTypes.png.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        pixelSize = IdentifyPNGBitPixel(imageStreamSource);
                    }
                    else
                    {
                        pixelSize = IdentifyBMPBitPixel(imageStreamSource);
                    }
                }
                return pixelSize;
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc);
                return -1;
            }
        }
        private int IdentifyPNGBitPixel(Stream imageStreamSource)
        {
            // PreservePixelFormat keeps the file's own format, so the depth check sees its real
            // bits per pixel rather than a converted value. Only the first frame is examined.
            PngBitmapDecoder decoder = new PngBitmapDecoder(imageStreamSource,
                BitmapCreateOptions.PreservePixelFormat,
                BitmapCacheOption.Default);

            // This is the Colour Depth
            BitmapSource curFrame = decoder.Frames[0];

            int pixelSize = GetBitmapSourcePixelDepth(curFrame);
            return pixelSize;
        }
        private int IdentifyJPGBitPixel(Stream imageStreamSource)
        {
            // Same approach as the PNG case: the file's own pixel format, first frame only.
            JpegBitmapDecoder decoder = new JpegBitmapDecoder(imageStreamSource,
                BitmapCreateOptions.PreservePixelFormat,
                BitmapCacheOption.Default);

            // This is the Colour Depth
            BitmapSource curFrame = decoder.Frames[0];

            int pixelSize = GetBitmapSourcePixelDepth(curFrame);
            return pixelSize;
        }
        private int IdentifyBMPBitPixel(Stream imageStreamSource)
        {
            // Same as the PNG and JPEG cases. Unreadable data makes the decoder throw, which
            // DeterminePixelValue turns into -1.
            BmpBitmapDecoder decoder = new BmpBitmapDecoder(imageStreamSource,
                BitmapCreateOptions.PreservePixelFormat,
                BitmapCacheOption.Default);

            // This is the Colour Depth
            BitmapSource curFrame = decoder.Frames[0];
            int pixelSize = GetBitmapSourcePixelDepth(curFrame);
            return pixelSize;
        }
        private int GetBitmapSourcePixelDepth(BitmapSource bitmapSource)
        {
            // Returns bits per pixel of the decoded frame's own format, e.g. 24 for Bgr24 and 64
            // for Rgba64.
            int bypp = bitmapSource.Format.BitsPerPixel;
            return bypp;
        }

        private System.Drawing.Bitmap GenerateGDIBitmap(BitmapSource bitmapsource)
        {
            System.Drawing.Bitmap gdibitmap;
            using (var outStream = new System.IO.MemoryStream())
            {
                BitmapEncoder enc = new BmpBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(bitmapsource));
                enc.Save(outStream);
                gdibitmap = new System.Drawing.Bitmap(outStream);
            }
            return gdibitmap;
        }

        /// <summary>
        /// Expects a selected symbol, since m_selectSymbol stays null until SelectedSymbol is first
        /// set. It does nothing if the file is already gone. Otherwise it asks for confirmation,
        /// removes the entry, selects the empty entry and deletes the file.
        /// </summary>
        internal void DeleteImage()
        {
            // Image Path Information Needed for File Access
            string currentImagePath = m_selectSymbol.Picture;

            if (!File.Exists(currentImagePath))
            {
                // Do not attempt to Delete an File that does not exist
                return;
            }

            // Confirm Image Deletion
            string message = String.Format(PVcPanelDeviceLibStrRes.ConfirmDeleteFileMessageAndUpdate, m_selectSymbol.Title);
            if (MessageBox.Show(message, PVcPanelDeviceLibStrRes.Confirm, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            //Refresh for DisplayList
            m_symbolList.Remove(m_selectSymbol);
            // Selecting the empty entry also disables the delete button, because its title is
            // empty.
            SelectedSymbol = m_symbolNone;

            //delete the original file.
            File.Delete(currentImagePath);

            // Called only after a confirmed deletion; an early return above leaves the application
            // unmarked.
            m_globalDataSvc.SetAppModifiedWhenImageCountChange();

        }

        /// <summary>
        /// Matches on Title, which is a file name, not a full path. With no match the empty entry
        /// is selected, so the selection is never left stale.
        /// </summary>
        internal void SetLastSelectImagePath(string lastSelectImagePath)
        {
            foreach (var selectSymbol in m_symbolList)
            {
                if (selectSymbol.Title == lastSelectImagePath)
                {
                    SelectedSymbol = selectSymbol;
                    return;
                }
            }
            SelectedSymbol = m_symbolNone;
        }
    }
}
