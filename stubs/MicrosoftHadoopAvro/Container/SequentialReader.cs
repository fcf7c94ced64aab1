// Stand-in for the Microsoft Avro library's SequentialReader<T> (Microsoft.Hadoop.Avro.Container), which
// no registry here serves: the objects of a container file, in the order they were written.
using System;
using System.Collections.Generic;

namespace Microsoft.Hadoop.Avro.Container
{
    public sealed class SequentialReader<T> : IDisposable
    {
        private readonly ContainerReader<T> reader;

        public SequentialReader(IAvroReader<T> reader)
        {
            this.reader = (ContainerReader<T>)reader;
        }

        public IEnumerable<T> Objects
        {
            get { return this.reader.Objects; }
        }

        public void Dispose()
        {
        }
    }
}
