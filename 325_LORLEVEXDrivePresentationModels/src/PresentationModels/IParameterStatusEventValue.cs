using LORLEVEX.Utilities.WPF;
using System.Collections.Generic;
using System.ComponentModel;

namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// Represents a parameter status value model.
    /// </summary>
    public interface IParameterStatusEventValue
    { 
        /// <summary>
        /// Gets the binary bit count.
        /// </summary>
        BitCount BitCount { get; }

        /// <summary>
        /// Represents the individual values for a parameter whose presentation is as binary bits. For example a parameter has 16 bits as binary 1101 1010 1101 0001 its type will be 
        /// Dictionary<byte, string> called BitNames for easier presentation in view cells
        /// BitNames - 14 - Controlled by HIM
        /// BitNames - 12 - Configured by HIM
        /// BitNames - 10 - Controlled by Comm Adapter
        /// BitNames - 7 - Configured by Comm Adapter
        /// BitNames - 6 - Enable
        /// BitNames - 5 - Controlled by DCS/PLC
        /// BitNames - 4 - Control by Kepad
        /// BitNames - 3 - Configured by DCS/PLC
        /// BitNames - 2 - Configured by Keypad
        /// BitNames - 1 - Local Mode
        /// </summary>
        IReadOnlyDictionary<byte, string> BitNames { get; }

        /// <summary>
        /// Gets the value of this IParameterStatusEventValue instance.
        /// </summary>
        object Value { get; }

        /// <summary>
        /// Gets a value indicating whether this property contains an array of binary bit values use IDictionary<byte, object> Values for this.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is bit; otherwise, <c>false</c>.
        /// </value>
        bool IsBit { get; }

        /// <summary>
        /// 
        /// To make the parameter distinct from each other on the presentation there could be more than one version of the Value property
        /// For example EventEntry descritpions are long and IParameterStatusEventValue.Value.ToString can return a long string for a cell that will not
        /// provide enough reall estate for a grid. Instead of IParameterStatusEventValue.Value the UseDisplayValue function can be called and will use
        /// the presentation framework to get alternate value specific to grid display
        /// For example:
        /// In DriveExplorer 8.20.01 when Keypad = FRN3 the Diagnostics>Event Queue Description column added a helpulinik to the parameter entry in place of the text
        /// IParameterStatusEventValue.Value = &lt;ainkhref="FRN3: 9-9-9-9"&gt;9-9-9-9&lt;/a&lt; gets &lt;ainkhref="FRN3: 9-9-9-9"&gt;9-9-9-9&lt;/a&gt; and IParameterStatusEventValue.DisplayValue will now be
        /// 9-9-9-9
        /// </summary>
        void UseDisplayValue();

        /// <summary>
        /// For some entries it will be preferred to show an edit control for the IParameterStatusEventValue.Value instead of an un-editable control.
        /// For example:
        /// In DriveExplorer 8.20.01 Keypad = FRN3 with Diagnostics>Event Queue Description column added a helpulinik to the parameter instead of a text entry
        /// IParameterStatusEventValue.DisplayValue stays as is but the helpulink is removed
        /// IParameterStatusEventValue.Value = &lt;ainkhref="FRN3: 9-9-9-9"&gt;9-9-9-9&lt;/a&lt; gets &lt;ainkhref="FRN3: 9-9-9-9"&gt;9-9-9-9&lt;/a&gt; and IParameterStatusEventValue.DisplayValue == IParameterStatusEventValue.Value
        /// </summary>
        void UseEditDisplayValue();
    }
}
