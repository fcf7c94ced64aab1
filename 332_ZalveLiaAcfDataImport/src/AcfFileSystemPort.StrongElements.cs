namespace ZalveLia.Acf.DataImport {
    using ZalveLia.Acf.Core.DistributedComponents;

    public abstract partial class AcfFileSystemPort {
        /// <summary>
        /// A strong element is one saved in a file of its own (a library, configuration, resource
        /// or POU): only those carry annexed data.
        /// </summary>
        public virtual bool IsStrongElement(IAcfElement element) {
            return element is IAcfCorePort;
        }
    }
}
