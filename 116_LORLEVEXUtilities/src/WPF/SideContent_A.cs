using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
 
namespace LORLEVEX.Utilities.WPF
{
    /// <summary>Created internally from the SideHostTemplate applied 
    /// template of a ContentFlipper.</summary>
    internal class SideContent_A : ContentPresenter
    {
        /// <summary>Back-ref to owner control.</summary>
        internal ContentFlipper Owner;
        /// <summary>Supplied by the SideHostTemplate.</summary>
        public SideContent_A() {
            // Bring-into-view requests from the hosted content go to the owning ContentFlipper, so
            // the whole flipper is scrolled into view rather than just this side presenter.
            RequestBringIntoView += SideContentInternal_RequestBringIntoView;
            // This presenter is not focusable, so focus goes to the hosted content and not to the
            // host itself.
            Focusable = false;
        }
 
        /// <summary>Handle it internally.</summary>
        private void SideContentInternal_RequestBringIntoView(object sender, 
                         RequestBringIntoViewEventArgs e) {
            if (Owner != null) Owner.BringIntoView();
        }
 
        /// <summary>Handle it internally.</summary>
        protected override Size MeasureOverride(Size constraint) {
            // A remeasure of the side content reaches the owner only while its viewport is
            // visible, because only then can the owner's size depend on this content.
            if (Owner != null && Owner.m_viewport.Visibility == Visibility.Visible)
                Owner.InvalidateMeasure();
            return base.MeasureOverride(constraint);
        }
    }
}
