/*
 * GetNode casts the wrapped node with 'as', so it returns null when the node is not a T.
 */
namespace Trending.Common.Nodes
{
    public static class ITrendDeviceNodeExtensions
    {
        public static T GetNode<T>(this ITrendDeviceNode device) where T : class
        {
            return device.Node as T;
        }
    }
}
