/*
 * Wraps one stencil part as a toolbox instruction whose Name is the text after the last dot of the
 * part's help link. That Name then keys every lookup the class makes: display name, search
 * keywords, tooltip and themed image. The constructor stores the part and runs Initialize once.
 * Initialize fills these properties and packs the part into an OleDataObject, which is used both
 * for drag and drop and for AddInstructionOnEditor. Theme changes re-run SetImage, which picks
 * between the part's own icon and a lazily built set of Logix-theme images shared by all
 * instances.
 */
namespace SELDALOR.Micro800.InstructionLibrary
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Linq;

    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Core.Shell;

    using SELDALOR.DisplayThemeManagerService;

    using Microsoft.VisualStudio.OLE.Interop;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;

    using DataObject = System.Windows.Forms.DataObject;
    using Icon = System.Drawing.Icon;
    using Bitmap = System.Drawing.Bitmap;
    using BitmapSource = System.Windows.Media.Imaging.BitmapSource;
    using ImageSource = System.Windows.Media.ImageSource;

    /// <summary>
    /// Represents an instruction included in the basic elements set of instructions.
    /// </summary>
    [DebuggerDisplay("{Name}")]
    public class BasicInstruction : InstructionBase
    {
        /// <summary>
        /// The stencil part corresponding to this instruction.
        /// </summary>
        private IAcfStencilPart stencilPart;

        /// <summary>
        /// Initializes a new instance of the BasicInstruction class.
        /// </summary>
        /// <param name="editor">The editor object.</param>
        /// <param name="part">The stencil part.</param>
        public BasicInstruction(object editor, IAcfStencilPart part)
            : base(editor)
        {
            if (part == null)
            {
                throw new ArgumentNullException("part");
            }

            this.stencilPart = part;

            // Initialize must run after the part is stored, because every step in it reads
            // stencilPart.
            this.Initialize();
        }

        /// <summary>
        /// Keyed by the help-link suffix stored in Name. Names absent here, such as "branches",
        /// fall back to the stencil part's own name in SetToolTip.
        /// </summary>
        private static readonly Dictionary<string, string> NameToTooltipMap = new Dictionary<string, string>
        {
            { "returns", SharedResources.ReturnToolTip },
            { "jumps", SharedResources.JumpToolTip },
            { "direct_coil", SharedResources.DirectCoilToolTip },
            { "reverse_coil", SharedResources.ReverseCoilToolTip },
            { "set_coil", SharedResources.SetCoilToolTip },
            { "reset_coil", SharedResources.ResetCoilToolTip },
            { "pulse_rising_edge_coil", SharedResources.PulseRisingEdgeCoilToolTip },
            { "pulse_falling_edge_coil", SharedResources.PulseFallingEdgeCoilToolTip },
            { "direct_contact", SharedResources.DirectContactToolTip },
            { "reverse_contact", SharedResources.ReverseContactToolTip },
            { "pulse_rising_edge_contact", SharedResources.PulseRisingEdgeContactToolTip },
            { "pulse_falling_edge_contact", SharedResources.PulseFallingEdgeContactToolTip },
        };

        /// <summary>
        /// Initializes the instruction.
        /// </summary>
        private void Initialize()
        {
            // Micro800, All elements should display the info now.
            this.IsShowImage = true;

            // LastIndexOf gives -1 when there is no dot, so the whole link is used; for example,
            // "x.y.direct_coil" gives "direct_coil". HelpLink must be non-null here, which
            // BasicInstructionLibrary checks before constructing.
            this.Name = this.stencilPart.HelpLink.Substring(this.stencilPart.HelpLink.LastIndexOf('.') + 1);

            // Name must be set before the calls below, since each of them looks up or compares it.
            this.SetDisplayName();

            this.SetSearchKeyword();

            this.SetImage();

            this.SetToolTip();
            
            // CategoryName is read in culture 1033 (en-US), so it stays the same whatever the UI
            // language is, while CategoryDisplayName below follows the current UI culture.
            string eng = SharedResources.ResourceManager.GetString("BasicElementsCategoryName",
                     System.Globalization.CultureInfo.GetCultureInfo(1033));
            this.CategoryName = eng;
            this.CategoryDisplayName = SharedResources.BasicElementsCategoryName;
            this.F1Keyword = this.stencilPart.HelpLink;
            // The part is stored under the IAcfStencilPart type key, so a receiver can read it
            // back by that type.
            OleDataObject dataToDrag = new OleDataObject();

            dataToDrag.SetData(typeof(IAcfStencilPart), this.stencilPart);

            this.DragData = dataToDrag;
        }

        private void SetToolTip()
        {
            // Unmapped names show the stencil part's name as their tooltip.
            var toolTipText = NameToTooltipMap.ContainsKey(this.Name)
                                  ? NameToTooltipMap[this.Name]
                                  : this.stencilPart.Name;
            this.ToolTipText = toolTipText;
        }

        /// <summary>
        /// Sets the display name of the instruction.
        /// </summary>
        private void SetDisplayName()
        {
            this.DisplayName = this.stencilPart.Name;

            // The match is ordinal and case-sensitive, so only the exact lowercase name is shown
            // as "ONS".
            if (this.Name.Equals("pulse_rising_edge_contact", StringComparison.Ordinal))
            {
                this.DisplayName = "ONS";
            }
        }

        /// <summary>
        /// Sets the search keyword of the instruction.
        /// </summary>     
        private void SetSearchKeyword()
        {
            // The match ignores case. When nothing matches, FirstOrDefault returns a default pair
            // whose Key is null, so SearchKeywords becomes null rather than empty.
            var found = SearchKeywordDictionary.FirstOrDefault(n => n.Key.Equals(this.Name, StringComparison.OrdinalIgnoreCase));
            this.SearchKeywords = found.Key != null ? found.Value : null;
        }

        /// <summary>
        /// Represents a dictionary of search keywords.
        /// </summary>
        /// <remarks>
        /// Micro800 shows IL's short name instead of it's long name(e.g. show “R_TRIG” instead of “pulse_rising_edge_coil”). 
        /// But user can use short name and still can find instruction in Instruction Library by keyword search.
        /// </remarks>
        private static IEnumerable<KeyValuePair<string, string[]>> SearchKeywordDictionary
        {
            // The iterator builds new arrays on each enumeration. Most entries swap underscores
            // for spaces, so "set_coil" is found by "set coil", "OTS" or "OTL".
            get
            {
                yield return new KeyValuePair<string, string[]>("returns", new[] { "returns", "RET" });
                yield return new KeyValuePair<string, string[]>("jumps", new[] { "jumps", "JMP" });
                yield return new KeyValuePair<string, string[]>("direct_coil", new[] { "direct_coil".Replace("_", " "), "OTE" });
                yield return new KeyValuePair<string, string[]>("reverse_coil", new[] { "reverse_coil".Replace("_", " "), "OTO" });
                yield return new KeyValuePair<string, string[]>("set_coil", new[] { "set_coil".Replace("_", " "), "OTS", "OTL" });
                yield return new KeyValuePair<string, string[]>("reset_coil", new[] { "reset_coil".Replace("_", " "), "OTR", "OTU" });
                yield return new KeyValuePair<string, string[]>("pulse_rising_edge_coil", new[] { "pulse_rising_edge_coil".Replace("_", " "), "OTP" });
                yield return new KeyValuePair<string, string[]>("pulse_falling_edge_coil", new[] { "pulse_falling_edge_coil".Replace("_", " "), "OTF" });
                yield return new KeyValuePair<string, string[]>("direct_contact", new[] { "direct_contact".Replace("_", " "), "XIC" });
                yield return new KeyValuePair<string, string[]>("reverse_contact", new[] { "reverse_contact".Replace("_", " "), "XIO" });
                // Unlike its neighbours, this entry keeps the underscores, so "pulse rising edge
                // contact" with spaces is not among its keywords.
                yield return new KeyValuePair<string, string[]>("pulse_rising_edge_contact", new[] { "pulse_rising_edge_contact", "XIP", "ONS" });
                yield return new KeyValuePair<string, string[]>("pulse_falling_edge_contact", new[] { "pulse_falling_edge_contact".Replace("_", " "), "XIF" });
                yield return new KeyValuePair<string, string[]>("branches", new[] { "branches", "BST", "NXB", "BND" });     
            }
        }

        /// <summary>
        /// Disposes the current instance.
        /// </summary>
        /// <param name="disposing">The value indicating whether the resources should be disposed.</param>
        protected override void DisposeInternal(bool disposing)
        {
            // With the part cleared, any later SetImage call, such as one from a theme change,
            // returns without touching Image.
            this.stencilPart = null;

            base.DisposeInternal(disposing);
        }

        /// <summary>
        /// Adds the instruction on the editor.
        /// </summary>
        protected override void AddInstructionOnEditor()
        {
            // When the editor view does not implement IVsToolboxUser, the call does nothing.
            // Otherwise the editor receives the same data object that dragging uses.
            IVsToolboxUser toolboxUser = this.EditorView as IVsToolboxUser;

            if (toolboxUser != null)
            {
                toolboxUser.ItemPicked(this.DragData as OleDataObject);
            }
        }
        
        /// <summary>
        /// Called when the display theme has been changed.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="propertyChangedEventArgs">The event args.</param>
        protected override void OnDisplayThemeChanged(object sender, ThemeChangedEventArgs propertyChangedEventArgs)
        {
            this.SetImage();
        }

        /// <summary>
        /// Sets the instruction image.
        /// </summary>
        private void SetImage()
        {
            // Guards against calls made after DisposeInternal has cleared the part.
            if (this.stencilPart == null)
            {
                return;
            }

            // The helper makes magenta transparent on the bitmap it is given and returns null for
            // a null icon.
            BitmapSource itemImage = ImageHelper.CreateBitmapSourceFromBitmap(this.stencilPart.Icon);

            // Without a shell there is no theme service, so the stencil's own image is used.
            if (AcfShell.Shell == null)
            {
                this.Image = itemImage;
                return;
            }

            var displayThemeManager = ((System.IServiceProvider)AcfShell.Shell).GetService(typeof(IDisplayThemeManagerService)) as IDisplayThemeManagerService;
            
            // The service lookup uses "as", so a missing service gives null and falls through to
            // the default image.
            if (displayThemeManager != null && displayThemeManager.CurrentTheme == ThemeConstants.ThemeType.LogixTheme)
            {
                // On Toolbox, in Logix Theme, Name=pulse_rising_edge_contact with tooltip(ONS|XIP) has no icon.
                if (this.Name.Equals("pulse_rising_edge_contact", StringComparison.Ordinal))
                {
                    this.IsShowImage = false;
                }

                // Names without a Logix image, such as "jumps", keep the stencil's image.
                this.Image = ItemTypeLogixThemeImages32.ContainsKey(this.Name) ? ItemTypeLogixThemeImages32[this.Name] : itemImage;
                return;
            }

            // Restores visibility that an earlier switch to the Logix theme may have turned off
            // for this instruction.
            if (this.Name.Equals("pulse_rising_edge_contact", StringComparison.Ordinal))
            {
                this.IsShowImage = true;
            }
            this.Image = itemImage;
        }

        /// <summary>
        /// Values are typed as object because a resource may be an Icon or a Bitmap.
        /// InitLogixThemeImages sorts them by runtime type.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, object>> LogixThemeImages
        {
            get
            {
                yield return new KeyValuePair<string, object>("pulse_rising_edge_contact", SharedResources.PulseRisingEdgeContact);
                yield return new KeyValuePair<string, object>("direct_coil", SharedResources.DirectCoil);
                yield return new KeyValuePair<string, object>("reverse_coil", SharedResources.ReverseCoil);
                yield return new KeyValuePair<string, object>("set_coil", SharedResources.SetCoil);
                yield return new KeyValuePair<string, object>("reset_coil", SharedResources.ResetCoil);
                yield return new KeyValuePair<string, object>("pulse_rising_edge_coil", SharedResources.PulseRisingEdgeCoil);
                yield return new KeyValuePair<string, object>("pulse_falling_edge_coil", SharedResources.PulseFallingEdgeCoil);
            }
        }

        /// <summary>
        /// The cached 32 pixel images shown for the instructions in the Logix theme.
        /// </summary>
        private static Dictionary<string, ImageSource> itemTypeLogixThemeImages32;

        private static Dictionary<string, ImageSource> ItemTypeLogixThemeImages32
        {
            get
            {
                // Built on first access at 32 pixels and then shared by every instance.
                return itemTypeLogixThemeImages32 ?? (itemTypeLogixThemeImages32 = InitLogixThemeImages(32));
            }
        }

        private static Dictionary<string, ImageSource> InitLogixThemeImages(int size)
        {
            var itemTypeLogixThemeImages = new Dictionary<string, ImageSource>();

            foreach (var pair in LogixThemeImages)
            {
                // Only one of the two casts can succeed, because a value is either an Icon or a
                // Bitmap.
                Icon icon = pair.Value as Icon;
                Bitmap bitmap = pair.Value as Bitmap;

                if (icon != null)
                {
                    // An icon is rendered into a size-by-size rectangle, here 32 by 32, while a
                    // bitmap below keeps its native size.
                    itemTypeLogixThemeImages.Add(pair.Key, ImageHelper.ConvertIconToBitmapSource(icon, size));
                }
                else if (bitmap != null)
                {
                    itemTypeLogixThemeImages.Add(pair.Key, ImageHelper.CreateBitmapSourceFromBitmap(bitmap));
                }
            }

            // Entries that are neither an Icon nor a Bitmap are left out, so SetImage falls back
            // to the stencil image for them.
            return itemTypeLogixThemeImages;
        }
    }
}
