/*
 * Creates a channel over a stream for a layout Guid, an envelope, an envelope converter, and
 * export or import sessions bound to an envelope.
 */
using System.IO;
using System;

namespace ZalveLia.Acf.Core.DistributedComponents
{
    public interface IAcfPortFactory
    {
        IAcfDistributionChannel CreateDistributionChannel(Stream stream, Guid productionLayout);

        IAcfEnvelope CreateEnvelope();

        IAcfEnvelopeConverter CreateEnvelopeConverter();

        IAcfExportSession CreateExportSession(IAcfEnvelope envelope);

        IAcfImportSession CreateImportSession(IAcfEnvelope envelope);
    }
}
