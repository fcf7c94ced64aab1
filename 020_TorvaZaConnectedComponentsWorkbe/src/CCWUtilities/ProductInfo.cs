using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Globalization;

// The workbench's product version, which a host without one of its own reports (ProductVersion).
[assembly: AssemblyInformationalVersion("22.0.0")]

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
    public class ProductInfo
    {
        public static string GetCopyright()
        {
            string copyright = string.Empty;

            object[] attrs = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), true);
            if (attrs != null && attrs.Length > 0)
            {
                var copyrightAttribute = attrs[0] as AssemblyCopyrightAttribute;
                if (copyrightAttribute != null)
                {
                    copyright = copyrightAttribute.Copyright;
                }
            }

            return copyright;
        }

        /// <summary>
        /// Gets the product version
        /// </summary>
        /// <returns>Returns the product version</returns>
        public static string GetProductVersion()
        {
            // Version.Parse throws if ProductVersion does not hold two to four numeric parts.
            var v = Version.Parse(System.Windows.Forms.Application.ProductVersion);
            return GetVerString(v);
        }

        /// <summary>
        /// Formats the given version
        /// </summary>
        /// <returns>Returns the formatted version</returns>
        public static string GetVerString(Version version)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1:D2}.{2:D2}", version.Major, version.Minor, version.Build);
        }
    }
}
