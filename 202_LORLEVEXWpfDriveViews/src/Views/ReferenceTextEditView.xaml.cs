/*
 * Text editor that keeps its own copy of the reference text apart from the model. The getter loads
 * the copy from the view model's ReferenceValueText, and the setter checks each edit with
 * ValidateReference and reports the result through INotifyDataErrorInfo. Apply writes the text to
 * the model and Cancel drops it. Both raise DoneEditing and leave the copy null, so the next read
 * loads from the model again. An interlocked flag stops Apply from running while it is already
 * running and disables the command meanwhile.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfDriveViews.ViewModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.CodeDom.Compiler;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace LORLEVEX.WpfDriveViews.Views
{
#pragma warning disable IDE1006 // Naming Styles
    public partial class ReferenceTextEditView : UserControl, INotifyPropertyChanged, INotifyDataErrorInfo, IComponentConnector
    {
        /// <summary>
        /// null means no copy is held yet, and the next read loads one from the model.
        /// </summary>
        string m_referenceText;
        /// <summary>
        /// 0 when idle and 1 while ApplyReference runs.
        /// </summary>
        int m_applyingReferenceText;
        /// <summary>
        /// Starts as success, so there is no error before the first edit.
        /// </summary>
        Result m_referenceTextError = Result.GetSuccessResult();

        public ReferenceTextEditView()
        {
            // CanExecute needs the flag to be 0 and no errors on ReferenceText.
            // CompareExchange(ref x, 0, 0) only reads the flag atomically and never changes it.
            this.ApplyReferenceValueTextCommand = new RelayCommand((o) => ApplyReference(o), 
                (o) => Interlocked.CompareExchange(ref m_applyingReferenceText, 0, 0) == 0 && this.GetErrors(nameof(ReferenceText)).Cast<object>().IsNullOrEmpty());
            this.CancelReferenceValueTextCommand = new RelayCommand((o) =>
            { 
                // Resets the copy and the error without raising property or error notifications.
                m_referenceText = null;
                this.m_referenceTextError = Result.GetSuccessResult();
                this.DoneEditing?.Invoke(this, EventArgs.Empty); });
			// Required to initialize variables
			InitializeComponent();
		}

        ReferenceSelectViewModel ViewModel => this.DataContext as ReferenceSelectViewModel;

        public ICommand ApplyReferenceValueTextCommand { get; }

        public ICommand CancelReferenceValueTextCommand { get; }

        public event EventHandler<System.EventArgs> DoneEditing;

        public string ReferenceText
        {
            get
            {
                // With no view model, the copy stays null and loading is tried again on the next
                // read.
                if((this.m_referenceText).IsNull())
                {
                    this.m_referenceText = this.ViewModel?.ReferenceValueText;
                }
                return m_referenceText;
            }
            set
            {
                this.m_referenceText = value;
                // Every assignment is validated, including the null assignment made at the end of
                // ApplyReference.
                m_referenceTextError = this.ViewModel?.ValidateReference(value);
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ReferenceText)));
                // Property and error notices are raised before CanExecute is refreshed, so the
                // Apply command reflects the new validation result.
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(nameof(ReferenceText)));
                (this.ApplyReferenceValueTextCommand as RelayCommand).RaiseCanExecuteChanged();
            }
        }



        private void ApplyReference(object o)
        {
            // Exchange sets the flag to 1 and returns the old value. Example: a second call during
            // an apply sees 1 and returns at once.
            if (Interlocked.Exchange(ref m_applyingReferenceText, 1) != 0)
            {
                return;
            }
            (this.ApplyReferenceValueTextCommand as RelayCommand).RaiseCanExecuteChanged();

            ReferenceSelectViewModel vm = this.ViewModel;
            if ((vm).IsNotNull())
            {
                // The getter may load from the model first, so an untouched editor writes the
                // model's own text back.
                vm.ReferenceValueText = this.ReferenceText;
            }

            // The done notice is raised while the flag is still 1; the flag is cleared afterwards.
            this.DoneEditing?.Invoke(this, EventArgs.Empty);
            m_applyingReferenceText = 0;
            (this.ApplyReferenceValueTextCommand as RelayCommand).RaiseCanExecuteChanged();
            // Clears the copy through the setter, so validation runs and notifications are raised,
            // and the next read loads from the model again.
            ReferenceText = null;
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion INotifyPropertyChanged

        #region INotifyDataErrorInfo
        /// <summary>
        /// HasErrors tests !IsSuccess, while GetErrors tests IsError.
        /// </summary>
        public bool HasErrors
            => !m_referenceTextError.IsSuccess();

        /// <summary>
        /// The Result object itself is the error entry, and only for ReferenceText; any other name
        /// gives an empty sequence.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            if (propertyName == nameof(this.ReferenceText) &&
                m_referenceTextError.IsError())
            {
                yield return this.m_referenceTextError;
            }
        }
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
        #endregion #region INotifyDataErrorInfo
    }
#pragma warning restore IDE1006 // Naming Styles
}
