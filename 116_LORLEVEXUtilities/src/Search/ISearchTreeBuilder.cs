namespace LORLEVEX.Utilities.Search
{
    /// <summary>
    /// To be referred to as the 'ISearchTreeBuilder&lt;TIdentifierRet, TTermRet, TConditionRet, TFinalRet&gt;' interface.
    /// Interface defines the methods and or properties that the implementing classes must provide in order to fullfill
    /// its role as a interface of type 'ISearchTreeBuilder&lt;TIdentifierRet, TTermRet, TConditionRet, TFinalRet&gt;'.
    /// </summary>
    public interface ISearchTreeBuilder<TIdentifierRet, TTermRet, TConditionRet, TFinalRet>
    {
        /// <summary>
        /// Builds leaf nodes first. Terms wrap identifiers, conditions wrap terms, and
        /// GenerateFinalRet wraps the outermost condition.
        /// </summary>
        TIdentifierRet ParseIdentifier(FilterItem filter, string userText);

        TTermRet ParseNotTerm(TIdentifierRet identifier);

        TTermRet ParseTerm(TIdentifierRet identifier);

        /// <summary>
        /// Both bounds are identifiers produced by ParseIdentifier.
        /// </summary>
        TTermRet ParseRangeTerm(TIdentifierRet minimum, TIdentifierRet maximum);

        /// <summary>
        /// Combines two already-built conditions, so nesting follows call order.
        /// </summary>
        TConditionRet ParseAndCondition(TConditionRet first, TConditionRet second);

        TConditionRet ParseOrCondition(TConditionRet first, TConditionRet second);

        TConditionRet ParseCondition(TTermRet term);

        TFinalRet GenerateFinalRet(TConditionRet condition);
    }
}
