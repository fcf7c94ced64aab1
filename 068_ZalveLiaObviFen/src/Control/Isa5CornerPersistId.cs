using System;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;

namespace ZalveLia.ObviFen.Control
{
	/// <summary>Persist ID for a corner.</summary>
	[Serializable]
	public class Isa5CornerPersistId : AcfPersistId
	{
		/// <summary>
		/// Name of the PFC routine; the constructor never lets it be null.
		/// </summary>
		private string _name = "";

		/// <summary>Constructor</summary>
		public Isa5CornerPersistId(string name)
		{
			if (name == null) throw new ArgumentNullException("name");
			this._name = name;
		}

		/// <summary>Retrieve the <see cref="IAcfCorner"/> linked to this instance.</summary>
		/// <param name="root">The root library containing the PFC routine.</param>
		/// <returns>The corner that matches the persisted data.</returns>
		public override IAcfElement BindCore(IAcfLibrary root)
		{
			if (root == null) throw new ArgumentNullException("root");
			// Only IEC 61131 libraries hold routines, so any other library binds to nothing.
			var library = root as IAcf61131Library;

			// If it's null then very likely the project for which this corner refers
			// was removed. Nothing to do about it except to return something
			if (library == null)
			{
				return null;
			}

			// SingleOrDefault yields null when no routine matches and throws when more than one
			// PFC corner has this name.
			var corner = library.Pous.
				Where(pou => pou.Kind == AcfPouKind.Pfc && pou.Name == _name && pou is IAcfCorner).
				SingleOrDefault();

			return corner;
		}

		/// <summary>
		/// Returns a human-readable string that describes this instance for diagnostic
		/// purposes.
		/// </summary>
		/// <returns>Human readable diagnostic message string.</returns>
		public override string ToString()
		{
			return string.Format("Corner[REF:{0}]", _name);
		}
	}
}
