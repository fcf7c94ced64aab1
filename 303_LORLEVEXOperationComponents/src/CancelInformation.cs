/*
 * Immutable pair that records whether an operation can be cancelled safely and which message to
 * show.
 */
namespace LORLEVEX.OperationComponents
{
    public class CancelInformation
    {
        public CancelInformation( bool cancelSafely, string cancelMessage )
        {
            CanCancelSafely = cancelSafely;
            CancelMessage = cancelMessage;
        }

        /// <summary>
        /// Shared instance for the safe case, with its message read from resources.
        /// </summary>
        public static readonly CancelInformation SafeCancel =
            new CancelInformation( true, Properties.Resources.Cancel_Message_Safe );

        public bool CanCancelSafely { get; }
        public string CancelMessage { get; }
    }
}
