/*
 * Code-behind that keeps a SliderEx and a ReferenceSelectViewModel in step in both directions.
 * Minimum, maximum and value go from the model to the slider whenever the data context changes and
 * on each matching PropertyChanged. The slider's value goes back to the model only when the slider
 * raises FinishedValueChange, so a drag writes to the model once, at its end.
 */
using LORLEVEX.Utilities;
using LORLEVEX.WpfDriveViews.ViewModels;
using System;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows;

namespace LORLEVEX.WpfDriveViews.Views
{
#pragma warning disable IDE1006 // Naming Styles
    public partial class ReferenceSliderView : UserControl, IComponentConnector
    {
		public ReferenceSliderView()
		{
			// Required to initialize variables
			InitializeComponent();
            this.DataContextChanged += This_DataContextChanged;
            this.referenceSlider.FinishedValueChange += ReferenceSlider_ValueFinishedChange;
		}

        private ReferenceSelectViewModel ViewModel => this.DataContext as ReferenceSelectViewModel;

        private void This_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The handler is removed from the old model so it no longer pushes values into this
            // slider and is not attached twice.
            if((e.OldValue as ReferenceSelectViewModel).IsNotNull())
            {
                (e.OldValue as ReferenceSelectViewModel).PropertyChanged -= ViewModel_PropertyChanged;
            }
            ReferenceSelectViewModel vm = this.ViewModel;
            if ((vm).IsNotNull())
            {
                vm.PropertyChanged += ViewModel_PropertyChanged;
                // The range is set before the value because Slider clamps Value to
                // Minimum–Maximum. Example: with an old range of 0–10 and a new range of 20–100
                // with value 50, setting the value first would clamp it to 10.
                referenceSlider.Minimum = vm.ReferenceMinimum;
                referenceSlider.Maximum = vm.ReferenceMaximum;
                referenceSlider.Value = vm.ReferenceValue;
            }
        }

        /// <summary>
        /// Only the three reference properties are handled; any other property name is ignored.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ReferenceSelectViewModel vm = this.ViewModel;
            if(vm.IsNull())
            {
                return;
            }
            switch(e.PropertyName)
            {
                case nameof(vm.ReferenceMinimum):
                    referenceSlider.Minimum = vm.ReferenceMinimum;
                    break;
                case nameof(vm.ReferenceMaximum):
                    referenceSlider.Maximum = vm.ReferenceMaximum;
                    break;
                case nameof(vm.ReferenceValue):
                    // When the new value differs, the slider is not being dragged, so SliderEx
                    // raises FinishedValueChange and the value is written back to the model.
                    referenceSlider.Value = vm.ReferenceValue;
                    break;
            }
        }

        /// <summary>
        /// Raised at the end of a drag, or on any value change made outside a drag.
        /// </summary>
        private void ReferenceSlider_ValueFinishedChange(object sender, EventArgs e)
        {
            ReferenceSelectViewModel vm = this.ViewModel;
            if ((vm).IsNotNull())
            {
                vm.ReferenceValue = this.referenceSlider.Value;
            }
        }
    }
#pragma warning restore IDE1006 // Naming Styles
}
