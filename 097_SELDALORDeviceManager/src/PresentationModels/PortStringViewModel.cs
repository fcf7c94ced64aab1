/*
 * Two-way view model for a string held in writable model data, keeping three values apart: the
 * model's stored value, a pending commit value parked when validation fails, and an editing buffer
 * used while the control has keyboard focus. Gaining focus copies the persisted value into the
 * buffer. Edits are then checked only for ReModableValidationOrConversion errors. Losing focus
 * sends the buffer through PersistedValue, which writes valid input to the model asynchronously or
 * parks invalid input as pending. Model updates, write-permission refreshes and validation
 * refreshes arrive as callbacks and re-evaluate IsReadOnly or the error on Value.
 */
namespace SELDALOR.DeviceManager.PresentationModels
{
    using global::LORLEVEX.DrivePresentationModels.Models;
    using global::LORLEVEX.Model.Core;
    using global::LORLEVEX.Utilities;
    using global::LORLEVEX.Utilities.WPF;
    using LORLEVEX.PresentationModels.Models;
    using LORLEVEX.Utilities.WinForms;
    using System;
    using System.Runtime.CompilerServices;

    public class PortStringViewModel : NotifyDataErrorInfo, IStringViewModel
    {
        private IWritableData<string> m_modelSource;
        private SingleUpdater m_updater;
        private bool m_hasKeyboardFocus;
        private bool m_isReadOnly;
        private string m_activeEditingValue;
        /// <summary>
        /// Built once in the constructor, so ValidateElementInput returns the same delegate
        /// instance each time.
        /// </summary>
        private readonly global::System.Predicate<string> m_validateElementInput;

        private PortStringViewModel() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PortStringViewModel" /> class.
        /// Two way binding to the string representation of a data source with validation. 
        /// May include suggestions or enumerated types as provided in the ModelData.
        /// </summary>
        /// <param name="modelSource">The model source.
        /// </param>
        /// <param name="maxLength">The maximum length.
        /// </param>
        public PortStringViewModel(IWritableData<string> modelSource, int maxLength)
        {
            m_modelSource = modelSource;
            m_validateElementInput = DoValidateElement;
            MaxLength = maxLength;

            // Keeping the updater in a field holds it as long as the view model; changes arrive in
            // ModelUpdated.
            m_updater = SingleUpdater.Create(modelSource, global::System.Threading.Timeout.InfiniteTimeSpan, ModelUpdated);
            m_updater.CallbackData = CallbackData.OnlyChanged;


            ((INodeCacheable)modelSource.Manager).Node.CanWriteRefreshed += Node_CanWriteRefreshed;
            // Called once directly so IsReadOnly and the error state are right before the first
            // refresh event; neither handler reads its sender or args.
            Node_CanWriteRefreshed(null, null);
            ((INodeCacheable)modelSource.Manager).Node.ValidateRefresh += Node_ValidateRefresh;
            Node_ValidateRefresh(null, null);
        }

        
        public bool HasKeyboardFocus
        {
            get
            {
                return m_hasKeyboardFocus;
            }
            set
            {
                // Repeated values return early, so the buffer is neither reset nor committed
                // twice.
                if (value == m_hasKeyboardFocus) { return; }

                m_hasKeyboardFocus = value;
                RaisePropertyChanged("HasKeyboardFocus");

                //We are getting the keyboard focus...turn on 'InputActive' mode
                if (value)
                {
                    // Focus gained: editing starts from what was shown, which is the pending
                    // commit value when one exists.
                    m_activeEditingValue = PersistedValue;
                }
                else
                {
                    // Focus lost: HasKeyboardFocus is already false here, so the Value setter
                    // routes the buffer to PersistedValue and commits it.
                    Value = m_activeEditingValue;
                }
            }
        }


        public int MaxLength { get; private set; }
        

        public string Value
        {
            get
            {
                if (HasKeyboardFocus)
                {
                    return ActiveEditingValue;
                }
                else
                {
                    return PersistedValue;
                }
            }
            set
            {
                if (HasKeyboardFocus)
                {
                    ActiveEditingValue = value;
                }
                else
                {
                    PersistedValue = value;
                }
            }
        }

        public bool IsReadOnly
        {
            get { return m_isReadOnly; }
        }

        /// <inheritdoc />
        public Predicate<string> ValidateElementInput
        {
            get { return m_validateElementInput; }
        }

        private string ActiveEditingValue
        {
            get
            {
                return m_activeEditingValue;
            }
            set
            {
                // Validation may return a replacement value in Data, which then replaces the typed
                // text.
                var validationResponse = m_modelSource.Validate(value);

                if (validationResponse.Data != null)
                {
                    value = validationResponse.Data;
                }

                m_activeEditingValue = value;

                // Typing discards any parked pending commit value, so the buffer holds the only
                // unsaved input.
                LORLEVEX.Model.Core.DataExtensions.ClearPendingCommitValue(m_modelSource);

                RaisePropertyChanged("Value");
                // Only ReModableValidationOrConversion errors are shown while editing.
                UpdateError(validationResponse.GetResult(ValidationErrorType.ReModableValidationOrConversion));
            }
        }

        private string PersistedValue
        {
            get
            {
                // A parked pending value takes precedence over the model, so rejected input stays
                // visible until it is cleared or committed.
                if (LORLEVEX.Model.Core.DataExtensions.GetPendingCommitValue(m_modelSource) != null)
                {
                    return PendingCommitValue;
                }
                else
                {
                    return ModelValue;
                }
            }
            set
            {
                var response = m_modelSource.Validate(value);
                if (response.Data != null)
                {
                    value = response.Data;
                }
                // A null buffer marks editing as finished; ModelUpdated and Node_ValidateRefresh
                // test for it.
                m_activeEditingValue = null;

                // Valid input is written to the model; invalid input is parked as pending and not
                // written.
                if (response.Result.IsSuccess())
                {
                    LORLEVEX.Model.Core.DataExtensions.ClearPendingCommitValue(m_modelSource);
                    ModelValue = value;
                }
                else
                {
                    PendingCommitValue = value;
                }

                UpdateError(response.Result);
                RaisePropertyChanged("Value");
                // IsDirty is set on every commit attempt, whether or not it succeeded, and nothing
                // here resets it.
                IsDirty = true;
                RaisePropertyChanged("IsDirty");
            }
        }

        private string PendingCommitValue
        {
            get
            {
                return LORLEVEX.Model.Core.DataExtensions.GetPendingCommitValue(m_modelSource);
            }
            set
            {
                LORLEVEX.Model.Core.DataExtensions.SetPendingCommitValue(m_modelSource, value);
            }
        }

        private string ModelValue
        {
            get
            {
                return m_modelSource.Data.Value;
            }
            set
            {
                // Returns at once; the model value changes only when the asynchronous write
                // completes.
                WriteValue(value);
            }
        }
        
        public bool IsDirty { get; private set;}

        private void UpdateError(Result result)
        {
            if (!result.IsSuccess())
            {
                // Header and message are joined with a NUL character into one error string.
                var error = result.Header + '\0' + result.Message;
                SetError("Value", error);
            }
            else
            {
                ClearErrors("Value");
            }
        }

        private async void WriteValue(string value)
        {
            var result = await LORLEVEX.Model.Core.DataExtensions.WriteAsync(m_modelSource, value);
            if (result.IsError())
            {
                // A failed write is reported in a message box.
                BasicMessageHelper.ShowMessageBox(new LORLEVEX.Utilities.ErrorMessage(result));
            }
        }

        private void ModelUpdated(Datum<string> data)
        {
            // Ignored while a buffer exists, so incoming model changes do not overwrite text being
            // edited.
            if (m_activeEditingValue is string == false)
            {
                if (PendingCommitValue == null)
                {
                    RaisePropertyChanged("Value");
                    var response = m_modelSource.Validate(ModelValue);
                    UpdateError(response.Result);
                }
                else
                {
                    // A parked value is rechecked each time the model changes: if it now
                    // validates, it is cleared and written.
                    var pendingValueResponse = m_modelSource.Validate(PendingCommitValue);
                    UpdateError(pendingValueResponse.Result);
                    if (pendingValueResponse.Result.IsSuccess())
                    {
                        // Copied to a local first because clearing the pending value makes the
                        // property return null.
                        string pendingCommitValue = PendingCommitValue;
                        LORLEVEX.Model.Core.DataExtensions.ClearPendingCommitValue(m_modelSource);
                        WriteValue(pendingCommitValue);
                    }
                }
            }
        }

        private void Node_CanWriteRefreshed(object sender, EventArgs e)
        {
            // Read-only whenever the CanWrite result is not a success.
            m_isReadOnly = !m_modelSource.CanWrite.IsSuccess();
            RaisePropertyChanged("IsReadOnly");
        }

        private void Node_ValidateRefresh(object sender, EventArgs e)
        {
            // While editing, the buffer is checked with the editing-time filter; otherwise the
            // persisted value gets the full result.
            if (m_activeEditingValue is string)
            {
                var response = m_modelSource.Validate(ActiveEditingValue);
                UpdateError(response.GetResult(ValidationErrorType.ReModableValidationOrConversion));
            }
            else
            {
                var response = m_modelSource.Validate(PersistedValue);
                UpdateError(response.Result);
            }
        }

        private bool DoValidateElement(string value)
        {
            var validationResponse = m_modelSource.Validate(value);

            // Only ReModableValidationOrConversion errors reject a value here.
            return validationResponse.GetResult(ValidationErrorType.ReModableValidationOrConversion).IsSuccess();
        }

        
    }
}
