using System;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.File
{
    /// <summary>
    /// Access to a file write command.
    /// </summary>
    internal class DpiWriteCommand : BasicChangingData<FileWriteCommand, IDpiFileClass>, IDpiWriteCommand
    {
        //====================================================================
        private IDpiFileItem m_owner;
        private string m_description;

        //====================================================================
        public DpiWriteCommand(IDpiFileItem owner, String pathID, String description)
            : base(owner.Manager, pathID)
        {
            m_owner = owner;
            m_description = description;
        }

        //====================================================================
        /// <summary>
        /// Object owning this data item.
        /// </summary>
        public IDpiFileItem Owner
        {
            get { return m_owner; }
        }

        //====================================================================
        /// <summary>
        /// Default datum for this data item type.
        /// </summary>
        /// <value>The data.</value>
        public override Datum<FileWriteCommand> Default
        {
            get { return GetData(FileWriteCommand.Stop, DateTime.MinValue); }
        }

        //====================================================================
        /// <summary>
        /// Description of this data item.
        /// </summary>
        /// <value>The description.</value>
        public override String Description
        {
            get { return m_description; }
        }

        //====================================================================
        public override Datum<FileWriteCommand> GetData(FileWriteCommand value, DateTime utcTimeStamp)
        {
            return new Datum<FileWriteCommand>(value, value.ToString(), utcTimeStamp);
        }

        //====================================================================
        /// <summary>
        /// Try to get a validated value from a string.
        /// </summary>
        /// <param name="valueString">The string</param>
        /// <returns>
        /// A valid result.
        /// </returns>
        /// <remarks>If the result is <see cref="Result.Success"/>, then the 
        /// value matches the <paramref name="valueString"/> and
        /// no further validation is needed. Specific implementations may require range and,
        /// or, step size validation.
        /// </remarks>
        public ValidateResponse<FileWriteCommand> TryGetValue(String valueString)
        {
            // The command is read as a plain byte and cast without checking that it names a
            // defined command.
            byte val;

            if (Byte.TryParse(valueString, out val))
            {
                return new ValidateResponse<FileWriteCommand>((FileWriteCommand)val, Result.GetSuccessResult());
            }

            // The message uses the resource text about a failed boolean parse.
            Result result = new Result("string was not a byte.", DescriptionHelper.InvalidValueHeader(this),
                String.Format(CultureInfo.CurrentCulture, Properties.Resources.ErrorParseBoolean_Msg, valueString));

            // On failure the value is zero together with the failure result.
            return new ValidateResponse<FileWriteCommand>((FileWriteCommand)0, result);
        }

        //====================================================================
        public Result TryGetData(string valueString, DateTime utcTimeStamp, out Datum<FileWriteCommand> data)
        {
            byte value;

            if (Byte.TryParse(valueString, out value))
            {
                // The given timestamp is kept on the datum.
                data = this.GetData((FileWriteCommand)value, utcTimeStamp);
                return Result.GetSuccessResult();
            }

            // Data is null whenever the result is not success.
            data = null;
            return new Result("string was not a byte.", DescriptionHelper.InvalidValueHeader(this),
               String.Format(CultureInfo.CurrentCulture, Properties.Resources.ErrorParseBoolean_Msg, valueString));
        }

        //====================================================================
        /// <summary>
        /// The value provider to a source, if any.
        /// </summary>
        /// <value>The write source.</value>
        public IWritable<FileWriteCommand> WriteSource
        {
            get;
            set;
        }

        //====================================================================
        /// <summary>
        /// Validates the value by implicitly requesting it be validated by the data manager.
        /// </summary>
        /// <param name="value">The value to validate.</param>
        /// <returns>Response indicating the <paramref name="value"/> with an applicable result.</returns>
        /// <remarks>All implementations which implement <see cref="IValidateData{T}"/> should set either 
        /// <see cref="IValidateData{T}.ValidationFailureResponse"/>,
        /// <see cref="IValidateData{T}.ValidationValueResponse"/>,
        /// or both. Additionally implementations may override and extend the parent's virtual methods.
        /// </remarks>
        public ValidateResponse<FileWriteCommand> Validate(FileWriteCommand value)
        {
            // Validation is left to the manager; this item adds no range check of its own.
            return Manager.Validate(this, value);
        }

        //====================================================================
        /// <summary>
        /// Determine whether the data item can have its value written in this current state.
        /// </summary>
        /// <devdoc>
        /// <para>Note: While <see cref="IValidateData{T}.Validate"/> is an independent operation, this method
        /// is is not. For bulk operations use validate to confirm that a particular value is valid for all items.
        /// Then use this method to evaluate whether they can be written given the other values are already 
        /// correct. </para>
        /// </devdoc>
        /// <value>
        /// Result with possible reasons with the data cannot be written, or is
        /// <see cref="Result.Success"/> if it can be.
        /// </value>
        public Result CanWrite
        {
            // Depends on the manager's current state, unlike Validate.
            get { return Manager.CanWrite(this); }
        }
    }
}
