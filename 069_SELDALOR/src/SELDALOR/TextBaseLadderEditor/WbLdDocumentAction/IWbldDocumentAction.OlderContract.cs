namespace SELDALOR.TextBaseLadderEditor.WbLdDocumentAction
{
    #region Using declarations.

    using ZalveLia.Acf.Control.Imperative;

    #endregion

    /// <summary>
    /// The wbld document action interface.
    /// </summary>
    public interface IWbldDocumentAction
    {
        /// <summary>
        /// Do operation
        /// </summary>
        /// <returns>
        /// </returns>
        IAcfExpression Do();
    }
}
