using System;
using System.Globalization;
using ZalveLia.Acf.Globalization;
using System.Security.Permissions;

namespace ZalveLia.Acf
{
	/// <summary>
	/// Implement the IAcfPartFactory interface to create new instances
	/// of runtime parts.  
	/// </summary>
	[Serializable]
	public class AcfPartFactory : AcfPart, IAcfPartFactory
	{
		/// <summary>
		/// When overridden in a derived class, gets a method that
		/// creates a part. 
		/// </summary>
		/// <param name="objectType">The specified object type.</param>
		/// <returns>A method that creates a part for the specified object type.</returns>
		protected virtual PartCreator GetCreatePartCore(Type objectType) { return null; }

		/// <summary>
		/// When overridden in a derived class, creates a part of
		/// the specified object type.
		/// </summary>
		/// <param name="objectType">The specified object type.</param>
		/// <returns>A new instance of the requested part.</returns>
		protected virtual IAcfPart CreatePartCore(Type objectType)
		{
			PartCreator partCreator = this.GetCreatePartCore(objectType);
			
			// In this class GetCreatePartCore returns null for every type, so CreatePartCore
			// always throws NotSupportedException unless a derived class supplies creators.
			if (partCreator == null)
			{
				// objectType.Name is read here, so a null objectType that reaches this point fails
				// with NullReferenceException.
				throw new NotSupportedException(FormatCreatePartDisabledMessage(objectType.Name));
			}

			// The creator runs inside the SyncRoot lock taken by CreatePart. Each call invokes it
			// again, and the factory keeps no created parts.
			return partCreator();
		}
		/// <summary>
		/// Formats the create part disabled message.
		/// </summary>
		/// <returns>A localized string.</returns>
		/// <param name="objectTypeName">The object type name.</param>
        public static string FormatCreatePartDisabledMessage(string objectTypeName)
        {
			// Null and empty type names both become "???", so the message always names something.
			return string.Format
                (    CultureInfo.CurrentUICulture, 
                    Globalization.Acf.CreatePartDisabled, 
                    string.IsNullOrEmpty(objectTypeName) ? "???" : objectTypeName
                );
        }
        /// <summary>
		/// When overridden in a derived class, returns a value indicating
		/// whether the part can be created.
		/// </summary>
		/// <param name="objectType">The specified object type.</param>
		/// <returns><C>true</C> if the part can be created,
		/// otherwise <C>false</C>.</returns>
		protected virtual bool IsAllowCreatePartCore(Type objectType)
		{
			// A type is allowed exactly when a creator exists for it. That ties IsAllowCreatePart
			// to the same lookup that CreatePartCore uses before it throws.
			return this.GetCreatePartCore(objectType) != null;
		}

		#region IAcfPartFactory Members
		/// <summary>
		/// Gets a new instance of the requested part.
		/// </summary>
		/// <param name="objectType">The object type of the part to create.</param>
		/// <returns>A new instance of the part represented by objectType.</returns>
		public IAcfPart CreatePart(Type objectType)
		{
			lock (this.SyncRoot)
			{
				return this.CreatePartCore(objectType);
			}
		}

		/// <summary>
		/// Gets a value indicating if the part for a
		/// specific object type can be created by this factory.
		/// </summary>
		/// <param name="objectType">The object type of the part to create.</param>
		/// <returns><c>True</c> if the instance of <paramref name="objectType"/> can be created by this factory, otherwise <C>false</C>.</returns>
		public bool IsAllowCreatePart(Type objectType)
		{
			lock (this.SyncRoot)
			{
				return this.IsAllowCreatePartCore(objectType);
			}
		}

		#endregion

		/// <summary>
		/// Methods of this type create a new instance
		/// of IAcfPart using a specific factory.
		/// </summary>
		public delegate IAcfPart PartCreator();
	}
}
