/*
 * Sends events into the page in a CefSharp frame by running short JavaScript snippets that build a
 * CustomEvent and dispatch it on document. Each method formats its own snippet, and the page reads
 * the values from event.detail. Scripts run asynchronously, and no result comes back to the
 * caller.
 */
using CefSharp;

using Newtonsoft.Json;

using System.Globalization;
using System.IO;
using System.Threading;

namespace TorvaZa.TrendingPackage
{
    public static class ScriptedMethods
    {
        private const string AboutBlankUrl = "about:blank";

        public static void DispatchLanguageChanged(this IFrame frame, string selectedLanguage)
        {
            const string EventName = "LanguageChanged";
            // Wraps the language in double quotes to form a JavaScript string literal; for
            // example, en-US becomes detail:"en-US".
            string eventData = "\"" + selectedLanguage + "\"";
            string javaScriptMessage = "var event  = new CustomEvent('" + EventName + "', {detail:"
                + eventData + " }); document.dispatchEvent(event);";
            frame.ExecuteJavaScriptAsync(javaScriptMessage, AboutBlankUrl, 1);
        }

        public static void DispatchSaveRequested(this IFrame frame)
        {
            // On IOException, waits 100 ms and calls itself again, repeating until a call finishes
            // without that exception; other exceptions pass to the caller.
            try
            {
                const string EventName = "SaveRequested";
                string javaScriptMessage = "var event  = new CustomEvent('" + EventName + "'); document.dispatchEvent(event);";
                frame.ExecuteJavaScriptAsync(javaScriptMessage, AboutBlankUrl, 1);
            }
            catch (IOException)
            {
                Thread.Sleep(100);
                DispatchSaveRequested(frame);
            }
        }

        public static void DispatchConnectionStatusChanged(this IFrame frame, string deviceId, bool? isConnected, ushort[] parameters)
        {
            // The connection flag is serialized to JSON, giving true, false or null. The parameters
            // array is serialized to JSON, so null becomes null.
            string eventStr = string.Format(CultureInfo.InvariantCulture, "var event  = new CustomEvent('ConnectionStatusChanged', {{detail:{{deviceId: \"{0}\", isConnected: {1}, parameters: {2} }} }}); document.dispatchEvent(event);", deviceId, JsonConvert.SerializeObject(isConnected), JsonConvert.SerializeObject(parameters));
            frame.ExecuteJavaScriptAsync(eventStr, AboutBlankUrl, 1);
        }

        public static void DispatchDeviceAdded(this IFrame frame, string deviceId, bool? isConnected)
        {
            // Doubled braces in the format string give literal braces, so deviceId "7" with a null
            // isConnected yields detail:{deviceId: "7", isConnected: null }.
            string eventStr = string.Format(CultureInfo.InvariantCulture, "var event  = new CustomEvent('DeviceAdded', {{detail:{{deviceId: \"{0}\", isConnected: {1} }} }}); document.dispatchEvent(event);", deviceId, JsonConvert.SerializeObject(isConnected));
            frame.ExecuteJavaScriptAsync(eventStr, AboutBlankUrl, 1);
        }

        public static void DispatchDeviceRemoved(this IFrame frame, string deviceId)
        {
            // Only deviceId goes into the detail, inserted between double quotes as given.
            string eventStr = string.Format(CultureInfo.InvariantCulture, "var event  = new CustomEvent('DeviceRemoved', {{detail:{{deviceId: \"{0}\" }} }}); document.dispatchEvent(event);", deviceId);
            frame.ExecuteJavaScriptAsync(eventStr, AboutBlankUrl, 1);
        }

        public static void DispatchDeviceRenamed(this IFrame frame, string deviceId, string name)
        {
            // A null name becomes the empty string before serialization, so the page receives
            // name: "" rather than null.
            string eventStr = string.Format(CultureInfo.InvariantCulture, "var event  = new CustomEvent('NameChanged', {{detail:{{deviceId: \"{0}\", name: {1} }} }}); document.dispatchEvent(event);", deviceId, JsonConvert.SerializeObject(name ?? string.Empty));
            frame.ExecuteJavaScriptAsync(eventStr, AboutBlankUrl, 1);
        }

        public static void DispatchTrendNodeRenamed(this IFrame frame, string trendNodeName, string trendProjectName)
        {
            // Strips the asterisk from the node name and the ".ccwsln" suffix from the project
            // name, for example "Trend1*" becomes "Trend1". The results are then inserted through
            // JSON serialization so quotes are escaped.
            trendNodeName = trendNodeName.Replace("*", string.Empty);
            // Both arguments must be non-null; Replace removes every occurrence, case-sensitively,
            // not only a trailing one.
            trendProjectName = trendProjectName.Replace(".ccwsln", string.Empty);
            string eventStr = string.Format(CultureInfo.InvariantCulture, "var event  = new CustomEvent('TrendProjectInfoChanged', {{detail:{{trendNodeName: {0}, trendProjectName: {1} }} }}); document.dispatchEvent(event);", JsonConvert.SerializeObject(trendNodeName), JsonConvert.SerializeObject(trendProjectName));
            frame.ExecuteJavaScriptAsync(eventStr, AboutBlankUrl, 1);
        }
    }
}
