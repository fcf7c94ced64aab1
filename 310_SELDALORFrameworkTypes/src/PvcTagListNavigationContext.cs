/*
 * Navigation context that targets a tag in the PVC tag list; the tag name can only be set through
 * the constructor.
 */
namespace SELDALOR.Framework.Types
{
    public class PvcTagListNavigationContext : INavigationContext
    {
        private string _tagName;

        public PvcTagListNavigationContext(string tagName)
        {
            _tagName = tagName;
        }

        public string TagName
        {
            get { return _tagName; }
        }
    }
}
