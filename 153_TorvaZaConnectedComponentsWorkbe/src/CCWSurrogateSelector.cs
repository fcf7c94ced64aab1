using System;
using System.Runtime.Serialization;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Due to security restructions (CCW is partial trust),
    /// SurrogateSelector needs to add into current
    /// formatter and must be use to serialize/deserialize
    /// to handle missing class assembly issue
    /// </summary>
    public class CcwSurrogateSelector : SurrogateSelector
    {
        private const string MemberInfoSerializationHolder = "MemberInfoSerializationHolder";

        private PersistSurrogate surrogate;

        /// <summary>
        /// GetSurrogate
        /// </summary>
        public override ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector)
        {
            // Matched by the simple type name only, so a MemberInfoSerializationHolder in any
            // assembly is routed to the surrogate.
            if (type.Name == MemberInfoSerializationHolder)
            {
                if (surrogate == null)
                {
                    // Built once, from the first type that matches, and reused for all later
                    // matches.
                    surrogate = new PersistSurrogate(type);
                }

                // Reports this selector as the one that supplied the surrogate, as GetSurrogate
                // requires.
                selector = this;
                return surrogate;
            }

            return base.GetSurrogate(type, context, out selector);
        }
    }
}
