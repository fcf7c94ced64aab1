using ZalveLia.ObviFen.Control.Imperative.Sfc;

namespace ZalveLia.ObviFen.Core.Diagnostics.Sfc
{
    /// <summary>
    /// Writes a macro call's name, called macro and position.
    /// </summary>
    internal class Isa5SfcMacroCallTextGenerator : Isa5SfcElementTextGenerator
    {
        private Isa5SfcMacroCall MacroCall
        {
            get { return (Isa5SfcMacroCall)Element; }
        }

        protected override void Generate()
        {
            base.Generate();
            Writer.WriteLine("{0}Macro call : {1}", Margin, MacroCall.Name);
            Writer.WriteLine("{0}Called macro : {1}", Margin + "\t", MacroCall.CalledSfcMacroName);
            Writer.WriteLine("{0}Position : x = {1}, y = {2}", Margin + "\t", MacroCall.Point.Pt.X, MacroCall.Point.Pt.Y);
            GenerateTextBufferLocation(MacroCall.TextBufferLocation, Margin + "\t");
        }
    }
}
