/*
 * Property bag for user project settings: paths and text, the port count, an assembly number, the
 * QDM parameter count and list, and an access level.
 */
namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
  public class Stream_UserProjectData
  {
    public string HarmonyPath { get; set; }

    public string AuxCommData { get; set; }

    public int StaticAssemblyNumber { get; set; }

    public int NumberOfPorts { get; set; }

    public string UserDefinedText { get; set; }

    public int NumberOfQDMParameters { get; set; }

    public string QDMParameterList { get; set; }

    public int AccessLevel { get; set; }
  }
}
