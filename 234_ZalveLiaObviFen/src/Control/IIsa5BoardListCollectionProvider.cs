/*
 * A collection provider and part factory that holds board lists and creates new ones.
 */
using ZalveLia.Acf;

namespace ZalveLia.ObviFen.Control
{
   public interface IIsa5BoardListCollectionProvider : IAcfCollectionProvider, IAcfElement, IAcfPartFactory
   {
      IAcfCollection<IIsa5BoardList> BoardLists { get; }
      IIsa5BoardList CreateBoardList();
   }
}
