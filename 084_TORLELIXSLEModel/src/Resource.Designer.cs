namespace TORLELIX.SLE.Model {
    /// <summary>
    /// The model's resources: the safety function definition files, each stored as one string
    /// under its file name (SafetyFunctionDefinitionParser reads them by
    /// IDeviceMetaData.FunctionBlockDefinitionFileName).
    /// </summary>
    internal class Resource {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resource() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("TORLELIX.SLE.Model.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
    }
}
