/*
 * Decides whether selected entries may be removed from the custom group held by a
 * CustomGroupViewModel, and then removes them. Like the add command, it raises CanExecuteChanged
 * on a GroupElements change or a RefreshCanExecute call, and CanExecuteTargets handlers can veto
 * numbers. Both CanExecute and Execute take a list of GroupInfo objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using LORLEVEX.Utilities;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter.CustomGroup
{
    public class CustomGroupRemoveCommand : ICommand
    {
        private CustomGroupViewModel m_model;

        internal CustomGroupRemoveCommand(CustomGroupViewModel owner)
        {
            m_model = owner;
            m_model.PropertyChanged += m_model_PropertyChanged;
        }
         
        internal void m_model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "GroupElements")
            {
                OnCanExecuteChanged();
            }
        }

        public void RefreshCanExecute()
        {
            OnCanExecuteChanged();
        }

        /// <summary>
        /// Returns false when the group is empty, when the argument isn't an IList&lt;object&gt;,
        /// or when any entry is not a GroupInfo, isn't in the group, or is rejected by a
        /// CanExecuteTargets handler. An empty list with a non-empty group yields true.
        /// </summary>
        public bool CanExecute(object parameters)
        {
            bool result = true;
            if (m_model.GroupElements.Count == 0)
            {
                result = false;
            }
            else
            {
                if (!(parameters is IList<object>))
                {
                    result = false;
                }
                else
                {
                    foreach (var o in parameters as IList<object>)
                    {
                        if (!(o is GroupInfo))
                        {
                            result = false;
                            break;
                        }
                        var value = (o as GroupInfo).Number;
                        Func<ushort, bool> canExecuteFunc;
                        // Copied under the lock so the handler list can't change during the loop.
                        lock (this)
                        {
                            canExecuteFunc = m_canExecuteFunc;
                        }
                        if (!m_model.GroupContainsItem(value))
                        {
                            result = false;
                            break;
                        }
                        if (canExecuteFunc != null)
                        {
                            // Handlers are called one by one because a multicast call returns only
                            // the last result; the first false ends the check.
                            foreach (Func<ushort, bool> d in canExecuteFunc.GetInvocationList())
                            {
                                result = d(value);
                                if (!result)
                                {
                                    break;
                                }
                            }
                            if (!result)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            m_enabled = result;
            return m_enabled;
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameters)
        {
            // Because every entry was validated as a GroupInfo in the group, the casts below hold
            // for each one.
            if (!CanExecute(parameters))
            {
                return;
            }

            object lastGroupInfoSelectedtempVariable = null;
            // Walks the list from its last index down to the first, so with three entries the
            // numbers are removed in index order 2, 1, 0.
            for (int i = (parameters as IList<object>).Count; i > 0; i--)
            {
                lastGroupInfoSelectedtempVariable = (parameters as IList<object>)[i-1];         
                m_model.RemoveGroupItem((lastGroupInfoSelectedtempVariable as GroupInfo).Number);
            }            
        }

        public event Func<ushort, bool> CanExecuteTargets
        {
            add
            {
                m_canExecuteFunc += value;
                OnCanExecuteChanged();
            }
            remove
            {
                m_canExecuteFunc -= value;
                OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// The event is copied under the lock before it is raised, so the null check and the call
        /// see the same handler.
        /// </summary>
        private void OnCanExecuteChanged()
        {
            EventHandler changedEvent;
            lock (this)
            {
                changedEvent = CanExecuteChanged;
            }
            if (changedEvent != null)
            {
                changedEvent(this, EventArgs.Empty);
            }
        }

        private Func<ushort, bool> m_canExecuteFunc;

        private bool m_enabled = false;
    }
}
