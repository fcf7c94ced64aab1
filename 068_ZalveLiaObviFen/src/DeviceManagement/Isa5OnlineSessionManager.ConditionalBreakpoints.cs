/*
 * Adds a condition expression and a condition type to the ObviFen breakpoint so it satisfies
 * IAcfConditionalBreakpoint. Construction goes straight to the base constructor, so the parent
 * resource is found the same way as for plain breakpoints. Both properties keep their defaults,
 * null and the enum's zero value, until a caller sets them.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Debug;
namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// The ObviFen conditional breakpoint.
    /// </summary>
    internal class Isa5ConditionalBreakpoint : Isa5Breakpoint, IAcfConditionalBreakpoint
    {
        #region Constructors

        /// <summary>
        /// 
        /// </summary>
        /// <param name="languageContainer"></param>
        /// <param name="location"></param>
        public Isa5ConditionalBreakpoint(IAcfLanguageContainer languageContainer, IAcfLocation location)
            : base(languageContainer, location)
        {
        }

        #endregion

        #region Properties IAcfConditionalBreakpoint

        /// <summary>
        /// 
        /// </summary>
        public IAcfExpression Condition
        {
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public AcfBreakpointConditionType ConditionType
        {
            get;
            set;
        }
        #endregion
    }
}
