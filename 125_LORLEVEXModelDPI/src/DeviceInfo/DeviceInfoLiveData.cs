using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using Math = System.Math;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
  /**<summary>Contains the DeviceInfo data that changes during drive operation.</summary>*/
  public class DeviceInfoLiveData : RecordInfo
  {
    private uint m_nvsCrc;

    private bool m_nvsCrcIsValid;

    private Guid m_adcConfigSignature;

    private bool m_adcConfigSignatureIsValid;

    /// <summary>
    /// Unlike the definition texts, the user text may stay null.
    /// </summary>
    private string m_userText;

    /**<summary>Nonvolatile storage CRC checksum.</summary>*/
    public uint NvsCrc
    {
      get
      {
        return this.m_nvsCrc;
      }

      set
      {
        this.FailIfImmutable();
        this.m_nvsCrc = value;
      }
    }

    /**<summary>Whether or not the Nonvolatile storage CRC check was valid.</summary>*/
    public bool NvsCrcIsValid
    {
      get
      {
        return this.m_nvsCrcIsValid;
      }

      set
      {
        this.FailIfImmutable();
        this.m_nvsCrcIsValid = value;
      }
    }

    /**<summary>The configuration signature that the drive firmware uses to keep track of drive customizations.</summary>*/
    public Guid AdcConfigSignature
    {
      get
      {
        return this.m_adcConfigSignature;
      }

      set
      {
        this.FailIfImmutable();
        this.m_adcConfigSignature = value;
      }
    }

    /**<summary>Whether or not the last operation that read the drive's configuration signature returned a valid reading.</summary>*/
    public bool AdcConfigSignatureIsValid
    {
      get
      {
        return this.m_adcConfigSignatureIsValid;
      }

      set
      {
        this.FailIfImmutable();
        this.m_adcConfigSignatureIsValid = value;
      }
    }

    /**<summary>User-supplied identifier, stored by VSD in the drive's NVS.</summary>*/
    public string UserText
    {
      get
      {
        return this.m_userText;
      }

      set
      {
        this.FailIfImmutable();
        // Null is kept as null instead of being trimmed, so no value and an empty label stay
        // distinct.
        this.m_userText = value != null ? value.TrimEndNullWhite() : null;
      }
    }

    /**<inheritdoc/>*/
    public override bool Equals(RecordInfo obj, RecordTypes recordType)
    {
      var other = obj as DeviceInfoLiveData;
      if (other.IsNull())
      {
        return false;
      }

      var isEqual = true;

      // The user label and the drive-reported values are compared only under their own mask flags,
      // so one can be compared without the other.
      if (recordType.HasFlag(RecordTypes.ConfigMetadata))
      {
        isEqual &= string.Equals(this.UserText, other.UserText);
      }

      // A checksum and its validity flag are compared together, so the same CRC with a different
      // validity still differs.
      if (recordType.HasFlag(RecordTypes.ConfigNvsData))
      {
        isEqual &= this.NvsCrc.Equals(other.NvsCrc);
        isEqual &= this.NvsCrcIsValid.Equals(other.NvsCrcIsValid);
        isEqual &= this.AdcConfigSignature.Equals(other.AdcConfigSignature);
        isEqual &= this.AdcConfigSignatureIsValid.Equals(other.AdcConfigSignatureIsValid);
      }

      return isEqual;
    }

    /**<inheritdoc/>*/
    public override int GetHashCode()
    {
      // The hash uses all five fields whichever mask a comparison used.
      return IntHashAlgorithm.GetHashCode(
        this.NvsCrc,
        this.NvsCrcIsValid,
        this.AdcConfigSignature,
        this.AdcConfigSignatureIsValid,
        this.UserText);
    }

    /**<inheritdoc/>*/
    protected override RecordInfo CloneUnfrozenOverride()
    {
      return new DeviceInfoLiveData
      {
        NvsCrc = this.NvsCrc,
        NvsCrcIsValid = this.NvsCrcIsValid,
        AdcConfigSignature = this.AdcConfigSignature,
        AdcConfigSignatureIsValid = this.AdcConfigSignatureIsValid,
        UserText = this.UserText,
      };
    }
  }
}
