/*
 * Holds the language container of an SFC element, passing the add and remove features to the base
 * collection. It refuses a second insert.
 */
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.ComponentModel;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
	/// <summary>
	/// 提供最多只能容納一個 []IAcfLanguageContainer[] 的集合。<br/>
	/// </summary>
	public class Isa5SfcLimitedLanguageContainerCollection : Isa5Collection<IAcfLanguageContainer>
	{
		public Isa5SfcLimitedLanguageContainerCollection()
			: base(AcfControlFeatures.AddLanguageContainer, AcfControlFeatures.RemoveLanguageContainer)
		{
		}

		protected override void InsertItemCore(int index, IAcfLanguageContainer item)
		{
			// Any insert while an item is present throws, so Count stays at 0 or 1.
			if (Count != 0)
				throw Isa5ExceptionBuilder.OperationOverflowException();

			base.InsertItemCore(index, item);
		}
	}
}
