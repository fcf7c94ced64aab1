/*
 * Declares the persistence side of the partial document interface: a settable moniker and dirty
 * flag, Load and Save with or without an explicit moniker, and closing.
 */
using System;

namespace ZalveLia.Acf.Core.Authoring
{
    public partial interface IAcfDocument : IAcfServiceProviderElement, IAcfElement, IAcfVerifiablePart, IAcfCommentedPart, IAcfNotifyChange, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider, System.IServiceProvider, IAcfNotifyDocumentChange
    {
        string Moniker { get; set; }
        bool IsDirty { get; set; }
        void Load();
        void Load(string moniker);
        void  Save();
        void Save(string moniker);
        bool IsClosed { get; }
        void Close();
    }
}
