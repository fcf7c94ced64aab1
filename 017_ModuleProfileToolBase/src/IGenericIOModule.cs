/*
 * Declares the read/write shape of an I/O module profile. It covers identity values such as
 * vendor, catalog name, product code, product type and revisions, plus the minimum firmware
 * version and the input and output channel counts. It also holds default configuration bytes with
 * a config-tool flag, image and icon names, the profile path, and string-keyed description and
 * help-file dictionaries. Expansion modules add a read-only maximum baud rate; plugin modules add
 * nothing.
 */
using System;
using System.Collections.Generic;

namespace ModuleProfileToolBase
{
    public interface IGenericIOModule
    {
        string VendorName { get; set; }
        string CatalogName { get; set; }
        UInt16 ModuleRevision { get; set; }
        UInt16 ProfileRevision { get; set; }
        Version MinFWOSVersion { get; set; }
        IModuleChannel ChannelInfo { get; set; }
        IModuleConfigData ConfigDataInfo { get; set; }
        IModuleImageResource ImageResourceInfo { get; set; }

        // Profile Path
        string ModuleProfilePath { get; set; }

        IDictionary<string, string> ProductModuleDesciption { get; set; }

        IDictionary<string, string> HelpFileCollections { get; set; }

        UInt16 ProductCode { get; set; }
        UInt16 VendorID { get; set; }
        UInt16 ProductType { get; set; }
        UInt16 PhysicalId { get; set; }
    }

    public interface IGenericExpansionIOModule : IGenericIOModule
    {
        string MaxBaudRate { get; }
    }

    /// <summary>
    /// A pluggable I/O module profile; it adds nothing to IGenericIOModule that a caller reads.
    /// </summary>
    public interface IGenericPluginIOModule : IGenericIOModule
    {
    }

    public interface IModuleChannel
    {
        UInt16 NumOfInputs { get; set; }
        UInt16 NumOfOutputs { get; set; }
    }

    public interface IModuleConfigData 
    {
        UInt16 MaxNumOfConfigData { get; set; }

        // Default Configuration Datas
        List<byte> DefConfigData { get; set; }

        //Config Tool Support
        Boolean IsConfigToolSupported { get; set; }
    }

    public interface IModuleImageResource
    {
        string ModuleImageName { get; set; }
        string ModuleIconName { get; set; }
    }
}
