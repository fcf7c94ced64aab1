/*
 * Declares the kinds of compare workflow and the contract for a revision selector. The selector
 * exposes major and minor options, the chosen pair, a display string and a validity flag, and it
 * raises property-change notifications.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace LORLEVEX.DefaultPresentationBuilders
{
    /// <summary>
    /// Compare workflow types supported
    /// </summary>
    public enum CompareWorkflowType
    {
        CompareDefault,
        CompareDevice,
        CompareFile
    }

    /// <summary>
    /// Helper for revision of device components
    /// </summary>
    public interface IRevisionHelper : INotifyPropertyChanged
    {
        string RevisionDisplay { get; }
        int SelectedMajor { get; set; }
        int SelectedMinor { get; set; }
        IReadOnlyCollection<int> MajorOptions { get; }
        IReadOnlyCollection<int> MinorOptions { get; }
        bool IsValidRevision { get; }
        bool IsNeedsMoreOptionsExtendedShown { get; set; }
    }
}
