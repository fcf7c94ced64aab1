namespace NORSAREX.Globalization {
    /// <summary>
    ///   Strongly typed access to the texts of the operation modes page (OperationModesRes.resx).
    /// </summary>
    public class OperationModesRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal OperationModesRes() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("NORSAREX.Globalization.OperationModesRes", typeof(OperationModesRes).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture { get; set; }
        
        public static string ReduceOperationNumberMsg {
            get {
                return ResourceManager.GetString("ReduceOperationNumberMsg", Culture);
            }
        }
    }
}
