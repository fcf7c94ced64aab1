/*
 * Base for Comm Modbus download adapters. A subclass supplies the pieces per port, and
 * PerformDownload writes them one at a time through the node as DPI Set messages while reporting
 * progress. Each write's result is judged either by the piece's own callback or by the base DPI
 * response interpreter.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
    public abstract class CommModbusDownloadAdapter : ICommModbusDownloadAdapter
    {
        public IDsiCommModbusClass Manager { get; private set; }

        public CommModbusDownloadAdapter(IDsiCommModbusClass owner)
        {
            this.Manager = owner;
        }
        
        /// <summary>
        /// Progress is reported before each write, so with 4 pieces the reports are 0, 0.25, 0.5
        /// and 0.75, in dictionary order. With no pieces neither loop body runs, so the zero total
        /// is never divided by. Each write goes through token.TryResult.
        /// </summary>
        public void PerformDownload(TaskToken token)
        {
            var data = GetDownloadData(false);
            double totalPieces = 0;
            foreach (var kvp in data)
            {
                totalPieces += kvp.Value.Count;
            }

            double pieceCompleted = 0;
            foreach (var kvp in data)
            {
                for (int i = 0; i < kvp.Value.Count; i++)
                {
                    token.Progress.Report(pieceCompleted/totalPieces, kvp.Value[i].WriteProgressText);
                    token.TryResult(WritePiece, kvp.Key, kvp.Value[i]);
                    pieceCompleted++;
                }
            }
        }
        
        #region ICommModbusDownloadAdapter

        public abstract IDictionary<byte, IList<DpiConfigDataPieceDownload>> GetDownloadData(bool includeDefaultData);
        #endregion ICommModbusDownloadAdapter

        /// <summary>
        /// A piece with a WriteCallback decides its own result from the response. Otherwise the
        /// response is parsed from position 0, and a failed result gets the piece's error info
        /// prepended.
        /// </summary>
        private Result WritePiece(byte portNumber, DpiConfigDataPieceDownload piece)
        {
            var dpiMessage = GetAsMessage(portNumber, piece);
            var response = this.Manager.Node.SendGeneric(dpiMessage);

            if (piece.WriteCallback.IsNotNull())
            {
                return piece.WriteCallback(piece, response);
            }
            int pos = 0;
            var result = DsiCommTranslator.InterpretBaseDpi(response, ref pos, Manager.Connection);
            if (!result.IsSuccess())
            {
                result.PrependInfo(piece.PrependErrorInfo);
            }

            return result;
        }
        
        /// <summary>
        /// The port becomes the message path, and the piece data is copied into the service data
        /// array.
        /// </summary>
        internal DpiMessage GetAsMessage(byte port, DpiConfigDataPiece data)
        {
            DpiMessage message = new DpiMessage
            {
                ClassNumber = data.Location.ClassNumber,
                InstanceNumber = data.Location.InstanceNumber,
                AttributeNumber = data.Location.AttributeNumber,
                Path = DpiParsing.GetMessagePath(port),
                Priority = MessagePriority.Low,
                ServiceData = data.Data.ToArray(),
                ServiceType = DpiService.DpiSet
            };
            return message;
        }
    }

}
