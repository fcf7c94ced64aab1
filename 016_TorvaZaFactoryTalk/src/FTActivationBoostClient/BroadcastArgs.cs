/*
 * Declares the broadcast event delegate and the borrow context values.
 */
namespace TorvaZa.FactoryTalk.FTActivationBoostClient
{
    public delegate void BroadcastHandler(object sender, BroadcastEventArgs e);
    
    public enum FlexBorrowContext
    {
        Unknown,
        User,
        System,
        Shared
    }
}
