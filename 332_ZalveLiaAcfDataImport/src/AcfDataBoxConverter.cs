/*
 * Base for converters that turn one envelope into another.
 */
using System;
using ZalveLia.Acf.Core.DistributedComponents;

namespace ZalveLia.Acf.DataImport
{
    public abstract class AcfDataBoxConverter : IAcfEnvelopeConverter
    {
        public abstract IAcfEnvelope Convert(IAcfEnvelope source);
    }
}
