namespace ZalveLia.GaltaBex.Globalization {
    /// <summary>
    ///   Lớp tài nguyên cụ thể hoá chuỗi được bản địa hoá, kiểu v.v...
    /// </summary>
    // Lớp này đã được phát sinh tự động bằng lớp StronglyTypedResourceBuilder
    // thông qua một công cụ như ResGen hoặc Visual Studio.
    // Để thêm hoặc loại bỏ thành viên, hãy sửa đổi tệp .ResX rồi chạy lại ResGen
    // với tùy chọn /str hoặc xây dựng lại dự án VS của mình.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Base {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Base() {
        }
        
        /// <summary>
        ///   Trả về thể hiện ResourceManager được lưu trong bộ nhớ cache bởi lớp này.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.GaltaBex.Globalization.Base", typeof(Base).Assembly);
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
        
        public static string CollectionMaximumSize {
            get {
                return ResourceManager.GetString("CollectionMaximumSize", resourceCulture);
            }
        }
        
        public static string CollectionReadOnly {
            get {
                return ResourceManager.GetString("CollectionReadOnly", resourceCulture);
            }
        }
        
        public static string CollectionReadOnlyDescription {
            get {
                return ResourceManager.GetString("CollectionReadOnlyDescription", resourceCulture);
            }
        }
        
        public static string DuplicatedName {
            get {
                return ResourceManager.GetString("DuplicatedName", resourceCulture);
            }
        }
        
        public static string ErrorSeeLogForDetails {
            get {
                return ResourceManager.GetString("ErrorSeeLogForDetails", resourceCulture);
            }
        }
        
        public static string ExpectingParent {
            get {
                return ResourceManager.GetString("ExpectingParent", resourceCulture);
            }
        }
        
        public static string ExpectingParentName {
            get {
                return ResourceManager.GetString("ExpectingParentName", resourceCulture);
            }
        }
        
        public static string FixedCollectionSize {
            get {
                return ResourceManager.GetString("FixedCollectionSize", resourceCulture);
            }
        }
        
        public static string InsertionIndexOutOfRange {
            get {
                return ResourceManager.GetString("InsertionIndexOutOfRange", resourceCulture);
            }
        }
        
        public static string InvalidCollectionStateForThisOperation {
            get {
                return ResourceManager.GetString("InvalidCollectionStateForThisOperation", resourceCulture);
            }
        }
        
        public static string NameExpected {
            get {
                return ResourceManager.GetString("NameExpected", resourceCulture);
            }
        }
        
        public static string NameFormatExpected {
            get {
                return ResourceManager.GetString("NameFormatExpected", resourceCulture);
            }
        }
        
        public static string NonDeletableElement {
            get {
                return ResourceManager.GetString("NonDeletableElement", resourceCulture);
            }
        }
        
        public static string NonDeletableElementDescription {
            get {
                return ResourceManager.GetString("NonDeletableElementDescription", resourceCulture);
            }
        }
        
        public static string NonModifiableElement {
            get {
                return ResourceManager.GetString("NonModifiableElement", resourceCulture);
            }
        }
        
        public static string NonModifiableElementCount {
            get {
                return ResourceManager.GetString("NonModifiableElementCount", resourceCulture);
            }
        }
        
        public static string NonModifiableElementDescription {
            get {
                return ResourceManager.GetString("NonModifiableElementDescription", resourceCulture);
            }
        }
        
        public static string NonReadableElement {
            get {
                return ResourceManager.GetString("NonReadableElement", resourceCulture);
            }
        }
        
        public static string NonReadableElementDescription {
            get {
                return ResourceManager.GetString("NonReadableElementDescription", resourceCulture);
            }
        }
        
        public static string NullReference {
            get {
                return ResourceManager.GetString("NullReference", resourceCulture);
            }
        }
        
        public static string PropertyChangedHandlerThrewException {
            get {
                return ResourceManager.GetString("PropertyChangedHandlerThrewException", resourceCulture);
            }
        }
        
        public static string PropertyChangingHandlerThrewException {
            get {
                return ResourceManager.GetString("PropertyChangingHandlerThrewException", resourceCulture);
            }
        }
        
        public static string ReadOnlyProperty {
            get {
                return ResourceManager.GetString("ReadOnlyProperty", resourceCulture);
            }
        }
        
        public static string ReadOnlyPropertyName {
            get {
                return ResourceManager.GetString("ReadOnlyPropertyName", resourceCulture);
            }
        }
        
        public static string TimeValueOutOfRange {
            get {
                return ResourceManager.GetString("TimeValueOutOfRange", resourceCulture);
            }
        }
        
        public static string UnableConvertObjectType {
            get {
                return ResourceManager.GetString("UnableConvertObjectType", resourceCulture);
            }
        }
        
        public static string UnableConvertObjectTypeName {
            get {
                return ResourceManager.GetString("UnableConvertObjectTypeName", resourceCulture);
            }
        }
        
        public static string UnableCreateObjectType {
            get {
                return ResourceManager.GetString("UnableCreateObjectType", resourceCulture);
            }
        }
        
        public static string UnableMapDrive {
            get {
                return ResourceManager.GetString("UnableMapDrive", resourceCulture);
            }
        }
        
        public static string UnableMapDrivePath {
            get {
                return ResourceManager.GetString("UnableMapDrivePath", resourceCulture);
            }
        }
        
        public static string UnableUnmapDrive {
            get {
                return ResourceManager.GetString("UnableUnmapDrive", resourceCulture);
            }
        }
        
        public static string UnableUnmapDrivePath {
            get {
                return ResourceManager.GetString("UnableUnmapDrivePath", resourceCulture);
            }
        }
        
        public static string UndefinedService {
            get {
                return ResourceManager.GetString("UndefinedService", resourceCulture);
            }
        }
        
        public static string ViewpointNotFound {
            get {
                return ResourceManager.GetString("ViewpointNotFound", resourceCulture);
            }
        }
        
        public static string WarningCollectionMaximumSizeFor {
            get {
                return ResourceManager.GetString("WarningCollectionMaximumSizeFor", resourceCulture);
            }
        }
        
        public static string ZipExtractionDirectoryNotFound {
            get {
                return ResourceManager.GetString("ZipExtractionDirectoryNotFound", resourceCulture);
            }
        }
        
        public static string ZipFileNotFound {
            get {
                return ResourceManager.GetString("ZipFileNotFound", resourceCulture);
            }
        }
    }
}
