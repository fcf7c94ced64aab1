using System.Collections.Generic;

namespace ZalveLia.OPC.DA
{
    /// <summary>The RSI parameters of each RSI network instance of the loaded projects, by instance name.</summary>
    internal class IsaRsiParameterTableList : Dictionary<string, netParamRSI>
    {
    }
}
