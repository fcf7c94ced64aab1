/*
 * Holds root elements, which can be read with or without a symbol table, plus annexed data
 * attached per element once CreateAnnexedData has made it for a service ID, and raw XElement data;
 * Schema is a Guid.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using System;

namespace ZalveLia.Acf.Core.DistributedComponents
{
    public interface IAcfEnvelope
    {
        Guid Schema { get; }

        IEnumerable<IAcfElement> GetRootElements();

        IEnumerable<IAcfElement> GetRootElements(IAcfSymbolicElementTable symbolTable);

        IAcfAnnexedData CreateAnnexedData(Guid serviceId);

        void AddAnnexedData(IAcfElement element, IAcfAnnexedData data);

        IEnumerable<IAcfAnnexedData> GetAnnexedData(IAcfElement element);

        void AddElementData(XElement data);

        IEnumerable<XElement> GetElementData();
    }
}
