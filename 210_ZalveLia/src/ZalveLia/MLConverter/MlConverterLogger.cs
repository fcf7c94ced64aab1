using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
using System;
using System.IO;

namespace ZalveLia.MLConverter
{
  /// <summary>
  /// this class contains all method use to read runtime meesage during the convert project
  /// </summary>
  public abstract class MlConverterLogger : Logger
  {
    #region Properties
    protected IEventSource EventSource { get; private set; }
    #endregion

    #region Methods
    /// <summary>
    /// Initialize logger
    /// </summary>
    /// <param name="eventSource">from Ms build, define their own interface</param>
    public override void Initialize(IEventSource eventSource)
    {
      if (eventSource == null)
      {
        throw new ArgumentNullException("eventSource");
      }
      this.EventSource = eventSource;
    }

    public override void Shutdown()
    {
      this.EventSource = null;
      base.Shutdown();
    }

    /// <summary>
    /// Only ".STF" files are reduced to their bare name. Other paths, and paths that throw
    /// ArgumentException, are returned unchanged.
    /// </summary>
    protected static string GetFileNameOrPouName(string filename)
    {
      try
      {
        string pouname = Path.GetExtension(filename);
        if (!string.IsNullOrEmpty(pouname) && pouname.Equals(".STF", StringComparison.InvariantCultureIgnoreCase))
        {
          filename = Path.GetFileNameWithoutExtension(filename);
        }
      }
      catch (ArgumentException)
      {
        // keep the full path filename
      }
      return filename;
    }


    #endregion
  }
}
