namespace ZalveLia.GaltaBex.Globalization {
    using System;
    
    
    /// <summary>
    ///   Lớp tài nguyên cụ thể hoá chuỗi được bản địa hoá, kiểu v.v...
    /// </summary>
    // Lớp này đã được phát sinh tự động bằng lớp StronglyTypedResourceBuilder
    // thông qua một công cụ như ResGen hoặc Visual Studio.
    // Để thêm hoặc loại bỏ thành viên, hãy sửa đổi tệp .ResX rồi chạy lại ResGen
    // với tùy chọn /str hoặc xây dựng lại dự án VS của mình.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Authoring {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Authoring() {
        }
        
        /// <summary>
        ///   Trả về thể hiện ResourceManager được lưu trong bộ nhớ cache bởi lớp này.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.GaltaBex.Globalization.Authoring", typeof(Authoring).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Ghi đè thuộc tính CurrentUICulture của luồng trong bộ nhớ cache hiện hành
        ///   để sử dụng cho tất cả các tra cứu tài nguyên được tiến hành trên luồng hiện hành và
        ///   được thực hiện bởi lớp tài nguyên tường minh này.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ApplicationLibraryDependencyDescription {
            get {
                return ResourceManager.GetString("ApplicationLibraryDependencyDescription", resourceCulture);
            }
        }

        public static string Browse {
            get {
                return ResourceManager.GetString("Browse", resourceCulture);
            }
        }

        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }

        public static string Clear {
            get {
                return ResourceManager.GetString("Clear", resourceCulture);
            }
        }
        
        public static string DefaultEnvironmentDescription {
            get {
                return ResourceManager.GetString("DefaultEnvironmentDescription", resourceCulture);
            }
        }
        
        public static string DefinitioinLibrariesLabel {
            get {
                return ResourceManager.GetString("DefinitioinLibrariesLabel", resourceCulture);
            }
        }
        
        public static string DependencyDialogTitle {
            get {
                return ResourceManager.GetString("DependencyDialogTitle", resourceCulture);
            }
        }
        
        public static string DependencyNameDescription {
            get {
                return ResourceManager.GetString("DependencyNameDescription", resourceCulture);
            }
        }
        
        public static string DependencySelectionDialogCaption {
            get {
                return ResourceManager.GetString("DependencySelectionDialogCaption", resourceCulture);
            }
        }
        
        public static string DependencySource {
            get {
                return ResourceManager.GetString("DependencySource", resourceCulture);
            }
        }
        
        public static string DependencySourceDescription {
            get {
                return ResourceManager.GetString("DependencySourceDescription", resourceCulture);
            }
        }
        
        public static string Device {
            get {
                return ResourceManager.GetString("Device", resourceCulture);
            }
        }
        
        public static string ExceptionFromDocumentSavedEventHandler {
            get {
                return ResourceManager.GetString("ExceptionFromDocumentSavedEventHandler", resourceCulture);
            }
        }
        
        public static string ExceptionFromDocumentSavingEventHandler {
            get {
                return ResourceManager.GetString("ExceptionFromDocumentSavingEventHandler", resourceCulture);
            }
        }
        
        public static string ExceptionFromSourceFileSystemChangedEventHandler {
            get {
                return ResourceManager.GetString("ExceptionFromSourceFileSystemChangedEventHandler", resourceCulture);
            }
        }
        
        public static string ExpectingAcfPersistId {
            get {
                return ResourceManager.GetString("ExpectingAcfPersistId", resourceCulture);
            }
        }
        
        public static string ExpectingSectionDirectory {
            get {
                return ResourceManager.GetString("ExpectingSectionDirectory", resourceCulture);
            }
        }
        
        public static string ExpectingSectionSubscriptionList {
            get {
                return ResourceManager.GetString("ExpectingSectionSubscriptionList", resourceCulture);
            }
        }
        
        public static string ExpectingTextBuffer {
            get {
                return ResourceManager.GetString("ExpectingTextBuffer", resourceCulture);
            }
        }
        
        public static string ExpectingTextBufferName {
            get {
                return ResourceManager.GetString("ExpectingTextBufferName", resourceCulture);
            }
        }
        
        public static string Find {
            get {
                return ResourceManager.GetString("Find", resourceCulture);
            }
        }
        
        public static string InstanceNotFound {
            get {
                return ResourceManager.GetString("InstanceNotFound", resourceCulture);
            }
        }
        
        public static string IODevice {
            get {
                return ResourceManager.GetString("IODevice", resourceCulture);
            }
        }
        
        public static string KeyNotFound {
            get {
                return ResourceManager.GetString("KeyNotFound", resourceCulture);
            }
        }
        
        public static string Libraries {
            get {
                return ResourceManager.GetString("Libraries", resourceCulture);
            }
        }
        
        public static string MissingDependenciesCollectionFactory {
            get {
                return ResourceManager.GetString("MissingDependenciesCollectionFactory", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NoMonikerAvailable {
            get {
                return ResourceManager.GetString("NoMonikerAvailable", resourceCulture);
            }
        }
        
        public static string NotReadyForDocumentSavedEvent {
            get {
                return ResourceManager.GetString("NotReadyForDocumentSavedEvent", resourceCulture);
            }
        }
        
        public static string NotReadyForDocumentSavingEvent {
            get {
                return ResourceManager.GetString("NotReadyForDocumentSavingEvent", resourceCulture);
            }
        }
        
        public static string NotSupportedFeature {
            get {
                return ResourceManager.GetString("NotSupportedFeature", resourceCulture);
            }
        }
        
        public static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        public static string PartAlreadyUsed {
            get {
                return ResourceManager.GetString("PartAlreadyUsed", resourceCulture);
            }
        }
        
        public static string PartAlreadyUsedName {
            get {
                return ResourceManager.GetString("PartAlreadyUsedName", resourceCulture);
            }
        }
        
        public static string Path {
            get {
                return ResourceManager.GetString("Path", resourceCulture);
            }
        }
        
        public static string ProductInfoProviderNotFound {
            get {
                return ResourceManager.GetString("ProductInfoProviderNotFound", resourceCulture);
            }
        }
        
        public static string Properties {
            get {
                return ResourceManager.GetString("Properties", resourceCulture);
            }
        }

        public static string Recent {
            get {
                return ResourceManager.GetString("Recent", resourceCulture);
            }
        }
        
        public static string Resource {
            get {
                return ResourceManager.GetString("Resource", resourceCulture);
            }
        }

        public static string Searching {
            get {
                return ResourceManager.GetString("Searching", resourceCulture);
            }
        }
        
        public static string Solution {
            get {
                return ResourceManager.GetString("Solution", resourceCulture);
            }
        }
        
        public static string SymbolicElementTypeNotSupported {
            get {
                return ResourceManager.GetString("SymbolicElementTypeNotSupported", resourceCulture);
            }
        }
        
        public static string TextBufferLocationText {
            get {
                return ResourceManager.GetString("TextBufferLocationText", resourceCulture);
            }
        }
        
        public static string TextBufferLocationUsed {
            get {
                return ResourceManager.GetString("TextBufferLocationUsed", resourceCulture);
            }
        }
        
        public static string TextBufferLocationUsedText {
            get {
                return ResourceManager.GetString("TextBufferLocationUsedText", resourceCulture);
            }
        }
        
        public static string TextLocationImmutable {
            get {
                return ResourceManager.GetString("TextLocationImmutable", resourceCulture);
            }
        }
        
        public static string UnableAddDependency {
            get {
                return ResourceManager.GetString("UnableAddDependency", resourceCulture);
            }
        }
        
        public static string UnableAddDependencyPath {
            get {
                return ResourceManager.GetString("UnableAddDependencyPath", resourceCulture);
            }
        }
        
        public static string UnexpectedSectionSourceFileNameFilters {
            get {
                return ResourceManager.GetString("UnexpectedSectionSourceFileNameFilters", resourceCulture);
            }
        }
        
        public static string ValidValidationResult {
            get {
                return ResourceManager.GetString("ValidValidationResult", resourceCulture);
            }
        }
        
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
    }
}
