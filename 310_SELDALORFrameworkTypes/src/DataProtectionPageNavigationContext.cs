/*
 * Navigation contexts for the data protection page: the base class targets the page alone, and the
 * derived class also carries a variable name that is fixed once constructed.
 */
namespace SELDALOR.Framework.Types
{
    public class DataProtectionPageNavigationContext : INavigationContext
    {
        public DataProtectionPageNavigationContext()
        {
            // no-op
        }
    }

    public class DataProtectionPageControlNavigationContext : DataProtectionPageNavigationContext
    {
        public DataProtectionPageControlNavigationContext(string variableName)
        {
            VariableName = variableName;
        }

        public string VariableName { get; private set; }
    }
}
