using ZalveLia.Acf.Control;

namespace ZalveLia.ObviFen.Control {
	/// <summary>
	/// 	Language parser that keeps the language container it works on.
	/// </summary>
	internal class Isa5LanguageContainerParser : Acf.AcfLanguageParser {
		/// <summary>
		/// Null until a derived parser calls SetLanguageContainer.
		/// </summary>
		private IAcfLanguageContainer _languageContainer;

		/// <summary>
		/// Sets the language container.
		/// </summary>
		/// <param name="languageContainer">The language container.</param>
		protected void SetLanguageContainer( IAcfLanguageContainer languageContainer ) {
			_languageContainer = languageContainer;
		}

		/// <summary>
		/// Gets the language container.
		/// </summary>
		/// <value>The language container.</value>
		public IAcfLanguageContainer LanguageContainer {
			// Returns null if no container has been set.
			get { return _languageContainer; }
		}
	}
}
