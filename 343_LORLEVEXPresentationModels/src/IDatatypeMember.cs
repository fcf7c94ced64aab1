using System.Collections.Generic;
using System.ComponentModel;
using LORLEVEX.ParameterComponents;

namespace LORLEVEX.PresentationModels
{
    /// <summary>
    /// One member of a datatype tree. ChildMembers nests recursively, and each member carries its
    /// own datalink context and parameter client.
    /// </summary>
    public interface IDatatypeMember : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the name of the datatype member name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the data_type
        /// </summary>
        string Data_type { get; }

        /// <summary>
        /// Gets the child members.
        /// </summary>
        IReadOnlyCollection<IDatatypeMember> ChildMembers { get; }

        /// <summary>
        /// Gets the DatalinkContext.
        /// </summary>
        IDatalinkContext DatalinkContext { get; }

        /// <summary>
        /// Gets the parameter selection client manager used for parameter access.
        /// </summary>
        IStdParSelClientManager ParClientManager { get; }
    }
}
