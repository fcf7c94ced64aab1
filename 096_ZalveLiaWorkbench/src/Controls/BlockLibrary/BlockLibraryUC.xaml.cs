using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Shell.Interop;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using ZalveLia.Workbench.Wpf.Controls;
using ZalveLia.Workbench.Controls.BlockSelector;
using ZalveLia.Workbench.Internal;

namespace ZalveLia.Workbench.Controls.BlockLibrary
{
    /// <summary>
    /// Interaction logic for BlockLibraryUC.xaml
    /// </summary>
    public partial class BlockLibraryUC : UserControl
    {
        /// <summary>
		/// Initializes a new instance of the BlockLibraryUC class.
        /// </summary>
        public BlockLibraryUC()
        {
            this.InitializeComponent();
            // Setting the context here makes it the DataContext, so the item templates and command
            // bindings resolve against it from the start.
            this.Context = new BlockLibraryContext();
        }

        /// <summary>
        /// Reads back through DataContext, so if a parent or binding replaces DataContext with
        /// another type this returns null and the handlers below would throw.
        /// </summary>
        public BlockLibraryContext Context
        {
            get
            {
                return this.DataContext as BlockLibraryContext;
            }
            set
            {
                this.DataContext = value;
            }
        }

        #region event handlers for Drag-n-drop from blockselectorUC

        /// <summary>
        /// A drag can start from a library block or a toolbox item; blocks travel as their Pou
        /// keyed by the IAcfPou type, toolbox items as their own data object.
        /// </summary>
        private void OnPrepareDrag(object sender, DragDropEventArgs e)
        {
            WbBlockInfo blockInfo = e.ItemData as WbBlockInfo;

            // A WbRenamedBlock wraps a WbBlockInfo, so both are unwrapped to the same block before
            // the drag starts.
            if (blockInfo == null)
            {
                WbRenamedBlock item = e.ItemData as WbRenamedBlock;
                if (item != null)
                {
                    blockInfo = item.BlockInfo;
                }
            }

            if (blockInfo != null)
            {
                System.Windows.DataObject dataObject = new System.Windows.DataObject();
                // Drop targets look the data up by the IAcfPou type, so the key must stay that
                // interface type and not the runtime type of the Pou.
                dataObject.SetData(typeof(ZalveLia.Acf.Control.IAcfPou), blockInfo.Pou);
                System.Windows.DragDrop.DoDragDrop(sender as DependencyObject, dataObject, System.Windows.DragDropEffects.All);
            }
            else if (e.ItemData is ToolBoxItem)
            {
                ToolBoxItem item = (ToolBoxItem)e.ItemData;
                System.Windows.DragDrop.DoDragDrop(sender as DependencyObject, item.DataObject, System.Windows.DragDropEffects.All);
            }
        }

        #endregion

        #region event handlers for double-click from BlockLibraryUc

        /// <summary>
        /// Double-click routes through ApplicationCommands.Open with the clicked item as the
        /// parameter; a block goes to an IWbToolUser editor, a toolbox item to an IVsToolboxUser
        /// editor, and anything else is ignored.
        /// </summary>
        private void Open_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            WbBlockInfo blockInfo = e.Parameter as WbBlockInfo;

            if (blockInfo == null)
            {
                WbRenamedBlock item = e.Parameter as WbRenamedBlock;
                if (item != null)
                {
                    blockInfo = item.BlockInfo;
                }
            }

            // The return keeps a block from also reaching the toolbox path below when the editor
            // implements both interfaces.
            if ((blockInfo != null) && (this.Context.EditorView is IWbToolUser))
            {
                var localView = (IWbToolUser) this.Context.EditorView;
                localView.OnToolDoubleClick(blockInfo.Pou);
                return;
            }

            // Insert "standard" IEC-61131 PlcOpen item in ladder by double click on toolbox item.
            // This cannot be delegated to the toolstrip control because there are consumers of
            // the toolstrip component which doesn't act as a "host" for the toolbox and occur in
            // depending modules. Therefore this can't be done in a generic way.
            if ((e.Parameter is ToolBoxItem) &&
                (this.Context.EditorView is IVsToolboxUser))
            {
                var item = (ToolBoxItem) e.Parameter;
                var vsToolboxUser = (IVsToolboxUser) this.Context.EditorView;
                vsToolboxUser.ItemPicked(item.DataObject);
            }
        }

        #endregion

        private void TextBox_MouseWheel(object sender, MouseWheelEventArgs e)
        {
        }
    }

    /// <summary>
    /// Wraps a toolbox stencil so it shows in the same list as library blocks; the tab name serves
    /// as both its scope level and its category.
    /// </summary>
    public class ToolBoxItem : IBlockVisual
    {
        private readonly ZalveLia.Acf.Core.Authoring.IAcfStencilPart _stencil;
        private readonly Microsoft.VisualStudio.OLE.Interop.IDataObject _dataObject;
        private readonly string _tabName;
        private ImageSource _image;
        private BlockLibraryContext _context;

		public ToolBoxItem(BlockLibraryContext context,
			string tabName,
			ZalveLia.Acf.Core.Authoring.IAcfStencilPart stencil,
			Microsoft.VisualStudio.OLE.Interop.IDataObject dataObject)
        {
        	_context = context;
        	_stencil = stencil;
        	_tabName = tabName;
            _dataObject = dataObject;

            // A stencil without an icon leaves Image null, so the template shows only the name.
            if (_stencil.Icon != null)
            {
                _image = ZalveLia.Workbench.Wpf.Utility.ImageHelper.CreateBitmapSourceFromBitmap(_stencil.Icon);
            }
        }

        public string TabName 
        {
            get { return _tabName; }
        }

        public ZalveLia.Acf.Core.Authoring.IAcfStencilPart Stencil
        {
            get { return _stencil; }
        }

        public Microsoft.VisualStudio.OLE.Interop.IDataObject DataObject
        {
            get { return _dataObject; }
        }

        public string Name
        {
            get { return this.Stencil.Name; }
        }

        public string ToolTipText
        {
            get { return _stencil.ToolTipText; }
        }

        /// <summary>
        /// Toolbox icons are drawn at 16x16, while renamed blocks use 32x32.
        /// </summary>
        public int ImageWidth
        {
            get { return 16; }
        }

        public int ImageHeight
        {
            get { return 16; }
        }

        public string ScopeLevel
        {
            get { return TabName; }
        }

        public string CategoryName
        {
            get { return TabName; }
        }

        public ImageSource Image
        {
            get { return _image; }
        }

        public bool IsGroupExpanded
        {
            // With no context the group is treated as expanded and setting the value does nothing.
            get { return _context == null || _context.GetGroupIsExpanded(this); }
            set
            {
                if (_context != null)
                {
                    _context.SetGroupIsExpanded(this, value);
                }
            }
        }

    }

    /// <summary>
    /// Class that stores data related to the images and text to over ride the standart Editor POU image and display name.
    /// .
    /// </summary>
    public class WbBlockShapeInfo
    {
        #region define system keywords of MLGEShapeSettings.xml
        /// <summary>
        /// Constant string of xml file "MLGEShapeSettings.xml"
        /// </summary>
        public static string XMLFileMLGEShapeSettings = "MLGEShapeSettings.xml";

        /// <summary>
        /// Constant string of element "POUName"
        /// </summary>
        public static string XMLAttribPOUName = "POUName";
        /// <summary>
        /// Constant string of element "DisplayName"
        /// </summary>
        public static string XMLAttribDisplayName = "DisplayName";
        /// <summary>
        /// Constant string of element "Image"
        /// </summary>
        public static string XMLAttribImage = "Image";
        /// <summary>
        /// Constant string of element "Anchor"
        /// </summary>
        public static string XMLAttribAnchor = "Anchor";
        /// <summary>
        /// Constant string of element "EN"
        /// </summary>
        public static string XMLAttribLanguageEN = "EN";
        /// <summary>
        /// Constant string of element "FR"
        /// </summary>
        public static string XMLAttribLanguageFR = "FR";
        /// <summary>
        /// Constant string of element "Key"
        /// </summary>
        public static string XMLAttribKey = "Key";
        /// <summary>
        /// Constant string of element "ToolboxIcon"
        /// </summary>
        public static string XMLAttribToolboxIcon = "ToolboxIcon";
        #endregion

        public static string ImageFolderName = "Images";
        private static string _mlgeSettingsPath = string.Empty;

        /// <summary>
        /// Dictionary list of objects stored in current BlockShapeInfo
        /// </summary>
        static SortedDictionary<string, WbBlockShapeInfo> _blockShapeInfos;

        /// <summary>
        /// BitmapSource of image
        /// </summary>
        ImageSource _wpfImage;

        /// <summary>
        /// Source where to find the images
        /// </summary>
        static string _sourcepath;

        /// <summary>
        /// Gets or sets the name of the POU for the shape information
        /// </summary>
        public string POUName { get; set; }

        /// <summary>
        /// Gets or sets the Image for the shape information
        /// </summary>       
        public System.Drawing.Bitmap Image { get; set; }

        /// <summary>
        /// Gets or sets the anchor for the shape information
        /// </summary>       
        public WbAnchor Anchor { get; set; }

        /// <summary>
        /// Gets or sets the DisplayName for the shape information
        /// </summary>       
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets the source of the images for the POU
        /// </summary>
        public static string SourcePath
        {
            // Computed once on first access and cached for the life of the process; the result is
            // the Images folder beside the executing assembly.
            get
            {
                if (_sourcepath == null)
                {
                    string path = System.IO.Path.GetDirectoryName(
                        System.Reflection.Assembly.GetExecutingAssembly().Location);
                    _sourcepath = System.IO.Path.Combine(path, ImageFolderName);
                }
                return _sourcepath;
            }
        }

        /// <summary>
        /// Gets or sets the file name for the shape information
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Get the image in display
        /// </summary>
        public ImageSource WpfImage
        {
            get
            {
                if (_wpfImage == null)
                {
                    _wpfImage = ZalveLia.Workbench.Wpf.Utility.ImageHelper.CreateBitmapSourceFromBitmap(this.Image);
                }
                return _wpfImage;
            }
        }

        /// <summary>
        /// Constructor of object
        /// </summary>
        public WbBlockShapeInfo()
        {

            this.POUName = string.Empty;
            this.DisplayName = string.Empty;
            this.Anchor = WbAnchor.Middle;
            this.Image = null;
        }

        /// <summary>
        /// Set the anchor
        /// </summary>
        /// <param name="anchor">Anchor of Image</param>
        public void SetAnchor(string anchor)
        {
            // Parsing ignores case, so "middle" and "Middle" both match; an unknown value leaves
            // the default Middle in place.
            string value = anchor.ToString();
            WbAnchor x;
            if (Enum.TryParse(value, true, out x))
            {
                this.Anchor = x;
            }
        }

        /// <summary>
        /// Get the BlockShapeInfoObject
        /// </summary>
        /// <param name="element">element to be used from XML</param>
        /// <returns>Block shape</returns>
        public static WbBlockShapeInfo GetInfoFromXml(System.Xml.Linq.XElement element)
        {
            // Returns null when the element has no POUName attribute, and callers skip such
            // entries. An Anchor is read only when an Image attribute is also present.
            WbBlockShapeInfo bshape = null;

            System.Xml.Linq.XAttribute arrtPovName = element.Attribute(WbBlockShapeInfo.XMLAttribPOUName);
            System.Xml.Linq.XAttribute arrtDisplayName = element.Attribute(WbBlockShapeInfo.XMLAttribDisplayName);
            System.Xml.Linq.XAttribute arrtImage = element.Attribute(WbBlockShapeInfo.XMLAttribImage);
            System.Xml.Linq.XAttribute arrtAnchor = element.Attribute(WbBlockShapeInfo.XMLAttribAnchor);

            if (arrtPovName != null)
            {
                bshape = new WbBlockShapeInfo();
                bshape.POUName = arrtPovName.Value;
                if (arrtImage != null)
                {
                    bshape.FileName = arrtImage.Value;
                    bshape.Image = LoadImage(arrtImage.Value);
                    if (arrtAnchor != null)
                    {
                        bshape.SetAnchor(arrtAnchor.Value);
                    }
                }
                if (arrtDisplayName != null)
                {
                    bshape.DisplayName = arrtDisplayName.Value;
                }
            }
            return bshape;
        }

        /// <summary>
        /// load image file.
        /// </summary>
        /// <param name="imageName">Name of Image to be loaded</param>
        /// <returns>Bitmap</returns>
        private static System.Drawing.Bitmap LoadImage(string imageName)
        {
            System.Drawing.Bitmap bitmap = null;
            // Images are looked up under the settings path joined with the Images folder, for
            // example settings path + "Images" + "start.png".
            string fullImageName = MlgeSettingsPath;

            fullImageName = System.IO.Path.Combine(fullImageName, ImageFolderName, imageName);
            if (System.IO.File.Exists(fullImageName))
            {
                // The Bitmap constructor keeps the file open for the lifetime of the bitmap.
                bitmap = new System.Drawing.Bitmap(fullImageName);
            }
            else
            {
                // A missing image is reported in the output window rather than thrown, and the
                // shape keeps a null Image.
                string msg = string.Format(ZalveLia.Workbench.Globalization.ResBlockLibrary.ErrorMsgInvalidBitmap, imageName);
                ZalveLia.Acf.VsxBase.Utility.VsOutput.PrintToOutputWindow(msg);
            }

            return bitmap;
        }

        /// <summary>
        /// Gets list of paths where to find the settings
        /// </summary>
        /// <returns>Path List</returns>
        public static List<string> GetSettingsPathList()
        {
            // The order of the list matters: a later file overrides entries from an earlier one,
            // so the profile folder is read first, then the library folder, then the log folder.
            List<string> pathList = new List<string>();
            WbBlockShapeInfo.GetSettingsPathListCore(pathList);

            for (int i = 0; i < pathList.Count; i++)
            {
                string s = pathList[i];
                pathList[i] = System.IO.Path.Combine(s, WbBlockShapeInfo.XMLFileMLGEShapeSettings);
            }

            return pathList;
        }

        /// <summary>
        /// Gets the List of paths given by the setup to look after the files
        /// </summary>
        /// <param name="pathList">List of Path to be return</param>
        private static void GetSettingsPathListCore(List<string> pathList)
        {
            string profilePath = ZalveLia.Setup.RegistryUtility.ReadRegistryString(ZalveLia.Setup.Acf.RegistryRootKeyname, "ProfilesDir");
            // The profile folder is added only when the registry value is present and not empty.
            if (!string.IsNullOrEmpty(profilePath))
            {
                pathList.Add(profilePath);
            }

            string libPath = WbBlockShapeInfo.MlgeSettingsPath;
            pathList.Add(libPath);

            pathList.Add(ZalveLia.Setup.Log.LogPath);
        }

        /// <summary>
        /// Gets a dictionary of all the settings that need to be set
        /// </summary>
        public static SortedDictionary<string, WbBlockShapeInfo> BlockShapeInfos
        {
            get
            {
                // The map is built once and cached in a static field, so edits to the settings
                // files take effect only after a restart.
                if (_blockShapeInfos == null)
                {
                    // The sorting needs to be case insensitive otherwise strange behaviors happens.
                    _blockShapeInfos = new SortedDictionary<string, WbBlockShapeInfo>(new WbBlockShapeInfoComparer());
                    List<string> pathList = GetSettingsPathList();

                    foreach (string path in pathList)
                    {
                        GetSettingInfo(path, _blockShapeInfos);
                    }
                }

                return _blockShapeInfos;
            }
        }

        /// <summary>
        /// Files that are missing, malformed or unreadable are skipped without notice; entries from
        /// other files are kept.
        /// </summary>
        private static void GetSettingInfo(string fullFileName, SortedDictionary<string, WbBlockShapeInfo> list)
        {
            if (System.IO.File.Exists(fullFileName))
            {
                try
                {
                    // DTDs are ignored and no resolver is set, so the settings file cannot pull in
                    // external entities.
                    System.Xml.XmlReaderSettings readerSettings = new System.Xml.XmlReaderSettings
                    {
                        DtdProcessing = System.Xml.DtdProcessing.Ignore,
                        XmlResolver = null
                    };
                    System.Xml.Linq.XDocument deviceSettingsDoc;
                    using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(fullFileName, readerSettings))
                    {
                        deviceSettingsDoc = System.Xml.Linq.XDocument.Load(reader);
                    }
                    if (deviceSettingsDoc.Root != null)
                    {
                        System.Xml.Linq.XElement root = deviceSettingsDoc.Root.Element("POUInfos");
                        if (root != null)
                        {
                            foreach (System.Xml.Linq.XElement element in root.Elements("POUInfo"))
                            {
                                WbBlockShapeInfo info = WbBlockShapeInfo.GetInfoFromXml(element);
                                if (info != null)
                                {
                                    string index = info.POUName;
                                    // Because keys compare without regard to case, "Add" and "ADD"
                                    // are the same POU, and the later definition replaces the
                                    // earlier one.
                                    if (list.ContainsKey(index))
                                    {
                                        list.Remove(index);
                                    }
                                    list.Add(index, info);
                                }
                            }
                        }
                    }
                }
                catch (System.Xml.XmlException)
                { }
                catch (System.IO.IOException)
                { }
            }
        }

        /// <summary>
        /// Defines relative path retriever.
        /// </summary>
        public static IWbRelativePathProvider PathProvider;

        /// <summary>
        /// Get the AnchorPath of the MlgeSettings files
        /// </summary>
        private static string MlgeSettingsPath
        {
            get
            {
                // The path is cached after the first successful read; an empty result is not
                // cached, so the provider is asked again next time.
                if (!string.IsNullOrEmpty(_mlgeSettingsPath))
                {
                    return _mlgeSettingsPath;
                }
                // A PathProvider assigned before first use replaces the default provider that uses
                // the assembly folder.
                if (PathProvider == null)
                {
                    PathProvider = new WbPathProvider();
                }

                _mlgeSettingsPath = PathProvider.RelativePath;
                return _mlgeSettingsPath;
            }
        }

        /// <summary>
        /// Class to compare two objects.
        /// </summary>
        private class WbBlockShapeInfoComparer : IComparer<string>
        {
            /// <summary>
            /// Compares two object and return an int
            /// </summary>
            /// <param name="x">First object to be compared</param>
            /// <param name="y">Second object to be compared</param>
            /// <returns>Compared value</returns>
            public int Compare(string x, string y)
            {
                // Uses CaseInsensitiveComparer with the current culture, so the key order depends
                // on the culture.
                return new System.Collections.CaseInsensitiveComparer().Compare(x, y);
            }
        }

        /// <summary>
        /// Interface class for WbPathProvider
        /// </summary>
        private class WbPathProvider : IWbRelativePathProvider
        {
            /// <summary>
            /// Get the Path relative to the assembly.
            /// </summary>
            public string RelativePath
            {
                get
                {
                    if (!string.IsNullOrEmpty(_relativePath))
                    {
                        return _relativePath;
                    }

                    // Keeps the assembly folder with its trailing backslash, for example
                    // C:\\x\\lib.dll gives C:\\x\\.
                    _relativePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                    int lastIndex = _relativePath.LastIndexOf('\\');
                    _relativePath = _relativePath.Remove(lastIndex + 1);

                    return _relativePath;
                }
            }

            private string _relativePath = string.Empty;
        }
    }

    /// <summary>
    /// Defines rename block item.
    /// </summary>
    public class WbRenamedBlock : IBlockVisual
    {
        /// <summary>
        /// Internal block library reference.
        /// </summary>
        private readonly BlockLibraryContext _context;
        private readonly WbBlockInfo _blockInfo;
        private readonly IWbBlockStencil _stencil;
        private readonly System.Windows.Media.Imaging.BitmapSource _image = null;

        /// <summary>
        /// Initializes the rename block instance.
        /// </summary>
        /// <param name="context">The block library context.</param>
        /// <param name="blockInfo">The generic block information.</param>
        /// <param name="stencil">Related generic stencil part.</param>
        public WbRenamedBlock(BlockLibraryContext context, WbBlockInfo blockInfo, IWbBlockStencil stencil)
        {
            _context = context;
            _blockInfo = blockInfo;
            _stencil = stencil;

            // The null check is made on Icon, but the image is built from Icon32.
            if (_stencil.Icon != null)
            {
                _image = ZalveLia.Workbench.Wpf.Utility.ImageHelper.ConvertIconToBitmapSource(stencil.Icon32);
            }
        }

        public IWbBlockStencil Stencil
        {
            get
            {
                return _stencil;
            }
        }

        public WbBlockInfo BlockInfo
        {
            get
            {
                return _blockInfo;
            }
        }


        public string Name
        {
            get
            {
                return this.Stencil.Name;
            }
        }

        public string ScopeLevel
        {
            get
            {
                return this.Stencil.GroupName;
            }
        }

        public string CategoryName
        {
            get
            {
                return this.BlockInfo.CategoryName;
            }
        }

        public ImageSource Image
        {
            get
            {
                return _image;
            }
        }

        /// <summary>
        /// Gets the width of the image.
        /// </summary>
        public int ImageWidth
        {
            get { return 32; }
        }

        /// <summary>
        /// Gets the height of the image.
        /// </summary>
        public int ImageHeight
        {
            get { return 32; }
        }

        public string ToolTipText
        {
            get
            {
                return _stencil.ToolTipText;
            }
        }

        /// <summary>
        /// Gets whether the group that this item belongs to is expanded or not.
        /// </summary>
        public bool IsGroupExpanded
        {
            get { return _context == null || _context.GetGroupIsExpanded(this); }
            set
            {
                if (_context != null)
                {
                    _context.SetGroupIsExpanded(this, value);
                }
            }
        }
    }
}
