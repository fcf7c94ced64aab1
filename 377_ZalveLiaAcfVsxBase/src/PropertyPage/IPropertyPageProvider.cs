namespace ZalveLia.Acf.VsxBase.PropertyPage
{
    /// <summary>Marks a view-model (a "sight") whose settings are shown on property pages.</summary>
    public interface IPropertyPageProvider
    {
    }
}
