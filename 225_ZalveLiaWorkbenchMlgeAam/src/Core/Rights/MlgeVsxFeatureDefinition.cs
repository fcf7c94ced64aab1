/*
 * Holds package-level constants: the package Guid both as a const string, which attributes can
 * use, and as a Guid parsed from it once when the type loads, plus a feature name string.
 */
using System;

namespace ZalveLia.Workbench.Mlge.Aam.Core.Rights
{
  public static class MlgeVsxFeatureDefinition
  {
    public const string GuidMlgeVsxPkgString = "dc2af055-e08d-4e6c-956d-3fd6f9f57d6d"; // Must match the guid of the VSPackage.
    public static readonly System.Guid GuidMlgeVsxPkg = new System.Guid(GuidMlgeVsxPkgString);
    public const string FeaturePromptToSaveProjectStructure = "PromptToSaveProjectStructure";
  }
}
