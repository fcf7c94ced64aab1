/*
 * Reads and writes a file group's list of 16-bit element values over DPI, one attribute per
 * element. Read builds one read message per element, numbered from 1, and sends them all as one
 * batch. The batch parser turns each reply into a ushort, and the list is stored on the owner with
 * a UTC timestamp. Write reuses a single set message, advancing its attribute number and sending
 * each element synchronously in order. BeginRead and BeginWrite run these on a LongTask and report
 * through a callback.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Model.DPI.FileGroups;

using LORLEVEX.Model.DSI.FileGroups;
using System.Collections.ObjectModel;

namespace LORLEVEX.Model.DSI.FileGroups {
    /// <summary>
    /// Element count, port, file and group numbers all come from Owner, so Owner must already be
    /// tied to a manager and group.
    /// </summary>
    public class ElementsDpiAdapter : ILongReadable, ILongWritable<ReadOnlyCollection<UInt16>> {
        public IDsiGroupElements Owner { get; private set; }
        public IConnection Comm { get; private set; }
        public ElementsDpiAdapter(IDsiGroupElements owner, IConnection connection) {
            this.Owner = owner;
            this.Comm = connection;
        }

        /// <summary>
        /// The number of elements read is Owner.Default.Value.Count, not the count last stored on
        /// the owner.
        /// </summary>
        public void Read(TaskToken token, UpdatedDataSet updater) {
            // get dpi port number
            byte portDpi = Owner.Manager.PortNumber;
            // get group file instance
            ushort fileDpi = Owner.Group.File.Instance;
            // get group instance
            ushort groupDpi = Owner.Group.Instance;
            // allocate containers
            List<Tuple<OnlineMessage, String, object>> sequence = new List<Tuple<OnlineMessage, String, object>>();
            // enumerate all attributes
            for (int idx = 0; idx < Owner.Default.Value.Count; idx++) {
                
                // get read message
                DpiMessage message = DPI.FileGroups.FileGroupsDefinitionDpiAdapter.MessageReadElementData(
                    portDpi,
                    false,
                    fileDpi,
                    groupDpi,
                    (byte)(idx + 1));
                // add to sequence
                sequence.Add(new Tuple<OnlineMessage, String, object>(message,string.Format(CultureInfo.CurrentCulture, Properties.Resources.ReadGroupElementX, Owner.Group.Name, idx+1), null));
            }// enumerate attributes

            // send sequence 
            List<UInt16> result = Comm.SendMultipleMessages<UInt16>(token, sequence, (rsp, obj) => {
                // The parser restarts at offset zero for every reply; InterpretBaseDpi moves index
                // past the DPI header to the start of the payload.
                int index = 0;
                // uint16 from byte[]
                Result valid = DsiCommTranslator.InterpretBaseDpi(rsp, ref index, Comm);
                if (!valid.IsSuccess()) {
                    return new Response<ushort>(valid);
                }
                // get the first two bytes
                valid = DpiParsing.VerifyMinMaxSize(rsp.Data, index, 4, 4);
                // The payload must be exactly 4 bytes (min and max both 4). Only the first two
                // bytes are used as the value.
                if (!valid.IsSuccess()) {
                    MessageHelper.AppendOriginalMessageToLog(valid, rsp.OriginalMessage);
                    return new Response<ushort>(valid);
                }
                // now parse the data
                ushort number = BitConverter.ToUInt16(rsp.Data, index);
                // The reply's receive timestamp goes with each value, but SetData below is given
                // DateTime.UtcNow instead.
                return new Response<ushort>(number, rsp.ReceiveTimeStamp);
            });

            // set result
            Owner.SetData(new ReadOnlyCollection<ushort>(result), DateTime.UtcNow, updater);
            
        }

        /// <summary>
        /// Fixed weight of 100 for this adapter, whatever the element count.
        /// </summary>
        public uint MessageRatio {
            get { return 100; }
        }

        /// <summary>
        /// Unlike BeginWrite, a null callback is rejected here before any work starts.
        /// </summary>
        public async void BeginRead(UpdatedDataSet updater, object userToken, Action<Response<UpdatedDataSet>> callback) {
            Guard.ArgumentNotNull(callback, "callback");
            using (TaskToken token = new TaskToken()) {
                // start task to read params
                Result result = await LongTask.StartAction<UpdatedDataSet>(Read, token, updater).AsResult(false);
                // fire callback
                callback(new Response<UpdatedDataSet>(userToken, result, updater, DateTime.UtcNow));
            }
        }

        /// <summary>
        /// A value with zero elements sends nothing. Elements are written one by one, in index
        /// order.
        /// </summary>
        public void Write(TaskToken token, ReadOnlyCollection<UInt16> value) {
            // get dpi port (zero based DPI port number)
            byte portDpi = Owner.Manager.PortNumber;
            // get group file instance
            UInt16 fileDpi = Owner.Group.File.Instance;
            // get group instance
            UInt16 groupDpi = Owner.Group.Instance;
            // create dpi write service messsage
            DpiMessage message = DPI.FileGroups.FileGroupsDefinitionDpiAdapter.MessageReadElementData(portDpi, false, fileDpi, groupDpi, 0);
            // The read-element factory is called with attribute 0 and then switched to a set
            // service, so one message object can serve every element.
            message.ServiceType = DpiService.DpiSet;
            message.Priority = MessagePriority.Low;
            // Only bytes 0 and 1 are overwritten in the loop, so bytes 2 and 3 stay zero for every
            // element.
            message.ServiceData = new byte[4]; // 4 == two 16-bit unsigned integers
            // set eace item
            for (int idx = 0; idx < value.Count; idx++) {
                // The increment runs before the send, so element idx goes to attribute idx + 1,
                // matching the numbering used by Read.
                message.AttributeNumber++;
                // data (xx xx)
                Buffer.BlockCopy(BitConverter.GetBytes(value[idx]), 0, message.ServiceData, 0, 2);
                // report progress
                token.Progress.Report(1.0 * idx / value.Count, string.Format(CultureInfo.CurrentCulture, Properties.Resources.WriteGroupElementX, idx+1));
                // this does all the status evaluation and error reporting!
                OnlineResponseMessage rsp = Comm.SendSyncIfValid(message);
                // Progress is reported before each send. For 3 elements it reports 0, 0.333 and
                // 0.667, so 1.0 is never reported from this loop.
                int index = 0;
                // stop task on error
                DsiCommTranslator.InterpretBaseDpi(rsp, ref index, Comm).ThrowIfEnding(token);

            }// end for
        }

        public async void BeginWrite(ReadOnlyCollection<ushort> value, object userToken, Action<Response> callback) {
            using (TaskToken token = new TaskToken()) {
                // start task to write
                Result result = await LongTask.StartAction<ReadOnlyCollection<ushort>>(Write, token, value).AsResult(false);
                // fire callback
                if (callback.IsNotNull()) {
                    callback(new Response(userToken, result, DateTime.UtcNow));
                }
            }
        }

    }// class
}
