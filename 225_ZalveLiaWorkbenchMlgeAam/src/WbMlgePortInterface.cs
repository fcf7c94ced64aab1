/*
 * Defines the service Guid for a port and the port contract itself, which registers an element
 * together with the document factory and file extension used for its files.
 */
using System;
using System.Runtime.InteropServices;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.DataImport;

namespace ZalveLia.Workbench.Mlge.Aam
{
	public class MlgePortGuid
	{
		public const string ServiceGuidString = "BF5B1617-9A63-419F-92D5-BBB889F64D19";
		/// <summary>
		/// Parsed once from the string constant when the class is first used.
		/// </summary>
		public static System.Guid ServiceGuid = new System.Guid(MlgePortGuid.ServiceGuidString);
	}

	public interface IMlgePort : IAcfPort, IAcfFileSystemPort
	{
        /// <summary>
        /// Registers the element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="documentFactory">The document factory.</param>
        /// <param name="fileExtension">The file extension.</param>
		void Register(ZalveLia.Acf.IAcfElement element, IAcfDocumentFactory documentFactory, string fileExtension);
	}
}
