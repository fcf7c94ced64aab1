using LORLEVEX.DrivePresentationModels.Properties;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System;
using System.Globalization;

namespace LORLEVEX.DrivePresentationModels
{
    /// <summary>
    /// Defines the <see cref="WizardPort" />
    /// </summary>
    public class WizardPort : IEquatable<WizardPort>
    {
        #region Properties

        /// <summary>
        /// The description for the Port
        /// </summary>
        public string PortDescription { get; }

        /// <summary>
        /// The port address number
        /// </summary>
        public byte PortNumber { get; }

        #endregion Properties

        #region Methods

        /// constructor
        public WizardPort(string description, byte number)
        {
            // The description is only used for display; it plays no part in equality.
            PortDescription = description;
            PortNumber = number;
        }

        #region Overrides
        /// <summary>
        /// ToString
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        public override string ToString()
        {
            // Uses the localized "Port {0} | {1}" pattern, for example port 4 described as "Comm"
            // gives "Port 4 | Comm".
            return string.Format(CultureInfo.CurrentCulture, Resources.Wizard_Port, PortNumber, PortDescription);
        }

        #endregion
        #endregion Methods

        #region add equality test by port number equality only

        /// <summary>
        /// Operator ==
        /// </summary>
        /// <param name="first">The first<see cref="WizardPort"/></param>
        /// <param name="second">The second<see cref="WizardPort"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator ==(WizardPort first, WizardPort second)
        {
            // object.Equals handles null on either side before calling the instance Equals, so
            // comparing null to null is true.
            return (object.Equals(first, second));
        }

        /// <summary>
        /// Operator !=
        /// </summary>
        /// <param name="first">The first<see cref="WizardPort"/></param>
        /// <param name="second">The second<see cref="WizardPort"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator !=(WizardPort first, WizardPort second)
        {
            return (!object.Equals(first, second));
        }

        /// <summary>
        /// Equals
        /// </summary>
        /// <param name="obj">The obj<see cref="object"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public override bool Equals(object obj)
        {
            // Returns false when obj is null or not a WizardPort.
            return Equals(obj as WizardPort);
        }

        /// <summary>
        /// GetHashCode
        /// </summary>
        /// <returns>The <see cref="int"/></returns>
        public override int GetHashCode()
        {
            // The hash is the port number alone, matching equality: ports with the same number and
            // different descriptions are equal.
            return (int)PortNumber;
        }

        /// <summary>
        /// Equals
        /// </summary>
        /// <param name="other">The other<see cref="WizardPort"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public virtual bool Equals(WizardPort other)
        {
            // An exact runtime type match is required, so a subclass instance never equals a base
            // instance with the same number.
            return (other.IsNotNull() &&                                                    //  Check for NULL
                    GetType() == other.GetType() &&                                         //  Check for same Runtime Type
                    (other.PortNumber).Equals(this.PortNumber) == true);                    //  Check for equality of port numbers
        }

        #endregion
    }
}
