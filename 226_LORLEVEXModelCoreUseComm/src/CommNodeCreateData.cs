/*
 * Carries a base INode cache for comm-based node creation.
 */
namespace LORLEVEX.Model.Core.UseComm
{
    public class CommNodeCreateData
    {
        public INode BaseCache { get; set; }
    }
}
