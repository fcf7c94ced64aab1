/*
 * Describes a CAM project as a library that turns string ids back into persist ids and exposes its
 * online session and breakpoint managers.
 */
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.Fieldbus.Monitor;
using System;
using System.Collections.Generic;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfCamProject : IAcfLibrary
    {
        IAcfPersistId DeserializeId(string stringId);

        IAcfOnlineSessionManager OnlineSessionManager { get; }

        IAcfBreakpointManager BreakpointManager { get; }

        /// <summary>
        /// Marked obsolete, so any use draws a compiler warning.
        /// </summary>
        [Obsolete("Use IAcfPort instead")]
        IDictionary<string, Type> LinkedDocumentExtensions { get; }

        void OnBeforeDebugLaunch();

        IAcfId CamId { get; }
    }
}
