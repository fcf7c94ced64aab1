using ZalveLia.Acf.Control.Imperative;

namespace ZalveLia.Acf.Fieldbus.Debug
{
    /// <summary>
    /// A breakpoint set on an expression.
    /// </summary>
    public interface IAcfExpressionBreakpoint : IAcfBreakpoint
    {
        IAcfExpression Expression { get; }
    }
}
