using System;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Specifies the neutral LCID of the decorated element.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class NeutralCultureAttribute : Attribute
    {
        /// <summary>
        /// Holds the LCID exactly as given; it is not checked to be a neutral culture.
        /// </summary>
        public int LCID { get; private set; }

        /// <summary>
        /// Constructs the attribute with the given neutral LCID
        /// </summary>
        public NeutralCultureAttribute(int lcid)
        {
            LCID = lcid;
        }
    }
}
