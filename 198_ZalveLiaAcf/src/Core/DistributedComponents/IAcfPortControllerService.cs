/*
 * Serializes and deserializes elements with IAcfCorePortArguments, gives each element's default
 * file name and extension, and answers the IsSerializing and IsDeserializing queries.
 */
using System;

namespace ZalveLia.Acf.Core.DistributedComponents
{
    public interface IAcfPortControllerService : IServiceProvider, SAcfPortControllerService
    {
        void Serialize(IAcfElement element, IAcfCorePortArguments options);

        void Deserialize(IAcfElement element, IAcfCorePortArguments options);

        string GetFileDefaultName(IAcfElement element);

        string GetFileDefaultExtension(IAcfElement element);

        bool IsSerializing();

        bool IsDeserializing();
    }
}
