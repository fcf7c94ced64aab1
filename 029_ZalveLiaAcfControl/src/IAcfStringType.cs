/*
 * A string data type with a settable length and character encoding, Ascii or Unicode; as a data
 * type it also carries a standard type and initial value.
 */
using System;
using System.ComponentModel;
using System.Text;

namespace ZalveLia.Acf.Control
{
    public interface IAcfStringType : IAcfDataType, IAcfSymbolicElement, IAcfNamedPart, IAcfInitializedData, IAcfServiceProviderElement, IAcfElement, Core.Authoring.IAcfVerifiablePart, Core.Authoring.IAcfCommentedPart, IAcfNotifyChange, IAcfPart, INotifyPropertyChanging, INotifyPropertyChanged, IAcfViewpointProvider, IServiceProvider
    {
        int Length { get; set; }

        AcfCharEncoding Encoding { get; set; }
    }
}
