using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace JALROTIX.PanelDeviceLibrary
{
	/// <summary>
	/// Provides the interface required to interrogate the host environment for some available information that the control might need
	/// </summary>
	public interface IDeviceDataService
	{
        /// <summary>  Set property value to database </summary>
        /// <param name="deviceId">Used to specify key of database.</param>
        /// <param name="metaObjectType">Used to specify type of database.</param>
        /// <param name="propName">Used to specify name of database.</param>
        /// <param name="propValue">Used to specify value of database.</param>
        /// <returns> Return true if influence number >= 1, otherwise, return false. </returns>
        bool SetRuntimePropertyValue<T>(int deviceId, System.Type metaObjectType, string propName, ref T propValue);

        /// <summary>  Delete object from table. </summary>
        /// <param name="deviceId">specify key name for deleting object.</param>
        /// <param name="listIds">specify list of key.</param>
        /// <param name="T">specify type of object.</param>
        /// <returns>
        /// Return true if object be deleted successfully otherwise return false.
        /// </returns>
        bool DeleteRuntimePanelDeviceT(int deviceId, List<int> listIds, string T);
        
        /// <summary>
        /// Set value to database.
        /// This set value now is used for setting key value of MetaObject as listIds.
        /// </summary>
        /// <typeparam name="T">specify type of value.</typeparam>
        /// <param name="deviceId">specify key value of database.</param>
        /// <param name="modifiedStates">specify list of value.</param>
        /// <param name="typeName">specify type of MetaObject.</param>
        /// <param name="propNameIgnoredList">specify list of name which is ignored at the time of setting. </param>
        /// <returns>
        /// Return true if number of influence records is greater than 0 otherwise return false.
        /// </returns>
        bool SetRuntimeModifies<T>(int deviceId, List<T> modifiedStates, string typeName, List<string> propNameIgnoredList = null);

        /// <summary>
        /// Set values of MetaObject to database.
        /// </summary>
        /// <typeparam name="T">specify type of value</typeparam>
        /// <param name="deviceId">specify key value of database.</param>
        /// <param name="modifiedStates">specify values of MetaObject.</param>
        /// <param name="typeName">specify type of MetaObject.</param>
        /// <returns>
        /// Return true if number of influence records is greater than 0 otherwise return false.
        /// </returns>
        bool SetRuntimeModifiedRow<T>(int deviceId, T modifiedStates, string typeName);
        
        ///<summary>  specify index of cur state index for setting. </summary>
        /// <param name="deviceId">specify key value of database.</param>
        /// <param name="curStateIndex">
        ///     specify index of cur state index.
        ///     This index is maximum number of time tick which has been used.
        /// </param>        
        ///<returns>  Return true if number of influence records is greater than 0 otherwise return false. </returns>
        bool SetRuntimeCurrentStateIndex(int deviceId, uint curStateIndex);

        ///<summary>  Create new record and add to database. </summary>
        ///<param name="deviceId">specify key value of database.</param>
        ///<param name="dataInfo">
        ///     Specify values of new record added.
        ///     This parameter including PanelDevice, PanelDeviceProperty, State, ImageArea, StateActions, ...
        ///</param>
        ///<param name="newId"> Specify key value of new record.</param>
        ///<param name="curId"> Specify key value of current record.</param>
        ///<param name="typeName">Specify typeName of new record. This name includes "State", "ImageArea", "StateActions", "PanelDevice", "PanelDeviceProperty"</param>
        ///<returns>  Return true if number of influence records is greater than 0 otherwise return false. </returns>
        bool NewRuntimeRecord<T>(int deviceId, T dataInfo, ref int newId, int? curId, string typeName);
        /// <summary>
        /// Members below carry no documentation; they expose screen size, function keys, screens
        /// and tags, and trigger grid refreshes.
        /// </summary>
        Size GetScreenSize();
        void RefreshFunctionKeyList();
        /// <summary>
        /// Each slot tells whether a key is free to assign; slot 0 is F1, as KeyAssignmentConverter
        /// reads it.
        /// </summary>
        void GetFunctionKeyList(out bool[] funcKeyList);
        void RefreshPropertyBrowser();
        void RefreshSelectedPanelDevicesProperties();
        DataTable GetScreenList(int deviceId);
        List<string> GetTagList();
	}
}
