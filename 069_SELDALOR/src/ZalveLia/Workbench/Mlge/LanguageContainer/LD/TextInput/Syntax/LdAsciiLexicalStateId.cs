/*
 * Holds the id of the single default lexical state, 1.
 */
namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Syntax
{
	public static class LdAsciiLexicalStateId
	{
		public const int Default = 1;
	}
	
}
