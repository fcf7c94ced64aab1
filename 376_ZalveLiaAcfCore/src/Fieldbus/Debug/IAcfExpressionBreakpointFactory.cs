using ZalveLia.Acf;
using ZalveLia.Acf.Control.Imperative;

namespace ZalveLia.Acf.Fieldbus.Debug
{
    /// <summary>
    /// A language container that creates breakpoints on expressions.
    /// </summary>
    public interface IAcfExpressionBreakpointFactory : IAcfPart
    {
        IAcfExpressionBreakpoint CreateBreakpoint(IAcfExpression expression);
        IAcfExpressionBreakpoint CreateBreakpoint(IAcfExpression expression, IAcfServiceProviderElement context);
    }
}
