/*
 * A filter node that holds a field, value and operator test, left and right sub-expressions each
 * with its own unifier, and a parent group. Three read-only flags report the node's role in the
 * tree.
 */
namespace ZalveLia.Workbench.Aam.Dictionary {
    public interface IWbGridFilterExpression {
        IWbGridFilterGroup Parent { get; set; }

        string Field { get; set; }

        object Value { get; set; }

        WbGridFilterOperator Operator { get; set; }

        IWbGridFilterExpression LeftHandExpression { get; set; }

        IWbGridFilterExpression RightHandExpression { get; set; }

        WbGridFilterUnifier LeftHandUnifier { get; set; }

        WbGridFilterUnifier RightHandUnifier { get; set; }

        bool IsFilterExpression { get; }

        bool IsRootExpression { get; }

        bool IsLastParentGroupExpression { get; }
    }
}
