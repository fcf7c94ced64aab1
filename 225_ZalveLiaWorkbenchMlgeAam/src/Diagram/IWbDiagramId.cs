/*
 * An element identifier that can resolve itself to the matching element within a given diagram and
 * be serialized to a string.
 */
namespace ZalveLia.Workbench.Mlge.Aam.Diagram
{
  public interface IWbDiagramId
  {      
    /// <summary>
    /// Gets the element with this id.
    /// </summary>
    /// <param name="diagram">The diagram.</param>
    /// <returns></returns>
    IWbDiagramElement GetElement(IWbDiagram diagram);

    /// <summary>
    /// Serialize this instance.
    /// </summary>
    /// <returns></returns>
    string Serialize();
  }
}
