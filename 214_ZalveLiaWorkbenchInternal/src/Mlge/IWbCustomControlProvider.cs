namespace ZalveLia.Workbench.Internal.Mlge
{
    /// <summary>
    /// A provider of the control that a logic editor shows around its view (each language's provider
    /// says for which view).
    /// </summary>
    public interface IWbCustomControlProvider
    {
    }
}
