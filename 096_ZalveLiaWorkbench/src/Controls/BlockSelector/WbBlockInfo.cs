/*
 * Wraps one POU (IAcfPou) as an item for the block selector, deriving its display name, tooltip,
 * input-argument count, a type code with its localized name, icons, scope and category text. The
 * constructor reads the POU's operator subpart once to set the input fields, while the type code
 * is worked out on first read and kept for the life of the instance. Type icons live in two static
 * dictionaries, one per pixel size, filled on first use and shared by every instance. BlockImage
 * prefers the POU's own image and falls back to the 32-pixel type icon. Group expansion is stored
 * by the optional context, not by this object.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Workbench.Aam.Core.DeviceManagement;
using ZalveLia.Workbench.Controls.BlockLibrary;
using ZalveLia.Workbench.Globalization;
using ZalveLia.Workbench.PluginUtilities;
using ZalveLia.Workbench.Wpf;
using ZalveLia.Workbench.Wpf.Utility;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Interop;
using System.Windows.Media;
using Media = System.Windows.Media.Imaging;

namespace ZalveLia.Workbench.Controls.BlockSelector
{
    [DebuggerDisplay("{FullName}")]
    public class WbBlockInfo : ObservableObject, IBlockVisual
    {
        private readonly IAcfPou _pou;
        private bool _isInputs;
        /// <summary>
        /// Starts at 1 and stays 1 when the POU has no operator subpart, because the constructor
        /// only counts inputs when one is found.
        /// </summary>
        private int _nbInputs = 1;
        /// <summary>
        /// Unknown marks "not yet computed"; once ItemType runs it stores a value other than
        /// Unknown, so the mapping is done only once per instance.
        /// </summary>
        private TYPEenum _itemType = TYPEenum.Unknown;
        /// <summary>
        /// Shared by all instances and filled on the first read of ItemTypeImages32; null until
        /// then.
        /// </summary>
        private static Dictionary<TYPEenum, ImageSource> _itemTypeImages32;
        private readonly IWbBlockInfoContext _context;
        private static Dictionary<TYPEenum, ImageSource> _itemTypeImages24;
        private readonly WbPouAdditionalInfo _pouAdditionalInfo;

        /// <summary>
        /// Leaves IsInputs false and NbInputs at 1 when no IAcfOperator subpart exists; the
        /// additional info is built afterwards in every case.
        /// </summary>
        public WbBlockInfo(IAcfPou pou, IWbBlockInfoContext context)
        {
            _pou = pou;
            _context = context;
            IAcfOperator operation = AcfPart.FindSubpart<IAcfOperator>(pou);
            if (operation != null)
            {
                // Counts only variables of kind InputArgument; for example, an operator with two
                // inputs and one output gives 2.
                NbInputs = operation.Variables.Where(v => v.Kind == AcfVariableKind.InputArgument)
                    .Count();
                // Whether inputs are editable is decided from the POU name alone, not from the
                // variables just counted.
                IsInputs = PouUtilities.CanEditPouInputArguments(pou.Name);
                if (IsInputs)
                {
                    var inputs = operation.Variables.Where(v => v.Kind == AcfVariableKind.InputArgument)
                    .ToList();
                    NbInputs = inputs.Count;
                }
            }
            // Supplies DisplayName for Name and WpfImage for BlockImage, so both depend on this
            // object built from the same POU.
            _pouAdditionalInfo = new WbPouAdditionalInfo(pou);
        }

        public IWbBlockInfoContext Context
        {
            get { return _context; }
        }

        public override string ToString()
        {
            return this.Name;
        }
        public IAcfPou Pou
        {
            get { return this._pou; }
        }

        public string FullName
        {
            get { return Pou.FullName; }
        }

        public string Name
        {
            get
            {
                return _pouAdditionalInfo.DisplayName;
            }
        }

        public ImageSource Image
        {
            get
            {
                return BlockImage;
            }
        }

        /// <summary>
        /// Fixed at 32 to match the 32-pixel type icons; when BlockImage comes from the POU's own
        /// image, its size is not set here.
        /// </summary>
        public int ImageWidth
        {
            get
            {
                return 32;
            }
        }

        public int ImageHeight
        {
            get
            {
                return 32;
            }
        }

        public string ToolTipText
        {
            get
            {
                // Uses the raw Pou.Name rather than the display name, with the comment on the next
                // line; an empty comment leaves a trailing line break.
                return Pou.Name + System.Environment.NewLine + Pou.Comment;
            }
        }

        public bool IsInputs
        {
            get { return this._isInputs; }
            set
            {
                // Raises a change notification only when the value really changes, so setting the
                // same value again is silent.
                if (this._isInputs != value)
                {
                    this._isInputs = value;
                    this.NotifyPropertyChanged(() => IsInputs);
                }
            }
        }


        public int NbInputs
        {
            get { return this._nbInputs; }
            set
            {
                if (this._nbInputs != value)
                {
                    this._nbInputs = value;
                    this.NotifyPropertyChanged(() => NbInputs);
                }
            }
        }

        /// <summary>
        /// Maps Kind and Category to a type code, with IFU as the default for any kind not listed.
        /// For example, Composite with Sequential gives QCB and Composite with any other category
        /// gives QBF. The result is cached, so later changes to Pou.Kind or Pou.Category are not
        /// reflected.
        /// </summary>
        public TYPEenum ItemType
        {
            get
            {
                if (_itemType == TYPEenum.Unknown)
                {
                    TYPEenum type = TYPEenum.IFU;
                    switch (Pou.Kind)
                    {
                        case AcfPouKind.Alarm:
                            type = TYPEenum.AFB;
                            break;
                        case AcfPouKind.Composite:
                            if (Pou.Category == AcfPouCategory.Sequential)
                            {
                                type = TYPEenum.QCB;
                            }
                            else
                                type = TYPEenum.QBF;
                            break;
                        case AcfPouKind.CompositeFunction:
                            type = TYPEenum.QCF;
                            break;
                        case AcfPouKind.Function:

                            // A Function with a Category other than Standard, ZalveLia,
                            // UserDefined or Sequential keeps the IFU default. For example, the
                            // same applies to a FunctionBlock, which then shows as IFU and not
                            // IFB.
                            if (Pou.Category == AcfPouCategory.Standard)
                                type = TYPEenum.SFU;
                            else if (Pou.Category == AcfPouCategory.ZalveLia || Pou.Category == AcfPouCategory.UserDefined)
                                type = TYPEenum.IFU;
                            else if (Pou.Category == AcfPouCategory.Sequential)
                                type = TYPEenum.CFU;
                            break;
                        case AcfPouKind.FunctionBlock:
                            // As with Function, a category other than the three tested leaves the
                            // IFU default, so such a FunctionBlock reports IFU.
                            if (Pou.Category == AcfPouCategory.Standard)
                                type = TYPEenum.SFB;
                            else if (Pou.Category == AcfPouCategory.ZalveLia || Pou.Category == AcfPouCategory.UserDefined)
                                type = TYPEenum.IFB;
                            else if (Pou.Category == AcfPouCategory.Sequential)
                                type = TYPEenum.CFB;
                            break;
                        case AcfPouKind.Operator:
                            type = TYPEenum.OPE;
                            break;
                    }
                    _itemType = type;
                }
                return _itemType;
            }
        }

        public string ItemTypeName
        {
            get
            {
                // Each code gets its own resource string; any value not listed, including Unknown,
                // falls to ItemType_Other.
                switch (ItemType)
                {
                    case TYPEenum.IFU:
                        return ResBlockSelector.ItemType_IFU;
                    case TYPEenum.IFB:
                        return ResBlockSelector.ItemType_IFB;
                    case TYPEenum.SFU:
                        return ResBlockSelector.ItemType_SFU;
                    case TYPEenum.SFB:
                        return ResBlockSelector.ItemType_SFB;
                    case TYPEenum.OPE:
                        return ResBlockSelector.ItemType_OPE;
                    case TYPEenum.QBF:
                        return ResBlockSelector.ItemType_QBF;
                    case TYPEenum.QCF:
                        return ResBlockSelector.ItemType_QCF;
                    case TYPEenum.CFU:
                        return ResBlockSelector.ItemType_CFU;
                    case TYPEenum.CFB:
                        return ResBlockSelector.ItemType_CFB;
                    case TYPEenum.QCB:
                        return ResBlockSelector.ItemType_QCB;
                    case TYPEenum.DAT:
                        return ResBlockSelector.ItemType_DAT;
                    case TYPEenum.AFB:
                        return ResBlockSelector.ItemType_AFB;

                    default:
                        return ResBlockSelector.ItemType_Other;
                }
            }
        }
        /// <summary>
        /// With no context the group reads as expanded and writes are ignored.
        /// </summary>
        public bool IsGroupExpanded
        {
            get
            {
                return Context == null || Context.GetGroupIsExpanded(this);
            }
            set
            {
                if (Context != null)
                {
                    Context.SetGroupIsExpanded(this, value);
                }
            }
        }

        /// <summary>
        /// Values are typed as object because a shared resource may be an Icon or a Bitmap;
        /// InitImages sorts them out by runtime type.
        /// </summary>
        private static IEnumerable<KeyValuePair<TYPEenum, object>> Images
        {
            get
            {
                yield return new KeyValuePair<TYPEenum, object>(TYPEenum.IFU, SharedResources.IFU);
                yield return new KeyValuePair<TYPEenum, object>(TYPEenum.IFB, SharedResources.IFB);
                yield return new KeyValuePair<TYPEenum, object>(TYPEenum.SFU, SharedResources.SFU);
                yield return new KeyValuePair<TYPEenum, object>(TYPEenum.SFB, SharedResources.SFB);
                yield return new KeyValuePair<TYPEenum, object>(TYPEenum.OPE, SharedResources.OPE);
                yield return new KeyValuePair<TYPEenum, object>(TYPEenum.QBF, SharedResources.QBF);
                yield return new KeyValuePair<TYPEenum, object>(TYPEenum.QCF, SharedResources.QCF);
                yield return new KeyValuePair<TYPEenum, object>(TYPEenum.CFU, SharedResources.CFU);
                yield return new KeyValuePair<TYPEenum, object>(TYPEenum.CFB, SharedResources.CFB);
                yield return new KeyValuePair<TYPEenum, object>(TYPEenum.QCB, SharedResources.QCB);
                yield return new KeyValuePair<TYPEenum, object>(TYPEenum.DAT, SharedResources.DAT);
                yield return new KeyValuePair<TYPEenum, object>(TYPEenum.AFB, SharedResources.AFB);
            }
        }

        /// <summary>
        /// Icons are scaled to size by size, while bitmaps are converted at their own size and
        /// ignore size. An entry that is neither type is skipped, so a later lookup for that code
        /// returns null.
        /// </summary>
        private static Dictionary<TYPEenum, ImageSource> InitImages(int size)
        {
            Dictionary<TYPEenum, ImageSource> images = new Dictionary<TYPEenum, ImageSource>();
            foreach (var kvp in Images)
            {
                Icon icon = kvp.Value as Icon;
                Bitmap bmp = kvp.Value as Bitmap;
                if (icon != null)
                    images.Add(kvp.Key, ConvertIcon_To_WPF(icon, size));
                else if (bmp != null)
                    images.Add(kvp.Key, ImageHelper.CreateBitmapSourceFromBitmap(bmp));
            }
            return images;
        }

        private static Dictionary<TYPEenum, ImageSource> ItemTypeImages24
        {
            get
            {
                // Built on first read only; afterwards the same dictionary is returned.
                if (_itemTypeImages24 == null)
                {
                    _itemTypeImages24 = InitImages(24);
                }
                return _itemTypeImages24;
            }
        }

        private static Dictionary<TYPEenum, ImageSource> ItemTypeImages32
        {
            get
            {
                if (_itemTypeImages32 == null)
                {
                    _itemTypeImages32 = InitImages(32);
                }
                return _itemTypeImages32;
            }
        }

        /// <summary>
        /// Returns null for a null icon. The whole icon image is scaled to size x size; for
        /// example, size 24 gives a 24 x 24 image.
        /// </summary>
        public static Media.BitmapSource ConvertIcon_To_WPF(Icon icon, int size)
        {
            Media.BitmapSource result = null;
            if (icon != null)
            {
                result = Imaging.CreateBitmapSourceFromHIcon(
                  icon.Handle,
                  System.Windows.Int32Rect.Empty,
                  Media.BitmapSizeOptions.FromWidthAndHeight(size, size));
            }
            return result;
        }

        public ImageSource ItemTypeImage24
        {
            get
            {
                ImageSource result;
                // TryGetValue leaves result null when the type has no entry, so a missing icon
                // yields null rather than an exception.
                ItemTypeImages24.TryGetValue(ItemType, out result);
                return result;
            }
        }

        public ImageSource ItemTypeImage
        {
            get
            {
                ImageSource result;
                ItemTypeImages32.TryGetValue(ItemType, out result);
                return result;
            }
        }

        public ImageSource BlockImage
        {
            get
            {
                ImageSource pouImage = _pouAdditionalInfo.WpfImage;
                // The POU's own image wins; only when it is null does the 32-pixel type icon from
                // ItemTypeImage appear.
                return pouImage ?? ItemTypeImage;
            }
        }

        /// <summary>
        /// Standard POUs always get the standard category label, whatever their parent is.
        /// Otherwise the parent symbolic element is used: if it carries a non-empty CatalogId and
        /// has a parent of its own, the result joins that grandparent's full name and the id, for
        /// example "A.B" and "C" give "A.B.C". Failing that, the parent's full name is returned,
        /// and a POU without a symbolic parent gives an empty string.
        /// </summary>
        public string ScopeLevel
        {
            get
            {
                if (Pou.Category == AcfPouCategory.Standard)
                    return ResBlockLibrary.StandardCategory;

                IAcfSymbolicElement parent = Pou.Parent as IAcfSymbolicElement;
                if (parent != null)
                {
                    IWbDeviceCustomInfo deviceCustomInfo = parent as IWbDeviceCustomInfo;
                    if (deviceCustomInfo != null)
                    {
                        string catalogId = deviceCustomInfo.GetDeviceCustomInfoValue("CatalogId");
                        if (!string.IsNullOrEmpty(catalogId) && parent.ParentSymbolicElement != null)
                            return string.Format("{0}.{1}", parent.ParentSymbolicElement.FullName, catalogId);
                    }
                    return parent.FullName;
                }
                return string.Empty;
            }
        }

        public string CategoryName
        {
            get
            {
                // Reads a GroupName property by reflection on the POU's runtime type, public or
                // not, since IAcfPou exposes no such member here. A missing property, a null value
                // or an empty string all fall back to the Unknown label.
                PropertyInfo pi = Pou.GetType().GetProperty("GroupName",
                    System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                if (pi != null)
                {
                    object value = pi.GetValue(Pou, null);
                    if (value != null && !string.IsNullOrEmpty(value.ToString()))
                        return value.ToString();
                }
                return ResBlockLibrary.Unknown;
            }
        }


    }
}
