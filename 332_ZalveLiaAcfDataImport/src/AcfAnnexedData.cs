/*
 * Carries a value for a service identified by a Guid. The value is limited to the listed simple
 * types, one-dimensional arrays of them, or a byte array written by a BinaryFormatter.
 * SetData(object) checks the value's type against the shared Types set. The formatter overloads
 * serialize any object graph into _data as bytes and read it back, and GetData(formatter) works
 * only when _data holds such a byte array.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Globalization;

namespace ZalveLia.Acf.DataImport
{
    [Serializable]
    public class AcfAnnexedData : IAcfAnnexedData
    {
        private readonly Guid _serviceID;
        private object _data;

        /// <summary>
        /// Shared by every instance. For an array, the element type is checked, so int[] passes
        /// while int[][] fails, because int[] itself is not listed.
        /// </summary>
        public static readonly HashSet<Type> Types = new HashSet<Type>
        {
            typeof(string),typeof(bool),
            typeof(char), typeof(byte), typeof(sbyte), typeof(ushort),
            typeof(short), typeof(uint), typeof(int), typeof(ulong),
            typeof(long), typeof(decimal), typeof(float), typeof(double),
            typeof(DateTime), typeof(TimeSpan)
        };
    
        public AcfAnnexedData(Guid serviceId)
        {
            _serviceID = serviceId;
        }

        public Guid ServiceID { get { return _serviceID; } }

        public object GetData()
        {
            return _data;
        }
        
        public void SetData(object value)
        {
            // A null value skips the type check and clears the stored data.
            if (value != null)
            {
                var type = value.GetType();
                if(type.IsArray)
                    type = type.GetElementType();
                
                if (!Types.Contains(type))
                {
                    throw new SerializationException(string.Format(Globalization.DataImport.ErrorTypeNotSerializable, type.FullName));
                }
            }

            _data = value;
        }

        /// <summary>
        /// Rejects anything that is not a byte array, including values stored by SetData(object)
        /// such as a string. A byte[] stored through SetData(object) is accepted and handed to the
        /// formatter.
        /// </summary>
        public object GetData(BinaryFormatter formatter)
        {
            var bytes = _data as Byte[];
            if (bytes == null)
            {
                throw new SerializationException(Globalization.DataImport.ErrorBadAnnexedDataType);
            }

            using (var stream = new MemoryStream(bytes))
            {
                return formatter.Deserialize(stream);
            }
        }

        public void SetData(BinaryFormatter formatter, object data)
        {
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, data);
                stream.Flush();
                _data = stream.ToArray();
            }
        }
    }
}
