/*
 * Value pair of a token name and its alias string.
 */
namespace Oblelin.Parser
{
	#region struct TOKNAME
	public struct TOKNAME
	{
		public TOKNAME (string sN, string sA)
		{
			sName = sN;
			sAlias = sA;
		}
		public string sName;
		public string sAlias;
	}
	#endregion
}
