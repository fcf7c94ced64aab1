/*
 * Holds the GUID strings for the package, its command set and the cross reference tool window,
 * plus the command set as a parsed Guid for building CommandIDs.
 */
using System;

namespace SELDALOR.CrossReferenceBrowserPackage
{
  static class GuidList
  {
    public const string GuidRA_CCW_CrossReferenceBrowserPackagePkgString = "3100db3a-6cb9-42bd-b621-0bc2d2858fb1";
    public const string GuidRA_CCW_CrossReferenceBrowserPackageCmdSetString = "14732c64-5791-4846-87a2-f8f8cf4528e9";
    /// <summary>
    /// Equals the Guid attribute on CrossReferenceBrowserWindow.
    /// </summary>
    public const string GuidToolWindowPersistanceString = "06612b4b-9420-4027-a78d-d69cc3965fb3";

    public static readonly Guid GuidRA_CCW_CrossReferenceBrowserPackageCmdSet = new Guid(GuidRA_CCW_CrossReferenceBrowserPackageCmdSetString);
  };
}
