using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using Math = System.Math;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
  /**<summary>Provides a record for storing the DPI initialized DeviceInfo parameters.</summary>*/
  public class DeviceInfoDefinitionData : RecordInfo
  {
    /// <summary>
    /// The three text fields start empty rather than null because their setters reject null, so
    /// readers never see null here.
    /// </summary>
    private string m_familyText = string.Empty;

    private string m_customizationText = string.Empty;

    private string m_configText = string.Empty;

    /// <summary>
    /// A new record starts with series number 1, not 0.
    /// </summary>
    private byte m_productSeriesNumber = 1;

    /**<summary>Initializes a new writable instance of this class.</summary>*/
    public DeviceInfoDefinitionData()
      : base()
    {
      // Both lists start as writable lists so the record can be filled before it is frozen.
      this.CompatibleFamilyCodes = new List<byte>();
      this.SupportedVirtualPorts = new List<byte>();
    }

    /**<inheritdoc/>*/
    protected override void OnFrozen()
    {
      base.OnFrozen();
      // Freezing wraps the lists as read-only views, so OnFrozen must run only while they are
      // still the List instances made in the constructor or clone, or this cast throws.
      this.CompatibleFamilyCodes = ((List<byte>)this.CompatibleFamilyCodes).AsReadOnly();
      this.SupportedVirtualPorts = ((List<byte>)this.SupportedVirtualPorts).AsReadOnly();
    }

    /**<summary>Gets or sets the name of the drive family.</summary>*/
    public string FamilyText
    {
      get
      {
        return this.m_familyText;
      }

      set
      {
        Guard.ArgumentNotNull(value, "value");
        this.FailIfImmutable();
        // Trailing nulls and white space are cut, so a value padded to a fixed field width
        // compares equal to the same text unpadded.
        this.m_familyText = value.TrimEndNullWhite();
      }
    }

    /**<summary>Gets or sets the name of the drive's customization.</summary>*/
    public string CustomizationText
    {
      get
      {
        return this.m_customizationText;
      }

      set
      {
        Guard.ArgumentNotNull(value, "value");
        this.FailIfImmutable();
        this.m_customizationText = value.TrimEndNullWhite();
      }
    }

    /**<summary>Gets or sets the drive's customization as a string.</summary>*/
    public string ConfigText
    {
      get
      {
        return this.m_configText;
      }

      set
      {
        Guard.ArgumentNotNull(value, "value");
        this.FailIfImmutable();
        this.m_configText = value.TrimEndNullWhite();
      }
    }

    /**<summary>Gets or sets the "series letter" of the drive.</summary>*/
    public byte ProductSeriesNumber
    {
      get
      {
        return this.m_productSeriesNumber;
      }

      set
      {
        this.FailIfImmutable();
        this.m_productSeriesNumber = value;
      }
    }

    /**<summary>Gets or sets the SupportBits supported by the drive's firmware.</summary>*/
    public DpiProductSupportOptions SupportBits
    {
      get
      {
        return this.m_supportBits;
      }

      set
      {
        this.FailIfImmutable();
        this.m_supportBits = value;
      }
    }

    /**<summary>Gets or sets the ExtendedSupportBits supported by the drive's firmware.</summary>*/
    public DpiProductExtendedSupportOptions ExtendedSupportBits
    {
      get
      {
        return this.m_extendedSupportBits;
      }

      set
      {
        this.FailIfImmutable();
        this.m_extendedSupportBits = value;
      }
    }

    /**<summary>Gets a collection of device family codes compatible with the drive's firmware.</summary>*/
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public IList<byte> CompatibleFamilyCodes { get; private set; }

    /**<summary>Gets the virtual ports supported by the drive's firmware.</summary>*/
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public IList<byte> SupportedVirtualPorts { get; private set; }

    /**<summary>Gets or sets the CommandParameter for use in communicating with the DriveLogix Command Logic Parameter.</summary>*/
    public ushort LogicCommandParameter
    {
      get
      {
        return this.m_logicCommandParameter;
      }

      set
      {
        this.FailIfImmutable();
        this.m_logicCommandParameter = value;
      }
    }

    /**<summary>Gets or sets the StatusParameter for use in communicating with the DriveLogix Status Logic Parameter.</summary>*/
    public ushort LogicStatusParameter
    {
      get
      {
        return this.m_logicStatusParameter;
      }

      set
      {
        this.FailIfImmutable();
        this.m_logicStatusParameter = value;
      }
    }

    /**<summary>Gets or sets the SiDriverCode .</summary>*/
    public ushort SiDriverCode
    {
      get
      {
        return this.m_siDriverCode;
      }

      set
      {
        this.FailIfImmutable();
        this.m_siDriverCode = value;
      }
    }

    /**<inheritdoc cref="RecordInfo.CloneUnfrozenOverride" />*/
    protected override RecordInfo CloneUnfrozenOverride()
    {
      // The clone copies both lists into new writable lists, so changing the clone never touches a
      // frozen original.
      return new DeviceInfoDefinitionData
      {
        CompatibleFamilyCodes = new List<byte>(this.CompatibleFamilyCodes),
        ConfigText = this.ConfigText,
        CustomizationText = this.CustomizationText,
        ExtendedSupportBits = this.ExtendedSupportBits,
        FamilyText = this.FamilyText,
        LogicCommandParameter = this.LogicCommandParameter,
        LogicStatusParameter = this.LogicStatusParameter,
        ProductSeriesNumber = this.ProductSeriesNumber,
        SiDriverCode = this.SiDriverCode,
        SupportBits = this.SupportBits,
        SupportedVirtualPorts = new List<byte>(this.SupportedVirtualPorts)
      };
    }

    /**<inheritdoc/>*/
    public override bool Equals(RecordInfo obj, RecordTypes recordType)
    {
      var other = obj as DeviceInfoDefinitionData;
      // A null or a record of another type is never equal.
      if (other.IsNull())
      {
        return false;
      }

      var isEqual = true;
      // Every field here is code defined, so when the mask lacks CodeDefinedMask the result stays
      // true whatever the field values are.
      if (recordType.HasFlag(RecordTypes.Database))
      {
        isEqual &= this.m_familyText == other.m_familyText &&
          this.m_customizationText == other.m_customizationText &&
          this.m_configText == other.m_configText &&
          this.m_productSeriesNumber == other.m_productSeriesNumber &&
          this.m_supportBits == other.m_supportBits &&
          this.m_extendedSupportBits == other.m_extendedSupportBits &&
          this.m_logicCommandParameter == other.m_logicCommandParameter &&
          this.m_logicStatusParameter == other.m_logicStatusParameter &&
          this.m_siDriverCode == other.m_siDriverCode &&
          this.CompatibleFamilyCodes.SequenceEqual(other.CompatibleFamilyCodes) &&
          this.SupportedVirtualPorts.SequenceEqual(other.SupportedVirtualPorts);
      }

      return isEqual;
    }

    /**<inheritdoc/>*/
    public override int GetHashCode()
    {
      // The hash covers every field the code-defined comparison checks, including both list
      // contents in order.
      return IntHashAlgorithm.GetHashCode(
        this.m_familyText,
        this.m_customizationText,
        this.m_configText,
        this.m_productSeriesNumber,
        this.m_supportBits,
        this.m_extendedSupportBits,
        this.m_logicCommandParameter,
        this.m_logicStatusParameter,
        this.m_siDriverCode,
        IntHashAlgorithm.GetSequenceHash(this.CompatibleFamilyCodes),
        IntHashAlgorithm.GetSequenceHash(this.SupportedVirtualPorts));
    }

    private ushort m_logicCommandParameter;

    private ushort m_logicStatusParameter;

    private ushort m_siDriverCode;

    private DpiProductSupportOptions m_supportBits;

    private DpiProductExtendedSupportOptions m_extendedSupportBits;
  }
}
