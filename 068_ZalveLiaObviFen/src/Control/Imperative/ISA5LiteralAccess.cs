/*
 * Holds a literal whose value comes from a parser function: either one set explicitly through
 * LiteralParser, or one chosen from the text and symbol table when the value is updated. The
 * parsed value is owned by the element, disposed with it, and supplies the data type.
 */
using ZalveLia.ObviFen.Control.Imperative;
using ZalveLia.Acf;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ComponentModel;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
namespace ZalveLia.ObviFen.Control.Imperative
{
	/// <summary>
	/// Represents a literal access.
	/// </summary>
	public sealed class Isa5LiteralAccess : AcfLiteralAccess
	{
		public Isa5LiteralParserFunction LiteralParser { get; set; }
		private IAcfValue _value;
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The parsed value is disposed only on an explicit dispose, not on the finalizer
				// path.
				Isa5Element.DisposePart(this._value);
			}
			base.Dispose(disposing);
		}
		protected override void SetReferenceCore(string expressionText)
		{
			base.SetReferenceCore(expressionText);
			// Changing the text clears the chosen parser, so the next update picks one that
			// matches the new text.
			this.LiteralParser = null;
		}
		protected override IAcfValue GetValueCore()
		{
			return this._value;
		}
		protected override IAcfDataType GetDataTypeCore()
		{
			return base.Value.DataType;
		}
		protected override void UpdateValue(IAcfSymbolicElementTable symbolsTable, string valueText)
		{
			// An explicitly set parser wins; otherwise one is chosen from the text.
			Isa5LiteralParserFunction isa5LiteralParserFunction = this.LiteralParser ?? Isa5LiteralParser.TryParseLiteral(symbolsTable, valueText);
			this._value = isa5LiteralParserFunction(symbolsTable, valueText);
			base.PostInitializeChild(this._value);
		}
	}
}
