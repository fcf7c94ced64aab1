/*
 * Extends the statement container with read-only scaling and version and a settable cell size;
 * both sizes use System.Drawing.Size.
 */
namespace ZalveLia.Acf.Control.Imperative
{
	public interface IAcfStatementLanguageContainer2 : IAcfStatementLanguageContainer
	{
		System.Drawing.Size Scaling
		{
			get;
		}

		System.Drawing.Size CellSize
		{
			get;
			set;
		}

		int Version
		{
			get;
		}
	}
}
