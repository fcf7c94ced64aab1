using System;
using System.Collections.Generic;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Diagnostics;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.Time;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI
{
  /// <summary>
  /// Extension and helper methods shared by the DPI model: synchronous reads, per-class language
  /// data caches, module path strings, virtual ID correction and display-style rounding.
  /// </summary>
  public static class DpiExtensions
  {
    #region Types

    /// <summary>
    /// Represents a method that tries to parse bytes as a value of type T.
    /// </summary>
    public delegate Result TryParseDel<T>(byte[] data, ref int startIndex, out T value);

    #endregion

    #region Constants

    /// <summary>
    /// The maximum port number used by DPI.
    /// </summary>
    public const byte MaxDpiPortNumber = 15;

    /// <summary>
    /// These two words form the last segment of a module path and are matched exactly and
    /// case-sensitively when parsing.
    /// </summary>
    private const string s_XmlVirtual = "Virtual";
    private const string s_XmlReal = "Real";

    #endregion

    #region Functions

    /// <summary>
    /// Performs a synchronous read from a device using the specified message, giving it a priority level that is somewhat high during peaks of communications but low during stable times.
    /// </summary>
    /// <param name="connection">The connection on which to perform the read.</param>
    /// <param name="message">The message to use to perform the read.</param>
    /// <param name="parseDelegate">A method to parse the response data into a value of the specified type.</param>
    /// <returns>A <see cref="Response{T}"/> object whose Data is a value parsed from the response data, and whose ReceiveTimeStamp indicates when the request to the device was made.</returns>
    public static Response<T> BasicSyncRead<T>(this IConnection connection, DpiMessage message, TryParseDel<T> parseDelegate)
    {
      // Send out the request and receive a response
      OnlineResponseMessage response = (OnlineResponseMessage)connection.SendSyncIfValid(message);
      // A transport failure returns at once, so the DPI header is never inspected on a response
      // that may carry no data.
      if (!response.Result.IsSuccess())
      {
        return new Response<T>(response);
      }

      // Handle DPI errors
      int dataIndex = 0;
      // Consumes the base DPI header and advances dataIndex past it, so the parse delegate starts
      // at the payload.
      Result result = DpiCommTranslator.InterpretBaseDpi(response, ref dataIndex, connection);
      if (!result.IsSuccess())
      {
        return new Response<T>(result);
      }

      // Parse the data and construct a result
      T basicValue;
      // The delegate reads from dataIndex onward; on failure the request message is added to the
      // response log before the error is returned.
      result = parseDelegate(response.Data, ref dataIndex, out basicValue);
      if (!result.IsSuccess())
      {
        response.AppendOriginalMessageToLog(message);
        return new Response<T>(result);
      }

      // Success carries the parsed value with the response's receive time stamp.
      return new Response<T>(basicValue, response.ReceiveTimeStamp);
    }

    #endregion

    #region Attached Properties

    /// <summary>
    /// Keyed by object and name; every access below takes a lock on this instance, so new callers
    /// must lock it too.
    /// </summary>
    private static AttachedProperties<object, object> s_attachedProperties = new AttachedProperties<object, object>(); // Not thread safe

    /// <summary>
    /// Returns the cached language data for this class, creating and attaching an empty one on
    /// first call; repeated calls return the same instance until cleared.
    /// </summary>
    internal static ParameterLanguageData ParLanguageDataFromDefinition(this IDpiParametersClass parClass)
    {
      const string ParLangDataFromDefKey = "ParLangDataFromDef";
      object tempObj;
      lock (s_attachedProperties)
      {
        // Lookup and creation share one lock so two threads cannot attach two different instances
        // for the same class.
        if (s_attachedProperties.TryGetProperty(parClass, ParLangDataFromDefKey, out tempObj))
        {
          return (ParameterLanguageData)tempObj;
        }
        else
        {
          ParameterLanguageData newLangData = new ParameterLanguageData();
          s_attachedProperties.SetProperty(parClass, ParLangDataFromDefKey, newLangData);
          return newLangData;
        }
      }
    }

    /// <summary>
    /// After this call the next ParLanguageDataFromDefinition call creates a fresh, empty instance.
    /// </summary>
    internal static void ClearParLanguageDataFromDefinition(this IDpiParametersClass parClass)
    {
      const string ParLangDataFromDefKey = "ParLangDataFromDef";
      lock (s_attachedProperties)
      {
        s_attachedProperties.RemoveProperty(parClass, ParLangDataFromDefKey);
      }
    }

    /// <summary>
    /// Same get-or-create pattern as the parameter language data, keyed separately so the caches
    /// never collide.
    /// </summary>
    internal static DiagnosticLanguageData DiagnosticLanguageDataFromDefinition(this IDpiDiagnosticsClass diagnosticClass)
    {
      const string DiagnosticLanguageDataFromDefinitionKey = "DiagnosticLanguageDataFromDefinition";
      object tempObj;
      lock (s_attachedProperties)
      {
        if (s_attachedProperties.TryGetProperty(diagnosticClass, DiagnosticLanguageDataFromDefinitionKey, out tempObj))
        {
          return (DiagnosticLanguageData)tempObj;
        }
        else
        {
          DiagnosticLanguageData newLangData = new DiagnosticLanguageData();
          s_attachedProperties.SetProperty(diagnosticClass, DiagnosticLanguageDataFromDefinitionKey, newLangData);
          return newLangData;
        }
      }
    }

    /// <summary>
    /// Drops the cached diagnostic language data; the next request creates a new empty instance.
    /// </summary>
    internal static void ClearDiagnosticLanguageDataFromDefinition(this IDpiDiagnosticsClass diagnosticClass)
    {
      const string DiagnosticLanguageDataFromDefinitionKey = "DiagnosticLanguageDataFromDefinition";
      lock (s_attachedProperties)
      {
        s_attachedProperties.RemoveProperty(diagnosticClass, DiagnosticLanguageDataFromDefinitionKey);
      }
    }

    /// <summary>
    /// Same get-or-create pattern for time language data.
    /// </summary>
    internal static TimeLanguageData TimeLanguageDataFromDefinition(this IDpiTimeClass timeClass)
    {
      const string TimeLanguageDataFromDefinitionKey = "TimeLanguageDataFromDefinition";
      object tempObj;
      lock (s_attachedProperties)
      {
        if (s_attachedProperties.TryGetProperty(timeClass, TimeLanguageDataFromDefinitionKey, out tempObj))
        {
          return (TimeLanguageData)tempObj;
        }
        else
        {
          TimeLanguageData newLangData = new TimeLanguageData();
          s_attachedProperties.SetProperty(timeClass, TimeLanguageDataFromDefinitionKey, newLangData);
          return newLangData;
        }
      }
    }

    /// <summary>
    /// Drops the cached time language data; the next request creates a new empty instance.
    /// </summary>
    internal static void ClearTimeLanguageDataFromDefinition(this IDpiTimeClass timeClass)
    {
      const string TimeLanguageDataFromDefinitionKey = "TimeLanguageDataFromDefinition";
      lock (s_attachedProperties)
      {
        s_attachedProperties.RemoveProperty(timeClass, TimeLanguageDataFromDefinitionKey);
      }
    }

    #endregion

    #region Virtual Path Transforms

    /// <summary>
    /// Every module path begins with this prefix, for example port 3 real gives "Port_3_Real".
    /// </summary>
    internal const string PathPrefix = "Port_";

    /// <summary>
    /// Gets a string that can be contained in the "path" attribute of a module declared in a UDC config file.
    /// </summary>
    /// <param name="portNumber">The port number that the path should specify.</param>
    /// <param name="isVirtual">True if the path is for a Virtual device, false if it is for a Real device.</param>
    /// <returns>An XML string that specifies a DPI device with the given port number, and real or virtual.</returns>
    public static string GetPathToModule(byte portNumber, bool isVirtual)
    {
      // Port 5 virtual gives "Port_5_Virtual"; TryParsePathToModule reads this format back.
      return PathPrefix + portNumber.ToDecString() + "_" + (isVirtual ? s_XmlVirtual : s_XmlReal);
    }

    /// <summary>
    /// Gets whether or not the given string is as likely XML for a DPI device specified in UDC configuration.
    /// </summary>
    /// <param name="path">The <see cref="System.Xml.XmlElement.OuterXml"/> property of a node that specifies a potential device.</param>
    /// <param name="portNumber">[out] The port number to which the node refers, if the return value is true.</param>
    /// <param name="isVirtual">[out] True if the node refers to a virtual device, false if it refers to a real one, if the return value is true.</param>
    /// <returns>Whether or not the given node appears to refer to a DPI device.</returns>
    public static bool TryParsePathToModule(string path, out byte portNumber, out bool isVirtual)
    {
      portNumber = 0;
      isVirtual = false;
      // Ordinal comparison keeps matching independent of the current culture.
      if (!path.StartsWith(PathPrefix, StringComparison.Ordinal))
      {
        return false;
      }
      path = path.Substring(PathPrefix.Length);
      string[] splits = path.Split('_');
      // Needs at least a port segment and a kind segment; anything after the second underscore is
      // ignored, so "Port_2_Real_x" still parses.
      if (splits.Length < 2)
      {
        return false;
      }
      // A port number that does not parse into a byte rejects the path.
      if (!Math2.TryParseInteger(splits[0], out portNumber))
      {
        return false;
      }
      if (splits[1] == s_XmlReal)
      {
        isVirtual = false;
        return true;
      }
      if (splits[1] == s_XmlVirtual)
      {
        isVirtual = true;
        return true;
      }
      // An unknown kind resets the port so callers never see a half-parsed value on failure.
      portNumber = 0;
      return false;
    }

    /// <summary>
    /// Returns the generic DPI-family ID equivalent to the given <see cref="DpiId"/>.
    /// </summary>
    public static DpiId AsDpiId(this DpiId original)
    {
      // Subclass IDs are reduced to their main ID; any other ID is returned unchanged.
      if (original is DpiSiId)
      {
        return ((DpiSiId)original).GetMainId();
      }
      return original;
    }

    /// <summary>
    /// Returns null when no minor-revision database is found for the ID; otherwise the pair from
    /// the database lookup, without the final flag set.
    /// </summary>
    public static Tuple<DpiId, DpiSiId> GetIdsFromDpiId(this DpiId idSoFar, DpiId hostId)
    {
      DatabaseV2Searcher databaseForId;
      if (!DpiId.TryGetMinorRevLevelForId(DatabasesV2.DefaultSearcher, idSoFar, out databaseForId))
      {
        return null;
      }
      return DpiId.GetDatabaseInMinorRev(databaseForId, hostId, idSoFar, DpiIdType.Unspecified, false);
    }

    /// <summary>
    /// Assuming this is an arrangement of DPI ports, for each port that is set to Virtual, this fills in the correct host ID.
    /// </summary>
    /// <param name="arrangement">The arrangement in which to fix the IDs.</param>
    /// <returns>The arrangement with similarly-counted (but fixed) IDs.</returns>
    public static Response<FullPortArrangement> FixVirtualIdsForHostId(FullPortArrangement arrangement)
    {
      // Only arrangements with no pending changes are accepted; anything else throws instead of
      // returning a failed response.
      if (arrangement.Changes.Count != 0)
      {
        throw new NotSupportedException("can only fix new arrangements");
      }
      // With no primary port, or one that is not in Ports, the arrangement is returned unchanged
      // with a minimum time stamp.
      if (arrangement.PrimaryPort.IsNull() || !arrangement.Ports.ContainsKey(arrangement.PrimaryPort.Value))
      {
        return new Response<FullPortArrangement>(arrangement, DateTime.MinValue);
      }
      DpiId hostId = (DpiId)arrangement.Ports[arrangement.PrimaryPort.Value];
      Dictionary<byte, DraroVioId> newPorts = new Dictionary<byte, DraroVioId>();
      foreach (var kvPair in arrangement.Ports)
      {
        // The host keeps its own ID; every other port is looked up against it.
        if (kvPair.Key == (int?)arrangement.PrimaryPort)
        {
          newPorts.Add(kvPair.Key, (DraroVioId)hostId);
          continue;
        }
        DatabaseV2Searcher database;
        // Any port without a database stops the whole correction, and the error names that port
        // number.
        if (!DpiId.TryGetMinorRevLevelForId(DatabasesV2.DefaultSearcher, (DpiId)kvPair.Value, out database))
        {
          return new Response<FullPortArrangement>(new Result("No database found for specified ID", DPI.Properties.Resources.IdMissingDb_Header, String.Format(System.Globalization.CultureInfo.CurrentCulture, DPI.Properties.Resources.IdMissingDb_Message, kvPair.Key)));
        }
        var ids = DpiId.GetDatabaseInMinorRev(database, hostId, (DpiId)kvPair.Value, DpiIdType.Unspecified, true);
        if (ids.IsNull())
        {
          return new Response<FullPortArrangement>(new Result("No database found for specified ID", DPI.Properties.Resources.IdMissingDb_Header, String.Format(System.Globalization.CultureInfo.CurrentCulture, DPI.Properties.Resources.IdMissingDb_Message, kvPair.Key)));
        }
        // Prefers the plain ID from the lookup and falls back to the main ID of the subclass ID.
        DpiId newId = (DpiId)ids.Item1 ?? ids.Item2.GetMainId();
        newPorts.Add(kvPair.Key, (DraroVioId)newId);
      }
      // Returns a new arrangement with the same port count and the original primary and connected
      // ports.
      return new Response<FullPortArrangement>(new FullPortArrangement(newPorts, arrangement.PrimaryPort, arrangement.ConnectedPort), DateTime.MinValue);
    }

    /// <summary>
    /// Rounds a value in a manner consistent with the DPI-family devices themselves. The returned value will have been rounded the same way that the drive would have rounded the value if that value were to be displayed on the 7-segment display.
    /// </summary>
    /// <param name="value">The value to round.</param>
    /// <param name="significantDigits">The number of significant digits to preserve; 7-segment displays typically hold 4 significant digits.</param>
    /// <param name="maxPastDecimalPoint">The maximum number of digits to display past the decimal point. If this number is 0 and the value has much larger digits, this will force the number to display without digits after the decimal point. Note that this probably does not match the number of digits the actual 7-segment display in a drive will show. Pass 0 to disable.</param>
    /// <returns>A value that would have been displayed on the 7-segment display.</returns>
    public static float DpiRound(float value, ushort significantDigits, ushort maxPastDecimalPoint)
    {
      // Zero means no limit, so it is replaced by 100 digits, which in practice never restricts
      // the rounding.
      if (maxPastDecimalPoint == 0)
      {
        maxPastDecimalPoint = 100;
      }
      return Math2.Round(value, significantDigits, maxPastDecimalPoint);
    }

    /// <summary>
    /// Rounds a value in a manner consistent with the DPI-family devices themselves. The returned value will have been rounded the same way that the drive would have rounded the value if that value were to be displayed on the 7-segment display.
    /// </summary>
    /// <param name="value">The value to round.</param>
    /// <param name="significantDigits">The number of significant digits to preserve; 7-segment displays typically hold 4 significant digits.</param>
    /// <param name="maxPastDecimalPoint">The maximum number of digits to display past the decimal point. If this number is 0 and the value has much larger digits, this will force the number to display without digits after the decimal point. Note that this probably does not match the number of digits the actual 7-segment display in a drive will show. Pass 0 to disable.</param>
    /// <returns>A value that would have been displayed on the 7-segment display.</returns>
    public static double DpiRound(double value, ushort significantDigits, ushort maxPastDecimalPoint)
    {
      // Zero means no limit, so it is replaced by 100 digits, which in practice never restricts
      // the rounding.
      if (maxPastDecimalPoint == 0)
      {
        maxPastDecimalPoint = 100;
      }
      return Math2.Round(value, significantDigits, maxPastDecimalPoint);
    }

    /// <summary>
    /// Formats a single precision value the way the drive's 7-segment display would.
    /// </summary>
    public static string DpiToString(this float value, System.IFormatProvider formatProvider, ushort significantDigits, ushort maxPastDecimalPoint)
    {
      return DpiToString((double)value, formatProvider, significantDigits, maxPastDecimalPoint);
    }

    /// <summary>
    /// Converts the numeric value of this instance to its equivalent string representation, emulating the drive's 7-segment display formatting by rounding the value to a useful number of digits.
    /// </summary>
    /// <param name="value">The value to format as a string.</param>
    /// <param name="formatProvider">The culture in which to format the given value.</param>
    /// <param name="significantDigits">The number of significant digits to preserve; 7-segment displays typically hold 4 significant digits.</param>
    /// <param name="maxPastDecimalPoint">The maximum number of digits to display past the decimal point. If this number is 0 and the value has much larger digits, this will force the number to display without digits after the decimal point. Note that this probably does not match the number of digits the actual 7-segment display in a drive will show. Pass 0 to disable.</param>
    /// <returns>A copy of value, emulating the way a drive's 7-segment display would have formatted it.</returns>
    public static string DpiToString(this double value, System.IFormatProvider formatProvider, ushort significantDigits, ushort maxPastDecimalPoint)
    {
      // NaN and infinities are formatted directly because Log10 below gives no usable digit count
      // for them.
      if(double.IsNaN(value) || double.IsInfinity(value))
      {
        return value.ToString(formatProvider);
      }

      double rounded = DpiRound(value, significantDigits, maxPastDecimalPoint);
      // Digits after the point that keep the requested significant digits; for 123.456 with 4
      // digits, floor(log10) is 2, so 4-1-2 = 1 gives "123.5".
      double numDigitsPastDecimalPoint = (significantDigits - 1) - Math.Floor(Math.Log10(Math.Abs(value)));
      if(maxPastDecimalPoint > 0)
      {
        numDigitsPastDecimalPoint = Math.Min(numDigitsPastDecimalPoint, maxPastDecimalPoint);
      }
      // Large values give a negative count, for example 12345 with 4 digits gives -1, and a zero
      // value gives a huge count; both fall through to F0.
      int numDigitsPastDecimalPointInt = (int)numDigitsPastDecimalPoint;
      if(numDigitsPastDecimalPointInt >= 0 && numDigitsPastDecimalPointInt < 100)
      {
        return rounded.ToString("F" + numDigitsPastDecimalPointInt.ToString(CultureInfo.InvariantCulture), formatProvider);
      }

      return rounded.ToString("F0", formatProvider);
    }
    #endregion

  }
}
