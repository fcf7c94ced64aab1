using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;
using LORLEVEX.Utilities.Properties;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// The message object returned by Validate on the plug-in instance.
    /// </summary>
    public class ValidateResponse<TData> : Response<TData>, IValidateResponse
    {
        /// <summary>
        /// A null description throws through Guard, and SideEffects starts empty.
        /// </summary>
        public ValidateResponse(TData data, string mainChangeDescription) : base(data, DateTime.MinValue)
        {
            Guard.ArgumentNotNull(mainChangeDescription, "mainChangeDescription");
            this.MainChangeDescription = mainChangeDescription;
        }

        /// <summary>
        /// Assigned through the overriding setter, so a failed result also sets ValidationErrorType
        /// to All.
        /// </summary>
        public ValidateResponse(TData data, Result result) : base(data, DateTime.MinValue)
        {
            this.Result = result;
        }

        public ValidateResponse(TData data, Result result, ValidationErrorType validationErrorType) : base(data, DateTime.MinValue)
        {
            this.SetResult(result, validationErrorType);
        }

        public override Result Result
        {
            get
            {
                return base.Result;
            }
            set
            {
                // The new value is merged with the current one through Result's | operator instead
                // of replacing it.
                value |= base.Result;
                base.Result = value;
                
                // Checked after the merge, so any failure, including an earlier one, widens the
                // error type to All.
                if(!value.IsSuccess())
                {
                    //if this is set to done or print much of what happens is conditional - make sure the user can't do something else
                    this.ValidationErrorType = ValidationErrorType.All;
                }                
            }
        }

        /// <summary>
        /// A description of the main change made that is generating the ValidateResponse instance.
        /// </summary>
        public string MainChangeDescription
        {
            get;
            private set;
        }

        #region For IValidateResponse

        object IValidateResponse.Data
        {
            [DebuggerStepThrough]
            get
            {
                return this.Data;
            }
            [DebuggerStepThrough]
            set
            {
                this.Data = (TData)value;
            }
        }

        /// <summary>
        /// A collection of secondary change descriptions that are also happening.
        /// </summary>
        public IList<string> SideEffects
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_sideEffects;
            }
        }

        /// <summary>
        /// The type of error that will be generated if the validate call was not successfull
        /// </summary>
        public ValidationErrorType ValidationErrorType
        {
            get;
            private set;
        }

        /// <summary>
        /// Get the confirmation message to show to the user before executing the change.
        /// </summary>
        public string GetConfirmationMessage()
        {
            // With no side effects the confirmation is just the main description.
            if (this.SideEffects.Count == 0)
                return this.MainChangeDescription;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(Resources.ConfirmMessage_SideEffects, this.MainChangeDescription);

            foreach (string sideEffect in this.SideEffects)
            {
                sb.AppendLine();
                sb.Append(" - ");
                sb.Append(sideEffect);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Sets the responsible result.  Keeps the data that was last updated and automatically resolves any
        /// "higher dependency" and "subset" problems.
        /// </summary>
        public void SetResult(Result result, ValidationErrorType validationErrorType)
        {
            //or it
            validationErrorType |= this.ValidationErrorType;

            // Flags only accumulate. MidEdit implies Write and Saved, and Write implies Saved.
            if(validationErrorType.HasFlag(ValidationErrorType.MidEdit))
            {
                validationErrorType |= ValidationErrorType.Saved | ValidationErrorType.Write;
            }
            else if (validationErrorType.HasFlag(ValidationErrorType.Write))
            {
                validationErrorType |= ValidationErrorType.Saved;
            }

            // Setting base.Result directly bypasses the override, so a failure here keeps the
            // computed error type instead of forcing All.
            base.Result |= result;
            this.ValidationErrorType = validationErrorType;
        }

        public Result GetResult(ValidationErrorType errorType)
        {
            // The stored result applies only when the requested type shares a flag with
            // ValidationErrorType. Otherwise the answer is success.
            if(this.ValidationErrorType.HasAnyFlag(errorType))
            {
                return this.Result;
            }

            return Result.GetSuccessResult();
        }

        #endregion

        #region Instance Data

        private List<string> m_sideEffects = new List<string>();

        #endregion
    }
}
