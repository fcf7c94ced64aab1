namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Extends the model with alias configuration; older models do not expose it.
    /// </summary>
    public interface ISafetyLogicEditorModelV7 : ISafetyLogicEditorModel
    {
        /// <summary>
        /// Safety function block alias configuration
        /// </summary>
        IFunctionBlockAliasConfig FBAliasConfig { get; }
    }
}
