/*
 * Creates simple values: CreatePart wraps a value and its data type in an AcfValue and returns
 * null when the type is missing or complex, while SyncRoot hands out a lock object made for each
 * instance.
 */
using System;
using ZalveLia.Acf;

namespace ZalveLia.Acf.Control
{
    public class AcfValueFactory : AcfClsidServiceCollection, IAcfFactory<object, IAcfDataType, IAcfValue>
    {
        private object _syncRoot = new object();

        public AcfValueFactory(IServiceProvider parentProvider)
            : base(parentProvider) { }

        public object SyncRoot
        {
            get
            {
                return _syncRoot;
            }
        }
        public IAcfValue CreatePart(object value, IAcfDataType dataType)
        {
            if (dataType == null || dataType.IsComplexType) return null;

            return new AcfValue(value, dataType);
        }
    }
}
