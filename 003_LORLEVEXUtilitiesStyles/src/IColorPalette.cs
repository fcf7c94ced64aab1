/*
 * Declares the read-only set of named WPF colors that a palette must supply. StandardColorPalette
 * and HighContrastColorPalette each implement every member, so code holding an IColorPalette can
 * use either set without changing its lookups. Every member is a get-only Color, so nothing can
 * change a palette through this interface.
 */
using System.Windows;
using System.Windows.Media;

namespace LORLEVEX.Utilities.Styles
{
    public interface IColorPalette
    {
        /// <summary>
        /// Adding a member here requires a matching getter in both palette classes, or neither of
        /// them will compile.
        /// </summary>
        Color BannerBackgroundColor { get; }
        Color BannerTextColor { get; }

        /// <summary>Implemented in class <c>StandardColorPalette</c>.</summary>
        Color SwapExpanderUnfocusedBackgroundColor { get; }

        /// <summary>Implemented in class <c>StandardColorPalette</c>.</summary>
        Color SwapExpanderFocusedBackgroundColor { get; }

        /// <summary>Implemented in class <c>StandardColorPalette</c>.</summary>
        Color SwapExpanderUnfocusedBorderColor { get; }

        /// <summary>Implemented in class <c>StandardColorPalette</c>.</summary>
        Color SwapExpanderFocusedBorderColor { get; }

        /// <summary>Implemented in class <c>StandardColorPalette</c>.</summary>
        Color SwapExpanderErrorBorderColor { get; }

        Color DeviceDefinitionBannerBackgroundColor { get; }

        Color ModalWindowBannerBackgroundColor { get; }

        Color ModalWindowCloseButtonBorderColor { get; }

        Color StarterButtonBackgroundColor { get; }
        Color StarterButtonBorderColor { get; }
        Color StarterButtonDisabledTextForegroundColor { get; }

        Color DataGridReadOnlyBackgroundColor { get; }
        Color DataGridSelectedBackgroundColor { get; }
        Color DataGridEditBackgroundColor { get; }

        Color DataLinkSeparatorBorderColor { get; }

        Color AdvancedEthernetFooterBackgroundColor { get; }
        Color AdvancedEthernetFooterBorderColor { get; }

        Color NeedMoreOptionsBorderColor { get; }
        Color NeedMoreOptionsBackgroundColor { get; }

        Color PeripheralReplaceLinkForegroundColor { get; }

        Color LineStrokeColor { get; }

        Color ModalWindowFooterBackgroundColor { get; }
       
        /// <summary>
        /// The six tree-view arrow colors vary by state (static or mouse-over) and by checked; only
        /// the checked states have a separate fill color.
        /// </summary>
        Color TreeViewItemArrowStaticStrokeColor { get; }
        Color TreeViewItemArrowMouseOverStrokeColor { get; }
        Color TreeViewItemArrowStaticCheckedStrokeColor { get; }
        Color TreeViewItemArrowStaticCheckedFillColor { get; }
        Color TreeViewItemArrowMouseOverCheckedStrokeColor { get; }
        Color TreeViewItemArrowMouseOverCheckedFillColor { get; }

        Color TabControlBackgroundColor { get; }

        Color ModalWindowBackgroundColor { get; }
        Color ModalWindowBorderColor { get; }

        /// <summary>
        /// The ADC foregrounds come as an enabled and disabled pair; the high-contrast palette
        /// returns white for both.
        /// </summary>
        Color ADCEnabledForegroundColor { get; }
        Color ADCDisabledForegroundColor { get; }

        Color StatusEventCardHeaderBackgroundColor { get; }

        #region Shared Colors
        /// <summary>
        /// Both palettes return the same values for these members except MessageHeaderColor.
        /// </summary>
        Color MouseOverColor { get; }
        Color SelectedUnfocusedColor { get; }
        Color ButtonHoverColor { get; }
        Color ButtonClickColor { get; }
        Color RedTextColor { get; }
        Color MessageHeaderColor { get; }
        #endregion
    }
}
