using TorvaZa.FactoryTalk.FTACommon;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    /// <summary>
    /// The service's search path store: the client search path store, which also tells every
    /// connected client that the path changed after each write.
    /// </summary>
    class SearchPathStore : ClientSearchPathStore, ISearchPathStore
    {
        Broadcast broadcast;

        public SearchPathStore(ITrace tracer, IRegistryOp regOp, Broadcast broadcast, PathSync pathSync)
            : base(tracer, regOp, pathSync)
        {
            this.broadcast = broadcast;
        }

        public new void Write(PathList list)
        {
            base.Write(list);
            broadcast.SearchPathUpdated();
        }
    }
}
