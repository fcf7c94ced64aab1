using System.Drawing;

namespace LORLEVEX.Model.StdDrive.ControlIo
{
    /// <summary>
    /// This interface describes all the information about a control bar button.
    /// </summary>
    public interface IStdDriveControlBarButtonInfo
    {
        /// <summary>
        /// Gets the button type.
        /// </summary>
        /// <value>The type of the button.</value>
        StdDriveControlBarButtonType ButtonType { get; }

        /// <summary>
        /// Gets the button text.
        /// </summary>
        /// <value>The button text.</value>
        string ButtonText { get; }

        /// <summary>
        /// Gets the tool tip text.
        /// </summary>
        /// <value>The tool tip text.</value>
        string ToolTipText { get; }

        /// <summary>
        /// Gets the image for the button.
        /// </summary>
        /// <value>The image to display on the button.</value>
        Image ButtonImage { get; }

        /// <summary>
        /// Gets the logic status mask.
        /// </summary>
        /// <value>The logic status mask.</value>
        ushort LogicStatusMask { get; }

        /// <summary>
        /// Gets the logic command mask.
        /// </summary>
        /// <value>The logic command mask.</value>
        ushort LogicCommandMask { get; }

        /// <summary>
        /// Gets the pressed false command.
        /// </summary>
        /// <value>The pressed false command.</value>
        ushort PressedFalseCommand { get; }

        /// <summary>
        /// Gets the pressed true command.
        /// </summary>
        /// <value>The pressed true command.</value>
        ushort PressedTrueCommand { get; }

        /// <summary>
        /// Gets the released command.
        /// </summary>
        /// <value>The released command.</value>
        ushort ReleasedCommand { get; }
    }
}
