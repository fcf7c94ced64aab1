/*
 * Creates ids from a module Guid alone or with a feature string, or from a module id and a feature
 * string.
 */
using System;
using System.Runtime.InteropServices;

namespace ZalveLia.Acf.Core.Rights
{
    public interface IAcfIdFactory : IAcfFactory, IAcfPart
    {
        IAcfId New(Guid moduleId, string featureId);
        IAcfId New(Guid moduleId);
        IAcfId New(IAcfId moduleId, string featureId);
    }
}
