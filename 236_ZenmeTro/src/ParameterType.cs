using System;
using System.ComponentModel;
namespace ZenmeTro
{

/// <summary>
/// This enum allows the client to specify which type of information they want from the device
/// </summary>
public enum ParameterType {
  /// <summary>
  /// An unknown type
  /// </summary>
  [Browsable(false)]
  [Description("An unknown type")]
  Undefined = 0,
  /// <summary>
  /// Type is a parameter on a "real" port
  /// </summary>
  [Description("A parameter on a physical port")]
  RealParameter = 1,
  /// <summary>
  /// Type is a parameter on a "virtual" port
  /// </summary>
  [Description("A parameter on a 'virtual' port")]
  VirtualParameter = 2,
  /// <summary>
  /// Type is a diagnostic item on a "real" port
  /// </summary>
  [Description("A diagnostic item on a real port")]
  RealDiagnostic = 4,
  /// <summary>
  /// Type is a diagnostic item on a "virtual" port
  /// </summary>
  [Description("A diagnostic item on a 'virtual' port")]
  VirtualDiagnostic = 6
};
}
