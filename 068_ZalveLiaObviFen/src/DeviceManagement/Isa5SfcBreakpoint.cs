/*
 * Builds a breakpoint for an element of an SFC chart, placing it at the element's text-buffer line
 * and column and recording which kind of SFC breakpoint it is.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.DotNet.Util;

namespace ZalveLia.ObviFen.DeviceManagement
{
    internal class Isa5SfcBreakpoint : Isa5Breakpoint, IAcfSfcBreakpoint
    {
        private readonly IAcfSfcElement _sfcElement;

        public AcfSfcBreakpointType BreakpointType
        {
            get;
            set;
        }

        public IAcfSfcElement SfcElement
        {
            get
            {
                return _sfcElement;
            }
        }

        /// <summary>
        /// SFC breakpoints are tied to chart elements, not to variable accesses, so this is always
        /// null.
        /// </summary>
        public IAcfVariableAccess VariableAccess
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The base class gets a location of (0, 0) first, which is replaced right away with the
        /// element's position.
        /// </summary>
        public Isa5SfcBreakpoint(IAcfLanguageContainer languageContainer, IAcfSfcElement sfcElement, AcfSfcBreakpointType type)
            : base(languageContainer, new AcfLocation(0, 0))
        {
            BreakpointType = type;
            _sfcElement = sfcElement;
            IAcfTextBufferLocationPart textBufferLocation = sfcElement.TextBufferLocation;
            // The checked context makes the conversion to uint throw OverflowException instead of
            // wrapping when a line or column value cannot be represented as uint.
            Location = checked(new AcfLocation((uint)textBufferLocation.TextBufferLine, (uint)textBufferLocation.TextBufferColumn));
        }

    }
}
