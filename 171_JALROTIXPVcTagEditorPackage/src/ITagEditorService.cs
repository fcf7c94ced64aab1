/*
 * Declares the tag editor service contract: opening and closing the editor, optionally on a named
 * tag, subscribing handlers to its events by PVcTagEditorEventType, reading external, memory and
 * global tag lists through out parameters, and importing tags. IReadDataFromL5X separately
 * describes loading tag rows from a file into a caller's collection.
 */
using System;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using JALROTIX.PVcReportViewerLibrary;
using JALROTIX.PVcTagEditorPackage.VM;
using JALROTIX.PVcPrjOrgPackage.Interfaces;

namespace JALROTIX.PVcTagEditorPackage
{
    /// <summary>
    /// GuidAttribute fixes typeof(ITagEditorService).GUID, so the interface's identity stays
    /// constant across builds.
    /// </summary>
    [Guid("55459F81-5634-425b-8F67-92447C8CAD07")]
    public interface ITagEditorService
    {
        void OpenTagEditor();
        void UpdateExternalTagTab();
        void OpenTagEditor(string TagName);
        void CloseTagEditor();
        /// <summary>
        /// The eventType argument selects which editor event the handler joins; T must derive from
        /// EventArgs.
        /// </summary>
        void SubscribePVcTagEditorEvent<T>(PVcTagEditorEventType eventType, EventHandler<T> handler) where T : EventArgs;
        void UnsubscribePVcTagEditorEvent<T>(PVcTagEditorEventType eventType, EventHandler<T> handler) where T : EventArgs;
        // Description - Fire the TagAddressDoubleClicked Event.
        // Parameter - tagId - Id of the tag property.
        //             tagName - Tag Name to be displayed on form designer.
        void FireTagAddressDoubleClickedEvent(int  tagId, string tagName);
        void SetTagValue(int tagId, string tagDataType,string  tagAddress);
        void ValidationFlash(string tagName);

        void GetExternalTags(out List<VMExtTag> extTags);
        void GetMemoryTags(out List<VMMemTag> memTags);
        void GetGlobalTags(out List<VMGlobalConn> globTags);
        void GetTagReportData(
            out List<ExternalTagReportData> externalTags,
            out List<MemoryTagReportData> memoryTags,
            out List<GlobalConnReportData> globalTags);
        void AddExternalTag(out string strTagName);      
        void ImportTags(ICollection<Variable> variables);

        void FireImportTagsClickedButton();

        void ReadTagsFromL5XFile(string filePath, int tagId);

    }

    public interface IReadDataFromL5X
    {
        /// <summary>
        /// The collection is passed by ref, so an implementation may replace it as well as fill it.
        /// </summary>
        bool ImportTagsFromL5XFile(string filePath, bool isOfflineFile, ref ObservableCollection<VariableVM> dataCollection);
    }

    public enum PVcTagEditorEventType
    {
        /// <summary>
        /// Explicit values 0 and 1 keep each event type's numeric value fixed.
        /// </summary>
        PVcTagAddressDoubleClicked = 0,
        PVcImportTagsClicked = 1
       
    }
}
