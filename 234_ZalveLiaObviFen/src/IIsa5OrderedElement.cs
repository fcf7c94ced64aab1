/*
 * An element with a settable integer Order, which Isa5ParameterDirectionOrdering uses to break
 * ties between parameters of the same direction.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen
{
	public interface IIsa5OrderedElement: IAcfElement, 
                                          IAcfVerifiablePart, 
                                          IAcfCommentedPart, 
                                          IAcfNotifyChange
	{
      int Order
      {
          get;
          set;
      }
   }
}
