/*
 * Models one numbered drive diagnostic as a tree of child data objects built from a definition
 * record: name, units, internal and scaled minimum/maximum/default, four scale factors, and the
 * internal and scaled values. Each child gets a path id of the form "Diag_" + item number + "_" +
 * key. TryGetInstance splits such an id into the number and key, and TryGetChangingData maps the
 * key back to the child object. The static Create factory picks a concrete subclass from the
 * descriptor's parameter type, and subclasses supply the parsing, validation and internal/scaled
 * conversion. UpdateReadSources points every child at one shared online reader, and ItemSyncRoot
 * serialises scale reads and language updates.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.ControlIo;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Diagnostics
{
  /// <summary>
  /// Abstract base for the typed diagnostic items; the conversion and parsing members at the end of
  /// the class are left to subclasses, and the constructor already calls ConvertInternalToScaled.
  /// </summary>
  internal abstract class DpiDiagnosticItem : IDpiDiagnosticItem
  {
    #region Declarations
    #region Constants
    /// <summary>
    /// Leading part of every child path id; TryGetInstance rejects any id that does not start with
    /// this exact text.
    /// </summary>
    private const string s_PathIDPrefix = "Diag_";

    /// <summary>
    /// Data keys that end each child path id; the same constants drive the switch in
    /// TryGetChangingData, so a key changed here changes both the id a child is built with and the
    /// lookup that finds it.
    /// </summary>
    private const string s_AnyInstanceData = "AnyInstanceData";
    private const string s_OnlineFull = "OnlineFull";
    private const string s_Name = "Name";
    private const string s_Units = "Units";
    private const string s_InternalMin = "InternalMin";
    private const string s_InternalMax = "InternalMax";
    private const string s_InternalDefault = "InternalDefault";
    private const string s_Multiplier = "Multiplier";
    private const string s_Base = "Base";
    private const string s_Divisor = "Divisor";
    private const string s_Offset = "Offset";
    private const string s_ScaledMin = "ScaledMin";
    private const string s_ScaledMax = "ScaledMax";
    private const string s_ScaledDflt = "ScaledDflt";
    private const string s_InternalValue = "InternalValue";
    private const string s_ScaledValue = "ScaledValue";
    #endregion // Constants

    /// <summary>
    /// Lock object taken by GetScales and SetLanguageData so that scale reads and name/units
    /// updates on one item do not interleave.
    /// </summary>
    public Object ItemSyncRoot { get; private set; }

    /// <summary>
    /// Owning diagnostics collection; Manager returns it, and the constructor reads
    /// Manager.IsVirtualDevice, so it must be assigned before that read.
    /// </summary>
    internal IDpiDiagnosticsClass InternalOwner;

    internal DpiBasicParameterText m_Name;
    internal DpiBasicParameterText m_Units;
    /// <summary>
    /// Only child kept private; callers reach it through AnyInstanceData or the AnyInstanceData
    /// key.
    /// </summary>
    private ItemAnyData m_anyInstanceData;
    internal IDpiDiagnosticOnlineReadFull m_DiagnosticFull;
    internal DpiDiagnosticMinMaxDflt m_InternalMinimum;
    internal DpiDiagnosticMinMaxDflt m_InternalMaximum;
    internal DpiDiagnosticMinMaxDflt m_InternalDefault;
    internal DpiDiagnosticMinMaxDflt m_ScaledMinimum;
    internal DpiDiagnosticMinMaxDflt m_ScaledMaximum;
    internal DpiDiagnosticMinMaxDflt m_ScaledDefault;
    internal DpiBasicParameterInternalValue m_InternalValue;
    internal DpiBasicParameterScaledValue m_ScaledValue;
    internal DpiDiagnosticScale<UInt16> m_Multiplier;
    internal DpiDiagnosticScale<UInt16> m_Base;
    internal DpiDiagnosticScale<UInt16> m_Divisor;
    internal DpiDiagnosticScale<Int16> m_Offset;
    #endregion // Declarations

    #region Constructors
    /// <summary>
    /// The order of steps matters: the owner and Instance are set first, internal min/max/default
    /// before the scaled ones, and the four scale objects before the scaled value, because later
    /// steps read the earlier ones.
    /// </summary>
    public DpiDiagnosticItem(IDpiDiagnosticsClass owner, UInt16 itemNumber, DiagnosticDefinitionItemData definitionData)
    {
      this.ItemSyncRoot = new object();
      this.InternalOwner = owner;
      this.Instance = itemNumber;

      this.Descriptor = definitionData.DpiDiagnosticDescriptor;
      this.ExtendedDescriptor = definitionData.DpiDiagnosticExtendedDescriptor;

      // Shared prefix for every child of this item, for example "Diag_12_" when the number renders
      // as "12", to which each key constant is appended.
      string pathIdPrefix = s_PathIDPrefix + Math2.ToDecString(itemNumber) + "_";

      // Host (virtual device) items take the "Host" variant of every resource description; the
      // choice is made once here and reused for all children.
      bool isHost = Manager.IsVirtualDevice;
      string resString;

      string anyDataDesc;
      if (Manager.IsVirtualDevice)
      {
        // Instance was set from itemNumber above, so the same number is formatted here as in the
        // later descriptions.
        anyDataDesc = string.Format(CultureInfo.CurrentCulture, Properties.Resources.Desc_DiagHostAnyInstanceData, Instance);
      }
      else
      {
        anyDataDesc = string.Format(CultureInfo.CurrentCulture, Properties.Resources.Desc_DiagAnyInstanceData, Instance);
      }

      // Runs before any child object exists, so an override must not use the m_ fields or the
      // properties that return them; as a virtual call from a base constructor it also runs before
      // the subclass constructor body.
      this.Initialize();

      this.m_anyInstanceData = new ItemAnyData(this, pathIdPrefix + s_AnyInstanceData, anyDataDesc);

      resString = (isHost ? Properties.Resources.Desc_DiagHostOnlineFull : Properties.Resources.Desc_DiagOnlineFull);
      this.m_DiagnosticFull = new DpiDiagnosticReadFullValue(this, pathIdPrefix + s_OnlineFull, string.Format(CultureInfo.CurrentCulture, resString, itemNumber));

      resString = (isHost ? Properties.Resources.Desc_DiagHostName : Properties.Resources.Desc_DiagName);
      this.m_Name = new DpiBasicParameterText(this, pathIdPrefix + s_Name, string.Format(CultureInfo.CurrentCulture, resString, itemNumber));

      resString = (isHost ? Properties.Resources.Desc_DiagHostUnits : Properties.Resources.Desc_DiagUnits);
      this.m_Units = new DpiBasicParameterText(this, pathIdPrefix + s_Units, string.Format(CultureInfo.CurrentCulture, resString, itemNumber));

      resString = (isHost ? Properties.Resources.Desc_DiagHostInternalMin : Properties.Resources.Desc_DiagInternalMin);
      // Internal limits wrap the raw definition values in DpiParameterData checked against this
      // item's descriptor, cast to DpiParameterDescriptor.
      this.m_InternalMinimum = new DpiDiagnosticMinMaxDflt(
        owner: this,
        isInternal: true,
        mmdType: MMDVType.Minimum,
        pathID: pathIdPrefix + s_InternalMin,
        description: string.Format(CultureInfo.CurrentCulture, resString, itemNumber),
        parameterData: DpiParameterData.Create(definitionData.Minimum, (DpiParameterDescriptor)this.Descriptor));
      resString = (isHost ? Properties.Resources.Desc_DiagHostInternalMax : Properties.Resources.Desc_DiagInternalMax);
      this.m_InternalMaximum = new DpiDiagnosticMinMaxDflt(
        owner: this,
        isInternal: true,
        mmdType: MMDVType.Maximum,
        pathID: pathIdPrefix + s_InternalMax,
        description: string.Format(CultureInfo.CurrentCulture, resString, itemNumber),
        parameterData: DpiParameterData.Create(definitionData.Maximum, (DpiParameterDescriptor)this.Descriptor));
      resString = (isHost ? Properties.Resources.Desc_DiagHostInternalDflt : Properties.Resources.Desc_DiagInternalDflt);
      this.m_InternalDefault = new DpiDiagnosticMinMaxDflt(
        owner: this,
        isInternal: true,
        mmdType: MMDVType.Default,
        pathID: pathIdPrefix + s_InternalDefault,
        description: string.Format(CultureInfo.CurrentCulture, resString, itemNumber),
        parameterData: DpiParameterData.Create(definitionData.Default, (DpiParameterDescriptor)this.Descriptor));

      // Multiplier, base and divisor are unsigned 16-bit definition values; offset alone is
      // signed, so it uses the signed scale value type.
      resString = (isHost ? Properties.Resources.Desc_DiagHostMultiplier : Properties.Resources.Desc_DiagMultiplier);
      this.m_Multiplier = new DpiDiagUScaleValue(this, pathIdPrefix + s_Multiplier, string.Format(CultureInfo.CurrentCulture, resString, itemNumber), definitionData.Multiplier);
      resString = (isHost ? Properties.Resources.Desc_DiagHostBase : Properties.Resources.Desc_DiagBase);
      this.m_Base = new DpiDiagUScaleValue(this, pathIdPrefix + s_Base, string.Format(CultureInfo.CurrentCulture, resString, itemNumber), definitionData.Base);
      resString = (isHost ? Properties.Resources.Desc_DiagHostDivisor : Properties.Resources.Desc_DiagDivisor);
      this.m_Divisor = new DpiDiagUScaleValue(this, pathIdPrefix + s_Divisor, string.Format(CultureInfo.CurrentCulture, resString, itemNumber), definitionData.Divisor);
      resString = (isHost ? Properties.Resources.Desc_DiagHostOffset : Properties.Resources.Desc_DiagOffset);
      this.m_Offset = new DpiDiagSScaleValue(this, pathIdPrefix + s_Offset, string.Format(CultureInfo.CurrentCulture, resString, itemNumber), definitionData.Offset);

      // Scaled limits are not read from the definition: each is derived from the matching internal
      // limit through the subclass's ConvertInternalToScaled, with .Value unwrapping the returned
      // datum.
      resString = (isHost ? Properties.Resources.Desc_DiagHostScaledMin : Properties.Resources.Desc_DiagScaledMin);
      this.m_ScaledMinimum = new DpiDiagnosticMinMaxDflt(
        owner: this,
        isInternal: false,
        mmdType: MMDVType.Minimum,
        pathID: pathIdPrefix + s_ScaledMin,
        description: string.Format(CultureInfo.CurrentCulture, resString, itemNumber),
        parameterData: this.ConvertInternalToScaled(this.m_InternalMinimum.Data, MMDVType.Minimum).Value);
      resString = (isHost ? Properties.Resources.Desc_DiagHostScaledMax : Properties.Resources.Desc_DiagScaledMax);
      this.m_ScaledMaximum = new DpiDiagnosticMinMaxDflt(
        owner: this,
        isInternal: false,
        mmdType: MMDVType.Maximum,
        pathID: pathIdPrefix + s_ScaledMax,
        description: string.Format(CultureInfo.CurrentCulture, resString, itemNumber),
        parameterData: this.ConvertInternalToScaled(this.m_InternalMaximum.Data, MMDVType.Maximum).Value);
      resString = (isHost ? Properties.Resources.Desc_DiagHostScaledDflt : Properties.Resources.Desc_DiagScaledDflt);
      this.m_ScaledDefault = new DpiDiagnosticMinMaxDflt(
        owner: this,
        isInternal: false,
        mmdType: MMDVType.Default,
        pathID: pathIdPrefix + s_ScaledDflt,
        description: string.Format(CultureInfo.CurrentCulture, resString, itemNumber),
        parameterData: this.ConvertInternalToScaled(this.m_InternalDefault.Data, MMDVType.Default).Value);

      // The internal value object gets only a path id; unlike the other children it is given no
      // formatted description here.
      this.m_InternalValue = new DpiBasicParameterInternalValue(this, pathIdPrefix + s_InternalValue);
      // The scaled value's data usage comes from scaling the internal default with the default
      // base, multiplier, divisor and offset and the descriptor's decimal places; these are read
      // through the properties, so m_InternalDefault and all four scale objects must already
      // exist.
      this.m_ScaledValue = new DpiBasicParameterScaledValue(this, pathIdPrefix + s_ScaledValue,
        DefaultInternalData.Default.Value
        .ScaleValue(Base.Default.Value, Multiplier.Default.Value, Divisor.Default.Value, Offset.Default.Value, Descriptor.GetDecimalPlaces())
        .DataUsage);
    }
    #endregion // Constructors

    #region // Constructor Helper Methods

    /// <summary>
    /// Refreshes language-dependent text on the scaled value and the three scaled limits only; the
    /// other children are left unchanged.
    /// </summary>
    internal virtual void ReloadLinkLanguage()
    {
      this.m_ScaledValue.ReloadLanguage();
      this.m_ScaledDefault.ReloadLanguage();
      this.m_ScaledMinimum.ReloadLanguage();
      this.m_ScaledMaximum.ReloadLanguage();
    }
    #endregion // Constructor Helper Methods

    #region Methods

    /// <summary>
    /// Takes only the key part of a path id (the dataId output of TryGetInstance), not the full
    /// "Diag_n_" id; matching is exact and case-sensitive.
    /// </summary>
    public bool TryGetChangingData(string dataPathId, out IChangingData changingData)
    {
      switch (dataPathId)
      {
        case s_AnyInstanceData:
          changingData = this.m_anyInstanceData;
          break;
        case s_OnlineFull:
          changingData = this.m_DiagnosticFull;
          break;
        case s_Name:
          changingData = this.m_Name;
          break;
        case s_Units:
          changingData = this.m_Units;
          break;
        case s_InternalMin:
          changingData = this.m_InternalMinimum;
          break;
        case s_InternalMax:
          changingData = this.m_InternalMaximum;
          break;
        case s_InternalDefault:
          changingData = this.m_InternalDefault;
          break;
        case s_Multiplier:
          changingData = this.m_Multiplier;
          break;
        case s_Base:
          changingData = this.m_Base;
          break;
        case s_Divisor:
          changingData = this.m_Divisor;
          break;
        case s_Offset:
          changingData = this.m_Offset;
          break;
        case s_ScaledMin:
          changingData = this.m_ScaledMinimum;
          break;
        case s_ScaledMax:
          changingData = this.m_ScaledMaximum;
          break;
        case s_ScaledDflt:
          changingData = this.m_ScaledDefault;
          break;
        case s_InternalValue:
          changingData = this.m_InternalValue;
          break;
        case s_ScaledValue:
          changingData = this.m_ScaledValue;
          break;
        // An unknown key yields null, which makes the method return false.
        default:
          changingData = null;
          break;
      }

      return changingData.IsNotNull();
    }

    /// <summary>
    /// Splits a path id into item number and key without checking that such an item exists; both
    /// outputs are reset first so a failed parse leaves 0 and null.
    /// </summary>
    public static bool TryGetInstance(string pathId, out UInt16 parameter, out string dataId)
    {
      parameter = 0;
      dataId = null;

      if (pathId.IsNull())
      {
        return false;
      }

      // Ordinal comparison, so "diag_12_Name" is rejected.
      if (!pathId.StartsWith(s_PathIDPrefix, StringComparison.Ordinal))
      {
        return false;
      }

      // The search starts after the prefix so the prefix's own underscore is skipped; for
      // "Diag_12_Name", idStart is 7, the number text is Substring(5, 2) = "12" and the key is
      // "Name".
      int idStart = pathId.IndexOf('_', s_PathIDPrefix.Length);
      // Fails when there is no second underscore ("Diag_12") or when it is the last character
      // ("Diag_12_"), so a returned key is never empty.
      if (idStart < 0 || idStart == pathId.Length - 1)
      {
        return false;
      }

      // Only the first underscore after the prefix splits the id, so a key may itself contain
      // underscores.
      if (!Math2.TryParseInteger(pathId.Substring(s_PathIDPrefix.Length, idStart - s_PathIDPrefix.Length), out parameter))
      {
        return false;
      }

      dataId = pathId.Substring(idStart + 1);

      return true;
    }

    #region // Callback Methods

    /// <summary>
    /// Hook for subclasses, empty here; see the constructor for when it runs.
    /// </summary>
    protected virtual void Initialize()
    {

    }

    #endregion // Callback Methods

    #region // Value Accessor Methods

    /// <summary>
    /// Gets a value as <see cref="DpiParameterData"/> that is compatible with this drive.
    /// </summary>
    /// <param name="value">The value to store in the resulting <see cref="DpiParameterData"/>.</param>
    /// <returns>The resulting <see cref="DpiParameterData"/>.</returns>
    /// <remarks>
    /// <para>Presumes that <paramref name="value"/> should be accepted by <see cref="Descriptor"/> unless a <see cref="DatumCastException"/> is thrown.</para>
    /// </remarks>
    /// <exception cref="DatumCastException">
    /// Thrown if <paramref name="value"/> is not compatible with drive descriptor.
    /// </exception>
    public DpiParameterData GetInternalValue(UInt32 value)
    {
      return DpiParameterData.Create(value, (DpiParameterDescriptor)Descriptor);
    }

    /// <summary>
    /// Gets a value as <see cref="DpiParameterData"/> that is compatible with this drive.
    /// </summary>
    /// <param name="value">The value to store in the resulting <see cref="DpiParameterData"/>.</param>
    /// <returns>The resulting <see cref="DpiParameterData"/>.</returns>
    /// <remarks>
    /// <para>Presumes that <paramref name="value"/> should be accepted by <see cref="Descriptor"/> unless a <see cref="DatumCastException"/> is thrown.</para>
    /// </remarks>
    /// <exception cref="DatumCastException">
    /// Thrown if <paramref name="value"/> is not compatible with drive descriptor.
    /// </exception>
    public DpiParameterData GetInternalValue(Single value)
    {
      return DpiParameterData.Create(new DatumVariant(Math2.ToDouble(value)), (DpiParameterDescriptor)Descriptor);
    }

    /// <summary>
    /// Gets a scaled value as <see cref="DpiParameterData"/> that is compatible with this drive.
    /// </summary>
    /// <param name="value">The scaled value to store in the resulting <see cref="DpiParameterData"/>.</param>
    /// <returns>The resulting <see cref="DpiParameterData"/>.</returns>
    /// <remarks>
    /// <para>Presumes that <paramref name="value"/> should be accepted by <see cref="Descriptor"/> unless a <see cref="DatumCastException"/> is thrown.</para>
    /// </remarks>
    /// <exception cref="DatumCastException">
    /// Thrown if <paramref name="value"/> is not compatible with drive descriptor.
    /// </exception>
    public DpiParameterData GetScaledValue(UInt32 value)
    {
      // The unsigned value is widened to long before wrapping and built with CreateScaled instead
      // of Create.
      return DpiParameterData.CreateScaled(new DatumVariant((long)value), (DpiParameterDescriptor)Descriptor);
    }

    /// <summary>
    /// Gets a scaled value as <see cref="DpiParameterData"/> that is compatible with this drive.
    /// </summary>
    /// <param name="value">The scaled value to store in the resulting <see cref="DpiParameterData"/>.</param>
    /// <returns>The resulting <see cref="DpiParameterData"/>.</returns>
    /// <remarks>
    /// <para>Presumes that <paramref name="value"/> should be accepted by <see cref="Descriptor"/> unless a <see cref="DatumCastException"/> is thrown.</para>
    /// </remarks>
    /// <exception cref="DatumCastException">
    /// Thrown if <paramref name="value"/> is not compatible with drive descriptor.
    /// </exception>
    public DpiParameterData GetScaledValue(Single value)
    {
      return DpiParameterData.CreateScaled(new DatumVariant((double)value), (DpiParameterDescriptor)Descriptor);
    }


    #endregion // Value Accessor Methods


    /// <summary>
    /// Returns the value currently held by the given limit object's Data; it does not read from the
    /// device and does not use this item's state.
    /// </summary>
    public DpiParameterData TraceCurrentOnlineValue(DpiDiagnosticMinMaxDflt internalMmd)
    {
      return internalMmd.Data.Value;
    }

    #endregion // Methods

    #region Properties
    /// <summary>
    /// Diagnostic items always report that they are not configuration parameters.
    /// </summary>
    public bool IsConfigParameter { get { return false; } }

    /// <summary>
    /// Reads the current Data of all four scale factors under ItemSyncRoot, so callers get the set
    /// as one unit with respect to other code that takes the same lock; the constructor, by
    /// contrast, scales with the Default values.
    /// </summary>
    protected internal void GetScales(out UInt16 baseScale, out UInt16 multiplier, out UInt16 divisor, out Int16 offset)
    {
      lock(this.ItemSyncRoot)
      {
        multiplier = this.Multiplier.Data.Value;
        baseScale = this.Base.Data.Value;
        divisor = this.Divisor.Data.Value;
        offset = this.Offset.Data.Value;
      }
    }
    #endregion // Properties

    #region // Child Methods

    /// <summary>
    /// Factory that chooses the concrete item class from the descriptor's parameter type and passes
    /// the same arguments through; the local extDescriptor is not used in the choice.
    /// </summary>
    internal static DpiDiagnosticItem Create(IDpiDiagnosticsClass owner,
      UInt16 diagNumber,
      DiagnosticDefinitionItemData diagnosticInstanceDefinitionData)
    {
      DpiDiagnosticDescriptor descriptor = diagnosticInstanceDefinitionData.DpiDiagnosticDescriptor;
      DpiDiagnosticExtendedDescriptor extDescriptor = diagnosticInstanceDefinitionData.DpiDiagnosticExtendedDescriptor;

      // Bool types map to the bit item, Char and Single to their own items, Byte/Int16/Int32 to
      // the enum item when the Enum flag is set and to the int item otherwise.
      switch (((DpiParameterDescriptor)descriptor).ParameterType())
      {
        case DpiParameterType.Bool_8:
        case DpiParameterType.Bool_16:
        case DpiParameterType.Bool_32:
          return new DpiDiagnosticItemBit(owner, diagNumber, diagnosticInstanceDefinitionData);
        case DpiParameterType.Byte:
        case DpiParameterType.Int16:
          if (descriptor.HasFlag(DpiDiagnosticDescriptor.Enum))
          {
            return new DpiDiagnosticItemEnum(owner, diagNumber, diagnosticInstanceDefinitionData);
          }
          else
          {
            return new DpiDiagnosticItemInt(owner, diagNumber, diagnosticInstanceDefinitionData);
          }
        case DpiParameterType.Int32:
          if (descriptor.HasFlag(DpiDiagnosticDescriptor.Enum))
          {
            return new DpiDiagnosticItemEnum(owner, diagNumber, diagnosticInstanceDefinitionData);
          }
          else
          {
            return new DpiDiagnosticItemInt(owner, diagNumber, diagnosticInstanceDefinitionData);
          }
        case DpiParameterType.Char:
          return new DpiDiagnosticItemChar(owner, diagNumber, diagnosticInstanceDefinitionData);
        case DpiParameterType.Single:
          return new DpiDiagnosticItemFloat(owner, diagNumber, diagnosticInstanceDefinitionData);
        // Any other parameter type falls back to the int item rather than failing.
        default:
          return new DpiDiagnosticItemInt(owner, diagNumber, diagnosticInstanceDefinitionData);
      }
    }

    #endregion // Child Methods

    #region // Language Methods

    /// <summary>
    /// Stores the language names and units as offline values, using DateTime.MinValue as their
    /// timestamp.
    /// </summary>
    internal virtual void SetLanguageData(DiagnosticLanguageItemData langData)
    {
      lock (ItemSyncRoot)
      {
        this.m_Name.OfflineValue = m_Name.GetData(langData.Name, DateTime.MinValue);
        this.m_Units.OfflineValue = m_Units.GetData(langData.Units, DateTime.MinValue);

        // Only when the current name is null or empty are both name and units re-initialised from
        // the offline text; units are re-initialised on the name's condition, not on their own.
        if (this.m_Name.Data.Value.IsNullOrEmpty())
        {
          this.m_Name.ReInitLanguage(this.m_Name.OfflineValue);
          this.m_Units.ReInitLanguage(this.m_Units.OfflineValue);
        }
      }
    }
    #endregion // Language Methods

    #region // IDpiBasicParameter Members

    /// <summary>
    /// Writability is derived from the descriptor flags: without Writable the write is always
    /// refused, and with NotWritableWhenEnabled it is also refused while the device reports Active.
    /// </summary>
    public virtual Result InstanceCanWrite
    {
      get
      {
        if (!((DpiParameterDescriptor)this.Descriptor).HasFlag(DpiParameterDescriptor.Writable))
        {
          return new Result("Cannot write to read-only parameter");
        }
        if (((DpiParameterDescriptor)this.Descriptor).HasFlag(DpiParameterDescriptor.NotWritableWhenEnabled))
        {
          // Manager is cast to IDpiModuleData to reach the module owner's control I/O; the cast
          // throws if the owner does not implement that interface.
          IDpiControlIoClass comm = ((IDpiModuleData)this.Manager).Owner.ControlIo;
          // If control I/O is not supported the active check is skipped and the write is allowed.
          if (comm.IsSupported && comm.CommonStatus.Data.Value.HasFlag(StdDriveCommonStatuses.Active))
          {
            return new Result("Cannot write to run-read-only while device is active");
          }
        }
        return Result.GetSuccessResult();
      }
    }

    /// <summary>
    /// Value writes follow the same rule as instance writes.
    /// </summary>
    public virtual Result InstanceValueCanWrite { [DebuggerStepThrough] get { return this.InstanceCanWrite; } }

    #endregion // IDpiBasicParameter Members

    #region // ParameterProvider Link

    #region // Member Data

    #region // Member Data Updating

    /// <summary>
    /// Explicit interface view of the same full-read object as OnlineReadFull.
    /// </summary>
    IDpiBasicOnlineReadFull IDpiBasicParameterItem.OnlineReadFull { [DebuggerStepThrough] get { return this.m_DiagnosticFull; } }

    /// <summary>
    /// Gives every child the same online reader obtained for the full-read object, so one online
    /// read serves all of them.
    /// </summary>
    internal void UpdateReadSources(IReadSourceFactory readSourceFactory)
    {
      IReadable onlineReader = readSourceFactory.GetOnlineFullReader(this.m_DiagnosticFull);
      m_anyInstanceData.ReadSource = onlineReader;
      ((DpiDiagnosticReadFullValue)this.m_DiagnosticFull).ReadSource = onlineReader;
      m_Name.ReadSource = onlineReader;
      m_Units.ReadSource = onlineReader;
      m_InternalDefault.ReadSource = onlineReader;
      m_ScaledDefault.ReadSource = onlineReader;
      m_InternalMaximum.ReadSource = onlineReader;
      m_ScaledMaximum.ReadSource = onlineReader;
      m_InternalMinimum.ReadSource = onlineReader;
      m_ScaledMinimum.ReadSource = onlineReader;
      m_Multiplier.ReadSource = onlineReader;
      m_Base.ReadSource = onlineReader;
      m_Divisor.ReadSource = onlineReader;
      m_Offset.ReadSource = onlineReader;
      m_InternalValue.ReadSource = onlineReader;
      m_ScaledValue.ReadSource = onlineReader;

      // A scaled-value writer is only installed when the factory provided an internal-value
      // writer, and it wraps the ScaledValue object; if no internal writer is provided, the scaled
      // WriteSource is not assigned here.
      this.m_InternalValue.WriteSource = readSourceFactory.GetValueWriter(this.InternalValue);
      if (this.m_InternalValue.WriteSource.IsNotNull())
      {
        this.m_ScaledValue.WriteSource = new DpiBasicParameterScaledValue.ScaledValueWriter(this.ScaledValue);
      }
    }

    #endregion // Member Data Updating


    #endregion // Member Data
    #region // IDpiBasicParameter

    public IDpiDiagnosticsClass Manager { [DebuggerStepThrough] get { return this.InternalOwner; } }
    IDpiBasicParametersClass IDpiBasicParameterItem.Manager { [DebuggerStepThrough] get { return this.InternalOwner; } }
    /// <summary>
    /// Casts the owner to DpiDiagnosticsClass, so it throws InvalidCastException for any other
    /// IDpiDiagnosticsClass implementation.
    /// </summary>
    public DpiModuleData ModDataOwner { [DebuggerStepThrough] get { return (DpiDiagnosticsClass)this.InternalOwner; } }

    public IDpiBasicParameterText Name { [DebuggerStepThrough] get { return this.m_Name; } }
    public IDpiBasicParameterText Units { [DebuggerStepThrough] get { return this.m_Units; } }
    public IItemAnyData AnyInstanceData { [DebuggerStepThrough] get { return this.m_anyInstanceData; } }
    #endregion // IDpiBasicParameter
    #region // IDpiDiagnostic

    public IDpiDiagnosticOnlineReadFull OnlineReadFull { [DebuggerStepThrough] get { return this.m_DiagnosticFull; } }

    #region // Instance Fields

    /// <summary>
    /// Gets the instance number of this diagnostic item.
    /// </summary>
    public UInt16 Instance { get; private set; }

    public DpiDiagnosticDescriptor Descriptor { get; private set; }
    /// <summary>
    /// Interface views cast the diagnostic descriptors to the parameter descriptor types expected
    /// by IDpiBasicParameterItem.
    /// </summary>
    DpiParameterDescriptor IDpiBasicParameterItem.Descriptor { get { return (DpiParameterDescriptor)this.Descriptor; } }
    public DpiDiagnosticExtendedDescriptor ExtendedDescriptor { get; private set; }
    DpiParameterExtendedDescriptor IDpiBasicParameterItem.ExtendedDescriptor { get { return (DpiParameterExtendedDescriptor)this.ExtendedDescriptor; } }

    #endregion // Instance Fields
    #region // Static Fields

    /// <summary>
    /// Property views of the limit, value and scale child objects, returned through their
    /// interfaces.
    /// </summary>
    public IDpiBasicParameterOnOffInfo<DpiParameterData> MinimumInternalData { [DebuggerStepThrough] get { return this.m_InternalMinimum; } }
    public IDpiBasicParameterOnOffInfo<DpiParameterData> MaximumInternalData { [DebuggerStepThrough] get { return this.m_InternalMaximum; } }
    public IDpiBasicParameterOnOffInfo<DpiParameterData> DefaultInternalData { [DebuggerStepThrough] get { return this.m_InternalDefault; } }
    public IDpiBasicParameterOnOffInfo<DpiParameterData> MinimumScaledData { [DebuggerStepThrough] get { return this.m_ScaledMinimum; } }
    public IDpiBasicParameterOnOffInfo<DpiParameterData> MaximumScaledData { [DebuggerStepThrough] get { return this.m_ScaledMaximum; } }
    public IDpiBasicParameterOnOffInfo<DpiParameterData> DefaultScaledData { [DebuggerStepThrough] get { return this.m_ScaledDefault; } }

    public IDpiBasicParameterInternalValue InternalValue { [DebuggerStepThrough] get { return this.m_InternalValue; } }
    public IDpiBasicParameterScaledValue ScaledValue { [DebuggerStepThrough] get { return this.m_ScaledValue; } }
    public IDpiBasicParameterOnOffInfo<UInt16> Multiplier { [DebuggerStepThrough] get { return this.m_Multiplier; } }
    public IDpiBasicParameterOnOffInfo<UInt16> Base { [DebuggerStepThrough] get { return this.m_Base; } }
    public IDpiBasicParameterOnOffInfo<UInt16> Divisor { [DebuggerStepThrough] get { return this.m_Divisor; } }
    public IDpiBasicParameterOnOffInfo<Int16> Offset { [DebuggerStepThrough] get { return this.m_Offset; } }
    #endregion // Static Fields

    #endregion

    #region // IStdDriveParameter

    IStdDriveParameterClass IStdDriveParameterItem.Manager { get { return this.Manager; } }
    /// <summary>
    /// Number is the same value as Instance, exposed for the standard drive parameter interface.
    /// </summary>
    public UInt16 Number { get { return this.Instance; } }

    IStdDriveParameterTextValue IStdDriveParameterItem.Name { get { return this.Name; } }
    IStdDriveParameterTextValue IStdDriveParameterItem.Units { get { return this.Units; } }
    #endregion // IStdDriveParameter

    #endregion // ParameterProvider Link

    /// <summary>
    /// Subclass contract for parsing, validation and internal/scaled conversion;
    /// ConvertInternalToScaled is called from this constructor, so its implementation runs before
    /// the subclass constructor body and can rely only on state set by then.
    /// </summary>
    abstract public Result TryParseInternal(string internalString, DateTime utcTimeStamp, out Datum<DpiParameterData> internalData);
    abstract public Result TryParseScaled(string scaledString, DateTime utcTimeStamp, out Datum<DpiParameterData> scaledData);
    abstract public ValidateResponse<DpiParameterData> InstanceValidateInternal(DpiParameterData value);
    abstract public ValidateResponse<DpiParameterData> InstanceValidateScaled(Datum<DpiParameterData> scaledData, out Datum<DpiParameterData> internalValue);
    abstract public Datum<DpiParameterData> ConvertInternalToScaled(Datum<DpiParameterData> internalData, MMDVType valType);
    abstract public Result TryConvertScaledToInternal(Datum<DpiParameterData> scaledData, MMDVType valType, out Datum<DpiParameterData> internalData);

    abstract public Datum<DpiParameterData> GetFullInternalData(DpiParameterData internalValue, MMDVType valType, DateTime utcTime);
    abstract public Datum<DpiParameterData> GetFullScaledData(DpiParameterData scaledValue, MMDVType valType, DateTime utcTime);
  }
}
