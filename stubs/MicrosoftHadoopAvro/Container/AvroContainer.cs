// Stand-in for the Microsoft Avro library's AvroContainer, IAvroWriter<T> and IAvroReader<T>
// (Microsoft.Hadoop.Avro.Container), which no registry here serves: Avro object container files of a
// [DataContract] type, written and read by Apache.Avro with a schema built from T's data members.
using System;
using System.Collections.Generic;
using System.IO;
using Avro.File;
using Avro.Generic;

namespace Microsoft.Hadoop.Avro.Container
{
    public interface IAvroWriter<T> : IDisposable
    {
    }

    public interface IAvroReader<T> : IDisposable
    {
    }

    public static class AvroContainer
    {
        /// <summary>
        /// Writes the container header to the stream; the stream stays open when the writer is disposed.
        /// </summary>
        public static IAvroWriter<T> CreateWriter<T>(Stream outStream, Codec codec)
        {
            return new ContainerWriter<T>(outStream, codec);
        }

        /// <summary>
        /// Reads the container header from the stream; the stream stays open when the reader is disposed.
        /// </summary>
        public static IAvroReader<T> CreateReader<T>(Stream inStream)
        {
            return new ContainerReader<T>(inStream);
        }
    }

    internal sealed class ContainerWriter<T> : IAvroWriter<T>
    {
        private readonly DataContractSchema schema = DataContractSchema.For(typeof(T));
        private readonly IFileWriter<GenericRecord> writer;

        public ContainerWriter(Stream outStream, Codec codec)
        {
            this.writer = DataFileWriter<GenericRecord>.OpenWriter(
                new GenericDatumWriter<GenericRecord>(this.schema.Schema), outStream, codec.Create(), true);
        }

        public void Append(T item)
        {
            this.writer.Append(this.schema.ToRecord(item));
        }

        /// <summary>
        /// Ends the current block, so the objects written so far can be read back.
        /// </summary>
        public void Sync()
        {
            this.writer.Sync();
        }

        public void Dispose()
        {
            this.writer.Dispose();
        }
    }

    internal sealed class ContainerReader<T> : IAvroReader<T>
    {
        private readonly DataContractSchema schema = DataContractSchema.For(typeof(T));
        private readonly IFileReader<GenericRecord> reader;

        public ContainerReader(Stream inStream)
        {
            this.reader = DataFileReader<GenericRecord>.OpenReader(inStream, this.schema.Schema, true);
        }

        public IEnumerable<T> Objects
        {
            get
            {
                foreach (GenericRecord record in this.reader.NextEntries)
                {
                    yield return (T)this.schema.FromRecord(record);
                }
            }
        }

        public void Dispose()
        {
            this.reader.Dispose();
        }
    }
}
