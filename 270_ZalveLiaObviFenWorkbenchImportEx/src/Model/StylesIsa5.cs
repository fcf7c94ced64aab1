using System;

namespace ZalveLia.ObviFen.Workbench.ImportExport.GUI.Model
{
    /// <summary>
    /// Style ids of the ObviFen tree nodes that the import list shows (project, configuration,
    /// resource, a POU by language). No file gives their values and no style in this tree is
    /// registered under them, so each is its own new id and the style manager shows no image for it.
    /// </summary>
    public static class StylesIsa5
    {
        public static readonly Guid guidObviFenVsxProjectStyle = new Guid("6b0c7a6e-1f4e-4d55-9b0e-2f1d7a5c0a01");
        public static readonly Guid Config_Offline = new Guid("6b0c7a6e-1f4e-4d55-9b0e-2f1d7a5c0a02");
        public static readonly Guid Resource_Offline = new Guid("6b0c7a6e-1f4e-4d55-9b0e-2f1d7a5c0a03");
        public static readonly Guid SFC = new Guid("6b0c7a6e-1f4e-4d55-9b0e-2f1d7a5c0a04");
        public static readonly Guid ST = new Guid("6b0c7a6e-1f4e-4d55-9b0e-2f1d7a5c0a05");
        public static readonly Guid IL = new Guid("6b0c7a6e-1f4e-4d55-9b0e-2f1d7a5c0a06");
        public static readonly Guid LD = new Guid("6b0c7a6e-1f4e-4d55-9b0e-2f1d7a5c0a07");
        public static readonly Guid FBD = new Guid("6b0c7a6e-1f4e-4d55-9b0e-2f1d7a5c0a08");
        public static readonly Guid SAMA = new Guid("6b0c7a6e-1f4e-4d55-9b0e-2f1d7a5c0a09");
        public static readonly Guid FC = new Guid("6b0c7a6e-1f4e-4d55-9b0e-2f1d7a5c0a0a");
    }
}
