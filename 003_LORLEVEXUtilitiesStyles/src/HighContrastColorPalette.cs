/*
 * Supplies the high-contrast set of WPF colors behind IColorPalette, where almost every getter
 * returns opaque black (0x00,0x00,0x00) or opaque white (0xFF,0xFF,0xFF). Most backgrounds are
 * black, and most text, link and stroke colors are white. Each getter builds a new Color struct
 * through Color.FromRgb on every read, with alpha fixed at 255. The class holds no state, so reads
 * may come in any order and repeated reads compare equal. The Shared Colors region departs from
 * black and white: five of its six values match StandardColorPalette exactly.
 */
using System.Windows;
using System.Windows.Media;

namespace LORLEVEX.Utilities.Styles
{
    public class HighContrastColorPalette : IColorPalette
    {
        /// <summary>
        /// The banner pairs a black background with white BannerTextColor, the reverse of the
        /// standard palette's black text on 0xBC,0xC6,0xD7.
        /// </summary>
        public Color BannerBackgroundColor
        {
            get
            {
                return Color.FromRgb(0x00, 0x00, 0x00);
            }
        }

        public Color BannerTextColor
        {
            get
            {
                return Color.FromRgb(0xFF, 0xFF, 0xFF);
            }
        }

        /// <summary>
        /// All five swap-expander getters return the same black: both backgrounds, both borders and
        /// the error border. In this palette, focus and error states therefore carry no color
        /// difference.
        /// </summary>
        public System.Windows.Media.Color SwapExpanderUnfocusedBackgroundColor
        {
            get
            {
                return Color.FromRgb(0x00, 0x00, 0x00);
            }
        }

        public System.Windows.Media.Color SwapExpanderFocusedBackgroundColor
        {
            get
            {
                return Color.FromRgb(0x00, 0x00, 0x00);
            }
        }

        public System.Windows.Media.Color SwapExpanderUnfocusedBorderColor
        {
            get
            {
                return Color.FromRgb(0x00, 0x00, 0x00);
            }
        }

        public System.Windows.Media.Color SwapExpanderFocusedBorderColor
        {
            get
            {
                return Color.FromRgb(0x00, 0x00, 0x00);
            }
        }

        public System.Windows.Media.Color SwapExpanderErrorBorderColor
        {
            get
            {
                return Color.FromRgb(0x00, 0x00, 0x00);
            }
        }

        /// <summary>
        /// The device-definition banner, the modal banner and the starter-button background all
        /// return black here; in StandardColorPalette all three return 0x87,0xCE,0xEB.
        /// </summary>
        public System.Windows.Media.Color DeviceDefinitionBannerBackgroundColor
        {
            get
            {
                return Color.FromRgb(0x00, 0x00, 0x00);
            }
        }

        public System.Windows.Media.Color ModalWindowBannerBackgroundColor
        {
            get
            {
                return Color.FromRgb(0x00, 0x00, 0x00);
            }
        }
        
        /// <summary>
        /// The close-button border is white here, where StandardColorPalette returns red
        /// 0xFF,0x00,0x00, so it contrasts with the black modal banner.
        /// </summary>
        public System.Windows.Media.Color ModalWindowCloseButtonBorderColor
        {
            get
            {
                return Color.FromRgb(0xFF, 0xFF, 0xFF);
            }
        }

        public System.Windows.Media.Color StarterButtonBackgroundColor
        {
            get
            {
                return Color.FromRgb(0x00, 0x00, 0x00);
            }
        }

        public System.Windows.Media.Color StarterButtonBorderColor
        {
            get
            {
                return Color.FromRgb(0x00, 0x00, 0x00);
            }
        }

        /// <summary>
        /// Outside Shared Colors, this 0xAD,0xAD,0xAD gray is the only value that is neither black
        /// nor white, and it is identical to the standard palette's value for this member.
        /// </summary>
        public System.Windows.Media.Color StarterButtonDisabledTextForegroundColor
        {
            get
            {
                return Color.FromRgb(0xAD, 0xAD, 0xAD);
            }
        }

        /// <summary>
        /// The read-only, selected and edit grid backgrounds are all black, so this palette does
        /// not mark a cell's state by its background color.
        /// </summary>
        public Color DataGridReadOnlyBackgroundColor
        {
            get
            {
                return Color.FromRgb(0x00, 0x00, 0x00);
            }
        }

        public Color DataGridSelectedBackgroundColor
        {
            get
            {
                return Color.FromRgb(0x00, 0x00, 0x00);
            }
        }

        public Color DataGridEditBackgroundColor
        {
            get
            {
                return Color.FromRgb(0x00, 0x00, 0x00);
            }
        }

        public Color DataLinkSeparatorBorderColor
        {
            get
            {
                return Color.FromRgb(0xFF, 0xFF, 0xFF);
            }
        }

        public Color AdvancedEthernetFooterBackgroundColor
        {
            get
            {
                return Color.FromRgb(0x00, 0x00, 0x00);
            }
        }

        public Color AdvancedEthernetFooterBorderColor
        {
            get
            {
                return Color.FromRgb(0xFF, 0xFF, 0xFF);
            }
        }

        public Color NeedMoreOptionsBorderColor
        {
            get { return Color.FromRgb(0xFF, 0xFF, 0xFF); }
        }

        public Color NeedMoreOptionsBackgroundColor
        {
            get { return Color.FromRgb(0x00, 0x00, 0x00); }
        }

        public Color PeripheralReplaceLinkForegroundColor
        {
            get { return Color.FromRgb(0xFF, 0xFF, 0xFF); }
        }

        public Color LineStrokeColor
        {
            get { return Color.FromRgb(0xFF, 0xFF, 0xFF); }
        }

        public System.Windows.Media.Color ModalWindowFooterBackgroundColor
        {
            get { return Color.FromRgb(0x00, 0x00, 0x00); }
        }

        /// <summary>
        /// All six tree-view arrow colors are white, so static, mouse-over and checked arrows share
        /// a single stroke and fill.
        /// </summary>
        public Color TreeViewItemArrowStaticStrokeColor
        {
            get { return Color.FromRgb(0xFF, 0xFF, 0xFF); }
        }

        public Color TreeViewItemArrowMouseOverStrokeColor
        {
            get { return  Color.FromRgb(0xFF, 0xFF, 0xFF); }
        }

        public Color TreeViewItemArrowStaticCheckedStrokeColor
        {
            get { return  Color.FromRgb(0xFF, 0xFF, 0xFF); }
        }

        public Color TreeViewItemArrowStaticCheckedFillColor
        {
            get { return  Color.FromRgb(0xFF, 0xFF, 0xFF); }
        }

        public Color TreeViewItemArrowMouseOverCheckedStrokeColor
        {
            get { return  Color.FromRgb(0xFF, 0xFF, 0xFF); }
        }

        public Color TreeViewItemArrowMouseOverCheckedFillColor
        {
            get { return Color.FromRgb(0xFF, 0xFF, 0xFF); }
        }

        public Color TabControlBackgroundColor
        {
            get { return Color.FromRgb(0x00, 0x00, 0x00); }
        }

        public Color ModalWindowBackgroundColor
        {
            get { return Color.FromRgb(0x00, 0x00, 0x00); }
        }

        public Color ModalWindowBorderColor
        {
            get { return Color.FromRgb(0xFF, 0xFF, 0xFF); }
        }

        /// <summary>
        /// The enabled and disabled ADC foregrounds are both white here, while the standard palette
        /// separates them as 0x0D,0x91,0x5E and 0x96,0x96,0x96.
        /// </summary>
        public Color ADCEnabledForegroundColor
        {
            get { return Color.FromRgb(0xFF, 0xFF, 0xFF); }
        }

        public Color ADCDisabledForegroundColor
        {
            get { return Color.FromRgb(0xFF, 0xFF, 0xFF); }
        }

        /// <summary>
        /// This is the only background in this palette that returns white rather than black.
        /// </summary>
        public Color StatusEventCardHeaderBackgroundColor
        {
            get { return Color.FromRgb(0xFF, 0xFF, 0xFF); }
        }

        #region Shared Colors
        /// <summary>
        /// Shared Colors keep light, non-black values. MouseOverColor through RedTextColor match
        /// StandardColorPalette byte for byte, so a change to one palette's shared value needs the
        /// same change in the other to keep them equal.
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
        /// MessageHeaderColor is the only shared member that differs between the palettes: black
        /// here, against 0x00,0x33,0x99 in StandardColorPalette.
        /// </summary>
        public Color MessageHeaderColor
        {
            get { return Color.FromRgb(0x00, 0x00, 0x00); }
        }
        #endregion
    }
}
