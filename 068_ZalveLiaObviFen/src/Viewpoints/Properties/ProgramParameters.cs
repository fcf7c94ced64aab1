/*
 * Exposes a program's interrupt settings and a resource's target parameter values to a property
 * grid. InterruptParameters wraps an Isa5Program and reads or changes its interrupt assignment
 * through the static Interrupts helpers. Its description provider wraps each instance's descriptor
 * in InterruptParametersTypeDescriptor, which builds the property list from the program's current
 * interrupt. ResourceTargetParameterValueCollectionEditor opens the standard collection dialog
 * over OemParameterValue items. When the selection is editable, it merges the edited items back
 * into the resource's own parameter list while holding that list's SyncRoot lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.ComponentModel.PropertyDescriptors;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Utilities;
using ZalveLia.ObviFen.Viewpoints.Dictionary.TypeDescriptors;


namespace ZalveLia.ObviFen.Viewpoints.Properties
{
    /// <summary>
    /// ExpandableObjectConverter lets the grid expand this object into its properties, and the
    /// provider attribute lets the property list be built per instance.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [TypeDescriptionProvider(typeof(InterruptParametersTypeDescriptionProvider))]
    public class InterruptParameters
    {
        readonly Isa5Program _program;

        /// <summary>
        /// Both constants equal the names of the two initial-value properties below; the descriptor
        /// lists exactly one of those two properties at a time.
        /// </summary>
        public const string InterruptComplexInitialValueProperty = "InterruptComplexInitialValue";
        public const string InterruptInitialValueProperty = "InterruptInitialValue";

        public InterruptParameters(Isa5Program program)
        {
            _program = program;
        }

        public Isa5Program Program => _program;

        public virtual bool IsInterrupt
        {
            get { return (_program.IsInterrupt); }
            set
            {
                try
                {
                    // A cancelled password prompt from the program's setter is caught here.
                    // WarningOnPasswordCancelationFromPropertyWindow then decides: when it returns
                    // true the exception is rethrown, otherwise the setter returns normally.
                    _program.IsInterrupt = value;
                }
                catch (Isa5PasswordPromptCanceledByUserException)
                {
                    if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_program))
                        throw;
                }
            }
        }

        /// <summary>
        /// RefreshProperties.All makes the grid query every property again after a change. This
        /// matters because the data type and the kind of initial-value row both depend on the
        /// interrupt chosen here.
        /// </summary>
        [TypeConverter(typeof(Converters.TargetInterruptTypeConverter)),
            RefreshProperties(RefreshProperties.All)]
        public virtual Isa5TargetInterrupt InterruptSelection
        {
            get
            {
                // Stays null when the program has no resource interrupt, or when the assigned
                // interrupt is not an Isa5TargetInterrupt.
                Isa5TargetInterrupt targetInterrupt = null;
                if (_program != null)
                {
                    IIsa5ResourceInterrupt resourceInterrupt = Interrupts.GetInterruptForProgram(_program);
                    if (resourceInterrupt != null)
                        targetInterrupt = resourceInterrupt.Interrupt as Isa5TargetInterrupt;
                }
                return targetInterrupt;
            }
            set
            {
                try
                {
                    Isa5Resource resource = _program.Parent as Isa5Resource;
                    if (resource != null && _program != null)
                    {
                        // The old assignment is removed before the new one is added, so this
                        // setter leaves the program with at most one interrupt, and assigning null
                        // only clears it. Nothing changes when the program's parent is not an
                        // Isa5Resource.
                        Interrupts.RemoveInterruptForProgram(_program);
                        if (value != null)
                            Interrupts.AddInterruptToResource(_program, value, resource);
                    }
                }
                catch (Isa5PasswordPromptCanceledByUserException)
                {
                    if (Isa5Utility.WarningOnPasswordCancelationFromPropertyWindow(_program))
                        throw;
                }
            }
        }

        /// <summary>
        /// Read-only: the name of the assigned interrupt's data type, or null when the program has
        /// no interrupt.
        /// </summary>
        public virtual string InterruptDataType
        {
            get
            {
                string dataType = null;
                if (_program != null)
                {
                    IIsa5ResourceInterrupt resourceInterrupt = Interrupts.GetInterruptForProgram(_program);
                    if (resourceInterrupt != null)
                        dataType = resourceInterrupt.Interrupt.DataType.Name;
                }
                return dataType;
            }
        }

        /// <summary>
        /// Yields the initial value only when it is an Isa5ComplexBodyValue and null otherwise; the
        /// descriptor lists this property only in that case.
        /// </summary>
        public virtual Isa5ComplexBodyValue InterruptComplexInitialValue
        {
            get
            {
                Isa5ComplexBodyValue initialValue = null;
                if (_program != null)
                {
                    IIsa5ResourceInterrupt resourceInterrupt = Interrupts.GetInterruptForProgram(_program);
                    if (resourceInterrupt != null)
                        initialValue = resourceInterrupt.InitialValue as Isa5ComplexBodyValue;
                }
                return (initialValue);
            }
        }

        /// <summary>
        /// The string form of the initial value, listed by the descriptor whenever that value is
        /// not an Isa5ComplexBodyValue.
        /// </summary>
        public virtual string InterruptInitialValue
        {
            get
            {
                string initialValue = null;
                if (_program != null)
                {
                    IIsa5ResourceInterrupt resourceInterrupt = Interrupts.GetInterruptForProgram(_program);
                    if (resourceInterrupt != null)
                        initialValue = resourceInterrupt.InitialValue.ToString();
                }
                return (initialValue);
            }
        }

        /// <summary>
        /// An empty string leaves the collapsed row of the expandable object without summary text.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }

    public class InterruptParametersTypeDescriptionProvider :  TypeDescriptionProvider
    {
    	/// <summary>
    	/// Captured once, when this type is first used, and handed to the base constructor so that
    	/// base.GetTypeDescriptor delegates to it.
    	/// </summary>
    	static readonly TypeDescriptionProvider _defaultTypeProvider = TypeDescriptor.GetProvider(typeof(InterruptParameters));

    	public InterruptParametersTypeDescriptionProvider() : base(_defaultTypeProvider)
        {
        }

        /// <summary>
        /// Type-level queries, which have a null instance, get the default descriptor unchanged.
        /// Each instance gets that descriptor wrapped, so the property list can differ from one
        /// program to the next.
        /// </summary>
        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            var defaultDescriptor = base.GetTypeDescriptor(objectType, instance);

            ICustomTypeDescriptor descriptor = defaultDescriptor;
            if (instance != null)
            {
                descriptor = new InterruptParametersTypeDescriptor(defaultDescriptor, instance);
            }

            return descriptor;
        }
    }

    internal class InterruptParametersTypeDescriptor : DynamicCustomTypeDescriptor
    {
        readonly InterruptParameters _instance;

        public InterruptParametersTypeDescriptor(ICustomTypeDescriptor parentTypeDescriptor, object instance) : base(parentTypeDescriptor)
        {
            // Becomes null when the instance is not an InterruptParameters; in that case the
            // property list is empty.
            _instance = instance as InterruptParameters;
        }

        protected override ActivatorInfo[] GetPropertyDescriptorActivatorInfos()
        {
            // Each ActivatorInfo pairs a descriptor type with its constructor arguments: the
            // property name, then the localized display name, description and category.
            var piList = new List<ActivatorInfo>();
            if (_instance != null)
            {
                piList.Add(new ActivatorInfo(
                               typeof(OnlineFeaturedPropertyDescriptor),
                               new object[]
                                    {
                                        "IsInterrupt",
                                        Globalization.Viewpoints.ProgramIsInterrupt,
                                        Globalization.Viewpoints.ProgramIsInterruptDescription,
                                        Globalization.Viewpoints.CategoryGeneral
                                    }));

                piList.Add(new ActivatorInfo(
                               typeof(OnlineFeaturedPropertyDescriptor),
                               new object[]
                                    {
                                        "InterruptSelection",
                                        Globalization.Viewpoints.ProgramInterruptSelection,
                                        Globalization.Viewpoints.ProgramInterruptSelectionDescription,
                                        Globalization.Viewpoints.CategoryGeneral
                                    }));

                piList.Add(new ActivatorInfo(
                               typeof(OnlineFeaturedPropertyDescriptor),
                               new object[]
                                    {
                                        "InterruptDataType",
                                        Globalization.Viewpoints.ProgramInterruptDataType,
                                        Globalization.Viewpoints.ProgramInterruptDataTypeDescription,
                                        Globalization.Viewpoints.CategoryGeneral
                                    }));
                // The choice is made each time the list is built. Example: an interrupt whose
                // InitialValue is an Isa5ComplexBodyValue yields the expandable
                // InterruptComplexInitialValue row. A simple value, or no interrupt at all, yields
                // the InterruptInitialValue string row. Both rows use the same display name.
                var resourceInterrupt = Interrupts.GetInterruptForProgram(_instance.Program);
                if (resourceInterrupt != null && resourceInterrupt.InitialValue is Isa5ComplexBodyValue)
                {
                    piList.Add(new ActivatorInfo(
                                   typeof (OnlineFeaturedPropertyDescriptor),
                                   new object[]
                                        {
                                            "InterruptComplexInitialValue",
                                            Globalization.Viewpoints.ProgramInterruptValue,
                                            Globalization.Viewpoints.ProgramInterruptValueDescription,
                                            Globalization.Viewpoints.CategoryGeneral
                                        }));
                }
                else
                {
                    piList.Add(new ActivatorInfo(
                                typeof(OnlineFeaturedPropertyDescriptor),
                                new object[]
                                        {
                                            "InterruptInitialValue",
                                            Globalization.Viewpoints.ProgramInterruptValue,
                                            Globalization.Viewpoints.ProgramInterruptValueDescription,
                                            Globalization.Viewpoints.CategoryGeneral
                                        }));
                }
            }
            return piList.ToArray();
        }
    }

    class ResourceTargetParameterValueCollectionEditor : System.ComponentModel.Design.CollectionEditor
    {
        public ResourceTargetParameterValueCollectionEditor(Type type) : base(type)
        {
        }

        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // A selection that cannot be edited gets the drop-down style instead of the base
            // editor's dialog style.
            if (!Acf.VsxBase.Utility.OnlineBehavior.IsSelectionEditable())
                return System.Drawing.Design.UITypeEditorEditStyle.DropDown;

            return base.GetEditStyle(context);
        }

        protected override string GetDisplayText(object value)
        {
            // Every item is cast to OemParameterValue, and its Name labels the entry in the
            // dialog's list.
            OemParameterValue paramValue = (OemParameterValue)value;
            return paramValue.Name;
        }

        protected override System.ComponentModel.Design.CollectionEditor.CollectionForm CreateCollectionForm()
        {
            System.ComponentModel.Design.CollectionEditor.CollectionForm form = base.CreateCollectionForm();
            // The dialog title names the edited object, so Context.Instance must implement
            // IAcfSymbolicElement.
            form.Text = string.Format(Globalization.Viewpoints.ResourceTargetParameterValues, ((IAcfSymbolicElement)Context.Instance).Name);
            return form;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var result = base.EditValue(context, provider, value);
            // The commit runs even when the dialog was cancelled. In that case the result is the
            // unchanged input, so the merge writes nothing new. A selection that cannot be edited
            // is only shown, never committed.
            if (Acf.VsxBase.Utility.OnlineBehavior.IsSelectionEditable())
                CommitValue((IIsa5Resource)context.Instance, (IEnumerable<OemParameterValue>)result);
            return result;
        }

        /// <summary>
        /// Merges rather than replaces. Entries are matched by OemParameter; a match has its Value
        /// updated only when it differs, and an unmatched item is appended. Resource entries that
        /// are absent from the edited set are kept. Example: resource {A=1, B=2} with edited {A=1,
        /// B=5, C=3} leaves A untouched, sets B to 5 and adds C.
        /// </summary>
        static void CommitValue(IIsa5ResourceTargetParameterValueCollectionProvider resource, IEnumerable<OemParameterValue> transitionalValues)
        {
            // Holding SyncRoot keeps the lookups and additions of one commit together with respect
            // to other holders of the same lock.
            lock (resource.ResourceTargetParameterValues.SyncRoot)
            {
                foreach (OemParameterValue item in transitionalValues)
                {
                    OemParameterValue value = item;
                    var resourceParam = resource.ResourceTargetParameterValues.FirstOrDefault(v => v.OemParameter == value.OemParameter);
                    if (resourceParam != null)
                    {
                        if (item.Value != resourceParam.Value)
                        {
                            resourceParam.Value = item.Value;
                        }
                    }
                    else
                    {
                        // AddNew creates the element through the binding list, and the element is
                        // then filled from the edited item.
                        var newItem = (IIsa5OemParameterValue)resource.ResourceTargetParameterValues.BindingList.AddNew();
                        newItem.OemParameter = item.OemParameter;
                        newItem.Value = item.Value;
                    }
                }
            }
        }
    }
}
