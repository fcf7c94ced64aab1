namespace ZalveLia.Workbench.Aam.CrossReference {

    /// <summary>
    /// A filter that a cross-reference builder offers to narrow the references it lists.
    /// </summary>
    public interface IWbCrossReferenceFilter {
    }
}
