namespace Micro850_48QWB_SIM_Revision12
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The plug-in's controller description (XML) and picture.
    /// </summary>
    internal class Resource
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Micro850_48QWB_SIM_Revision12.Resource", typeof(Resource).Assembly);
                }

                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string ControllerInfo
        {
            get { return ResourceManager.GetString("ControllerInfo", Culture); }
        }

        internal static Bitmap Micro850_SIM_48pt_200px
        {
            get { return (Bitmap)ResourceManager.GetObject("Micro850_SIM_48pt_200px", Culture); }
        }
    }
}
