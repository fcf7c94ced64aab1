using System.Windows;
using System.Reflection;

namespace LORLEVEX.Utilities.Styles
{
    /// <summary>
    /// This assembly is specifically created to hold resource material for LORLEVEX.Utilities UserControls.
    /// This class hooks into the standard resource model by taking the place of the Assembly property
    /// when querying for a resource not defined in the local assembly.
    /// </summary>
    internal class UDCResourceKey : ResourceKey
    {
        /// <summary>
        /// Points resource lookup at the assembly that holds this class, so a key of this type
        /// resolves styles from this library rather than from the calling assembly.
        /// </summary>
        public override Assembly Assembly
        {
            get { return Assembly.GetAssembly(typeof(UDCResourceKey)); }
        }
    }
}
