/*
 * Code-behind that switches between a slider and a text editor for a reference value, with
 * IsSliderVisible as the switch and PropertyChanged as its notice. The view returns to the slider
 * when the editor raises DoneEditing and on any visibility change. A right-click outside a text
 * box toggles between the two views. On each real switch, the editor's text is reloaded from the
 * view model's ReferenceValueText.
 */
using LORLEVEX.Utilities;
using LORLEVEX.WpfDriveViews.ViewModels;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;

namespace LORLEVEX.WpfDriveViews.Views
{
#pragma warning disable IDE1006 // Naming Styles
    public partial class ReferenceSelectView : UserControl, INotifyPropertyChanged, IComponentConnector
    {
        public bool IsSliderVisible
        {
            get
            {
                return m_isSliderVisible;
            }
            set
            {
                // Setting the same value does nothing, so the editor text is not reset and no
                // notification is raised.
                if (m_isSliderVisible == value)
                {
                    return;
                }
                m_isSliderVisible = value;
                // This runs on every real switch in either direction, so the editor always starts
                // from the model's current text.
                this.textEditView.ReferenceText = this.ViewModel.ReferenceValueText;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.IsSliderVisible)));
            }
        }
        /// <summary>
        /// Starts as true, so the slider is shown first.
        /// </summary>
        bool m_isSliderVisible = true;

		public ReferenceSelectView()
		{
			// Required to initialize variables
			InitializeComponent();
            // Both applying and cancelling in the editor end on the slider.
            this.textEditView.DoneEditing += (o, e) => this.Flip(true);
            this.IsVisibleChanged += This_IsVisibleChanged;
        }

        private void This_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Runs when the view is shown and also when it is hidden, so it always reappears on
            // the slider.
            this.Flip(true);
        }

        private ReferenceSelectViewModel ViewModel => this.DataContext as ReferenceSelectViewModel;


        /// <summary>
        /// null toggles the view; true or false sets it directly. Example: with the slider shown,
        /// Flip(null) switches to the editor, and Flip(true) then switches back.
        /// </summary>
        public void Flip(bool? showSlider)
        {
            if(showSlider == null)
            {
                showSlider = !this.m_isSliderVisible;
            }
            this.IsSliderVisible = showSlider.Value;
        }

        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonUp(e);
            // Right-clicks that come from a text box do not flip the view.
            if (e.Source is TextBox)
            {
                return;
            }
            this.Flip(null);
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion INotifyPropertyChanged
    }
#pragma warning restore IDE1006 // Naming Styles
}
