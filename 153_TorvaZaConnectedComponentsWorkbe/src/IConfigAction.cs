using System;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Every action that a user can take against a CIP object is defined here.  By implementing
    /// this interface, an object can present its actions to the user in the UI.
    /// 
    /// Any type that has actions must also provide a public constructor that takes a single
    /// parameter of type IObjectModelProvider.  This provider will be used to perform actions
    /// against the object.
    /// 
    /// Actions may have the System.NonSerialized custom attribute associated with them to
    /// inform the project system that no settings will be saved off when the project is persisted.
    /// </summary>
    public interface IConfigAction
    {
        /// <summary>
        /// All actions are given a GUID to identify this type of action.  
        /// </summary>
        Guid Verb { get; }
    }
}
