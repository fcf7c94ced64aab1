/*
 * Lets a user pick font files for download. A WPF user control binds to a view model that holds
 * the imported font list and the current selection. The import button asks the view model to
 * import a font file, then scrolls the list to its selected item. The OK button closes the hosting
 * window with a true dialog result, but only once a font is selected. Importing skips a small
 * fixed set of file names and names already listed, reads the font families from the copy under
 * the install folder's Fonts directory, and adds one entry naming them.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using System.ComponentModel;
using System.IO;
using System.Drawing.Text;
using System.Collections.ObjectModel;
using System.Drawing;

using JALROTIX.PVcGlobalDataService.Interfaces;
using JALROTIX.PVcValidationUIPackage.Interfaces;
using System.IO.Packaging;
using JALROTIX.CommonLibrary.Runtime;

using VS = Microsoft.VisualStudio.Shell;

namespace JALROTIX.PVcPrjOrgPackage.DownloadFont
{
    /// <summary>
    /// Interaction logic for PVcDownloadFont.xaml
    /// </summary>
    public partial class PVcDownloadFont : UserControl
    {
        public PVcDownloadFont()
        {
            InitializeComponent();

            // One view model is created per control and used as DataContext; GetVM casts
            // DataContext back to it, so assigning a DataContext of another type makes both button
            // handlers throw.
            var vm = new PVcDownloadFontVM();
            DataContext = vm;
        }
      
        internal PVcDownloadFontVM GetVM()
        {
            return (PVcDownloadFontVM)DataContext;
        }

        private void ImportButton_Click(object sender, RoutedEventArgs e)
        {
            GetVM().ImportFont();
            FontListControl.ScrollIntoView(FontListControl.SelectedItem);
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Without a selection the click does nothing and the window stays open.
            if (GetVM().SelectedFont == null)
                return;

            var window = Window.GetWindow(this);
            if (window != null)
            {
                window.DialogResult = true;
                window.Close();
            }
        }
    }

    public class PVcDownloadFontFile
    {
        public string FontFileName { get; set; }
        public string FontNames { get; set; }
    }

    public class PVcDownloadFontVM : INotifyPropertyChanged
    {
        #region Binding Support

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
       
        private ObservableCollection<PVcDownloadFontFile> m_fontList = new ObservableCollection<PVcDownloadFontFile>();
        public ObservableCollection<PVcDownloadFontFile> FontList
        {
            get { return m_fontList; }
            set { 
                    // Replacing the collection raises a notification, while ImportFont adds to the
                    // current collection through the field and relies on the collection's own
                    // change events.
                    m_fontList = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("FontList"));
                    }
                }
        }

        private PVcDownloadFontFile m_selectFont;
        public PVcDownloadFontFile SelectedFont
        {
            get { return m_selectFont; }
            set { 
                // Null is ignored, so once a font is chosen this setter cannot clear the
                // selection, and the download flag is set true on each accepted selection.
                if (value == null)
                    return;

                m_selectFont = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectedFont"));
                }
                
                this.IsDownloadButtonEnabled = m_selectFont!=null ? true : false;
                }
        }

        private bool m_isDowloadButtonEnabled;
        public bool IsDownloadButtonEnabled
        {
            get { return m_isDowloadButtonEnabled; }
            set { m_isDowloadButtonEnabled = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("IsDownloadButtonEnabled"));
                    }
                }
        }

        internal void ImportFont()
        {
            var fileName = string.Empty;
            JALROTIX.CommonLibrary.Designtime.FileImport.FileImport.TryImportFont(out fileName); //import a font file
            
            if (fileName == string.Empty)
                return;
                                
            PVcDownloadFontFile importItem = new PVcDownloadFontFile();
            importItem.FontFileName = System.IO.Path.GetFileName(fileName);

            // The whole returned string is compared against the fixed names, so it matches only
            // when it equals one of them apart from case.
            if (IsSystemFontFile(fileName))
                return;

            bool isNeedImport = true;
            // Entries are matched by file name alone with a case-sensitive comparison; the loop
            // keeps going after a match, which only affects speed.
            foreach (var item in FontList)
            {
                if (item.FontFileName.CompareTo(importItem.FontFileName) == 0)
                {
                    isNeedImport = false;
                }
            }


            if (isNeedImport)
            {
                // The new item becomes the selection before its font names are read, and it is
                // still selected even if no families are found below and it is never added.
                SelectedFont = importItem;

                // The font is read from the Fonts folder under the install folder, not from where
                // the user picked it.
                string font_file_fullpath = JALROTIX.CommonLibrary.Designtime.SystemInfo.GetInstallFolder() + "\\Fonts\\" + fileName;

                //check if there are multiple fonts inside the font file
                PrivateFontCollection pfc = new PrivateFontCollection();
                pfc.AddFontFile(font_file_fullpath);                    

                if (!pfc.Families.Any()) //there are no fonts in this file
                    return;

                //else (if at least one font)
                int count_i = 0;
                // For a file holding families "A" and "B", the first pass gives "A," because 1 <
                // 2, and the second gives "A,B" because 2 is not below 2.
                foreach(System.Drawing.FontFamily family in pfc.Families)
                {
                    importItem.FontNames += family.Name;  //continue adding fonts for same file i.e. "Aerial", "Arial Bold", "Arial Italic" ... 
                                                              //if no more fonts, then add to font list (below)
                    count_i++;
                    if (count_i < pfc.Families.Count())  //if more fonts to add in same file
                    {
                        importItem.FontNames += ","; //continue on same line
                    } 
                }
                m_fontList.Add(importItem);                
            }
        }

        internal bool IsSystemFontFile(string fileName)
        {
            bool result = false;
            // The comparison ignores case, so "ARIAL.TTF" matches the first name, while
            // "arial.otf" matches none.
            string[] systemFileNames = { "arial.ttf", "cour.ttf", "simsun.ttc", "tahoma.ttf" };

            foreach (string systemFileName in systemFileNames)
            {
                //check case insensitive
                result = fileName.Equals(systemFileName, StringComparison.OrdinalIgnoreCase);
                if (result == true)
                    break;
            }

            return result;
        }

    }
}
