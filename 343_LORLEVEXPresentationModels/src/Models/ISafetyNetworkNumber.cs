/*
 * Presentation contract for a safety network number: the number and its status text, a choice
 * between time-based and manual format, and actions to generate, submit, copy, paste and revert.
 */
using LORLEVEX.Utilities.WPF;
using System.ComponentModel;

namespace LORLEVEX.PresentationModels.Models
{
    public interface ISafetyNetworkNumber : INotifyPropertyChanged, IValidationRulesSource
    {
        string SafetyNetworkNumber { get; set; }
        string StatusString { get; }

        bool IsTimeBasedFormat { get; set; }
        bool IsManualFormat { get; set; }

        string ManualNumber { get; set; }

        bool IsSNNUnrecognized { get; }

        void GenerateSafetyNetworkNumber();
        void SubmitData();
        void Copy();
        void Paste();
        /// <summary>
        /// Lets a caller check clipboard content before calling Paste.
        /// </summary>
        bool IsClipboardDataValid();
        void Revert();
    }
}
