using System.Collections.Generic;

namespace LORLEVEX.Model.StdDrive.ControlIo
{
    /// <summary>
    /// This interface describes all the information needed to draw the control bar on products that support them.
    /// </summary>
    public interface IStdDriveControlBarInfo
    {
        /// <summary>
        /// Gets the standard drive identifier that this control bar information is for.
        /// </summary>
        /// <value>The device id.</value>
        DraroVioId DeviceId { get; }

        /// <summary>
        /// Gets the series number that this control bar information is for.
        /// </summary>
        /// <value>The series number.</value>
        byte SeriesNumber { get; }

        /// <summary>
        /// Gets the language code that this control bar information is for.
        /// </summary>
        /// <value>The language code.</value>
        StdDriveLanguage LanguageCode { get; }

        /// <summary>
        /// Gets a value indicating whether the buttons are included.
        /// </summary>
        /// <value><c>true</c> if buttons are included; otherwise, <c>false</c>.</value>
        bool ButtonsIncluded { get; }

        /// <summary>
        /// Gets a value indicating whether the device status information is included.
        /// </summary>
        /// <value><c>true</c> if status is included; otherwise, <c>false</c>.</value>
        bool StatusIncluded { get; }

        /// <summary>
        /// Gets a value indicating whether the feedback display is included.
        /// </summary>
        /// <value><c>true</c> if feedback is included; otherwise, <c>false</c>.</value>
        bool FeedbackIncluded { get; }

        /// <summary>
        /// Gets a value indicating whether the reference slider is included.
        /// </summary>
        /// <value><c>true</c> if reference slider is included; otherwise, <c>false</c>.</value>
        bool RefSliderIncluded { get; }

        /// <summary>
        /// Gets a value indicating whether the product specific status is included.
        /// </summary>
        /// <value><c>true</c> if product specific status is included; otherwise, <c>false</c>.</value>
        bool ProdSpecStatusIncluded { get; }

        /// <summary>
        /// Gets a value indicating whether the product specific status colors are included.
        /// </summary>
        /// <value><c>true</c> if product specific status colors are included; otherwise, <c>false</c>.</value>
        bool ProdSpecStatusColorsIncluded { get; }

        /// <summary>
        /// Gets a value indicating whether the direction indicator is included.
        /// </summary>
        /// <value><c>true</c> if direction indicator is included; otherwise, <c>false</c>.</value>
        bool DirectionIndicatorIncluded { get; }

        /// <summary>
        /// Gets a value indicating whether the control bar is present at all.
        /// </summary>
        /// <value><c>true</c> if control bar is present; <c>false</c> if there is no control bar.</value>
        bool ControlBarPresent { get; }

        /// <summary>
        /// Gets the buttons.
        /// </summary>
        /// <value>The buttons.</value>
        IList<IStdDriveControlBarButtonInfo> Buttons { get; }

        /// <summary>
        /// Gets the product specific status list.
        /// </summary>
        /// <value>The product specific status list.</value>
        IList<IStdDriveControlBarStatusInfo> StatusInfo { get; }
    }
}
