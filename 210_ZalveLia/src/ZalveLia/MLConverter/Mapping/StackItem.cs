using ZalveLia.MLConverter.CAMCCW;
namespace ZalveLia.MLConverter.Mapping
{
    /// <summary>
    /// Pairs a branch with the element at its current end. When the branch is null, the element is
    /// the one carried over to the next row.
    /// </summary>
    internal class StackItem
    {
        public StackItem(BranchForCoordinate branchForCoordinate, ILdElementForCoordinate ldElement)
        {
            BranchForCoordinate = branchForCoordinate;
            LdElement = ldElement;
        }

        public BranchForCoordinate BranchForCoordinate { get; private set; }

        /// <summary>
        /// If BranchForCoordinate is not null, this is the last LdElemment added to BranchForCoordinate. 
        /// If BranchForCoordinate is null, this is an LdElement on the previous row to be inherited by the row being started.
        /// This will be the current element when BXB/NXB/BND is finished.
        /// </summary>
        public ILdElementForCoordinate LdElement { get; private set; }
    }
}
