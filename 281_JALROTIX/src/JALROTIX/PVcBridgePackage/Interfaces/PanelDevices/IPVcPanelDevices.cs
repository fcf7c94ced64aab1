using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.PanelDeviceLibrary.MetaObjects;
using JALROTIX.CommonLibrary.Designtime;
using static JALROTIX.PanelDeviceLibrary.DeviceManager;

namespace JALROTIX.PVcBridgePackage.Interfaces.PanelDevices
{
    /// <summary>
    /// Summary description for PVcPanelDevice.
    /// </summary>
    [ComVisibleAttribute(true), 
    Guid("a6ab2217-e940-4d3e-8886-9aba962ed7b6")]
    public interface IPVcPanelDevices
    {
        //////// Common Panel Device Functions ////////
        // Summary: Creates a device of the specified type at the specified location on the specified screen.
        // Returns a handle to the newly created device.
        // This function is the 1st step in creating a new panel device. It creates the base device, and returns the 
        // device handle. To add more components to the panel device, the user will fire a component creation event,
        // passing the device handle and screen handle to hook up the device. No component will actually be drawn
        // at the device location. The 1st time the device is drawn, all components of the device will be drawn.
        bool CreatePanelDevice(EnumPanelDeviceType devType,
            int nPosX,
            int nPosY,
            int nWidth,
            int nHeight,
            int ScreenId,
            out int DeviceId);


        /// <summary>
        /// Fills the caller's meta object, passed by ref, with the device position.
        /// </summary>
        bool GetPanelDevicePosition(int screenId,
            int deviceId,
            ref MetaObject metaObject);

        /// <summary>
        /// metaObjectType selects the meta object type used to apply the position.
        /// </summary>
        bool SetPanelDevicePosition(int screenId,
            int deviceId,
            Type metaObjectType,
            int nPosX,
            int nPosY,
            int nWidth,
            int nHeight);

        /// <summary>
        /// The snapshot is written into the caller's meta object, passed by ref.
        /// </summary>
        bool GetPanelDeviceSnapshot(int screenId,
            int deviceId,
            ref MetaObject metaObject);

        bool GetPanelDeviceProperties(int screenId,
            int deviceId,
            ref MetaObject metaObject);

        bool GetPanelDeviceName(int screenId,
            int deviceId,
            out string name);

        bool SetPanelDeviceProperties(int screenId,
            int deviceId,
            MetaObject metaObject);

        bool SetPanelDeviceProperty(int screenId,
            int deviceId,
            Type metaObjectType,
            string propName,
            object propValue);

        /// <summary>
        /// objectData returns data for the deleted devices, for callers that need it after
        /// deletion.
        /// </summary>
        bool DeletePanelDevices(int screenId,
            List<int> listIds,
            out List<string> objectData);

        /// <summary>
        /// T is a type name passed as a string, not a generic parameter; listIds names the
        /// sub-items to delete.
        /// </summary>
        bool DeletePanelDeviceT(int screenId,
            int deviceId,
            List<int> listIds,
            string T);

        /// <summary>
        /// A generic method, so it cannot be called through COM. When propNameIgnoredList is null,
        /// no property is skipped.
        /// </summary>
        bool SetRuntimeModifies<T>(int screenId,
            int deviceId,
            List<T> modifies,
            string typeName,
            List<string> propNameIgnoredList=null);

        /// <summary>
        /// Sets a single modified row of type T, named by typeName.
        /// </summary>
        bool SetRuntimeModifiedRow<T>(int screenId,
            int deviceId,
            T modifies,
            string typeName);

        bool SetRuntimeCurrentStateIndex(int screenId,
            int deviceId,
            uint curStateIndex);

        /// <summary>
        /// newId is passed by ref and receives the new record's id. curId may be null.
        /// </summary>
        bool NewRuntimeRecord<T>(int screenId,
            int deviceId,
            T dataInfo,
            ref int newId,
            System.Nullable<int> curId,
            string typeName);

        /// <summary>
        /// Returns the screen list as a DataTable for the given device.
        /// </summary>
        DataTable GetScreenList(int screenId,
            int deviceId);

        List<string> GetTagList();

        /// <summary>
        /// The list is passed by ref; the copy fills it with clipboard data for the screen's
        /// devices.
        /// </summary>
        bool CopyPanelDevices(int screenId, ref List<DeviceClipboardData> deviceClipboardDataList);

        /// <summary>
        /// The list is passed by ref, so the paste can update the clipboard entries it consumes.
        /// </summary>
        bool PastePanelDevices(int screenId, ref List<DeviceClipboardData> deviceClipboardDataList);

        /// <summary>
        /// Moves the listed devices in z-order relative to referenceDevice.
        /// </summary>
        bool ChangeZOrder(int screenId, List<Device> listDevicesToMove, Device referenceDevice);

        /// <summary>
        /// Overload for devices defined by points; listPoints holds their vertices in addition to
        /// the bounding box.
        /// </summary>
        bool CreatePanelDevice(EnumPanelDeviceType devType,
            int nPosX,
            int nPosY,
            int nWidth,
            int nHeight,
            List<Point> listPoints,
            int ScreenId,
            out int DeviceId);

        // added for undo/redo function
        bool RecreatePanelDevicesForUndoRedo(int screenId,
            List<DeviceRecreationBlob> deviceBlobs,
            out List<Device> newDevices);

        /// <summary>
        /// Looks up the property by name; the next method resolves the name against a meta object
        /// type.
        /// </summary>
        bool GetPanelDeviceProperty(int screenId,
            int deviceId,
            string propName,
            out object propValue);

        bool GetPanelDevicePropertyByDesignTimePropertyName(int screenId,
            int deviceId,
            System.Type metaObjectType,
            string propName,
            out object propValue);

        /// <summary>
        /// The states object is passed by ref and filled for the device.
        /// </summary>
        bool GetPanelDeviceStates(int screenId,
            int deviceId,
            ref States panelDeviceStates);


        // use for Enumerate all the dynamic objects of the panel device

        bool GetPanelDeviceStatesList(int screenId,
            int deviceId,
            out List<int> States,
            string strType = "States");

        /// <summary>
        /// States, needles and trend pens are all addressed by the screen, device and state id
        /// triple.
        /// </summary>
        bool GetStateProperty(int screenId,
            int deviceId,
            int stateId,
            string propName,
            out object value);

        bool GetNeedleProperty(int screenId, 
            int deviceId, 
            int stateId, 
            string propName, 
            out object value);

        bool GetTrendPenProperty(int screenId,
            int deviceId,
            int stateId,
            string propName,
            out object value);


        bool SetStateProperty(int screenId,
            int deviceId,
            int stateId,
            string propName,
            object value);

        bool SetTrendPenProperty(int screenId,
            int deviceId,
            int stateId,
            string propertyName,
            object value);

        bool SetNeedleProperty(int screenId,
            int deviceId,
            int stateId,
            string propertyName,
            object value);

        /// <summary>
        /// strType defaults to "States", matching GetPanelDeviceStatesList; pass the same type to
        /// both methods to get matching ids.
        /// </summary>
        bool AddState(int screenId,
            int deviceId,
            out int stateId,
            string strType = "States");

    }
}
