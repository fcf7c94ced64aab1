/*
 * Owns a tree of filter expressions and groups under RootExpression. Expressions and groups are
 * added under a parent group with a unifier, and can also be removed, listed, found by integer
 * index or all cleared.
 */
namespace ZalveLia.Workbench.Aam.Dictionary {
    using System.Collections.Generic;


    public interface IWbGridFilterTree {
        IWbGridFilterExpression RootExpression { get; set; }

        string Reference { get; }

        bool IsValid { get; }

        IWbGridFilterExpression AddNewExpression(WbGridFilterUnifier leftHandExpressionUnifier, string field, WbGridFilterOperator filterOperator, object value, IWbGridFilterGroup parentGroup);

        IWbGridFilterGroup AddNewGroup(IWbGridFilterGroup parentGroup, WbGridFilterUnifier leftHandExpressionUnifier);

        void RemoveExpression(IWbGridFilterExpression expression);

        IEnumerable<IWbGridFilterExpression> GetExpressionList();

        IEnumerable<IWbGridFilterExpression> GetExpressionList(IWbGridFilterExpression expression);

        /// <summary>
        /// Returns the tree as a string, built from caller-supplied tables that map operators and
        /// unifiers to text. Format strings for wildcards, unifiers, opening and closing groups and
        /// expressions let one tree produce different filter syntaxes.
        /// </summary>
        string TranslateExpression(bool isStartsWithEndsWithWildcard, Dictionary<WbGridFilterOperator, string> gridFilterOperatorAdaptor, Dictionary<WbGridFilterUnifier, string> gridFilterUnifierAdaptor, string referenceWildCard, string referenceUnifierFormat, string referenceOpenGroupExpression, string referenceCloseGroupExpression, string referenceExpressionFormat);

        IWbGridFilterExpression FindFilterExpression(int expressionIndex);

        IWbGridFilterGroup FindFilterGroup(int groupIndex);

        void ClearFilterTree();
    }
}
