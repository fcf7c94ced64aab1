/*
 * Declares an empty public class that has only a parameterless constructor.
 */
namespace PF400StartupWizard
{
    public class Description
    {
        public Description()
        {
        }
    }
}
