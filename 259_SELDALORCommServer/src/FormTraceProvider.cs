/*
 * Shows trace messages as rows in a WinForms ListView. Each write adds an item whose first column
 * is the local time, followed by sub-items for the message type and the text. Writes made from
 * other threads are posted to the control's UI thread, so a worker thread never touches the
 * control directly.
 */
using System;
using System.Windows.Forms;
using SELDALOR.PipeBase;

namespace SELDALOR.CommServer
{
    internal partial class FormTraceProvider : ITraceProvider
    {
        private delegate void MessageWriteDelegate(MessageType type, string message);

        private ListView listControl;

        public FormTraceProvider(ListView uicontrol)
        {
            listControl = uicontrol;
        }

        public void Clear()
        {
            listControl.Items.Clear();
        }

        public void WriteInfo(string info)
        {
            WriteMessage(MessageType.Info, info);
        }

        public void WriteWarning(string warning)
        {
            WriteMessage(MessageType.Warning, warning);
        }

        public void WriteError(string error)
        {
            WriteMessage(MessageType.Error, error);
        }

        public void WriteMessage(MessageType type, string message)
        {
            // BeginInvoke queues InternalWrite on the UI thread and returns at once, so the caller
            // does not wait for the row to appear.
            if (listControl.InvokeRequired)
                listControl.BeginInvoke(new MessageWriteDelegate(InternalWrite), new object[] { type, message });
            else
                InternalWrite(type, message);
        }

        private void InternalWrite(MessageType type, string message)
        {
            var dt = DateTime.Now.ToLongTimeString();
            var viewItem = listControl.Items.Add(dt);
            viewItem.SubItems.Add(type.ToString());
            viewItem.SubItems.Add(message);
        }
    }
}
