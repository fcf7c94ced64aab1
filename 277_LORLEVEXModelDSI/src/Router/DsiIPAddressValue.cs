using System;

using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Parameters;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Model.StdDrive.Router;
using System.Diagnostics;

namespace LORLEVEX.Model.DSI.Router
{
  /// <summary>
  /// A scalar parameter subclass that defines an IP address parameter.
  /// </summary>
  internal class DsiIPAddressValue : BasicChangingData<IPv4Address, IDsiRouterClass>, IStdDriveIpAddressValue
  {
    /// <summary>
    /// Keeps the four octet values under one sync so a change to any of them raises a single
    /// combined update.
    /// </summary>
    MultiSync m_sync;         // Writting combines the sequence of 4 value-ints into one address.
    string m_description;     // The description of the value

    List<IDsiParameterItem> m_parameters; // The list of parameters that will combine to make up the IP address.
    /// <summary>
    /// The 4-octet list of parameters that make up the address
    /// </summary>
    public IReadOnlyList<IStdDriveParameterItem> Parameters { get { return m_parameters; } }

    IStdDriveRouterClass IStdDriveIpAddressValue.Manager
    {
      [DebuggerStepThrough]
      get { return base.Manager; }
    }
    /// <summary>
    /// CTOR
    /// </summary>
    /// <param name="owner">The DSI router class that owns this value.</param>
    /// <param name="pathID">The pathID of the value</param>
    /// <param name="description">The description</param>
    /// <param name="ipSet">The parameter numbers that define the IP Address.</param>
    public DsiIPAddressValue( IDsiRouterClass owner, string pathID, string description, IPAddressParametersData ipSet )
      : base( owner, pathID )
    {
      m_description = description;

      Guard.ArgumentNotNull( ipSet, "ipSet" );
      IDsiParametersClass listParents;
      if (ipSet.IsDiagnostic)
      {
        listParents = Manager.Owner.Diagnostics;
      }
      else
      {
        listParents = Manager.Parameters;
      }
      // Only the first parameter number is looked up. When it exists, entries 1 to 3 are indexed
      // directly, so the set must hold at least four numbers that are all present, or the lookup
      // throws.
      if ( ipSet.Parameters.Count > 0 && listParents.Items.ContainsKey( ipSet.Parameters[0] ) )
      {
        m_parameters = new List<IDsiParameterItem>()
        {
          listParents.Items[ipSet.Parameters[0]],
          listParents.Items[ipSet.Parameters[1]],
          listParents.Items[ipSet.Parameters[2]],
          listParents.Items[ipSet.Parameters[3]]
        };

        m_sync = new MultiSync( Manager.Node );
        m_sync.Items.AddRange(m_parameters.Select(a=> a.InternalValue));
        m_sync.Update += Sync_Update;

        // If the first value has a proxy reader, then generate one for the IP address and have its
        // IWritable interface connected through it.
        if (m_parameters[0].InternalValue.ReadSource.IsNotNull())
        {
          // The proxy serves as both reader and writer, so reads and writes of the whole address
          // go through the same path.
          var proxy = new DsiIPAddressValueProxyReader( this );
          ReadSource = proxy;
          WriteSource = proxy;
        }
      }
      else
      {
        // An empty list marks the address as absent. IsSupported then reports false, and SetData
        // skips pushing values down.
        m_parameters = new List<IDsiParameterItem>();
      }
    }

    void Sync_Update( object sender, EventArgs<UpdatedDataSet> e )
    {
      lock (SyncRoot)
      {
        // This skips the update when this value has already been set from the same update set,
        // which stops a write from echoing back through SetData.
        if (e.Value.HasBeenUpdatedLess( this, m_parameters.Select(a=> a.InternalValue) ))
        {
          var aa = e.Value.FindData(m_parameters[0].InternalValue);
          var bb = e.Value.FindData(m_parameters[1].InternalValue);
          var cc = e.Value.FindData(m_parameters[2].InternalValue);
          var dd = e.Value.FindData(m_parameters[3].InternalValue);
          // Each octet is cast to byte, so a parameter value above 255 keeps only its low eight
          // bits.
          var address = new IPv4Address( (byte)aa.Value.Value, (byte)bb.Value.Value, (byte)cc.Value.Value, (byte)dd.Value.Value );
          // The combined value takes the oldest of the four timestamps, so it is never stamped
          // newer than its stalest octet.
          var minTimestamp = Math2.Min( aa.UtcTimeStamp, bb.UtcTimeStamp, cc.UtcTimeStamp, dd.UtcTimeStamp );
          base.SetData( GetData( address, minTimestamp ), e.Value );
        }
      }
    }

    public override bool SetData( Datum data, UpdatedDataSet updater )
    {
      // The base value is stored first. The octets are then pushed to the parameters below.
      var answer = base.SetData( data, updater );

      if (m_parameters.Count > 0)
      {
        var address = ((Datum<IPv4Address>)data).Value;
      
        // Go through each parameter and set its latest value
        for (int sequenceNumber=0; sequenceNumber < m_parameters.Count; ++sequenceNumber)
        {
          var parameter = m_parameters[sequenceNumber];
          lock (parameter.InternalValue.SyncRoot)
          {
            // A parameter that has already been set within this update set is skipped. This keeps
            // the parameter-to-address-to-parameter round trip from looping.
            if ( updater.HasBeenUpdatedLess( parameter.InternalValue, this ) )
            {
              // Octet index i goes to parameter i, so the parameter order must match the address
              // byte order.
              var dat = parameter.InternalValue.GetData( parameter.GetInternalValue( address[sequenceNumber] ), data.UtcTimeStamp );
              parameter.InternalValue.SetData( dat, updater );
            }          
          }
        }     
      }
      return answer;
    }

    public override Datum<IPv4Address> GetData( IPv4Address value, DateTime utcTimeStamp )
    {
      // The full 32-bit address is also kept as an unsigned number, and TryGetData rebuilds the
      // address from that same number.
      return new Datum<IPv4Address>( value, value.ToString(), (ulong)value.FullAddress, utcTimeStamp );
    }

    public override string Description { get { return m_description; } }


    /// <summary>
    /// Reports if the IP address is supported.  It will always be FALSE if the set of parameters count is 0.
    /// </summary>
    public override bool IsSupported
    {
      get
      {
        if (m_parameters.Count == 0)
        {
          return false;
        }
        return base.IsSupported;
      }
    }
    /// <summary>
    /// Gets the default value of an IP Address
    /// </summary>
    public override Datum<IPv4Address> Default
    {
      // The default timestamp is DateTime.MinValue, as it is for Minimum and Maximum.
      get { return GetData( new IPv4Address(), DateTime.MinValue ); }
    }

    /// <summary>
    /// Attempts to return the value defined in the string.  The string must be formatted as xxx.xxx.xxx.xxx
    /// for example: 192.168.1.10
    /// </summary>
    /// <param name="valueString">The value string</param>
    /// <returns>A validated response of the item.</returns>
    public ValidateResponse<IPv4Address> TryGetValue( string valueString )
    {
      IPv4Address address;
      if (IPv4Address.TryParse( valueString, out address ))
      {
        return new ValidateResponse<IPv4Address>( address, Result.GetSuccessResult() );
      }
      // A failed parse still returns an address value, so callers must check the result rather
      // than the data.
      return new ValidateResponse<IPv4Address>( new IPv4Address(), new Result( "unable to parse address" ) );
    }

    public IWritable<IPv4Address> WriteSource { get; private set; }

    /// <summary>
    /// Validates an IP address
    /// </summary>
    /// <param name="value">The value to be validated.</param>
    /// <returns>Visualized response whether this is valid or not.</returns>
    public ValidateResponse<IPv4Address> Validate( IPv4Address value )
    {
      return Manager.Validate( this, value );
    }

    /// <summary>
    /// Reports the failure of the first parameter if it cannot be written, otherwise the manager's answer.
    /// </summary>
    public Result CanWrite
    {
      get
      {
        if (m_parameters.Count > 0)
        {
          // Only the first octet's writability is checked; the other three are assumed to match
          // it.
          var result = m_parameters[0].InstanceCanWrite;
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
      get { return DatumVariantType.Double; }
    }

    public new Datum Minimum
    {
      //     0.    0.    0.    0
      get { return GetData( new IPv4Address(0), DateTime.MinValue ); }
    }

    public new Datum Maximum
    { // 255. 255. 255. 255
      get { return GetData( new IPv4Address(uint.MaxValue), DateTime.MinValue ); }
    }

    public Result TryGetData( DatumVariant trendValue, DateTime utcTimeStamp, out Datum data )
    {
      // The trend value is cut to its low 32 bits. This always reports success.
      data = GetData( new IPv4Address( (uint)trendValue.UInt_64 ), utcTimeStamp );
      return Result.GetSuccessResult();
    }
  }

}
