/*
 * Exposes the failover system variables of an IEC 61131 configuration by name.
 * IsSupportingFailover reports whether the configuration's target declares every name in
 * FailoverVariables among its user system variables. The six variable properties look up the same
 * names in the variables of the configuration's first resource. Nothing is cached, so each
 * property access repeats its lookup. Support is judged on the target but the variables are read
 * from the resource, so the two can disagree.
 */
using System.Linq;
using ZalveLia.Acf.Control;

namespace ZalveLia.ObviFen.Control.Iec61131
{
  public class Isa5FailoverVariables : IIsa5FailoverVariables
  {
    private readonly IIsa5Configuration _configuration;

    /// <summary>
    /// Fixed system variable names; every lookup in this class matches them with exact,
    /// case-sensitive string equality.
    /// </summary>
    internal static readonly string FailoverIsEnabled = "__SYSVA_FO_ISENABLE";
    internal static readonly string FailoverErrorCode = "__SYSVA_FO_ERRCODE";
    internal static readonly string FailoverIsPrimary = "__SYSVA_FO_ISPRIMARY";
    internal static readonly string FailoverIsActive = "__SYSVA_FO_ISACTIVE";
    internal static readonly string FailoverDataSyncTimeMs = "__SYSVA_FO_DATASYNCTIME";
    internal static readonly string FailoverHeartbeatSyncTimeMs = "__SYSVA_FO_HBEATSYNCTIME";

    /// <summary>
    /// Every name listed here must exist on the target for IsSupportingFailover to be true, so
    /// adding a name tightens that check.
    /// </summary>
    internal static readonly string[] FailoverVariables = new[] {
        FailoverIsEnabled,
        FailoverErrorCode,
        FailoverIsPrimary,
        FailoverIsActive,
        FailoverDataSyncTimeMs,
        FailoverHeartbeatSyncTimeMs,
    };

    public Isa5FailoverVariables( IIsa5Configuration configuration )
    {
      _configuration = configuration;
    }

    public bool IsSupportingFailover
    {
      get
      {
        // An Info that is not an IIsa5Target, or is null, leads to the false result below.
        var target = _configuration.Info as DeviceManagement.IIsa5Target;
        if( target != null )
        {
          foreach( var variableName in FailoverVariables )
          {
            // Returns at the first missing name; only when all six names are found does the loop
            // finish and return true.
            if( target.UserSystemVariables.FirstOrDefault( v=>v.Name==variableName )==null )
            {
              return false;
            }
          }
          return true;
        }
        else
        {
          return false;
        }
      }
    }

    public IIsa5Configuration Configuration
    {
      get { return _configuration; }
    }

    public IIsa5Resource Resource
    {
      get
      {
        // Only the first resource is used; with no resources FirstOrDefault gives null, the cast
        // passes it through, and each variable property then returns null.
        return (IIsa5Resource)_configuration.Resources.FirstOrDefault();
      }
    }

    public IAcfVariable IsEnable
    {
      get
      {
        var resource = Resource;
        if( resource != null )
        {
          // Null when the resource has no variable with this exact name.
          return resource.Variables.FirstOrDefault( v=>v.Name==FailoverIsEnabled );
        }
        else
        {
          return null;
        }
      }
    }

    public IAcfVariable ErrorCode
    {
      get
      {
        var resource = Resource;
        if( resource != null )
        {
          return resource.Variables.FirstOrDefault( v=>v.Name==FailoverErrorCode );
        }
        else
        {
          return null;
        }
      }
    }

    public IAcfVariable IsPrimary
    {
      get
      {
        var resource = Resource;
        if( resource != null )
        {
          return resource.Variables.FirstOrDefault( v=>v.Name==FailoverIsPrimary );
        }
        else
        {
          return null;
        }
      }
    }

    public IAcfVariable IsActive
    {
      get
      {
        var resource = Resource;
        if( resource != null )
        {
          return resource.Variables.FirstOrDefault( v=>v.Name==FailoverIsActive );
        }
        else
        {
          return null;
        }
      }
    }

    public IAcfVariable DataSyncTimeMs
    {
      get
      {
        var resource = Resource;
        if( resource != null )
        {
          return resource.Variables.FirstOrDefault( v=>v.Name==FailoverDataSyncTimeMs );
        }
        else
        {
          return null;
        }
      }
    }

    public IAcfVariable HeatbeatSyncTimeMs
    {
      get
      {
        var resource = Resource;
        if( resource != null )
        {
          return resource.Variables.FirstOrDefault( v=>v.Name==FailoverHeartbeatSyncTimeMs );
        }
        else
        {
          return null;
        }
      }
    }
  }
}
