/*
 * Keeps a collection of language containers. Before a container is removed, or before the whole
 * collection is cleared, every collection that container exposes through GetCollections is
 * emptied, and then the base collection drops the item. Both constructors register the add and
 * remove language container features with the base, and one of them also seeds the collection with
 * initial items.
 */
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.ComponentModel;

namespace ZalveLia.ObviFen.Control {
	public class Isa5LanguageContainerCollection : Isa5Collection<IAcfLanguageContainer> {
		public Isa5LanguageContainerCollection() :
			base( AcfControlFeatures.AddLanguageContainer, AcfControlFeatures.RemoveLanguageContainer ) {
		}

		public Isa5LanguageContainerCollection( IEnumerable<IAcfLanguageContainer> items ) :
			base( AcfControlFeatures.AddLanguageContainer, AcfControlFeatures.RemoveLanguageContainer, items ) {
		}

		#region Overrides

		protected override void RemoveItemCore( int index ) {
			RemoveDependencies( this[ index ] );
			base.RemoveItemCore( index );
		}

		/// <summary>
		/// Dependencies are cleared before base.ClearItemsCore, while the items are still present
		/// to enumerate.
		/// </summary>
		protected override void ClearItemsCore() {
			foreach ( var item in this ) {
				RemoveDependencies( item );
			}
			base.ClearItemsCore();
		}

		#endregion

		#region Private

		private static void RemoveDependencies( IAcfElement element ) {
			foreach ( var collection in element.GetCollections() ) {
				collection.BindingList.Clear();
			}
		}

		#endregion
	}
}
