namespace LORLEVEX.Model.StdDrive.Node
{
    using System;
    using Utilities;

    /// <summary>
    /// An interface for managing the control and uncontrol of the selected node.
    /// This is like a connection manager for the UDC product.
    /// </summary>
    public interface IStdDriveControl
    {
        /// <summary>
        /// Reference to the node that is being controlled.
        /// </summary>
        IStdDriveNode Manager { get; }

        /// <summary>
        /// Starts controlling the nodes process.
        /// </summary>
        /// <param name="token">Control token used for control.</param>
        void StartControl(TaskToken token);

        /// <summary>
        /// Starts controlling the nodes process.
        /// </summary>
        /// <param name="token">Control token used for control.</param>
        /// <param name="timeout">The time to wait before control begins</param>
        void StartControl(TaskToken token, TimeSpan timeout);

        /// <summary>
        /// Stops control, frees the node.
        /// </summary>
        /// <param name="token">Control token used for uncontrolling.</param>
        void StopControl(TaskToken token);

        /// <summary>
        /// Aborts the control of the node, used usually when the connection to the
        /// node is lost.
        /// </summary>
        /// <param name="result">The reason for the abort.</param>
        void ControlAborted(Result result);

        /// <summary>
        /// Raised when control is lost, it can tell whether a connection is still existing or not.
        /// </summary>
        event EventHandler<Result> LostControl;

        /// <summary>
        /// Raised when the IsControlling property has been cleared.
        /// </summary>
        event EventHandler<EventArgs<bool>> IsControllingChanged;

        /// <summary>
        /// Indicates whether the node is being controlled.  While being controlled, other processes
        /// should not do things like secondary controls.
        /// </summary>
        bool IsControlling { get; }
    }
}
