/*
 * Export settings for the XML porter: a target file name plus inner port arguments, both passed
 * unchanged to the base options.
 */
using System;

using ZalveLia.Acf;
using ZalveLia.Acf.Core.DistributedComponents;

namespace  ZalveLia.ObviFen.DataImport.Xml
{
    public class ExportOptions
        : Isa5XmlPortOptions
    {
        public ExportOptions(
            String fileName,
            IAcfCorePortArguments innerOptions)
            : base(fileName, innerOptions)
        {
        }
    }
}
