/*
 * Adds to an enumeration value the list of its allowed values and a conversion from text, untyped,
 * with the names TypeConverter uses for the same pair.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace ZalveLia.Acf.Control
{
    public interface IAcfEnumValue2 : IAcfEnumValue, IAcfSymbolicElement, IAcfNamedPart, IAcfElementaryValue, IAcfValue, IAcfTypedElement, IAcfElement, Core.Authoring.IAcfVerifiablePart, Core.Authoring.IAcfCommentedPart, IAcfNotifyChange, INotifyPropertyChanging, INotifyPropertyChanged, IAcfViewpointProvider, IFormattable
    {
        ICollection GetStandardValues();

        object ConvertFromString(string text);
    }
}
