/*
 * Defines the abstract contract a feedback configuration must fulfil. Implementations keep per-SOF
 * instance assignments, convert incoming SMFParams, report their input count and return their
 * current SMFParams and input terminal list. The base constructor starts Params as an empty
 * SMFParams. By default a configuration can be assigned and is not shared by several SOFs.
 */
using System.Collections.Generic;
using TORLELIX.SLE.Interfaces;



namespace TORLELIX.SLE.ViewModel
{
  public abstract class FeedbackConfigBase
  {
    #region ctors

    protected FeedbackConfigBase()
    {
      // Params is set here so derived classes never start with a null container.
      Params = new SMFParams();
    }
    #endregion //ctors

    #region Properties
    protected SMFParams Params { get; set; }
    /// <summary>
    /// return whether it can be assigned 
    /// </summary>
    public virtual bool CanBeAssigned
    {
      get
      {
        return true;
      }
    }

    public virtual bool IsAssignToMultiSofs
    {
      get
      {
        return false;
      }
    }
    public abstract int MaxInputCount { get;}
    #endregion //Properties

    #region public Functions

    public abstract void ConvertParams(SMFParams param);

    public abstract void AddSofConfig(byte sofInstance);

    public abstract void RemoveSofConfig(byte sofInstance);

    public abstract bool ContainSofConfig(byte sofInstance);

    public abstract SMFParams GetConfigData();

    public abstract List<byte?> GetInputsConfigs();

 

   #endregion public Functions
  }
}
