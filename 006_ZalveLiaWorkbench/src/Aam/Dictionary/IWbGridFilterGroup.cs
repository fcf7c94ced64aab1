/*
 * A filter expression that also holds a concrete List of child expressions.
 */
namespace ZalveLia.Workbench.Aam.Dictionary {
    using System.Collections.Generic;


    public interface IWbGridFilterGroup : IWbGridFilterExpression {
        List<IWbGridFilterExpression> Children { get; }
    }
}
