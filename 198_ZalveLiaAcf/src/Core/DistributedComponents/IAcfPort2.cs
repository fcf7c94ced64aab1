using ZalveLia.Acf.Core.Rights;
using System;

namespace ZalveLia.Acf.Core.DistributedComponents
{
	
	
	/// <summary>
	/// Defines a port that can send information to one or more domains of run.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Obsolete("Use IAcfPort instead")]
	public interface IAcfPort2
	{
		/// <summary>
		/// When an element of the owner's project is exported, its annexed data can also
		/// be exported. "Annexed data" are data connected to an element but which are not
		/// element themselves (files, table of contents, and so on). The export behaviour
		/// is the following: <code>
		///    1) Initialisation
		///    2) ExportElementAnnexedData once for each element of the project, starting
		///    with the elements near the root of the project tree.
		///    3) Termination
		/// </code>
		/// </summary>
		/// <param name="exportSession">Data about the export operation. Is is the same for a
		/// whole export operation.</param>
		/// <param name="sourceElement">Element which was modified by the user. This is the
		/// element as it is in the project, not as when it was added to the port team.</param>
		/// <param name="destinationElement">The element as when it was added to the port
		/// team. Still has its original name.</param>
		void ExportElementAnnexedData(IAcfExportSession exportSession, IAcfElement sourceElement, IAcfElement destinationElement);
		
		/// <summary>
		/// When an element is imported, its annexed data can also be imported.
		/// "Annexed data" are data connected to an element but which are not element themselves
		/// (files, table of contents, and so on).
		/// The import behaviour is the following:
		/// 1) Initialisation
		/// 2) ImportElementAnnexedData once for each element of the project, starting with the elements near the root of the project tree.
		/// 3) Termination
		/// </summary>
		/// <param name="importSession">Data about the import operation. Is is the same for a whole import operation.</param>
		/// <param name="owner">Project of the user.</param>
		/// <param name="sourceElement">Element imported from the port team. Still no modification from the user until the replace operation.</param>
		/// <param name="destinationElement">Element in the project if the element had to replace an existing or the parent in the owner project.</param>
		/// <param name="replaced">Indicates if the imported element should replace the current element.</param>
		void ImportElementAnnexedData(IAcfImportSession importSession, IAcfElement owner, IAcfElement sourceElement, IAcfElement destinationElement, bool replaced);
		
	}
}
