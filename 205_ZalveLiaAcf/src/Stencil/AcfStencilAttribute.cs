/*
 * A registration attribute that can be applied several times to one class. Each instance writes a
 * key under AcfStencilTypes named by the stencil type's Guid, holding the type's full name and the
 * Guid of the class carrying the attribute. Unregister deletes that key.
 */
namespace ZalveLia.Acf.Stencil {
    using Microsoft.VisualStudio.Shell;
    using System;

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class AcfStencilAttribute : RegistrationAttribute {
        public Type Stencil { get; private set; }
        public Guid StencilGuid { get; private set; }

        public AcfStencilAttribute(Type stencil) {
            Stencil = stencil;
            // Read once here, so the key name stays fixed for this attribute.
            StencilGuid = stencil.GUID;
        }

        public static readonly string RegKeyName = "AcfStencilTypes";
        public static readonly string FullName = "FullName";
        public static readonly string Package = "Package";

        private string RegKeyNameFormat {
            get {
                // The "B" format wraps the Guid in braces, giving a key of the form
                // AcfStencilTypes\{guid}.
                return String.Format("{0}\\{1}", RegKeyName, StencilGuid.ToString("B")); ;
            }
        }

        public override void Register(RegistrationContext context) {
            context.Log.WriteLine(String.Format("Register {0} {1}", RegKeyName, Stencil.FullName));

            using(Key stencilKey = context.CreateKey(RegKeyNameFormat)) {
                stencilKey.SetValue(FullName, Stencil.FullName);
                stencilKey.SetValue(Package, context.ComponentType.GUID.ToString("B"));
            }
        }

        public override void Unregister(RegistrationContext context) {
            context.RemoveKey(RegKeyNameFormat);
        }
    }
}
