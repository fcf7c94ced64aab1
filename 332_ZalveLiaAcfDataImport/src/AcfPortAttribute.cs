/*
 * Registration attribute that records a port type under the AcfPorts key when registered and
 * removes that key when unregistered. These are the entries AcfMainPort reads to build its port
 * table.
 */
namespace ZalveLia.Acf.DataImport
{
    using System;
    using Microsoft.VisualStudio.Shell;

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class AcfPortAttribute : RegistrationAttribute
    {
        public static readonly string ACF_PORTS = "AcfPorts";
        public static readonly string NAME = "Name";

        #region Variables

        private Type _type;

        #endregion

        #region Constructors

        /// <summary>
        /// Prevents building the attribute without a type; every other member dereferences _type.
        /// </summary>
        private AcfPortAttribute()
        {
        }

        public AcfPortAttribute(Type type)
        {
            this._type = type;
        }

        #endregion

        public Type ServiceType
        {
            get
            {
                return this._type;
            }
        }

        private string RegKeyNameFormat
        {
            get
            {
                // Gives AcfPorts\ followed by the type GUID in "B" format (braces around the
                // hyphenated digits), so each port type gets its own subkey.
                return string.Format(AcfPortAttribute.ACF_PORTS + @"\{0}", _type.GUID.ToString("B"));
            }
        }

        #region RegistrationAttribute Members

        public override void Register(RegistrationContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            context.Log.WriteLine(string.Format("Register DocumentManager {0} {1}", this._type.Name, this._type.GUID.ToString("B")));
            using (var key = context.CreateKey(this.RegKeyNameFormat))
            {
                // The Name value holds the short type name, which AcfMainPort pairs with the
                // subkey name.
                key.SetValue(AcfPortAttribute.NAME, this._type.Name);
            }
        }

        public override void Unregister(RegistrationContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            // Removes the same per-type key that Register created, so the two stay symmetric.
            context.RemoveKey(this.RegKeyNameFormat);
        }

        #endregion
    }
}
