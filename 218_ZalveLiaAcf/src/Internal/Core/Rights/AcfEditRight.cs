namespace ZalveLia.Acf.Internal.Core.Rights
{
    /// <summary>
    /// The value of editable indicates if the element is editable, obtainable or uneditable in ISD.
    /// </summary>
    public enum AcfEditRight
    {
        /// <summary>
        /// Indicates the element is editable in ISD
        /// </summary>
        Editable = 0,
        /// <summary>
        /// Indicates the corresponding element is obtainable in ISD
        /// </summary>
        Obtainable = 1,
        /// <summary>
        /// Indicates the corresponding element is uneditable in ISD
        /// </summary>
        Uneditable = 2,
    }

    /// <summary>
    /// Entries allowing callers to know if their corresponding viewpoint is importable in ISD.
    /// </summary>
    public interface IAcfEditableIndicator
    {
        /// <summary>
        /// Returns one of the three AcfEditRight values for the element.
        /// </summary>
        AcfEditRight GetEditRights();
    }
}
