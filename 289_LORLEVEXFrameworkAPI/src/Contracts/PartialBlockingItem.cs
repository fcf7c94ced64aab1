using System.Windows;

namespace LORLEVEX.Framework.API.Contracts
{
    /// <summary>
    /// Represents a partial blocking item in the TELVEVIO UDC Framework
    /// </summary>
    public class PartialBlockingItem : IBlockingItem
    {
        /// <summary>
        /// Height and Width are not set to NaN here as they are in BlockingItem, so they default to
        /// 0. The Mode property defaults to Docked, the first enum value.
        /// </summary>
        public PartialBlockingItem(PartialBlockingMode partialBlockingMode)
        {
            PartialBlockingMode = partialBlockingMode;
        }

        /// <summary>
        /// Object used to fulfill the blocking content area of the UDC
        /// </summary>
        public object BlockingContent { get; set; }

        /// <summary>
        /// Filtering content to enable hit testing for the UDC regions when blocking takes place
        /// </summary>
        public object BlockingFilter { get; set; }

        /// <summary>
        /// Blocking filter determining whether or not it should be treated as a full block, or a mixed block used for
        /// doing local page edits while there are other blocking modals up.
        /// </summary>
        public PartialBlockingMode PartialBlockingMode { get; set; }

        /// <summary>
        /// Margin to use when presenting blocking content if the Mode property is supplied with 
        /// BlockingMode.Fitted or BlockingMode.FittedWithPosition.  This is not taken into 
        /// consideration when using BlockingMode.Docked since the docked window shows directly
        /// in the center of the CoreHeaderFooterNav.
        /// </summary>
        public Thickness Margin { get; set; }

        /// <summary>
        /// Height value to use with a Fitted or FittedWithPosition blocking modes.  This 
        /// property has no direct impact if BlockingMode.Docked is set as the Mode value.
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// Width value to use with a Fitted or FittedWithPosition blocking modes.  This 
        /// property has no direct impact if BlockingMode.Docked is set as the Mode value.
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// BlockingMode used to determine how the Modal will be displayed.
        /// BlockingMode.Docked will show directly in center of CoreHeaderFooterNav.
        /// BlockingMode.Fitted will obey the Height and Width as well as Position property values (if specified) 
        /// and show directly in the center of the CoreHeaderFooterNav.
        /// BlockingMode.FittedWithPosition will obey the Height, Width, and Margin property values (if specified) 
        /// and show relative to the margins specified.
        /// </summary>
        public BlockingMode Mode { get; set; }

        /// <summary>
        /// Value relative to the center of the screen indicating the vertical position to use when the BlockingMode is set to Fitted
        /// </summary>
        public double VerticalScreenPosition { get; set; }

        /// <summary>
        /// This value will anchor the blocking content to be placed top, bottom, left, or right, along with the 
        /// stretching of how much of the parent content the blocking visual will cover.
        /// Only works for Fitted mode (for now).
        /// </summary>
        public bool AnchorPosition { get; set; }
    }
}
