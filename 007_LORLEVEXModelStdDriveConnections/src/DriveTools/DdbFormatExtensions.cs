/*
 * Turns times, dates and device identifiers into invariant-culture strings, including relative
 * .ddb file paths, and reads port information from a DdbReader. GetRealPorts, GetDpiId and
 * GetDsiId all use the same port rule that GetCorrectedPort applies: when the reader's
 * NeedsToCorrectPort is set, port 255 is read instead of the requested one. Parse failures come
 * back inside a Response whose Result holds the error. The two ID getters also turn exceptions
 * into such a Result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.StdDrive.Connections.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.StdDrive.Connections.DriveTools;

internal static class DdbFormatExtensions
{
    /// <summary>
    /// Gives 24-hour time padded to two digits; e.g. 9:05:07 PM gives 21:05:07.
    /// </summary>
    public static string Tohhmmss_Inv(this DateTime time)
    {
        return string.Format(CultureInfo.InvariantCulture, "{0:d2}:{1:d2}:{2:d2}", time.Hour, time.Minute,
            time.Second);
    }

    /// <summary>
    /// The year is reduced modulo 100, so 7 March 2024 gives 03/07/24.
    /// </summary>
    public static string ToMMDDYY_Inv(this DateTime date)
    {
        return string.Format(CultureInfo.InvariantCulture, "{0:d2}/{1:d2}/{2:d2}", date.Month, date.Day,
            date.Year % 100);
    }

    /// <summary>
    /// Brand, language, family, custom and config codes are written as at least four uppercase hex
    /// digits, and major/minor as three decimal digits. E.g. brand 1, language 0, family 0x20,
    /// custom 0, version 1.2, config 0x10 gives B_0001\L_0000\F_00200000\FW0010020010.ddb.
    /// </summary>
    public static string ToDdbFileFolderPath(this DraroVioId id, StdDriveLanguage language)
    {
        return string.Format(CultureInfo.InvariantCulture, @"B_{0:X4}\L_{1:X4}\F_{2:X4}{3:X4}\FW{4:d3}{5:d3}{6:X4}.ddb",
            (int)id.BrandCode, (byte)language, id.FamilyCode, id.CustomCode, id.Version.Major, id.Version.Minor,
            id.ConfigCode);
    }

    /// <summary>
    /// Uses the same layout as ToDdbFileFolderPath plus an H_ folder built from the host's family,
    /// custom, version and config. As a result, the same peripheral firmware maps to a different
    /// path under each host.
    /// </summary>
    public static string ToDdbFileFolderPathWithHost(this DpiSiId dpisiID, StdDriveLanguage language)
    {
        return string.Format(CultureInfo.InvariantCulture,
            @"B_{0:X4}\L_{1:X4}\F_{2:X4}{3:X4}\H_{4:X4}{5:X4}{6:d3}{7:d3}{8:X4}\FW{9:d3}{10:d3}{11:X4}.ddb",
            (int)dpisiID.BrandCode, (byte)language, dpisiID.FamilyCode, dpisiID.CustomCode,
            dpisiID.HostId.FamilyCode, dpisiID.HostId.CustomCode, dpisiID.HostId.Version.Major,
            dpisiID.HostId.Version.Minor, dpisiID.HostId.ConfigCode, dpisiID.Version.Major, dpisiID.Version.Minor,
            dpisiID.ConfigCode);
    }


    /// <summary>
    /// Collects the ports to use: the general port, then each port from the general port's PortList
    /// that passes the support checks.
    /// </summary>
    internal static Response<List<byte>> GetRealPorts(this DdbReader reader)
    {
        var response = new Response<List<byte>>();
        byte portForGeneral = 0;
        // With correction, the general port is read as 255 rather than 0.
        if (reader.NeedsToCorrectPort)
            portForGeneral = 255;

        var portInfoResponse = reader.ParsePort(portForGeneral);
        if (!portInfoResponse.Result.IsSuccess())
        {
            response.Result = portInfoResponse.Result;
            return response;
        }

        response.Data = new List<byte>();

        // Port 0 is added only without correction; 255 is never added to the result.
        if (portForGeneral != 255)
            response.Data.Add(0);


        // The foreach captures PortList from the first response before the loop, so reassigning
        // portInfoResponse inside the loop does not change what is iterated.
        foreach (byte port in portInfoResponse.Data.PortList)
        {
            portInfoResponse = reader.ParsePort(port);
            if (!portInfoResponse.Result.IsSuccess())
            {
                //sometimes the port list contains an out of range port
                //in this case we omit this port and continue reading after that 
                
                if(portInfoResponse.Result.Message.Contains(Resources.UnkDevice))
                    continue;
                
                // Any other failure discards the ports gathered so far and returns that failure
                // with null data.
                response.Result = portInfoResponse.Result;
                response.Data = null;
                return response;
            }

            // A port is dropped only when it supports parameter links and DPI v9 minimum but lacks
            // VLA mode.
            if (!portInfoResponse.Data.SchemaLevelData.ProductSupportBits.HasFlag(DpiProductSupportOptions
                    .ParmSupportsLinks))
            {
                //no need to check continue
                response.Data.Add(port);
                continue;
            }

            if (!portInfoResponse.Data.SchemaLevelData.ExtendedSupportBits.HasFlag(DpiProductExtendedSupportOptions
                    .DpiV9Minimum))
            {
                //no need to check continue
                response.Data.Add(port);
                continue;
            }

            if (portInfoResponse.Data.SchemaLevelData.ExtendedSupportBits.HasFlag(DpiProductExtendedSupportOptions
                    .VlaMode))
            {
                response.Data.Add(port);
            }
        }

        response.Result = Result.GetSuccessResult();

        return response;
    }

    /// <summary>
    /// Returns 255 for any port when the reader needs correction; otherwise the port is unchanged.
    /// </summary>
    internal static byte GetCorrectedPort(this DdbReader reader, byte port)
    {
        if (reader.NeedsToCorrectPort)
            return 255;

        return port;
    }

    /// <summary>
    /// The version is 0.StorageVersion; e.g. storage version 3 gives 0.3.
    /// </summary>
    public static Version GetSourceVersion(this DdbPortInfo portInfo)
    {
        return new Version(0, portInfo.PortStorageVersionInfo.StorageVersion);
    }

    public static Response<DpiId> GetDpiId(this DdbReader reader, byte port, bool virtualPort)
    {
        var response = new Response<DpiId>();
        response.Result = Result.GetSuccessResult();
        // The port is corrected first, so the invalid-port message reports the corrected value.
        port = GetCorrectedPort(reader, port);

        try
        {
            var portInfoResponse = reader.ParsePort(port);

            if (!portInfoResponse.Result.IsSuccess())
            {
                response.Result = portInfoResponse.Result;
            }
            else
            {
                var dpiId = portInfoResponse.Data.ID as DpiId;
                // If the port's ID is not a DpiId, a failure naming the port is returned and the
                // success result is not used.
                if(dpiId == null)
                    return new Response<DpiId>(new Result("ID for port doesn't exist",
                        Resources.InvalidPort_Header,
                        string.Format(CultureInfo.CurrentCulture, Resources.InvalidPort_Message, port)));

                // For a virtual port on a device with both VLA mode and DPI v9 minimum, the
                // version is reset to 0.0 while the other codes are kept.
                if (virtualPort &&
                    portInfoResponse.Data.ExtendedSupportBits.HasFlag(DpiProductExtendedSupportOptions.VlaMode) &&
                    portInfoResponse.Data.ExtendedSupportBits.HasFlag(DpiProductExtendedSupportOptions.DpiV9Minimum))
                {
                    dpiId = new DpiId(new Version(0, 0), dpiId.BrandCode, dpiId.FamilyCode, dpiId.ConfigCode,
                        dpiId.CustomCode, dpiId.CustomVersion);
                }

                response.Data = dpiId;
            }
        }
        catch (Exception ex)
        {
            // Exceptions raised while parsing become a failed Result instead of propagating.
            response.Result = ex.GetAsResult();
        }

        return response;
    }

    /// <summary>
    /// Follows the same flow as GetDpiId for DsiId values, without the virtual-port version reset.
    /// </summary>
    internal static Response<DsiId> GetDsiId(this DdbReader reader, byte port)
    {
        var response = new Response<DsiId>();
        response.Result = Result.GetSuccessResult();
        port = GetCorrectedPort(reader, port);

        try
        {
            var portInfoResponse = reader.ParsePort(port);

            if (!portInfoResponse.Result.IsSuccess())
            {
                response.Result = portInfoResponse.Result;
            }
            else
            {
                var dsiId = portInfoResponse.Data.ID as DsiId;
                if (dsiId == null)
                    return new Response<DsiId>(new Result("ID for port doesn't exist",
                        Resources.InvalidPort_Header,
                        string.Format(CultureInfo.CurrentCulture, Resources.InvalidPort_Message, port)));
                response.Data = dsiId;
            }
        }
        catch (Exception ex)
        {
            response.Result = ex.GetAsResult();
        }

        return response;
    }
}
