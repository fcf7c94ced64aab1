/*
 * Holds the Setting Manager's layout state on a Visual Studio options page, and the package hands
 * out this same object as its ILdSettingManagerService. Every property is hidden from the options
 * grid. All but SplitterBarPositionSync are saved with the page's stored settings. Four setters
 * raise PropertyChanged, so holders of the service can react when another part of the extension
 * changes the layout.
 */
using System.ComponentModel;

using Microsoft.VisualStudio.Shell;

using SELDALOR.ILdSettingManager;

namespace SELDALOR.MLGE.LD.SettingManager
{
    public class SettingManagerOptionsPage : DialogPage, ILdSettingManagerService, IProfileManager, INotifyPropertyChanged
    {
        private float splitterBarPositionSync;

        /// <summary>
        /// Hidden serialization keeps this value out of the page's stored settings, so it lasts
        /// only for the current session.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float SplitterBarPositionSync
        {
            get { return this.splitterBarPositionSync; }
            // Raises PropertyChanged on every assignment, even when the new value equals the old
            // one; the other notifying setters behave the same way.
            set
            {
                this.splitterBarPositionSync = value;
                this.NotifyPropertyChanged("SplitterBarPositionSync");
            }
        }

        /// <summary>
        /// Saved with the settings, but setting it raises no change notification.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public float SplitterBarPositionLastExpansion { get; set; }

        private bool textEditorViewVisable;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool TextEditorViewVisable
        {
            get { return this.textEditorViewVisable; }
            set
            {
                this.textEditorViewVisable = value;
                this.NotifyPropertyChanged("TextEditorViewVisable");
            }
        }

        private bool textEditorViewDefault;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool TextEditorViewDefault
        {
            get { return this.textEditorViewDefault; }
            set
            {
                this.textEditorViewDefault = value;
                this.NotifyPropertyChanged("TextEditorViewDefault");
            }
        }

        private bool instructionToolbarVisable;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool InstructionToolbarVisable
        {
            get { return this.instructionToolbarVisable; }
            set
            {
                this.instructionToolbarVisable = value;
                this.NotifyPropertyChanged("InstructionToolbarVisable");
            }
        }

        /// <summary>
        /// Saved like the others; as an auto-property it never raises PropertyChanged.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool InstructionToolbarVisableBeforeConnected { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // null check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
