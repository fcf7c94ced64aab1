/*
 * Fixed Guid keys of the type that IAcfViewpointProvider.GetViewpoint and HasViewpoint take. They
 * are static readonly rather than const because a Guid cannot be a C# constant, so each is parsed
 * once, before its first use.
 */
using System;

namespace ZalveLia.Acf
{
    public static class AcfViewpoint
    {
        // Shared 
        public static readonly Guid Aam = new Guid("72B2590F-CCC4-492f-BC5A-1168B158E500");

        // AAM
        public static readonly Guid DictionaryEditor = new Guid("A09B926A-2126-49ba-B213-BDD5E58DAAFC");
        public static readonly Guid PropertyEditor = new Guid("8E80D28A-6B63-4248-87EB-3A989B24BD77");
        public static readonly Guid BlockSelector = new Guid("F87E811C-5B40-4a2d-BDC9-BF2634EDFAEC");
        public static readonly Guid ImportExport = new Guid("F108203B-9553-40EF-A46E-E81B545615B9");
        public static readonly Guid DocGenerator = new Guid("DC0F7E33-026F-445C-B0E7-B2CA4606A8E4");
        public static readonly Guid Import = new Guid("C526B85B-EAF7-4CD4-9C0C-B2AEC7E3EC6A");
        public static readonly Guid Export = new Guid("4FCD9205-2C11-4A0A-AA71-34830CBBE059");
    }
}
