/*
 * Builds an IAcfExpression from an expression string, taking a symbol table alongside the literal.
 */
namespace ZalveLia.Acf.Control.Imperative
{
	public interface IAcfExpressionParser : ZalveLia.Acf.IAcfElement
	{
		IAcfExpression ParseExpression(ZalveLia.Acf.IAcfSymbolicElementTable symbolTable, string expressionLiteral);
	}
}
