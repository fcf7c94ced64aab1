/*
 * Exposes a loaded project's path, name, loaded-sections value, target type and configuration
 * list, all read-only.
 */
using System;
using System.Collections.Generic;
using ZalveLia.Opc.ProductInfo;
using ZalveLia.Opc.ProductInfo.Api;
using ZalveLia.OPC.DA;

namespace EvvoLor.Loader
{
    interface IProjectDescriptor
    {
        String ProjectPath { get; }
        String ProjectName { get; }
        UInt32 CurrentLoadedSections { get; }
        UInt32 CurrentTargetType { get; }
        List<ConfigurationDescriptor> ConfigurationList { get; }
    }
}
