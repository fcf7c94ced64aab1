/*
 * Writes an argument's diagnostic text by adding IsInput and IsOutput lines after the base
 * variable-access lines, each indented one tab past Margin.
 */
namespace ZalveLia.ObviFen.Core.Diagnostics.Statement
{
  using ZalveLia.Acf;
  using ZalveLia.ObviFen.Control.Imperative;

  internal class Isa5ArgumentTextGenerator : Isa5VariableAccessTextGenerator
  {
    private Isa5Argument Argument
    {
      get { return (Isa5Argument)Element; }
    }

    protected override void Generate()
    {
      base.Generate();

      Writer.WriteLine(string.Format("{0}IsInput : {1}", Margin + "\t", Argument.IsInput));
      Writer.WriteLine(string.Format("{0}IsOutput : {1}", Margin + "\t", Argument.IsOutput));
      // CompositeReference gets a line only when it is neither null nor empty.
      if (!string.IsNullOrEmpty(Argument.CompositeReference))
      {
        Writer.WriteLine("{0}CompositeReference : {1}", Margin + "\t", Argument.CompositeReference);
      }
    }
  }
}
