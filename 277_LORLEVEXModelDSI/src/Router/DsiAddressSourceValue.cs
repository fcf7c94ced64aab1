using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Globalization;
using LORLEVEX.Model.DSI.Parameters;
using System.Diagnostics.CodeAnalysis;
using LORLEVEX.Model.StdDrive.Parameters;

namespace LORLEVEX.Model.DSI.Router
{
  /// <summary>
  /// Covers the definition of the how the router gathers its IP, Subnet and Gateway addresses for its 
  /// Ethernet port.
  /// </summary>
  internal class DsiAddressSourceValue : BasicChangingData<AddressSource,IDsiRouterClass>, IStdDriveAddressSourceValue
  {
    IDsiParameterItem m_parameterItem;      // The parameter on the router that controls what the router does with its address.
    SingleSync m_sync;
    string m_description;
    /// <summary>
    /// Both maps must stay one-to-one. ToDictionary throws if two sources share the same parameter
    /// value.
    /// </summary>
    public IReadOnlyDictionary<AddressSource,ushort> SourceToParameterValue { get; private set; }
    public IReadOnlyDictionary<ushort, AddressSource> ParameterValueToSource { get; private set; }
    /// <summary>
    /// CTOR
    /// </summary>
    /// <param name="manager">The manager.</param>
    /// <param name="pathID">The pathID</param>
    /// <param name="parameterNumber">The data of the the parameter number.</param>
    /// <param name="sourceToParValue">Conversion from this data value to the internal value</param>
    public DsiAddressSourceValue( IDsiRouterClass manager, string pathID, string description, IPAddressParametersData parameterNumber, IDictionary<AddressSource,ushort> sourceToParValue )
      : base( manager, pathID )
    {
      m_description = description;
      SourceToParameterValue = new Dictionary<AddressSource,ushort>(sourceToParValue);
      ParameterValueToSource = SourceToParameterValue.ToDictionary( a => a.Value, a => a.Key );
      if (parameterNumber.Parameters.Count > 0)
      {
        IDsiParametersClass listParents;
        if (parameterNumber.IsDiagnostic)
        {
          listParents = Manager.Owner.Diagnostics;
        }
        else
        {
          listParents = Manager.Parameters;
        }
        // A missing parameter number leaves m_parameterItem null, and every later member checks
        // for that.
        listParents.Items.TryGetValue( parameterNumber.Parameters[0], out m_parameterItem );
        if (m_parameterItem.IsNotNull())
        { 
          // The returned sync is kept in a field so the subscription to parameter changes stays
          // held by this object.
          m_sync = SingleSync.Create( m_parameterItem.InternalValue, SyncUpdate );
          // If the router IP address parameter has a proxy reader, then generate one and hook the IWritable interface
          // of the AddressSource data class to the proxy interface.
          if (m_parameterItem.InternalValue.ReadSource.IsNotNull())
          {
            var adapter = new DsiAddressSourceValueProxyAdapter( this );
            ReadSource = adapter;
            WriteSource = adapter;
          }
        }
      }
    }

    /// <summary>
    /// Syncs the updates of the address source parameter to make the changes flow into the master parameters.
    /// </summary>
    /// <param name="data"></param>
    /// <param name="updater"></param>
    private void SyncUpdate( Datum<DsiInternalValue> data, UpdatedDataSet updater )
    {
      lock (SyncRoot)
      {
        // This skips the update when the value has already been set from this update set, so the
        // change does not echo back into the parameter.
        if (updater.HasBeenUpdatedLess( this, m_parameterItem.InternalValue ))
        {
          AddressSource answer;
          // A raw value with no mapping leaves the answer at default(AddressSource) rather than
          // failing.
          ParameterValueToSource.TryGetValue( (ushort)data.Value.Value, out answer );
          base.SetData( GetData( answer, data.UtcTimeStamp ), updater );
        }
      }
    }


    public override bool SetData( Datum data, UpdatedDataSet updater )
    {
      var answer = base.SetData( data, updater );

      if (m_parameterItem.IsNotNull())
      {
        // The parameter is written only if it has not already been set within this update set,
        // which guards against update loops.
        if (updater.HasBeenUpdatedLess( m_parameterItem.InternalValue, this ))
        {
          var datum = (Datum<AddressSource>)data;

          // A source with no mapping writes 0 to the parameter.
          SourceToParameterValue.TryGetValue( datum.Value, out ushort enumValue );
          var internalValue = m_parameterItem.GetInternalValue( enumValue );
          m_parameterItem.InternalValue.SetData( internalValue, data.UtcTimeStamp, updater );
        }
      }
      return answer;
    }

    public Result CanWrite
    {
      get
      {
        if (m_parameterItem.IsNotNull())
        {
          var result = m_parameterItem.InstanceCanWrite;
          if (!result.IsSuccess())
          {
            return result;
          }
        }
        return Manager.CanWrite( this );
      }
    }

    public DatumVariantType DataUsage
    {
      [DebuggerStepThrough]
      get { return DatumVariantType.Double; }
    }

    public override Datum<AddressSource> Default
    {
        // NOTE: if there is no parameter on the unit, there
        // is no such thing as the default is for the parameter.
        // By definition users are expected to provide a parameter
        // change for the selection of address source.
        //
        // Therefore we will return a listing for Config in this case.
      get 
      {
        if (m_parameterItem.IsNull())
        {
          return GetData( AddressSource.Parameters, DateTime.MinValue );
        }

        // An unmapped factory default falls back to Factory and is logged at Info level instead of
        // throwing.
        if ( !ParameterValueToSource.TryGetValue( (ushort)m_parameterItem.DefaultInternalData.Data.Value.Value, out AddressSource enumValue) )
        {
          enumValue = AddressSource.Switches;
          Logger.Instance.Info(new Result("parameter value does not correspond to known DHCP selection"));
        }
        return GetData( enumValue, DateTime.MinValue);
      }
    }

    public override string Description
    {
      [DebuggerStepThrough]
      get { return m_description; }
    }

    /// <summary>
    /// Reports if the IP address source is supported.  It will always be FALSE if the parameter is null
    /// and have the default true criteria case if the parameter is non-null.
    /// </summary>
    public override bool IsSupported
    {
      get
      {
        if (m_parameterItem.IsNull())
        {
          return false;
        }
        return base.IsSupported;
      }
    }

    public new Datum Maximum
    {
      [DebuggerStepThrough]
      get { return GetData( AddressSource.Parameters, DateTime.MinValue ); }
    }

    public new Datum Minimum
    {
      [DebuggerStepThrough]
      get { return GetData( default(AddressSource), DateTime.MinValue ); }
    }

    public IStdDriveParameterItem Parameter
    {
      [DebuggerStepThrough]
      get { return m_parameterItem; }
    }

    public IWritable<AddressSource> WriteSource { get; private set; }

    IStdDriveRouterClass IStdDriveAddressSourceValue.Manager
    {
      [DebuggerStepThrough]
      get { return base.Manager; }
    }

    public override Datum<AddressSource> GetData( AddressSource value, DateTime utcTimeStamp )
    {
      // The display text and stored number are the enum's integer value. For example, a source
      // whose value is 2 is stored as 2 and shown as "2".
      return new Datum<AddressSource>( value, ((int)value).ToString(CultureInfo.CurrentCulture), (int)value, utcTimeStamp );
    }

    public ICollection<AddressSource> GetLegalValues()
    {
      // The keys are sorted so the legal values come back in enum order. Only those the manager
      // accepts are returned.
      var keySelection = new List<AddressSource>(SourceToParameterValue.Keys);
      keySelection.Sort();

      var respond = Manager.Validate( this, keySelection );
      return respond.Where( a => a.Result.IsSuccess() ).Select( a => a.Data ).ToList();
    }

    public Result TryGetData( DatumVariant trendValue, DateTime utcTimeStamp, out Datum data )
    {
      // The trend number is cast straight to the enum without a mapping check and always reports
      // success.
      data = GetData( (AddressSource)trendValue.UInt_64, utcTimeStamp );
      return Result.GetSuccessResult();
    }

    public ValidateResponse<AddressSource> TryGetValue( string valueString )
    {
      if (int.TryParse( valueString, out int address ))
      {
        // Any integer parses, even one with no named source. Validate is what rejects values that
        // are not mapped.
        return new ValidateResponse<AddressSource>( (AddressSource)address, Result.GetSuccessResult() );
      }
      return new ValidateResponse<AddressSource>( default(AddressSource), new Result( "unable to parse" ) );
    }

    public ValidateResponse<AddressSource> Validate( AddressSource value )
    {
      if (!SourceToParameterValue.ContainsKey( value ))
      {
        return new ValidateResponse<AddressSource>( value, new Result( "invalid enumeration" ) );
      }
      return Manager.Validate( this, value );
    }
  }
}
