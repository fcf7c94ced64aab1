/*
 * Exposes an imported binding group to the Properties window through a proxy object, plus the grid
 * helpers its properties use. Init stores the group, and every other member reads or writes that
 * stored group without a null check, so Init must run first. Read-only values such as Comment and
 * Network come from the linked exported group, and return null when no exported group is linked.
 * Two setters validate their input before writing: ProjectRelPath turns a chosen path into a
 * relative one, and ErrorVariable checks a resource variable against its rules. A file-name
 * editor, a type converter and a modal variable-selector editor supply the values that the grid
 * edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Globalization;
using Microsoft.VisualStudio.Shell;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Acf.DebugEngine;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Data.Common;
using System.Data.Odbc;
using ZalveLia.Workbench.Aam.Dictionary;

namespace ZalveLia.ObviFen.Viewpoints.Properties
{
    /// <summary>
    ///     Defines the Imported BindingGroup Viewpoint.
    /// </summary>
    public class ImportedBindingGroup : ITypeProxy
    {
        /// <summary>
        /// Set only by Init; stays null when the component is not an Isa5ImportedBindingGroup, and
        /// then every member below throws on first use.
        /// </summary>
        protected Isa5ImportedBindingGroup _group;

        /// <summary>
        ///     Initializes the <see cref="ITypeProxy">type proxy</see>.
        /// </summary>
        /// <param name="component">The inspected collection.</param>
        /// <remarks>23-02-2011</remarks>
        public virtual void Init(object component)
        {
            // The `as` cast yields null instead of throwing for a component of another type.
            _group = component as Isa5ImportedBindingGroup;
        }

        /// <summary>
        ///     Returns the name value by which the collection is represented in the form title of the Properties window.
        /// </summary>
        /// <returns>Name of the component.</returns>
        /// <remarks>23-02-2011</remarks>
        public virtual string GetClassName()
        {
            return string.Format(ObviFen.Globalization.Viewpoints.ClassNameImportedBindingGroup, _group.Name);
        }

        #region General

        /// <summary>
        ///     Project path relative to the current mdb.
        /// </summary>
        /// <returns>The group ProjectRelPath</returns>
        /// <remarks>8-04-2011</remarks>
        [ZalveLia.ObviFen.Globalization.SRIsa5.DisplayNameAttribute("ProjectPath")]
        [ZalveLia.ObviFen.Globalization.SRIsa5.DescriptionAttribute("ProjectPathDescription")]
        [Editor(typeof(ImportedGroupRelProjectPathFileNameEditor), typeof(UITypeEditor))]
        [ZalveLia.ObviFen.Globalization.SRIsa5.CategoryAttribute("CategoryConsumingGroup")]
        public virtual string ProjectRelPath
        {
            get
            {
                return _group.ProjectRelPath;
            }
            set
            {
                // When MakeModifiable returns false, the assignment is abandoned and the stored
                // path is left as it was.
                if (!EditUtils.MakeModifiable(_group)) return;
                // A colon marks an absolute path with a drive letter, as returned by the file
                // dialog, so that path is made relative to the library. Text without a colon is
                // taken as already relative to the library folder.
                if (value.IndexOf(':') != -1)
                {
                    // relatif à l'espace de projet de la bibliothèque
                    var lib = ((AcfElement)_group).Parent.Parent.Parent as Isa5Library;
                    // The library is reached three parent levels above the group, and the folder
                    // of its Moniker is the base for the relative path.
                    FileInfo fp = new FileInfo(lib.Moniker);
                    string p = fp.DirectoryName;
                    FileInfo fv = new FileInfo(value);
                    // Only the folder of the chosen file is kept, so "C:\Ws\Prj\PrjLibrary.mdb"
                    // gives "C:\Ws\Prj" and the file name is dropped.
                    string f = fv.DirectoryName;

                    // The result is stored without checking that a project exists there, unlike
                    // the relative-text branch below.
                    var relPath = Isa5ImportedBindingGroup.RelativePath(p,f);
                    _group.ProjectRelPath = relPath;
                }
                else
                {
                    // relatif à l'espace de de travail
                    try
                    {
                        // The library is taken from the first Isa5Library among the group's thread
                        // elements; with none, nothing is written.
                        var lib = ((AcfElement)_group).GetThreadElements<Isa5Library>().FirstOrDefault();
                        if (lib == null) return;
                        FileInfo fp = new FileInfo(lib.Moniker);
                        string p = fp.DirectoryName;
                        // For a library at "D:\Ws\Lib\Lib.mdb" and the value "..\Prj", this gives
                        // "D:\Ws\Lib\..\Prj\PrjLibrary.mdb".
                        string prj = Path.Combine(p, value) + "\\PrjLibrary.mdb";
                        // vérifier l'existence de l'espace de projet
                        var f = new FileInfo(prj);
                        // The value is stored only if that project file exists; otherwise, or when
                        // the path raises one of the caught errors, the old value stays and no
                        // message is shown.
                        if (f.Exists)
                            _group.ProjectRelPath = value;
                    }
                    catch (System.Security.SecurityException) { }
                    catch (UnauthorizedAccessException) { }
                    catch (IOException) { }
                    catch (NotSupportedException) { }
                }
            }
        }

        /// <summary>
        ///     Local Instance Id
        /// </summary>
        /// <returns>The group GroupId</returns>
        /// <remarks>8-04-2011</remarks>
        [ZalveLia.ObviFen.Globalization.SRIsa5.DisplayNameAttribute("ProducerGroup")]
        [ZalveLia.ObviFen.Globalization.SRIsa5.DescriptionAttribute("ProducerGroupDescription")]
        [ReadOnly(true)]
        [ZalveLia.ObviFen.Globalization.SRIsa5.CategoryAttribute("CategoryConsumingGroup")]
        public virtual long GroupId
        {
            get
            {
                return _group.GroupId;
            }
            set
            {
                // Unlike the other setters, this writes straight through without MakeModifiable or
                // a debug-mode check.
                _group.GroupId = value;
            }
        }
        /// <summary>
        ///     Instance Id
        /// </summary>
        /// <returns>The group ResourceNumberText</returns>
        /// <remarks>8-04-2011</remarks>
        [ZalveLia.ObviFen.Globalization.SRIsa5.DisplayNameAttribute("ResourceNumberText")]
        [ZalveLia.ObviFen.Globalization.SRIsa5.DescriptionAttribute("ResourceNumberDescription")]
        [ZalveLia.ObviFen.Globalization.SRIsa5.CategoryAttribute("CategoryConsumingGroup")]
        public virtual int ResourceNumber
        {
            // Get-only, so the grid shows this value without letting it be edited.
            get
            {
                return _group.ResourceNumber;
            }
        }

        [ZalveLia.ObviFen.Globalization.SRIsa5.DisplayNameAttribute("Comment")]
        [ZalveLia.ObviFen.Globalization.SRIsa5.DescriptionAttribute("CommentElement")]
        [ZalveLia.ObviFen.Globalization.SRIsa5.CategoryAttribute("CategoryConsumingGroup")]
        public virtual string Comment
        {
            get
            {
                // The comment is the producing group's comment, read from the linked exported
                // group.
                if (_group.ExportedGroup != null) return _group.ExportedGroup.Comment;

                return null;
            }
        }

        /// <summary>
        /// instance name producer group network
        /// </summary>
        /// <returns>The group NetworkInstanceName</returns>
        /// <remarks>8-04-2011</remarks>
        [ZalveLia.ObviFen.Globalization.SRIsa5.CategoryAttribute("CategoryProducingGroup")]
        [ZalveLia.ObviFen.Globalization.SRIsa5.DisplayNameAttribute("NetworkInstanceName")]
        [ZalveLia.ObviFen.Globalization.SRIsa5.DescriptionAttribute("NetworkDescription")]
        public string Network
        {
            get
            {
                // Returns the producing group's network instance name, or null when no exported
                // group is linked.
                if (_group.ExportedGroup != null) return _group.ExportedGroup.NetworkInstanceName;
                return null;
            }
        }

        [ZalveLia.ObviFen.Globalization.SRIsa5.CategoryAttribute("CategoryConsumingGroup")]
        [ZalveLia.ObviFen.Globalization.SRIsa5.DisplayNameAttribute("Network")]
        [ZalveLia.ObviFen.Globalization.SRIsa5.DescriptionAttribute("NetworkDescription")]
        public virtual string NetworkInfo
        {
            get
            {
                // The exported group's network info is cast to IAcfNamedPart to read its name.
                if (_group.ExportedGroup != null) return ((IAcfNamedPart)_group.ExportedGroup.NetworkInfo).Name;
                return null;
            }
        }

        /// <summary>
        ///     Variable error.
        /// </summary>
        /// <value>The Error Variable</value>
        /// <remarks>8-04-2011</remarks>
        [ZalveLia.ObviFen.Globalization.SRIsa5.DisplayNameAttribute("ErrorVariable")]
        [ZalveLia.ObviFen.Globalization.SRIsa5.DescriptionAttribute("ErrorVariableDescription")]
        [Editor(typeof(Isa5BindingVariableErrorUITypeEditor), typeof(UITypeEditor))]
        [ZalveLia.ObviFen.Globalization.SRIsa5.CategoryAttribute("CategoryConsumingGroup")]
        public virtual string ErrorVariable
        {
            get
            {
                // Returns an empty string rather than null when no error variable is set, so the
                // setter's equality test treats clearing an empty value as a no-op.
                if (_group.ErrorVariable != null)
                    return _group.ErrorVariable.Variable.Name;
                return "";
            }
            set
            {
                // only edit mode
                if (DebuggerListener.Instance.DebugMode == AcfDBGMODE.DBGMODE_Design)
                {
                    // This code runs only in design debug mode. In other modes the whole
                    // assignment is dropped without a message.
                    if (!EditUtils.MakeModifiable(_group)) return;
                    // Assigning the current name again returns early, so the binding object is not
                    // rebuilt.
                    if (value == ErrorVariable) return;
                    // The owning resource holds both the candidate variables and the list of
                    // binding error variables; when the parent is not a resource, clearing does
                    // nothing and any name ends at the error message.
                    var context = _group.Parent as Isa5Resource;
                    // remove reference if empty value
                    if (string.IsNullOrEmpty(value))
                    {
                        if (context != null && _group.ErrorVariable != null)
                        {
                            // The entry is removed from the resource's list before the reference
                            // is cleared, because Remove needs that reference.
                            context.BindingVariableErrors.BindingList.Remove(_group.ErrorVariable);
                            _group.ErrorVariable = null;
                        }
                        return;
                    }

                    // found the selected variable
                    if (context != null)
                    {
                        var vars = context.Variables;
                        // Only Isa5VariableProxy entries are searched, and the first variable
                        // whose name matches decides the outcome.
                        foreach (var p in vars.OfType<Isa5VariableProxy>())
                        {
                            var v = p.GetVariable() as Isa5Symbol;
                            if (v != null && v.Name == value)
                            {
                                // validate all rules
                                bool notOk = false;
                                // only scalaire elementaary variable of type string
                                if (v.DataType.StandardDataType != AcfStandardDataType.String ||
                                    v.Parent is Isa5Function ||
                                    v.Parent is Isa5Program ||
                                    v.Kind == AcfVariableKind.Constant ||
                                    v.Kind == AcfVariableKind.Temp)
                                    notOk = true;
                                // A DimensionCRC above 1 is treated as an array and rejected.
                                if (v.DimensionCRC > 1) // array
                                    notOk = true;
                                if (v.Direction != Isa5Direction.Internal) // isa rule
                                    notOk = true;
                                // A valid variable must be a string that is not declared in a
                                // function or program, is not constant or temp, is not an array
                                // and has Internal direction; otherwise a message is shown and the
                                // old binding stays.
                                if (notOk)
                                {
                                    MessageBox.Show(BindingResource.ValidErrorVariable);
                                    return;
                                }
                                // set new value
                                _group.ErrorVariable = new Isa5BindingVariableError(v);
                                return;
                            }
                        }
                    }
                    // Reached when no resource variable has the given name, or when there is no
                    // resource; the binding is unchanged.
                    MessageBox.Show(BindingResource.ValidErrorVariable);
                }
            }
        }

        /// <summary>
        /// Builds an empty variable access by parsing "" with the context's own parser, then
        /// attaches a new unnamed DINT variable to it. Returns null if the context is not a service
        /// provider or the parse result is not an IAcfVariableAccess, and returns the access
        /// without a variable if the context cannot create variables.
        /// </summary>
        public IAcfVariableAccess GetVariableAccess(IAcfElement context)
        {
            var provider = context as IAcfServiceProviderElement;
            if (provider == null) return null;
            // Create the symbolic table
            var table = provider.CreateSymbolicElementTable();

            // Parse an empty expression
            var parser = (IAcfExpressionParser)provider.GetService(typeof(IAcfExpressionParser));
            // An empty expression is parsed against the symbol table so that the node is created
            // by the context's parser.
            IAcfVariableAccess expr = parser.ParseExpression(table, "") as IAcfVariableAccess;

            if (expr != null)
            {
                // Create an empty variable node
                var vcp = context as IAcfVariableCollectionProvider;
                if (vcp != null)
                {
                    var v = vcp.CreateVariable();
                    if (v != null)
                    {

                        // Initialize the variable to a DINT.
                        var dtype = table.Find<IAcfDataType>("Dint"); // do not localize
                        v.Name = "";
                        // The DINT type is looked up by name in the same symbol table used for
                        // parsing.
                        v.DataType = dtype;

                        expr.Variable = v;
                    }
                }
            }

            return expr;
        }

        #endregion


    }
    /// <summary>
    /// Allows to select a mdb file in the workspace
    /// </summary>
    class ImportedGroupRelProjectPathFileNameEditor : FileNameEditor
    {
        /// <summary>
        /// Stored by EditValue so that InitializeDialog can fill in the dialog's starting folder
        /// and file.
        /// </summary>
        private Isa5ImportedBindingGroup _group;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            _group = context.Instance as Isa5ImportedBindingGroup;
            // The incoming grid value is replaced by the group's source file full name, so the
            // dialog opens on the current source file.
            value = _group.SourceFileSystem.FullName;
            return base.EditValue(context, provider, value);
        }

        protected override void InitializeDialog(OpenFileDialog openFileDialog)
        {
            base.InitializeDialog(openFileDialog);
            openFileDialog.Title = "Choose an mdb file";
            openFileDialog.Filter = "ZalveLia 5 File (*.mdb)|*.mdb";

            if (_group != null)
            {
                // The starting folder is set only when the source is a FileInfo; the file name is
                // set in either case.
                var info = _group.SourceFileSystem as FileInfo;
                if (info != null)
                {
                    openFileDialog.InitialDirectory = info.DirectoryName;
                }
                openFileDialog.FileName = _group.SourceFileSystem.FullName;
            }
        }
    }
    /// <summary>
    /// converter for grid
    /// </summary>
    class Isa5BindingVariableErrorTypeConverter : TypeConverter
    {
        /// <summary>
        /// Only strings can be converted into a binding error variable.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;
            else
                return false;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                // The resource's variables are searched by name, and the first match is wrapped in
                // a new Isa5BindingVariableError.
                var group = context.Instance as Isa5ImportedBindingGroup;
                var resource = group.Parent as Isa5Resource;
                var vars = resource.Variables;
                var names = new List<string>();
                foreach (Isa5VariableProxy v in vars)
                {
                    if (v.Name == value as string)
                    {
                        return new Isa5BindingVariableError(v.GetVariable() as Isa5Symbol);
                    }
                }
                // An unknown name converts to null instead of throwing.
                return null;
            }
            else throw new ArgumentException();
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // A binding shows as its variable name and a string passes through unchanged; any
            // other value, null included, shows as "...".
            if (destinationType == typeof(string) && value is Isa5BindingVariableError)
            {
                return ((Isa5BindingVariableError)value).Variable.Name;
            }
            else if (destinationType == typeof(string) && value is string)
            {
                return value;
            }
            else
            {
                return "...";
            }
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            var group = context.Instance as Isa5ImportedBindingGroup;
            var resource = group.Parent as Isa5Resource;
            // The list starts with the "..." placeholder, followed by the names the resource
            // reports as available error variables.
            var list = resource.GetAvailableBindingErrorVariable();
            List<string> names = new List<string>();
            names.Add("...");
            foreach (var p in list)
            {
                names.Add(p.Name);
            }
            return new StandardValuesCollection(names);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive, so the drop-down accepts only names from the standard list.
            return true;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }

    class Isa5BindingVariableErrorUITypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal, so the grid shows a button that opens the selector dialog.
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // get the group
            var group = context.Instance as Isa5ImportedBindingGroup;
            var resource = group.Parent as Isa5Resource;
            // get the variable selector
            var varSelectDialog = provider.GetService(typeof(IWbVariableSelectorManager)) as IWbVariableSelectorManager;
            // Without the selector service, the value is returned unchanged.
            if (varSelectDialog != null)
            {
                if (value != null)
                {
                    // Pre-selects the current name in the selector.
                    varSelectDialog.SymbolName = value.ToString();
                }
                // get the variable selector
                IAcfVariable theVariable = null;
                // The dialog is opened on the owning resource; if it is cancelled or returns no
                // variable, the old value is kept.
                IAcfVariableAccess varAccess = varSelectDialog.ShowSelectionDialog(resource, null, true) as IAcfVariableAccess;
                if (varAccess != null && varAccess.Variable != null)
                {
                    theVariable = varAccess.Variable;
                    // Only the selected variable's name is returned, so the rules in the
                    // ErrorVariable setter still decide whether it is accepted.
                    value = theVariable.Name;
                }
            }
            return value;
        }
    }
}
