/*
 * Declares one contract per device-info datum, each linking back to its owning IDpiDeviceInfoClass
 * through Manager, so holding any single value is enough to reach the class that holds the rest.
 * User text and tech support text derive from IWritableData<String> and can be written back to the
 * device. The others derive from IChangingData and can only be observed.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using System;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
  public interface IDpiUserTextValue : IWritableData<String>
  {
    IDpiDeviceInfoClass Manager
    {
      get;
    }

    Boolean IsUnicode
    {
      get;
    }
  }

  public interface IDpiStatusTextValue : IChangingData<String>
  {
    IDpiDeviceInfoClass Manager
    {
      get;
    }

    Boolean IsUnicode
    {
      get;
    }
  }

  public interface IDpiStatusBitsValue : IChangingData<StatusBits>
  {
    IDpiDeviceInfoClass Manager
    {
      get;
    }
  }

  public interface IDpiNvsCrcValue : IChangingData<CrcValue>
  {
    IDpiDeviceInfoClass Manager
    {
      get;
    }

    Boolean Is32Bit
    {
      get;
    }

    /// <summary>
    /// Takes a UTC timestamp and an UpdatedDataSet, the same pair that SetLiveData takes in
    /// IDpiDeviceInfoClass, so a validity change is recorded on the same terms as a live-data
    /// update.
    /// </summary>
    void UpdateIsValid(Boolean isValid,
                       DateTime utcTimeStamp,
                       UpdatedDataSet updater);
  }

  public interface IDpiSupportBitsValue : IChangingData<DpiProductSupportOptions>
  {
    IDpiDeviceInfoClass Manager
    {
      get;
    }

    /// <summary>
    /// ConstantOptions is a second DpiProductSupportOptions value, held separately from the
    /// changing value this interface carries.
    /// </summary>
    DpiProductSupportOptions ConstantOptions
    {
      get;
    }

    Boolean IsPeripheral
    {
      get;
    }
  }

  public interface IDpiDateOfManufactureValue : IChangingData<DateTime>
  {
    IDpiDeviceInfoClass Manager
    {
      get;
    }
  }

  public interface IDpiSerialNumberValue : IChangingData<UInt32>
  {
    IDpiDeviceInfoClass Manager
    {
      get;
    }
  }

  public interface IDpiProtectionModeValue : IChangingData<ProtectionLevels>
  {
    IDpiDeviceInfoClass Manager
    {
      get;
    }
  }

  public interface IDpiLgcStsRedefinitionValue : IChangingData<DpiCmnLgcStsBit2_3Redef> // Data is static
  {
    IDpiDeviceInfoClass Manager
    {
      get;
    }
  }

  public interface IDpiTechSupportTextValue : IWritableData<String>
  {
    IDpiDeviceInfoClass Manager
    {
      get;
    }
  }

  public interface IDpiExtendedSupportBitsValue : IChangingData<DpiProductExtendedSupportOptions>
  {
    IDpiDeviceInfoClass Manager
    {
      get;
    }

    DpiProductExtendedSupportOptions ConstantOptions
    {
      get;
    }
  }
}
