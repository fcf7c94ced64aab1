/*
 * Records one tag change for undo and redo: the affected tag, a description, and, when a single
 * property changed, its name and a value. UndoableActions is a list of such records labelled with
 * one ActionType, so several records share one kind of action.
 */
using System;
using System.Collections.Generic;

namespace JALROTIX.PVcTagEditorPackage.VM
{
    public class UndoableAction 
    {
        VMTagBase _tag;
        string _desc;
        string _propertyName;
        object _propertyValue;
        /// <summary>
        /// Leaves PropertyName and PropertyValue null, for actions that concern the whole tag
        /// rather than one property.
        /// </summary>
        public UndoableAction(VMTagBase tag, string desc)
        {
            _tag = tag;
            _desc = desc;
        }

        public UndoableAction(VMTagBase tag, string desc, string propName, object propValue)
            : this(tag, desc)
        {
            _propertyName = propName;
            _propertyValue = propValue;
        }

        public string PropertyName
        {
            get { return _propertyName; }
        }

        public object PropertyValue
        {
            get { return _propertyValue; }
        }

        public VMTagBase Content
        {
            get { return _tag; }
        }

        public string Desc
        {
            get { return _desc; }
        }
    }

    public class UndoableActions : List<UndoableAction>
    {
        ActionType _actionType;
        public UndoableActions(ActionType actionType)
        {
            _actionType = actionType;
        }

        public ActionType Type
        {
            get { return _actionType; }
        }
    }
}
