/*
 * Navigation contexts for a named Micro800 feature page; the derived context adds up to two levels
 * that locate a control within that page.
 */
namespace SELDALOR.Framework.Types
{
    public class Micro800FeaturePageNavigationContext : INavigationContext
    {
        public Micro800FeaturePageNavigationContext(string pageName)
        {
            PageName = pageName;
        }

        public string PageName { get; set; }
    }

    public class Micro800FeaturePageControlNavigationContext : Micro800FeaturePageNavigationContext
    {
        /// <summary>
        /// Level2 defaults to an empty string, so a one-level target leaves it empty rather than
        /// null.
        /// </summary>
        public Micro800FeaturePageControlNavigationContext(string pageName, string level1, string level2 = "") : base(pageName)
        {
            Level1 = level1;
            Level2 = level2;
        }

        public string Level1 { get; set; }

        public string Level2 { get; set; }
    }
}
