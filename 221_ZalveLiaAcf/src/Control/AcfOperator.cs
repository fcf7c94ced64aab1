using System;

namespace ZalveLia.Acf.Control {
  /****************************************************************/
  /// <summary>
  /// This part describes an operator, i.e. a symbolic element with a name.
  /// </summary>
  public class AcfOperator : AcfSymbolicElement {
    /// <summary>
    /// Null until a name is set, so GetNameCore returns null for a new operator.
    /// </summary>
    private String name;

    /// <summary>
    /// Gets the name of an operator.
    /// </summary>
    /// <returns>
    /// The operator name.
    /// </returns>
    override protected String GetNameCore() {
      return name;
    }

    /// <summary>
    /// Sets the name of an operator.
    /// </summary>
    /// <param name="newName">
    /// The new name of the operator.
    /// </param>
    override protected void SetNameCore(String newName) {
      name = newName;
    }
  }
}
