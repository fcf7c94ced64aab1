namespace TORLELIX.ModelInterface.View
{
    /// <summary>
    /// Summary description for IViewModel
    /// </summary>
    public interface IViewModel
    {
        /// <summary>
        /// Flags that control what the view allows.
        /// </summary>
        bool IsViewEditable { get; set; }
        bool IsOnline { get; }
        bool IsConfigViewEnabled { get; set; }
    }  
}
