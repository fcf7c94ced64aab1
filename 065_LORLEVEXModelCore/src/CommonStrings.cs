/*
 * Builds the user-facing texts and error Results for reading, writing, parsing, connection and
 * range failures from localized resources. Messages with placeholders are filled with
 * string.Format under the current culture, and fixed texts are returned as stored.
 * Result-returning members pair a fixed internal description string with a resource header and
 * message. For a broken connection they also add a list of two likely causes.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using LORLEVEX.Model.Core.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
{
    public static class CommonStrings
    {
        public static String UnableToRead(String updateValue)
        {
            return string.Format(CultureInfo.CurrentCulture, Resources.UnableToRead, updateValue);
        }

        public static String UnableToWrite(String updateValue)
        {
            return string.Format(CultureInfo.CurrentCulture, Resources.UnableToWrite, updateValue);
        }

        /// <summary>
        /// Fills the parse-failure text with the unreadable value first and the data source's
        /// Description second; a null dataSource fails on the Description read before any
        /// formatting happens.
        /// </summary>
        public static String UnableToParse(IChangingData dataSource, String valueString)
        {
            return string.Format(CultureInfo.CurrentCulture, Resources.CantParseChangingData_Message, valueString, dataSource.Description);
        }

        /// <summary>
        /// Both the attempted value and the existing data go into the same message, in that order.
        /// </summary>
        public static String IdenticalValue(String updateValue, String data)
        {
            return string.Format(CultureInfo.CurrentCulture, Resources.IdenticalValue, updateValue, data);
        }

        public static String WriteLocked(String updateValue)
        {
            return string.Format(CultureInfo.CurrentCulture, Resources.WriteSecurityLocked, updateValue);
        }

        /// <summary>
        /// Returns the same disconnected text that BrokenConnectionError uses as its message.
        /// </summary>
        public static String BrokenConnection()
        {
            return Resources.DisconnectedOnline;
        }

        /// <summary>
        /// The first Result argument is an internal description; the header, message and two
        /// possible causes come from resources, with the causes passed as an array.
        /// </summary>
        public static Result BrokenConnectionError()
        {
            return new Result("provided error - BrokenConnectionError", Resources.Header_CommError, Resources.DisconnectedOnline, new String[] { Resources.Disconnected_Cause1, Resources.Disconnected_Cause2});
        }

        public static Result OfflineUploadError()
        {
            return new Result("provided error - OfflineUploadError", Resources.OfflineUpload_Header, Resources.OfflineUpload_Message);
        }

        public static Result OfflineDownloadError()
        {
            return new Result("provided error - OfflineDownloadError", Resources.OfflineDownload_Header, Resources.OfflineDownload_Message);
        }

        public static Result NotANumberError(String data)
        {
            return new Result("provided error - NotANumberError", Resources.InvalidNumber_Header, string.Format(CultureInfo.CurrentCulture, Resources.InvalidNumber_Message, data));
        }

        /// <summary>
        /// Marked obsolete with the error flag set, so any call to it is rejected at compile time;
        /// OutOfRangeError also supplies the minimum and maximum.
        /// </summary>
        [Obsolete("", true)]
        public static String OutOfRange(String data)
        {
            return string.Format(CultureInfo.CurrentCulture, Resources.OutOfRange_Message, data);
        }

        /// <summary>
        /// Formats the message with three placeholders in order, e.g. ("12", "0", "10") fills
        /// value, minimum and maximum.
        /// </summary>
        public static Result OutOfRangeError(String data, String min, String max)
        {
            return new Result("provided error - OutOfRangeError", Resources.OutOfRange_Header, string.Format(CultureInfo.CurrentCulture, Resources.OutOfRange_Message, data, min, max));
        }

        public static String Solution_Reconnect()
        {
            return Resources.Solution_Reconnect;
        }

        public static String Header_CommError()
        {
            return Resources.Header_CommError;
        }

        /// <summary>
        /// The title properties return resource text as is; DebuggerStepThrough keeps the debugger
        /// from stepping into these getters.
        /// </summary>
        public static String ConnectingTitle { [DebuggerStepThrough] get { return Resources.ConnectingTitle; } }
        
        public static String DownloadingTitle { [DebuggerStepThrough] get { return Resources.DownloadingTitle; } }
        
        public static String UploadingTitle { [DebuggerStepThrough] get { return Resources.UploadingTitle; } }

        public static String CreatingDatabaseTitle { [DebuggerStepThrough] get { return Resources.CreatingDatabaseTitle; } }
    }
}
