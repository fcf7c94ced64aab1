/*
 * A collection provider and part factory that holds code type elements and creates new ones.
 */
using ZalveLia.Acf;

namespace ZalveLia.ObviFen.Control
{
   public interface IIsa5CodeTypeCollectionProvider : IAcfCollectionProvider, IAcfElement, IAcfPartFactory
   {
      IAcfCollection<IIsa5CodeType> CodeTypes { get; }
      IIsa5CodeType CreateCodeType();
   }
}
