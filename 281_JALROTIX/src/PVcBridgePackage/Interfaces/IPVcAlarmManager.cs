using System.Collections.Generic;
using System.Runtime.InteropServices;
using JALROTIX.CommonLibrary.Runtime.AlarmManager;


namespace PVcBridgePackage.Interfaces
{
    /// <summary>
    /// The fixed Guid is the COM interface ID. Changing it, or reordering or inserting members,
    /// breaks COM clients built against the current layout.
    /// </summary>
    [ComVisibleAttribute(true),
    Guid("6F7284ED-38C1-4fca-BEB8-9F4FADDDA17D")]
    public interface IPVcAlarmManager
    {
        // Application Level Functions

        /// <summary>
        /// Get the application's global alarm setting.
        /// </summary>
        /// <param name="globalAlarmSetting">a reference parameter holds the Global AlarmSetting structure</param>
        /// <returns>Return true if the global alarm setting object has been successfully retrieved;
        /// otherwise, return false.</returns> 
        bool GetGlobalAlarmSetting(ref GlobalAlarmSetting globalAlarmSetting);

        /// <summary>
        /// Sets a global alarm setting's property with the value passed as parameter.
        /// </summary>
        /// <param name="propName">The global alarm setting's property name </param>
        /// <param name="propValue">The global alarm setting's new property value</param>
        /// <returns>Returns true if the global alarm setting's property has been successfully set; 
        ///otherwise returns false</returns>
        bool SetGlobalAlarmSettingProperty(string propName, object propValue);


        /// <summary>
        /// Add a new Alarm Configuration Spec to the application.
        /// </summary>
        /// <param name="id">the id of the added alarm configuration spec</param>
        /// <returns>Returns true if alarm configuration spec has
        /// been successfully added to application; returns false otherwise.</returns>
        bool AddAlarmConfigSpec(out int id);

        /// <summary>
        /// Add a new Alarm Configuration Spec to the application.
        /// </summary>
        /// <param name="alarm">identify the alarm settings</param>
        /// <param name="id">the id of the added alarm configuration spec</param>
        /// <returns>Returns true if alarm configuration spec has
        /// been successfully added to application; returns false otherwise.</returns>
        bool AddAlarmConfigSpec(AlarmConfigSpec alarm, out int id);

        /// <summary>
        /// Delete alarm configuration specs from the application. 
        /// </summary>
        /// <param name="ids">the alarm configuration ids</param>
        /// <param name="results">the result for each id</param>
        void RemoveAlarmConfigSpecs(List<int> ids, out List<bool> results);

        /// <summary>
        /// Sets an alarm configuration spec's property with the value passed as parameter.
        /// </summary>
        /// <param name="id">the alarm configuration id</param>
        /// <param name="propName">The alarm spec's property name </param>
        /// <param name="propValue">The alarm spec's new property value</param>
        /// <returns>Returns true if the alarm configuration spec's value has been successfully set; 
        ///otherwise returns false</returns>
        bool SetAlarmConfigSpecProperty(int id, string propName, object propValue);


        /// <summary>
        /// this method will be called by external tools to get a specific Alarm Configuration Spec from the application.
        /// </summary>
        /// <param name="id">the alarm configuration id</param>
        /// <param name="alarm">a output parameter that holds the AlarmConfigSpec returned from the application</param>
        /// <returns>Returns true if the alarm configuration spec has been successfully retrieved,
        ///otherwise false.</returns>
        bool GetAlarmConfigSpec(int id, out AlarmConfigSpec alarm);


        /// <summary>
        /// Gets a list of Alarm Configuration Specs from the application
        /// </summary>
        /// <param name="alarms">a list of AlarmConfigSpec's</param>
        /// <returns>Returns true if the configuration spec's have been retrieved; otherwise returns false.</returns>
        bool GetAlarmConfigSpecs(out List<AlarmConfigSpec> alarms);

        /// <summary>
        /// Looks up the message text of the alarm configuration spec with this id; false means no
        /// text was returned.
        /// </summary>
        bool GetAlarmConfigSepcMessage(int id, out string message);

        /// <summary>
        /// Same lookup as the message call, but returns the subject text for the spec id.
        /// </summary>
        bool GetAlarmConfigSepcSubject(int id, out string Subject);
    }
}
