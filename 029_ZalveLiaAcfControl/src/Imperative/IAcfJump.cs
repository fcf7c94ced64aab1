/*
 * A jump expression with a settable LabelName string and a separate read-only Label object.
 */
namespace ZalveLia.Acf.Control.Imperative
{
	using ZalveLia.Acf.Core.Authoring;

	public interface IAcfJump : IAcfExpression
	{
		string LabelName
		{
			get;
			set;
		}

		IAcfLabel Label
		{
			get;
		}
	}
}
