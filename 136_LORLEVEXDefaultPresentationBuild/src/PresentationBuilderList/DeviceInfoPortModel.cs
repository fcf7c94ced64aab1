/*
 * Wraps one drive port module for display. The family text and port number come straight from the
 * module's device info. The details tree is built on demand by a NotifyTaskChanged that reads the
 * device details and then turns them into a single root TreeNodeInfo.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.DrivePresentationModels.PresentationModels;

namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList
{
    public class DeviceInfoPortModel : NotifyPropertyChanged, IDeviceInfoPort
    {
        private IStdDriveDeviceInfoClass m_deviceInfo;
        private Module m_port;
        private NotifyTaskChanged<List<object>> m_treeDetails;

        public NotifyTaskChanged<List<object>> TreeDetails
        {
            get { return m_treeDetails; }
        }

        public DeviceInfoPortModel(Module port)
        {
            m_port = port;
            // The device info object is taken once, here, and every later property and read goes
            // through it.
            m_deviceInfo = m_port.Data.GetValue<IStdDriveDeviceInfoClass>();
            m_treeDetails = new NotifyTaskChanged<List<object>>(MakeTreeItemList, false);
        }

        public string PortDescription { get { return m_deviceInfo.FamilyText; } }
        public int PortNum { get { return m_deviceInfo.PortNumber; } }

        private async Task ReadTreeData()
        {
            await DataExtensions.ReadAsync(m_deviceInfo.DeviceDetails);
        }

        private List<object> MakeTreeItemList(TaskToken token)
        {
            // Blocks until the asynchronous read of the device details completes, so the root node
            // below is built from the data just read.
            ReadTreeData().Wait();
            return new List<object>()
            {
                new TreeNodeInfo(m_deviceInfo.DeviceDetails.Data.Value)
            };
        }
    }
}
