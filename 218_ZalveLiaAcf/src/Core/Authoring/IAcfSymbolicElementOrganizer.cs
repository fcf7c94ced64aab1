/*
 * Declares an organizer that keeps symbolic elements for one owner element, registers or
 * unregisters them from a root element, and finds them by name or by type. It raises events when
 * elements are added, removed or changed.
 */
using System;
using System.Collections.Generic;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfSymbolicElementOrganizer
    {
        event EventHandler<EventArgs> SymbolicElementAdd;
        event EventHandler<EventArgs> SymbolicElementRemove;
        event EventHandler<EventArgs> SymbolicElementChange;
        void Reset();
        IAcfSymbolicElement GetOwner();
        bool IsSupportedType(Type type);
        IAcfSymbolicElement GetSymbolicElement(IAcfSymbolicElement element);
        /// <summary>
        /// The recurse flag chooses whether the root's descendants are handled as well as the root
        /// itself.
        /// </summary>
        void RegisterSymbolicElements(IAcfSymbolicElement root, bool recurse);
        void UnregisterSymbolicElements(IAcfSymbolicElement root, bool recurse);
        /// <summary>
        /// Add and remove take the same name, element and aggregator arguments.
        /// </summary>
        void AddSymbolicElement(string name, IAcfSymbolicElement element, IAcfCollection aggregator);
        IEnumerable<IAcfSymbolicElement> GetSymbolicElements(string name);
        IEnumerable<IAcfSymbolicElement> GetSymbolicElements(Type type);
        void RemoveSymbolicElement(string name, IAcfSymbolicElement element, IAcfCollection aggregator);
    }
}
