using System.Collections.Generic;
using System.Drawing;
using LORLEVEX.DrivePresentationModels.Properties;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Model.Core;
using static System.Environment;
using System;
using LORLEVEX.Framework.API.Objects;
using System.Windows.Input;
using System.Windows.Media;

namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// The reset port tool model.
    /// </summary>
    public class ResetPortToolModel : ISingleTool
    {
        /// <summary>
        /// The device status model (device status model)
        /// </summary>
        private IDeviceStatusModel m_deviceStatusModel;

        /// <summary>
        /// The port (key value pair of int and string).
        /// </summary>
        private KeyValuePair<int, string> m_port;

        /// <summary>
        /// True if the long reset text should be shown
        /// </summary>
        private bool m_showLongResetText;

        /// <summary>
        /// Gets or sets the command.
        /// </summary>
        public ICommand Command { get; set; }

        /// <summary>
        /// Gets or sets the image.
        /// </summary>
        public ImageSource Image { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this is enabled.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the custom tool tip.
        /// </summary>
        public string CustomToolTip { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResetPortToolModel"/> class.
        /// </summary>
        /// <param name="port">The port.</param>
        /// <param name="repository">The repository.</param>
        public ResetPortToolModel(KeyValuePair<int, string> port, ModelRepository repository)
        {
            // The data model node may be missing; the null-conditional then passes a null module
            // id to the catalog lookup.
            var dataModelNodeModel = repository.Get<DataModelNodeModel>();
            ModuleId moduleId = dataModelNodeModel?.WorkingNode.ModuleId;

            // Read once at construction, so a later change to the module does not change the
            // warning text of this tool.
            this.m_showLongResetText = ObjectCatalog.Default.GetShowLongResetText(moduleId).Data;

            this.m_deviceStatusModel = repository.Get<IDeviceStatusModel>();
            this.m_port = port;
            // The command always runs ResetPort; IsEnabled is set to true with no further check of
            // the device state.
            this.Command = new RelayCommand(this.ResetPort);
            this.IsEnabled = true;
            // The port's display string from the key value pair becomes the menu entry text.
            this.Name = m_port.Value;
        }

        /// <summary>
        /// Resets the port.
        /// </summary>
        /// <param name="obj">The object.</param>
        private async void ResetPort(object obj)
        {
            var warningMsg = new ImageStringMessage(Resources.ResetWarningTitle, Resources.ResetWarningMessage, MessageInputButtonData.GetOkCancel());

            // The long reset time notice is appended to the end of the warning, on a new line.
            if (this.m_showLongResetText)
            {
                warningMsg.Message += NewLine + string.Format(Resources.LongResetTimeText);
            }

            warningMsg.Image = SystemIcons.Warning.ToBitmap();
            warningMsg.ShowMessageBox();

            // Only an explicit Ok sends the reset; Cancel or closing the box does nothing.
            if (warningMsg.Response == MessageInputButtons.OK)
            {
                // The port key is the port number passed to the device; the parent tool never
                // creates an entry for port -1.
                var result = await this.m_deviceStatusModel.ResetDevice(this.m_port.Key);

                // A failed result is shown to the user and not thrown, so the caller never sees
                // the failure.
                if (!result.IsSuccess())
                {
                    new ErrorMessage(result, MessageInputButtonData.GetOk()).ShowMessageBox();
                }
            }
        }

        /// <summary>
        /// PresentationModel that doesn't create any windows can implement this function.
        /// </summary>
        /// <param name="framework">The base class for the framework.</param>
        public void SetPresentationFramework(UDCFramework framework)
        { }
    }
}
