namespace ZalveLia.Acf.Aam.Globalization {
    /// <summary>
    /// Resource class of the ContactModifier display texts (keys "AcfContactModifier_Value"); a value without a text shows its name.
    /// </summary>
    public class ContactModifier {

        private static global::System.Resources.ResourceManager resourceMan;

        internal ContactModifier() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ZalveLia.Acf.Aam.Globalization.ContactModifier", typeof(ContactModifier).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
