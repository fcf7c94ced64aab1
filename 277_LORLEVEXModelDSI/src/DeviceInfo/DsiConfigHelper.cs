/*
 * Builds the list of messages that would download a module's current configuration. TryGetCurrent
 * collects a load-defaults command first, then the pieces from each download adapter on the
 * device's download port. The public method converts each DPI piece into a CIP message addressed
 * to the owner's port number. An exception while collecting becomes a failure Result, and the
 * caller then gets an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DPI.Parameters;

namespace LORLEVEX.Model.DSI.DeviceInfo
{
    public class DsiConfigHelper : IDsiConfigHelper
    {
        #region Member variables

        private IDsiDeviceInfoClass m_owner;
        #endregion

        public IDsiDeviceInfoClass Manager
        {
            get { return m_owner; }
        }

        public DsiConfigHelper(IDsiDeviceInfoClass owner)
        {
            m_owner = owner;
        }

        public List<CipMessage> GetCurrentModuleDownloadAsCip()
        {
            // Passing no token means the abort check is skipped.
            return GetCurrentModuleDownloadAsCip(null);
        }

        public List<CipMessage> GetCurrentModuleDownloadAsCip(TaskToken token)
        {
            // get the data as Dpi first
            List<DpiConfigDataPieceDownload> dpiPieces;
            Result result = TryGetCurrent(out dpiPieces);

            // if caller gave us a token, check to see if we were aborted
            if (token.IsNotNull())
                token.ThrowIfEnding(result);

            List<CipMessage> cipPieces = new List<CipMessage>();

            // if we got data
            if (result.IsSuccess())
            {
                // convert it from DPI -> CIP
                cipPieces.AddRange(dpiPieces.Select(p => CipDpiMessageConverter.ConvertDpiToCip_ConnectedToPort(p.GetAsMessage(m_owner.PortNumber, false))));
            }

            // return what we got
            return cipPieces;
        }

        private Result TryGetCurrent(out List<DpiConfigDataPieceDownload> downloadPieces)
        {
            // The out list is created before the try block, so it is set even when an exception is
            // turned into a Result.
            downloadPieces = new List<DpiConfigDataPieceDownload>();

            try
            {
                DpiConfigId targetLocation = DpiConfigDataPiece.GetDefault().Location;
                List<DpiConfigDataPieceDownload> all = new List<DpiConfigDataPieceDownload>();

                // The reset piece goes first, so the defaults load before the adapters' pieces are
                // applied over them.
                all.Add(GetResetToDefaults());

                List<DpiConfigDataPieceDownload> fromPort;

                foreach (IDownloadAdapter da in m_owner.DeviceInfo.DownloadPort.DownloadAdapters)
                {
                    fromPort = da.GetDownloadData(true);
                    // An adapter that returns null contributes nothing, and the loop continues.
                    if (fromPort.IsNotNull())
                    {
                        all.AddRange(fromPort);
                    }
                }

                // Pieces reach the out list only after every adapter has answered. An exception
                // part way through therefore leaves the list empty rather than partly filled.
                downloadPieces.AddRange(all);

            }
            catch (Exception eX)
            {
                return eX.GetAsResult();
            }

            return Result.GetSuccessResult();
        }

        private static DpiConfigDataPieceDownload GetResetToDefaults()
        {
            // Wraps the NVS LoadDefaults write message, cast to a config id, with its command
            // bytes. The three text fields are left empty.
            return new DpiConfigDataPieceDownload((DpiConfigId)ParametersNvsCommandDpiAdapter.GetWriteMessage(0, false, NVSWriteCommand.LoadDefaults), ParametersNvsCommandDpiAdapter.GetBytes(NVSWriteCommand.LoadDefaults), string.Empty, string.Empty, string.Empty);
        }
    }
}
