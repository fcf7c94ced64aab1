using ZalveLia.Acf.Core.Authoring;
using System;

namespace ZalveLia.ObviFen.Control.Iec61131
{
	/// <summary>
	/// Represents a library reference.
	/// </summary>
	public interface IIsa5LibraryReference : IAcfFileSystemDependency, IIsa5OrderedElement
	{
		/// <summary>Gets the filename of the library reference.</summary>
		string FileName { get; }

		/// <summary>Gets or sets the full path of the library.</summary>
		string FullPath { get; set; }

		/// <summary>Updates the library reference.</summary>
		void UpdateReference();

		/// <summary>Gets or sets the library.</summary>
		IIsa5Library Library { get; set; }

		/// <summary>Compares the Version of the library reference to that of the library.</summary>
		int CompareVersions();

		/// <summary>Indicates if the library reference refers to a valid library.</summary>
		/// <returns>True if valid; otherwise false.</returns>
		bool IsValid();
	}
}
