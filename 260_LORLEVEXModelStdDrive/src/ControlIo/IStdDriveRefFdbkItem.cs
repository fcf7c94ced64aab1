namespace LORLEVEX.Model.StdDrive.ControlIo
{
    using Utilities;

    /// <summary>
    /// A Frn (Feature Reference Number) - and standard value multi-value
    /// item.  If a frn is not available, the ScaledValue is based on
    /// InternalValue.
    /// </summary>
    public interface IStdDriveRefFdbkItem
    {
        /// <summary>
        /// The manager (area) of all of the IO.
        /// </summary>
        IStdDriveControlIoClass Manager { get; }

        /// <summary>
        /// The internal value as 32 bit integer or as a number encoded using
        /// the PowerFlex 32 bit floating point format.
        /// </summary>
        IStdDriveRefFdbkDataValue<Int32Float> InternalValue { get; }

        /// <summary>
        /// The engineering units value in the scaled format specified by
        /// the drive (only valid for reference data)
        /// </summary>
        IStdDriveRefFdbkDataValue<double> ScaledValue { get; }

        /// <summary>
        /// The minimum value of the drive value.
        /// </summary>
        IStdDriveRefFdbkDataValue<Int32Float> MinimumInternalValue { get; }

        /// <summary>
        /// The minimum value of the scaled value.
        /// </summary>
        IStdDriveRefFdbkDataValue<double> MinimumScaledValue { get; }

        /// <summary>
        /// The maximum value of the drive value.
        /// </summary>
        IStdDriveRefFdbkDataValue<Int32Float> MaximumInternalValue { get; }

        /// <summary>
        /// The maximum value of the scaled value.
        /// </summary>
        IStdDriveRefFdbkDataValue<double> MaximumScaledValue { get; }

        /// <summary>
        /// The engineering units (for instance: Amps, Hertz(
        /// </summary>
        IStdDriveRefFdbkDataValue<string> Units { get; }

        /// <summary>
        /// Converts the incoming internal data into engineering units.
        /// </summary>
        /// <param name="internalData">The raw data value to convert into
        /// an engineering format.</param>
        /// <returns>The engineering value of the raw data.</returns>
        Datum<double> ConvertInternalToScaled(Datum<Int32Float> internalData);

        /// <summary>
        /// Converts the engineering format to the raw format required for the
        /// product.
        /// </summary>
        /// <param name="scaledData">Engineering value to convert to a raw data
        /// item.</param>
        /// <param name="internalData">The raw data value.</param>
        /// <returns>A bool value indicating whether the conversion was
        /// successful.</returns>
        Result TryConvertScaledToInternal(Datum<double> scaledData, out Datum<Int32Float> internalData);
    }
}
