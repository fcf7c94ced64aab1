using System;
using System.Diagnostics.CodeAnalysis;

namespace ZalveLia.Workbench.Aam.Dictionary
{
  /// <summary>
  /// To separate the panel
  /// </summary>
  [SuppressMessage("Microsoft.Naming", "CA1714:FlagsEnumsShouldHavePluralNames")]
  [Flags]
  public enum WbGridType
  {
    /// <summary>
    /// To separate the panel
    /// </summary>
    None = 0,

    /// <summary>
    /// Global part of the variable selector 
    /// </summary>
    VariableSeletor_Global = 1,

    /// <summary>
    /// Local part of the variable selector 
    /// </summary>
    VariableSeletor_Local = 2,

    /// <summary>
    /// DirectlyRepresented part of the variable selector 
    /// </summary>
    VariableSeletor_DirectlyRepresented = 4,

    /// <summary>
    /// System part of the variable selector 
    /// </summary>
    VariableSeletor_System = 8,

    /// <summary>
    /// Ranges part of the variable selector 
    /// </summary>
    VariableSeletor_Ranges = 16,

    /// <summary>
    /// Parameters part of the variable selector 
    /// </summary>
    VariableSeletor_Parameters = 32,

    /// <summary>
    /// Arrays part of the file types 
    /// </summary>
    DataTypes_Arrays = 64,

    /// <summary>
    /// Enumeration part of the file types 
    /// </summary>
    DataTypes_Enumerations = 128,

    /// <summary>
    /// Structures part of the file types 
    /// </summary>
    DataTypes_Structures = 256,

    /// <summary>
    /// Literals defined words part of the literals file
    /// </summary>
    Literals_DefinedWords = 512,

    /// <summary>
    /// Dictionary part of the dictionary file
    /// </summary>
    Dictionary_Global = 1024,

    /// <summary>
    /// Dictionary part of the dictionary file
    /// </summary>
    Dictionary_Local = 2048,

    /// <summary>
    /// The text-message, local-variable and constant grids that the dictionary filters (144)
    /// name; no file gives their values, so the next free bits are taken.
    /// </summary>
    TextMessage = 4096,
    LocalVariables = 8192,
    Constants = 16384,

    /// <summary>
    /// Every panel
    /// </summary>
    All = DataTypes | DefinedWords | Dictionary | VariableSelector,

    /// <summary>
    /// File types part
    /// </summary>
    DataTypes = DataTypes_Arrays | DataTypes_Enumerations | DataTypes_Structures,

    /// <summary>
    /// Defined part
    /// </summary>
    DefinedWords = Literals_DefinedWords,

    /// <summary>
    /// Dictionary part
    /// </summary>
    Dictionary = Dictionary_Global | Dictionary_Local,

    /// <summary>
    /// Variable selector panel
    /// </summary>
    VariableSelector = VariableSeletor_Global | VariableSeletor_Local | VariableSeletor_DirectlyRepresented | VariableSeletor_System | VariableSeletor_Ranges | VariableSeletor_Parameters,

    /// <summary>
    /// All variables panel
    /// </summary>
    Variables = Dictionary | VariableSelector
  }
}
