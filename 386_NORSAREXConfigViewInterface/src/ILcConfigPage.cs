namespace NORSAREX.ConfigViewInterface
{
    /// <summary>
    /// A configuration page of a light-curtain device window, created by its type name
    /// (DeviceConfigPageFactory.CreateConfigPage) and shown with its view model as data context.
    /// </summary>
    public interface ILcConfigPage
    {
    }
}
