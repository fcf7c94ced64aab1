/*
 * A diagram item showing boolean input, variable and output values during simulation. Each value
 * is nullable, with null meaning not yet simulated, and the output has no setter here, so it
 * cannot be assigned through this interface.
 */
namespace ZalveLia.Workbench.Mlge.Aam.Diagram
{
  public interface IWbDiagramPowerFlowItem : IWbDiagramItem
  {
    /// <summary>
    /// Bool value of input.
    /// </summary>
    /// <remarks>
    /// Null when the value has not yet been simulated.
    /// </remarks>
    bool? BoolInputValue { get; set; }

    /// <summary>
    /// Bool value of variable.
    /// </summary>
    /// <remarks>
    /// Null when the value has not yet been simulated.
    /// </remarks>
    bool? BoolVariableValue { get; set; }

    /// <summary>
    /// Bool value of output.
    /// </summary>
    /// <remarks>
    /// Null when the value has not yet been simulated.
    /// </remarks>
    bool? BoolOutputValue { get; }
  }
}
