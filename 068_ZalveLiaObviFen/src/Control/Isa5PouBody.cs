/*
 * Supplies a POU body that shares one static validator across instances and stores its language
 * containers in a nested collection that accepts at most one container.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.ComponentModel;

namespace ZalveLia.ObviFen.Control {
	public sealed class Isa5PouBody : AcfPouBody {
		/// <summary>
		/// Static, so CreateValidatorCore hands every body this same object instead of creating a
		/// new one.
		/// </summary>
		private static readonly Isa5PouBodyValidator _validator = new Isa5PouBodyValidator();

		public Isa5PouBody() { }

		#region AcfPouBody Overrides
#pragma warning disable 612
		protected override IAcfCollection<IAcfLanguageContainer> CreateLanguageContainersCore() {
			// Resolves to the nested private class, not the namespace-level collection of the same
			// name, so the one-container limit applies here.
			return new Isa5LanguageContainerCollection();
		}

		protected override IAcfValidator CreateValidatorCore() {
			return _validator;
		}
#pragma warning restore 612
		#endregion

		#region Language container collection

		private class Isa5LanguageContainerCollection : Isa5Collection<IAcfLanguageContainer> {
			public Isa5LanguageContainerCollection() :
				base( AcfControlFeatures.AddLanguageContainer, AcfControlFeatures.RemoveLanguageContainer ) {
			}

			protected override void InsertItemCore( int index, IAcfLanguageContainer item ) {
				// Any insert once a container exists throws NotSupportedException; for example,
				// the second Add fails whatever index it targets.
				if ( this.Count > 0 ) {
					throw new System.NotSupportedException();
				}

				base.InsertItemCore( index, item );
			}
		}

		#endregion
	}
}
