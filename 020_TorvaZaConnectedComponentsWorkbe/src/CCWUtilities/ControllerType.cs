using System;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    /// <summary>
    /// The controller family of a catalog number: its LCx0 code names it ("2080-LC50-24QWB" is a
    /// Micro850), as the device metadata (SuperTDB) tells the families apart.
    /// </summary>
    public static class ControllerType
    {
        private static readonly string[] Families = { "Micro810", "Micro820", "Micro830", "Micro850", "Micro870" };

        /// <summary>
        /// The family name, or "Micro8x0" when the catalog number names none.
        /// </summary>
        public static string GetControllerType(string catalogName)
        {
            foreach (string family in Families)
            {
                if (catalogName != null && catalogName.IndexOf("LC" + family.Substring(6, 2), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return family;
                }
            }
            return "Micro8x0";
        }
    }
}
