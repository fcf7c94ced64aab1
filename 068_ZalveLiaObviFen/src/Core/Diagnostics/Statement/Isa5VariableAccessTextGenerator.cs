/*
 * Adds variable-access details to the expression dump: the variable's name and the reference, each
 * written only when it is not null. The argument generator builds its output on top of these
 * lines.
 */
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf;

namespace ZalveLia.ObviFen.Core.Diagnostics.Statement
{
  internal class Isa5VariableAccessTextGenerator : Isa5ExpressionTextGenerator
  {
    /// <summary>
    /// The cast throws InvalidCastException when Expression is not an IAcfVariableAccess.
    /// </summary>
    private IAcfVariableAccess VariableAccess { get { return (IAcfVariableAccess)Expression; } }

    protected override void Generate()
    {
      base.Generate();

      if (VariableAccess.Variable != null)
      {
        Writer.WriteLine(string.Format("{0}Variable : {1}", Margin + "\t", VariableAccess.Variable.Name));
      }
      if (VariableAccess.Reference != null)
      {
        Writer.WriteLine(string.Format("{0}Reference : {1}", Margin + "\t", VariableAccess.Reference));
      }
    }
  }
}
