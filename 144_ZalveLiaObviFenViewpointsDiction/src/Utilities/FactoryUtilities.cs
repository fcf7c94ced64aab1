/*
 * Helpers that create viewpoint collections and elements for dictionary viewpoints, plus
 * value-to-label pairs for read/write access. Collections come from an IIsa5ViewpointFactory
 * service found on the element. Elements are built by reflection, with constructor arguments
 * chosen by the requested type. Each path that cannot produce a result throws a plain Exception.
 */
using System;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Viewpoints;
using ZalveLia.ObviFen.Viewpoints.Dictionary.Collections;
using System.Collections.Generic;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.Workbench;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary.Utilities
{
  public static class FactoryUtilities
  {
		public static T GetViewpointCollectionFromFactory<T>( this ServiceProviderElement vpElement, Guid viewpoint ) where T : IAcfCollection, new()
		{
      IIsa5ViewpointFactory factory = vpElement.GetService( typeof( IIsa5ViewpointFactory ) ) as IIsa5ViewpointFactory;

			if( factory != null )
				return (T)factory.CreateViewpointCollection<T>( viewpoint );

			throw new Exception( "Missing viewpoint factory" );
		}

		/// <summary>
		/// Sub-field model types get three arguments: the declared variable, the model, and the
		/// element as IAcfField. This happens only when the source is a VariableFieldModel and the
		/// element is not null. Otherwise, VariableFieldBase types get the element as
		/// IIsa5Variable, which is null when the element is not one.
		/// </summary>
		public static T GetViewpointElementFromFactory<T>( this ServiceProviderElement vpElement, IAcfElement camElement )
			where T : IAcfElement, new()
		{
			if ( vpElement is VariableFieldModel && camElement != null && typeof( VariableSubFieldModelBase ).IsAssignableFrom( typeof( T ) ) )
				return (T)Activator.CreateInstance( typeof( T ), ( (VariableFieldModel)vpElement ).GetDeclaredVariable(), vpElement as VariableFieldModel, camElement as IAcfField );
			else if ( typeof( VariableFieldBase ).IsAssignableFrom( typeof( T ) ) )
				return (T)Activator.CreateInstance( typeof( T ), camElement as IIsa5Variable );

			throw new Exception( "Missing viewpoint factory" );
		}

    public static T GetViewpointGroupElementFromFactory<T>( IAcfElement camElement )
      where T : IAcfElement, new()
    {
      // Same rule as the second branch of GetViewpointElementFromFactory, used when there is no
      // source element.
      if( typeof( VariableFieldBase ).IsAssignableFrom( typeof ( T ) ) )
				return (T)Activator.CreateInstance( typeof( T ), camElement as IIsa5Variable );

			throw new Exception( "Missing viewpoint factory" );
    }
  }

  public static class ReadWriteAccessProvider
  {
    public static IEnumerable<KeyValuePair<object, string> > GetStringValues()
    {
			// Yields ReadOnly, WriteOnly and ReadWrite in that order, and each enumeration
			// produces the pairs anew.
			yield return new KeyValuePair<object, string>( AcfReadWriteAccess.ReadOnly, Viewpoints_Dictionary.Read );
			yield return new KeyValuePair<object, string>( AcfReadWriteAccess.WriteOnly, Viewpoints_Dictionary.Write );
			yield return new KeyValuePair<object, string>( AcfReadWriteAccess.ReadWrite, Viewpoints_Dictionary.ReadWrite );
    }
  }
}
