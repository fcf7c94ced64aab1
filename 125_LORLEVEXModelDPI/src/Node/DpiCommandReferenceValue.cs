namespace LORLEVEX.Model.DPI.Node {
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DPI.Properties;
    using LORLEVEX.Model.StdDrive.Node;
    using LORLEVEX.Utilities;
    using System;

    /// <summary>
    /// Represents a <see cref="CommandReference"/> value within a <see cref="Node.IDpiNode"/>.
    /// </summary>
    internal class DpiCommandReferenceValue : BasicChangingData<CommandReference, IDpiNode>, IDpiCommandReferenceValue {

        /// <summary>
        /// The path name of the value.
        /// </summary>
        public const String PathName = "CommandReference";

        /// <summary>
        /// Initializes a new instance of the <see cref="DpiCommandReferenceValue"/> class.
        /// </summary>
        /// <param name="owner">The DPI node that owns this.</param>
        public DpiCommandReferenceValue(IDpiNode owner)
            : base(owner, PathName) {
        }

        /// <summary>
        /// Gets the datum for the specified value.
        /// </summary>
        /// <param name="value">The value for which the datum should be created.  Cannot be <c>null</c>.</param>
        /// <param name="utcTimeStamp">The UTC time stamp of the value.  Zero and negative values
        /// produce an undefined result.</param>
        /// <returns>A datum containing the specified value.</returns>
        public override Datum<CommandReference> GetData(CommandReference value, DateTime utcTimeStamp) {
            // The datum carries no display text, so callers that show it must format the value
            // themselves.
            return new Datum<CommandReference>(value, String.Empty, utcTimeStamp);
        }

        /// <summary>
        /// Gets a description of the value.
        /// </summary>
        /// <value>A <c>String</c> value containing a description of the value.
        /// Cannot be <c>null</c>.</value>
        public override String Description {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return Resources.Desc_CommandReference;
            }
        }

        /// <summary>
        /// Gets the default value.
        /// </summary>
        /// <value>
        /// The default value.
        /// </value>
        public override Datum<CommandReference> Default {
            get {
                // Falls back to a zero preload when no primary module is attached, so the default
                // is still defined before a drive is connected.
                UInt32 preload = 0;
                if (Manager.PrimaryModule.IsNotNull()) {
                    // The default reference starts at the drive's preload so taking control does
                    // not jump the speed reference to zero.
                    preload = Manager.PrimaryModule.ControlIo.ReferenceFeedback.Data.Value.ReferencePreload.UInt32;
                }

                CommandReference commandRef = new CommandReference(0, preload);
                // DateTime.MinValue marks this datum as a default rather than a value read from
                // the device.
                return GetData(commandRef, DateTime.MinValue);
            }
        }

        /// <summary>
        /// Tries to parse a string into a datum for the value.
        /// </summary>
        /// <param name="valueString">The string containing a written representation of a value.
        /// Cannot be <c>null</c>.</param>
        /// <returns>A response containing a datum for the representation of a value and a description of the result.</returns>
        public ValidateResponse<CommandReference> TryGetValue(string valueString) {
            // Parsing from text is not supported; command and reference values are only set
            // programmatically.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets and sets the write source.
        /// </summary>
        /// <seealso cref="IWritableData{DataType}"/>
        public IWritable<CommandReference> WriteSource {
            get;
            set;
        }

        /// <summary>
        /// Validates that the specified value can be written.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <seealso cref="IValidateData{ValueType}"/>
        public ValidateResponse<CommandReference> Validate(CommandReference value) {
            return Manager.Validate<CommandReference>(this, value);
        }

        /// <summary>
        /// Gets the result of this data item being able to be written to.
        /// </summary>
        public Result CanWrite {
            get {
                // Writes are refused outside control because the drive only accepts command and
                // reference while the heartbeat is active.
                if (!Manager.Control.IsControlling) {
                    return new Result("Cannot write command and reference when not controlling");
                }

                return Manager.CanWrite(this);
            }
        }
    }
}
