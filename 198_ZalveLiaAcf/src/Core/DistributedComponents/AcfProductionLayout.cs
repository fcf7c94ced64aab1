/*
 * Fixed Guids, one each for the zip, binary, XML and CSV layouts. They are static readonly because
 * a Guid cannot be const, so each is parsed once, before its first use.
 */
using System;

namespace ZalveLia.Acf.Core.DistributedComponents
{
	/// <summary>
	/// The kind of componetizer
	/// </summary>
    public static class AcfProductionLayout
    {
        public static readonly Guid Zip = new Guid("{41E432B7-2B9C-411f-9CA1-FA2C30A9527D}");
        public static readonly Guid Binary = new Guid("{A6453E17-ACA5-4b46-B542-89A42F2ACE4F}");
        public static readonly Guid Xml = new Guid("{F165591E-C586-4792-BDF0-01B78E25FFD3}");
        public static readonly Guid Csv = new Guid("{0E7A4A50-679B-4f68-9107-B9FEA1C3095D}");        
    }
}
