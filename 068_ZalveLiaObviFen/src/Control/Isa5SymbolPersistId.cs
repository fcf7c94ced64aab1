/*
 * Identifies a symbol row by an integer reference and binds it by looking up that row in the
 * project database behind the root library, then returning the row wrapper's proxy. Any lookup
 * that fails gives null.
 */
using System;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.ComponentModel;

namespace ZalveLia.ObviFen.Control
{
	[Serializable]
	public class Isa5SymbolPersistId : Isa5RowPersistId
	{
		#region Construction

		public Isa5SymbolPersistId(int refId) : base(refId)
		{
		}

		public Isa5SymbolPersistId() : this(0)
		{
		}

		#endregion Construction

        #region Format

        public override string ToString()
        {
            // The base text is wrapped in a prefix, giving the form "SYMBOL[...]".
            return "SYMBOL[" + base.ToString() + "]";
        }

        #endregion Format

		#region Binding

        /// <summary>
        /// Deleted rows are skipped because reading the fields of a deleted DataRow throws. The
        /// lookup returns null unless exactly one row matches, so a missing reference and a
        /// duplicated one look the same to the caller.
        /// </summary>
        internal static ProjectStructure.SymbolsRow FindRow(
            ProjectStructure database, int refId)
        {
            var all =
                from symbol in database.Symbols
                where symbol.RowState != System.Data.DataRowState.Deleted && symbol.RefSymbols == refId
                select symbol;
            if (all.Count() != 1)
            { return null; }
            return all.First();
        }

		public override IAcfElement BindCore(IAcfLibrary root)
		{
            if (root == null)
            { return null; }

			var wrapper = root as IIsa5DatabaseWrapper;
            var database = wrapper.GetDatabase();
            if (database == null)
            { return null; }

            var row = FindRow(database, RefId);
            if (row == null)
            { return null; }

            var proxy = row.GetWrapper().GetProxy();
            return proxy;
		}

		#endregion Binding
	}
}
