/*
 * Declares start, stop and restart calls plus three reread variants that implementers must
 * provide.
 */
namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    internal interface IFlexControl
    {
        void Start();
        void Stop();

        void Restart();
        void Reread();
        void LazyReread();
        void ImmediateReread();
    }
    
}
