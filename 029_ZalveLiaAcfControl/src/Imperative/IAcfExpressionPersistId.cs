/*
 * A persisted identifier that can be split into two integers through out parameters.
 */
namespace ZalveLia.Acf.Control.Imperative
{
	public interface IAcfExpressionPersistId : ZalveLia.Acf.IAcfPersistId
	{
		void ToInt32Pair(out int leftIdentifier, out int rightIdentifier);
	}
}
