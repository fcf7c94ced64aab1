using System;
using System.Diagnostics.CodeAnalysis;

namespace ZalveLia.Workbench.Aam.Dictionary
{
  /// <summary>
  /// To separate the panel
  /// </summary>
  [SuppressMessage("Microsoft.Naming", "CA1714:FlagsEnumsShouldHavePluralNames")]
  [Flags]
  public enum WbVisibleGridType
  {
    /// <summary>
    /// To separate the panel
    /// </summary>
    None = 0,

    /// <summary>
    /// Global part of the variable selector
    /// </summary>
    Global = WbGridType.VariableSeletor_Global,

    /// <summary>
    /// Local part of the variable selector
    /// </summary>
    Local = WbGridType.VariableSeletor_Local,

    /// <summary>
    /// DirectlyRepresented part of the variable selector
    /// </summary>
    DirectlyRepresented = WbGridType.VariableSeletor_DirectlyRepresented,

    /// <summary>
    /// System part of the variable selector
    /// </summary>
    System = WbGridType.VariableSeletor_System,

    /// <summary>
    /// Defined words part of the defined words 
    /// </summary>
    DefinedWords = 16,

    /// <summary>
    /// Every part really displayed on screen.
    /// </summary>
    All = Global | Local | DirectlyRepresented | DefinedWords | System
  }
}
