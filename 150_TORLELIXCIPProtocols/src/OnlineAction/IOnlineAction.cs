/*
 * Describes an online action bound to a session and configuration object that produces CIP service
 * commands and handles each command's response bytes.
 */
using System;
using System.Collections.Generic;

using TORLELIX.ModelInterface;

using TORLELIX.ModelInterface.Common;

namespace TORLELIX.CIPProtocols.OnlineAction
{
    public interface IOnlineAction
    {
        IOnlineSession Session { get; }
        IConfigObject ConfigObj { get; }

        List<ICIPServiceCommand> GetServiceCmds();
        Int32 Execute();
        void ProcessResData(ICIPServiceCommand cmd, Byte[] data);
    }
}
