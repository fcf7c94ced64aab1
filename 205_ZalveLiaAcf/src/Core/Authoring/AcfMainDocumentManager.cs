using System;
using System.Linq;

namespace ZalveLia.Acf.Core.Authoring
{
	/// <summary>
	/// The shell's document manager: the chain of the document managers that the packages register
	/// (AcfDocumentManagerAttribute, "DocumentManagers"), asked in their priority order.
	/// </summary>
	public class AcfMainDocumentManager : AcfChainOfResponsibility<IAcfDocumentManager>, IAcfMainDocumentManager, IAcfDocumentManager
	{
		public const string ChainName = "DocumentManagers";

		public AcfMainDocumentManager(IServiceProvider parentProvider) :
			base(parentProvider)
		{
		}

		public override string Name
		{
			get { return ChainName; }
		}

		/// <summary>The document of the first manager that binds the moniker; null when none does.</summary>
		public IAcfDocument Bind(string moniker)
		{
			return GetServicesChain().Select(manager => manager.Bind(moniker)).FirstOrDefault(document => document != null);
		}

		/// <summary>True when a manager of the chain synchronized the document.</summary>
		public bool Synchronize(IAcfDocument document)
		{
			return GetServicesChain().Any(manager => manager.Synchronize(document));
		}
	}
}
