using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Imperative;

namespace ZalveLia.ObviFen.Workbench.DeviceView.Model
{
    /// <summary>
    /// Builds the initial value of a variable from the text typed in a device-view page (the interrupts
    /// page through Singleton&lt;Isa5InitialValueFactory&gt;).
    /// </summary>
    public class Isa5InitialValueFactory
    {
        /// <summary>
        /// A literal of the language's syntax (IEC 61131, the only one the model parses) becomes its
        /// value, of the given data type; any other text, the empty one included, is kept as the text
        /// of the value.
        /// </summary>
        public IAcfElementaryValue CreateValue(string text, IAcfDataType dataType, Isa5Language language, IAcfSymbolicElementTable symbolTable)
        {
            var table = symbolTable ?? AcfSymbolicElementTable.Empty;
            var parser = Isa5LiteralParser.TryParseLiteral(table, text);
            var value = parser != null ? parser(table, text) as IAcfElementaryValue : null;
            if (value == null)
            {
                return new Isa5ElementaryValue(text ?? string.Empty, dataType);
            }
            if (dataType != null)
            {
                value.DataType = dataType;
            }
            return value;
        }
    }
}
