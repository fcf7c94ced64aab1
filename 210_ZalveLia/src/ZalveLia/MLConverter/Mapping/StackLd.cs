using System.Collections.Generic;
using System.Windows;

namespace ZalveLia.MLConverter.Mapping
{
    /// <summary>
    /// Ladder logic mapping uses a stack.
    /// </summary>
    internal class StackLd : Stack<StackItem>
    {
    }
}
