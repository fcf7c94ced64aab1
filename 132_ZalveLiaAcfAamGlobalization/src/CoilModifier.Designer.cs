namespace ZalveLia.Acf.Aam.Globalization {
    /// <summary>
    /// Resource class of the CoilModifier display texts (keys "AcfCoilModifier_Value"); a value without a text shows its name.
    /// </summary>
    public class CoilModifier {

        private static global::System.Resources.ResourceManager resourceMan;

        internal CoilModifier() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ZalveLia.Acf.Aam.Globalization.CoilModifier", typeof(CoilModifier).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
