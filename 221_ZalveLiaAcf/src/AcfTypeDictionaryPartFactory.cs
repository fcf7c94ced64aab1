using System;
using System.Collections.Generic;
using System.Security.Permissions;

namespace ZalveLia.Acf
{
    /// <summary>
    /// A specialized type of AcfPartFactory that represents a type dictionary for the factory.
    /// </summary>
    [Serializable]
    public abstract class AcfTypeDictionaryPartFactory : AcfPartFactory
    {
        /// <summary>
        /// CreateCreatorsCore runs only while this field is null. A non-null dictionary is built
        /// once and reused for every lookup after that.
        /// </summary>
        private IDictionary<Type, PartCreator> _creators;

        /// <summary>
        /// When overridden in a derived class, returns a collection of PartCreator delegates
        /// and the object type to which they are mapped.
        /// </summary>
        /// <returns>The part factory dictionary for the resource.</returns>
        protected abstract IDictionary<Type, PartCreator> CreateCreatorsCore();

        private IDictionary<Type, PartCreator> InitializeCreators()
        {
            this._creators = this.CreateCreatorsCore();
            return this._creators;
        }

        private IDictionary<Type, PartCreator> GetCreators()
        {
            // There is no lock here; the calls arrive through CreatePart and IsAllowCreatePart,
            // which hold SyncRoot. If CreateCreatorsCore returns null, the field stays null and
            // the TryGetValue call below fails.
            return this._creators == null ? this.InitializeCreators() : this._creators;
        }

        /// <summary>
        /// When overridden in a derived class, gets the part creator
        /// mapped to the specified object type.
        /// </summary>
        /// <param name="objectType">The proposed element type.</param>
        /// <returns>A part creator delegate method.</returns>
        protected override PartCreator GetCreatePartCore(Type objectType)
        {
            PartCreator partCreator;
            // A type with no registered creator returns null, which CreatePartCore turns into
            // NotSupportedException and IsAllowCreatePartCore into false.
            return !this.GetCreators().TryGetValue(objectType, out partCreator) ? null : partCreator;
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="T:AcfTypeDictionaryPartFactory"/> class.
		/// </summary>
		protected AcfTypeDictionaryPartFactory()
        {
        }
    }
}
