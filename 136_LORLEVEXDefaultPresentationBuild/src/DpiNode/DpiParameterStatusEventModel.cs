/*
 * Turns one recorded (parameter number, raw value) pair of a status event into a displayable
 * parameter. The number is looked up in the module's DPI parameter class, and the matching item is
 * paired with the raw value to form ParameterValue. Name and Number are then read from that item
 * rather than from the tuple.
 */
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive.Parameters;
using System;

namespace LORLEVEX.DefaultPresentationBuilders.DpiNode
{
  public class DpiParameterStatusEventModel : IParameterStatusEventModel
  {
    public DpiParameterStatusEventModel(Tuple<ushort, uint> parameter, IModule module)
    {
      this.m_parameterValue = parameter;
      this.m_module = module;
      this.m_dpiParameterClass = this.m_module.Data.GetValue<IDpiParametersClass>();
      // The lookup uses Item1 as the key, so the number must exist in the module's parameter
      // items.
      this.m_dpiParameterInstance = this.m_dpiParameterClass.Items[(ushort) parameter.Item1];
      this.ParameterValue = (IParameterStatusEventValue) new ParameterStatusEventValue(this.m_dpiParameterInstance, parameter.Item2);
    }

    public string Name => this.m_dpiParameterInstance.Name.ToString();

    /// <summary>
    /// The item's Instance, not the tuple's parameter number.
    /// </summary>
    public int Number => this.m_dpiParameterInstance.Instance;

    public IParameterStatusEventValue ParameterValue { get; private set; }

    private IDpiParametersClass m_dpiParameterClass;
    private IDpiParameterItem m_dpiParameterInstance;
    private IModule m_module;
    private Tuple<ushort, uint> m_parameterValue;
  }
}
