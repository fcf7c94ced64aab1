using System;
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.DeviceManagement;

namespace ZalveLia.Acf.Fieldbus.Debug
{
    /// <summary>
    /// The breakpoints of a project, saved beside it.
    /// </summary>
    public interface IAcfBreakpointManager : IAcfElement, IEnumerable<IAcfBreakpoint>
    {
        void Save(System.IO.FileInfo breakpointsFile);
        void Load(System.IO.FileInfo breakpointsFile);
        event Action<IAcfBreakpoint> BreakpointAdded;
        event Action<IAcfBreakpoint> BreakpointChanging;
        event Action<IAcfBreakpoint> BreakpointChanged;
        event Action<IAcfBreakpoint> BreakpointRemoved;
        IAcfBreakpoint Add(IAcfLanguageContainer languageContainer, IAcfLocation location, string name);
        IAcfBreakpoint Add(IAcfLanguageContainer languageContainer, IAcfLocation location, string name, IAcfServiceProviderElement context);
        IAcfExpressionBreakpoint Add(IAcfExpression expression, string name);
        IAcfExpressionBreakpoint Add(IAcfExpression expression, string name, IAcfServiceProviderElement context);
        bool Contains(IAcfBreakpoint breakpoint);
        bool Contains(IAcfExpression expression);
        bool TryGetValue(IAcfExpression expression, out IAcfExpressionBreakpoint breakpoint);
        bool TryGetValue(IAcfLocation location, out IAcfBreakpoint breakpoint);
    }
}
