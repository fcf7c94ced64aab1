namespace ZalveLia.Workbench.Aam.CrossReference {
    using System.Runtime.InteropServices;

    /// <summary>
    /// The workbench's cross reference builder: it answers for the chain of builders that the packages register,
    /// asked in order of priority.
    /// </summary>
    [ComVisibleAttribute(true)]
    public interface IWbMainCrossReferenceBuilder : IWbCrossReferenceBuilder {
    }
}
