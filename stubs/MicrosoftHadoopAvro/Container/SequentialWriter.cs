// Stand-in for the Microsoft Avro library's SequentialWriter<T> (Microsoft.Hadoop.Avro.Container), which
// no registry here serves: writes objects one by one, ending a block every syncNumberOfObjects objects.
using System;

namespace Microsoft.Hadoop.Avro.Container
{
    public sealed class SequentialWriter<T> : IDisposable
    {
        private readonly ContainerWriter<T> writer;
        private readonly int syncNumberOfObjects;
        private int objectsInBlock;

        public SequentialWriter(IAvroWriter<T> writer, int syncNumberOfObjects)
        {
            if (syncNumberOfObjects <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(syncNumberOfObjects));
            }

            this.writer = (ContainerWriter<T>)writer;
            this.syncNumberOfObjects = syncNumberOfObjects;
        }

        public void Write(T obj)
        {
            this.writer.Append(obj);
            if (++this.objectsInBlock == this.syncNumberOfObjects)
            {
                this.writer.Sync();
                this.objectsInBlock = 0;
            }
        }

        /// <summary>
        /// Ends the last block; the container writer and the stream stay open for their owners.
        /// </summary>
        public void Dispose()
        {
            if (this.objectsInBlock > 0)
            {
                this.writer.Sync();
                this.objectsInBlock = 0;
            }
        }
    }
}
