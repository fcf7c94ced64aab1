/*
 * Names the application-level events a subscriber can pick through
 * SubscribePVcApplicationManagerEvent. They cover creation, closing, runtime validation start and
 * end, invalidity, modification, download and upload.
 */
namespace JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher
{
    /// <summary>
    /// The members take implicit values 0 to 7 in order, so inserting one mid-list renumbers the
    /// ones after it.
    /// </summary>
    public enum PVcApplicationManagerEventType
    {
        NewApplicationCreated,
        ApplicationClosed,
        RuntimeValidationStarted,
        RuntimeValidationComplete,
        ApplicationInvalid,
        ApplicationModified,
        ApplicationDownload,
        ApplicationUpload

    }
}
