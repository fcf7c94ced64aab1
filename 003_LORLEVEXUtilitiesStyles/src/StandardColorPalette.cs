/*
 * Supplies the default set of WPF colors behind IColorPalette, one fixed RGB value per named UI
 * part. HighContrastColorPalette answers the same members with mostly black and white. Each getter
 * calls Color.FromRgb on every read and returns a new opaque Color struct (alpha 255). The class
 * holds no state and needs no call order. Several members return the same value, but each getter
 * holds its own literal, so changing one leaves its matches unchanged; the groups are noted below.
 */
using System.Windows;
using System.Windows.Media;

namespace LORLEVEX.Utilities.Styles
{
    public class StandardColorPalette : IColorPalette
    {
        /// <summary>
        /// AdvancedEthernetFooterBackgroundColor and ModalWindowFooterBackgroundColor also return
        /// 0xBC,0xC6,0xD7, so a banner color change must be copied to them if they are to stay
        /// equal.
        /// </summary>
        public Color BannerBackgroundColor
        {
            get
            {
                return Color.FromRgb(0xBC, 0xC6, 0xD7);
            }
        }

        public Color BannerTextColor
        {
            get
            {
                return Color.FromRgb(0x00, 0x00, 0x00);
            }
        }

        /// <summary>
        /// Swap-expander backgrounds go from 0xF0 gray when unfocused to the darker 0xDD when
        /// focused, and the unfocused border, 0xE0, falls between the two.
        /// </summary>
        public System.Windows.Media.Color SwapExpanderUnfocusedBackgroundColor
        {
            get
            {
                return Color.FromRgb(0xF0, 0xF0, 0xF0);
            }
        }

        public System.Windows.Media.Color SwapExpanderFocusedBackgroundColor
        {
            get
            {
                return Color.FromRgb(0xDD, 0xDD, 0xDD);
            }
        }

        public System.Windows.Media.Color SwapExpanderUnfocusedBorderColor
        {
            get
            {
                return Color.FromRgb(0xE0, 0xE0, 0xE0);
            }
        }

        /// <summary>
        /// The focused border, 0x33,0x99,0xFF, is the same value as
        /// DataGridSelectedBackgroundColor. The error border is a separate value, 0xFF,0x39,0x31.
        /// </summary>
        public System.Windows.Media.Color SwapExpanderFocusedBorderColor
        {
            get
            {
                return Color.FromRgb(0x33, 0x99, 0xFF);
            }
        }

        public System.Windows.Media.Color SwapExpanderErrorBorderColor
        {
            get
            {
                return Color.FromRgb(0xFF, 0x39, 0x31);
            }
        }

        /// <summary>
        /// The device-definition banner, the modal banner and the starter-button background all
        /// return 0x87,0xCE,0xEB.
        /// </summary>
        public System.Windows.Media.Color DeviceDefinitionBannerBackgroundColor
        {
            get
            {
                return Color.FromRgb(0x87, 0xCE, 0xEB);
            }
        }

        public System.Windows.Media.Color ModalWindowBannerBackgroundColor
        {
            get
            {
                return Color.FromRgb(0x87, 0xCE, 0xEB);
            }
        }

        /// <summary>
        /// The modal close button gets a red border here; the high-contrast palette returns white
        /// for this member.
        /// </summary>
        public System.Windows.Media.Color ModalWindowCloseButtonBorderColor
        {
            get
            {
                return Color.FromRgb(0xFF, 0x00, 0x00);
            }
        }
        
        public System.Windows.Media.Color StarterButtonBackgroundColor
        {
            get
            {
                return Color.FromRgb(0x87, 0xCE, 0xEB);
            }
        }

        public System.Windows.Media.Color StarterButtonBorderColor
        {
            get
            {
                return Color.FromRgb(0xB0, 0xB0, 0xB0);
            }
        }

        /// <summary>
        /// This 0xAD gray matches HighContrastColorPalette; it is the only member outside Shared
        /// Colors on which both palettes agree.
        /// </summary>
        public System.Windows.Media.Color StarterButtonDisabledTextForegroundColor
        {
            get
            {
                return Color.FromRgb(0xAD, 0xAD, 0xAD);
            }
        }

        /// <summary>
        /// Grid cells are 0xF0 gray when read-only, 0x33,0x99,0xFF when selected and white when
        /// being edited.
        /// </summary>
        public Color DataGridReadOnlyBackgroundColor
        {
            get
            {
                return Color.FromRgb(0xF0, 0xF0, 0xF0);
            }
        }

        public Color DataGridSelectedBackgroundColor
        {
            get
            {
                return Color.FromRgb(0x33, 0x99, 0xFF);
            }
        }

        public Color DataGridEditBackgroundColor
        {
            get
            {
                return Color.FromRgb(0xFF, 0xFF, 0xFF);
            }
        }

        public Color DataLinkSeparatorBorderColor
        {
            get
            {
                return Color.FromRgb(0x00, 0x00, 0x00);
            }
        }

        public Color AdvancedEthernetFooterBackgroundColor
        {
            get
            {
                return Color.FromRgb(0xBC, 0xC6, 0xD7);
            }
        }

        public Color AdvancedEthernetFooterBorderColor
        {
            get
            {
                return Color.FromRgb(0x97, 0x97, 0x97);
            }
        }

        public Color NeedMoreOptionsBorderColor
        {
            get { return Color.FromRgb(0x80, 0x80, 0x80); }
        }

        public Color NeedMoreOptionsBackgroundColor
        {
            get { return Color.FromRgb(0xFF, 0xFF, 0xFF); }
        }

        public Color PeripheralReplaceLinkForegroundColor
        {
            get { return  Color.FromRgb(0x00, 0x00, 0xEE); }
        }

        public Color LineStrokeColor
        {
            get { return Color.FromRgb(0x00, 0x00, 0x00); }
        }

        public System.Windows.Media.Color ModalWindowFooterBackgroundColor
        {
            get { return Color.FromRgb(0xBC, 0xC6, 0xD7); }
        }

        /// <summary>
        /// Unchecked arrows change stroke from gray 0x98 to 0x1B,0xBB,0xFA on mouse-over. The
        /// checked stroke (0x26) and fill (0x59) are the same for static and mouse-over, so checked
        /// arrows do not change color under the pointer.
        /// </summary>
        public Color TreeViewItemArrowStaticStrokeColor
        {
            get { return Color.FromRgb(0x98, 0x98, 0x98); }
        }

        public Color TreeViewItemArrowMouseOverStrokeColor
        {
            get { return  Color.FromRgb(0x1B, 0xBB, 0xFA); }
        }

        public Color TreeViewItemArrowStaticCheckedStrokeColor
        {
            get { return  Color.FromRgb(0x26, 0x26, 0x26); }
        }

        public Color TreeViewItemArrowStaticCheckedFillColor
        {
            get { return  Color.FromRgb(0x59, 0x59, 0x59); }
        }

        public Color TreeViewItemArrowMouseOverCheckedStrokeColor
        {
            get { return  Color.FromRgb(0x26, 0x26, 0x26); }
        }

        public Color TreeViewItemArrowMouseOverCheckedFillColor
        {
            get { return Color.FromRgb(0x59, 0x59, 0x59); }
        }

        public Color TabControlBackgroundColor
        {
            get { return Color.FromRgb(0xFF, 0xFF, 0xFF); }
        }

        public Color ModalWindowBackgroundColor
        {
            get { return Color.FromRgb(0xFF, 0xFF, 0xFF); }
        }

        public Color ModalWindowBorderColor
        {
            get { return Color.FromRgb(0x7D, 0x7D, 0x7D); }
        }

        /// <summary>
        /// The ADC foreground is 0x0D,0x91,0x5E when enabled and gray 0x96,0x96,0x96 when disabled.
        /// </summary>
        public Color ADCEnabledForegroundColor
        {
            get { return Color.FromRgb(0x0D, 0x91, 0x5E); }
        }

        public Color ADCDisabledForegroundColor
        {
            get { return Color.FromRgb(0x96, 0x96, 0x96); }
        }

        public Color StatusEventCardHeaderBackgroundColor
        {
            get { return Color.FromRgb(0x72, 0x94, 0xDA); }
        }

        #region Shared Colors
        /// <summary>
        /// Shared Colors: these first five values are byte for byte the same as in
        /// HighContrastColorPalette.
        /// </summary>
        public Color MouseOverColor
        {
            get { return Color.FromRgb(0xC9, 0xDE, 0xF5); }
        }

        public Color SelectedUnfocusedColor
        {
            get { return Color.FromRgb(0xCC, 0xCE, 0xD8); }
        }

        public Color ButtonHoverColor
        {
            get { return Color.FromRgb(0xFD, 0xF4, 0xBF); }
        }

        public Color ButtonClickColor
        {
            get { return Color.FromRgb(0xFF, 0xF2, 0x9D); }
        }

        public Color RedTextColor
        {
            get { return Color.FromRgb(0xFF, 0x00, 0x00); }
        }

        /// <summary>
        /// This is the only shared member whose value differs between the palettes: 0x00,0x33,0x99
        /// here, and black in the high-contrast palette.
        /// </summary>
        public Color MessageHeaderColor
        {
            get { return Color.FromRgb(0x00, 0x33, 0x99); }
        }
        #endregion
    }
}
