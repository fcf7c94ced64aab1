/*
 * Declares handling for a tool double-click, a list of available stencil parts, and a support test
 * for one part.
 */
using System.Collections.Generic;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Workbench
{
	public interface IWbToolUser
	{
		void OnToolDoubleClick(object clickObject);
		IEnumerable<IAcfStencilPart> GetAvailableStencilParts();
		bool IsSupported(IAcfStencilPart stencil);
	}
}
