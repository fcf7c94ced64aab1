using ZalveLia.Acf.Control;

namespace ZalveLia.Acf.Control.Imperative
{
    /// <summary>
    /// An operator applied to one operand.
    /// </summary>
    public interface IAcfUnary : IAcfRightExpressionProvider
    {
        IAcfOperator Operator { get; }
    }
}
