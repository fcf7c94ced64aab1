using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.Config
{
    /// <summary>
    /// Represents a single 'Message' data piece sent to or read from a DPI device as part of device configuration,
    /// extended to support loading and writing operations.
    /// </summary>
    public class DpiConfigDataPieceDownload : DpiConfigDataPiece
    {
        /// <summary>
        /// The prepend error starts with empty text so its Header and Message can be set in place
        /// by the constructor without a null check.
        /// </summary>
        private Result m_prependError = new Result(string.Empty);
        /// <summary>
        /// Starts empty rather than null, matching the setter, which never stores null.
        /// </summary>
        private string m_writeProgressText = string.Empty;

        /// <summary>
        /// Gets the prepend error info for value error messages reported on write.
        /// </summary>
        public Result PrependErrorInfo => m_prependError;

        /// <summary>
        /// Gets the instruction text for the User Interface to use while this item is being written.
        /// </summary>
        public string WriteProgressText
        {
            get => m_writeProgressText;
            set
            {
                // A null value is turned into an empty string so the interface always has text to
                // show.
                if(value.IsNull())
                {
                    value = string.Empty;
                }
                m_writeProgressText = value;
            }
        }

        /// <summary>
        /// Gets an action to write this configuration data to its device host
        /// </summary>
        public Func<DpiConfigDataPieceDownload, OnlineResponseMessage, Result> WriteCallback { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DpiConfigDataPieceDownload"/> class from its constituent parts
        /// </summary>
        /// <param name="location">The location this piece represents to be written.</param>
        /// <param name="data">The data sent to the location</param>
        /// <param name="writeProgressText">The text that should be displayed for the user while this item is being written.</param>
        /// <param name="writeErrorHeader">The prepended header for value error messages reported on write.</param>
        /// <param name="writeErrorMessage">The prepended message for value error messages reported on write.</param>
        /// <exception cref="ArgumentException">Thrown when the data has more than 255 bytes.</exception>
        public DpiConfigDataPieceDownload(DpiConfigId location, ICollection<byte> data,
            string writeProgressText, string writeErrorHeader, string writeErrorMessage) : base(location, data)
        {
            // Going through the property applies the null-to-empty rule to the supplied text.
            WriteProgressText = writeProgressText;
            // The shared Result is filled in place; PrependErrorInfo has no setter, so the object
            // itself is never replaced.
            PrependErrorInfo.Header = writeErrorHeader;
            PrependErrorInfo.Message = writeErrorMessage;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DpiConfigDataPieceDownload"/> class from its constituent parts
        /// </summary>
        /// <param name="location">The location this piece represents to be written.</param>
        /// <param name="data">The data sent to the location</param>
        /// <exception cref="ArgumentException">Thrown when the data has more than 255 bytes.</exception>
        public DpiConfigDataPieceDownload(DpiConfigId location, ICollection<byte> data) : base(location, data)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DpiConfigDataPieceDownload"/> class from a <see cref="DpiMessage"/>
        /// whose attributes would represent a valid data piece.
        /// </summary>
        /// <param name="message">The message to take the data from.</param>
        public DpiConfigDataPieceDownload(DpiMessage message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DpiConfigDataPieceDownload"/> class.
        /// </summary>
        public DpiConfigDataPieceDownload() : base(new DpiConfigId(), new List<byte>())
        {
        }
    }
}
