/*
 * Holds annexed data for a service ID, read and written as an object either directly or through a
 * supplied BinaryFormatter.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System;

namespace ZalveLia.Acf.Core.DistributedComponents
{
    public interface IAcfAnnexedData
    {
        Guid ServiceID { get; }

        object GetData();

        object GetData(BinaryFormatter formatter);

        void SetData(object data);

        void SetData(BinaryFormatter formatter, object data);
    }
}
