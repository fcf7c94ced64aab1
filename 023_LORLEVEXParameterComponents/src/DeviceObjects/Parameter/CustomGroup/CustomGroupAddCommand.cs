/*
 * Decides whether parameters picked from the parameter list may be added to the custom group held
 * by a CustomGroupViewModel, and then adds them. The command subscribes to the view model's
 * PropertyChanged, so a GroupElements change re-raises CanExecuteChanged; the view can force the
 * same thing through RefreshCanExecute. Both CanExecute and Execute take a list of GroupInfo
 * objects, and extra vetoes can be attached through CanExecuteTargets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter.CustomGroup
{
    public class CustomGroupAddCommand : ICommand
    {             
        private CustomGroupViewModel m_model;

        internal CustomGroupAddCommand(CustomGroupViewModel owner)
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
        /// Returns true only when the group still has room, the argument is an IList&lt;object&gt;,
        /// and every entry is a GroupInfo whose Number is a known parameter that every
        /// CanExecuteTargets handler accepts. An empty list passes. With MaxGroupElements 3 and
        /// three elements already in the group, the result is false whatever is selected.
        /// </summary>
        public bool CanExecute(object parameters)
        {
            bool result = true;
            if (m_model.GroupElements.Count >= m_model.MaxGroupElements)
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
                        // The handler field is copied under the lock so that an add or remove on
                        // another thread can't change it during the loop.
                        lock (this)
                        {
                            canExecuteFunc = m_canExecuteFunc;
                        }
                        if (!m_model.Parameters.Items.ContainsKey(value))
                        {
                            result = false;
                            break;
                        }
                        if (canExecuteFunc != null)
                        {
                            // Each handler is called on its own because invoking a multicast
                            // delegate directly returns only the last handler's result; the first
                            // false ends the check.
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

        /// <summary>
        /// CanExecute is checked first, so an invalid argument is ignored instead of failing on the
        /// casts below.
        /// </summary>
        public void Execute(object parameters)
        {
            if (!CanExecute(parameters))
            {
                return;
            }
            foreach (var o in parameters as IList<object>)
            {                
                var numberToAdd = (o as GroupInfo).Number; 
                // This is checked again for each item because each add grows the group; with room
                // for one more and two items selected, only the first is added.
                if (m_model.GroupElements.Count >= m_model.MaxGroupElements)
                {
                    // Too many parameters.
                    return;
                }
                // Numbers already in the group are skipped, so repeated adds create no duplicates.
                if (m_model.GroupContainsItem(numberToAdd))
                {
                    // Group already contains element.
                    continue;
                }
                IDsiParameterItem parameter;
                if (!m_model.Parameters.Items.TryGetValue(numberToAdd, out parameter))
                {
                    continue;
                }
                // The number is stored together with the parameter's name, read from its Name data
                // as a string.
                m_model.AddGroupItem(numberToAdd, ((Datum)((IChangingData<string>)((IStdDriveParameterItem)parameter).Name).Data).String);
            }
        }

        /// <summary>
        /// Subscribing or unsubscribing re-raises CanExecuteChanged, so bound controls query the
        /// command again at once with the new conditions.
        /// </summary>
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
