/*
 * Viewpoint collection that re-raises each list change with fresh ListChangedEventArgs carrying
 * only the change type and indices.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.ObviFen.Viewpoints;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary.Collections
{
    /// <summary>
    /// Clase base de las colecciones shared.
    /// </summary>
    public class CommonDataTypeCollection<T> : ViewpointCollection<T>
        where T : class, IAcfElement
    {
        /// <summary>
        /// The incoming PropertyDescriptor is not copied, so listeners see item changes without the
        /// changed property.
        /// </summary>
        protected override void NotifyListChangedCore(object sender, ListChangedEventArgs args) 
        { 
                base.NotifyListChangedCore(sender, new ListChangedEventArgs(args.ListChangedType, args.NewIndex, args.OldIndex)); 

        }      
    }
}
