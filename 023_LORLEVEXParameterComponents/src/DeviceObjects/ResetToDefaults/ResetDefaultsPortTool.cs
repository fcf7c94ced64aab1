using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Input;
using LORLEVEX.ParameterComponents.DeviceObjects.PortInfo;
using LORLEVEX.ParameterComponents.Model;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.ParameterComponents.DeviceObjects.ResetToDefaults
{
    /// <summary>
    /// The ResetToDefault Port tool
    /// </summary>
    internal class ResetDefaultsPortTool : ISingleTool
    {
        ParameterListModel m_model;
        Tuple<byte, string> m_port;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResetDefaultsPortTool"/> class.
        /// </summary>
        /// <param name="port">The port number and description.</param>
        /// <param name="model">The model.</param>
        public ResetDefaultsPortTool(Tuple<byte, string> port, ParameterListModel model)
        {
            m_model = model;
            m_port = port;
            IsEnabled = true;
            // The format resource takes the port number as {0} and its description as {1}.
            Name = string.Format(CultureInfo.CurrentCulture, Properties.Resources.ResetDefaultPortDropDownSelections, port.Item1, port.Item2);
            this.Command = new RelayCommand(ResetPortToDefaults);
        }

        /// <summary>
        /// Resets the port to defaults.
        /// </summary>
        /// <param name="obj">The object.</param>
        private async void ResetPortToDefaults(object obj)
        {
            var warning = CreateResetWarning();

            // The warning box is modal; Response is read after ShowMessageBox returns, and only Ok
            // goes on to reset.
            if (warning.Response == MessageInputButtons.OK)
            {
                var resetResult = await m_model.Parameters.ResetToDefaults(m_port.Item1);

                // Failures are shown to the user; success gives no message.
                if (!resetResult.IsSuccess())
                {
                    var error = new ErrorMessage(resetResult);
                    BasicMessageHelper.ShowMessageBox(error);
                }
            }
        }

        /// <summary>
        /// Creates the reset warning.
        /// </summary>
        private ImageStringMessage CreateResetWarning()
        {
            var warning = new ImageStringMessage(
                Properties.Resources.ResetDefaultsWarningHeader,
                Properties.Resources.ResetDefaultsWarningMessage,
                MessageInputButtonData.GetOkCancel());

            warning.Image = System.Drawing.SystemIcons.Warning.ToBitmap();

            // The user's choice is written into the returned message, which the caller reads.
            BasicMessageHelper.ShowMessageBox(warning);

            return warning;
        }

        #region ISingleTool implementation 

        /// <summary>
        /// Gets or sets the collection of toolbar buttons
        /// </summary>
        public ICollection<ISingleTool> CollectionOfTools { get; set; }

        /// <summary>
        /// Gets or sets the toolbar button image
        /// </summary>
        public System.Windows.Media.ImageSource Image { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this toolbar button is enabled
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Gets or sets the toolbar button name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The tooltip of the toolbar button
        /// </summary>
        public string CustomToolTip { get; set; }

        /// <summary>
        /// Gets or sets the command bound to the toolbar button
        /// </summary>
        public ICommand Command { get; set; }

        #endregion
    }
}
