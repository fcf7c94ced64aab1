using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Workbench.Aam.Dictionary;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalveLia.Workbench.Controls.VariableSelector
{
    /// <summary>
    /// The workbench's variable selector (IWbVariableSelectorManager): a dialog that lists the
    /// variables the context sees, the locals of its POU and the globals of its resource, and
    /// returns the chosen one as a variable access made in the context. While IsReadOnly is set,
    /// nothing can be chosen.
    /// </summary>
    public class VariableSelectorDialogService : IWbVariableSelectorManager
    {
        private readonly IServiceProvider _serviceProvider;

        public VariableSelectorDialogService(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public string SymbolName { get; set; }

        public IAcfDataType SymbolType { get; set; }

        public bool IsReadOnly { get; set; }

        public IHelpService HelpService { get; set; }

        public IMenuCommandService MenuCommandService { get; set; }

        public ITrackSelection TrackSelection { get; set; }

        public object ShowSelectionDialog(IAcfElement context, AcfStandardDataType dataType, bool hasGlobalAccess, WbVisibleGridType wbVisibleGridType)
        {
            return Show(context, dataType, null, null, hasGlobalAccess, wbVisibleGridType);
        }

        public object ShowSelectionDialog(IAcfElement context, IAcfElementAccess elementAccess, bool hasGlobalAccess, WbVisibleGridType wbVisibleGridType)
        {
            return Show(context, AcfStandardDataType.Any, elementAccess, null, hasGlobalAccess, wbVisibleGridType);
        }

        public object ShowSelectionDialog(IAcfElement context, IAcfElementAccess elementAccess, bool hasGlobalAccess)
        {
            return Show(context, AcfStandardDataType.Any, elementAccess, null, hasGlobalAccess, WbVisibleGridType.All);
        }

        public object ShowSelectionDialog(IAcfElement context, IAcfElementAccess elementAccess, IAcfElement defaultSelection, bool hasGlobalAccess, WbVisibleGridType wbVisibleGridType)
        {
            return Show(context, AcfStandardDataType.Any, elementAccess, defaultSelection, hasGlobalAccess, wbVisibleGridType);
        }

        /// <summary>
        /// The dialog opens on the default selection, else the variable the access names, else
        /// SymbolName. A data type of the Any family lists every type.
        /// </summary>
        private object Show(IAcfElement context, AcfStandardDataType dataType, IAcfElementAccess elementAccess, IAcfElement defaultSelection,
            bool hasGlobalAccess, WbVisibleGridType grids)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            List<IAcfVariable> variables = Variables(context, dataType, hasGlobalAccess, grids);
            string selected = defaultSelection is IAcfNamedPart ? ((IAcfNamedPart)defaultSelection).Name
                : elementAccess != null ? elementAccess.Reference : SymbolName;

            using (var form = new Form { Text = "Variable Selector", Width = 360, Height = 420, StartPosition = FormStartPosition.CenterParent })
            {
                var list = new ListBox { Name = "Variables", Dock = DockStyle.Fill };
                list.Items.AddRange(variables.Select(v => (object)(v.Name + " : " + (v.DataType != null ? v.DataType.Name : string.Empty))).ToArray());
                list.SelectedIndex = variables.FindIndex(v => string.Equals(v.Name, selected, StringComparison.OrdinalIgnoreCase));
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
                var cancel = new Button { Name = "Cancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
                var ok = new Button { Name = "OK", Text = "OK", DialogResult = DialogResult.OK, Enabled = !IsReadOnly };
                buttons.Controls.AddRange(new Control[] { cancel, ok });
                form.Controls.Add(list);
                form.Controls.Add(buttons);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog() != DialogResult.OK || IsReadOnly || list.SelectedIndex < 0)
                {
                    return null;
                }
                IAcfVariable variable = variables[list.SelectedIndex];
                SymbolName = variable.Name;
                SymbolType = variable.DataType;
                return CreateAccess(context, variable);
            }
        }

        /// <summary>
        /// The locals of the context's POU (Local grid) and the globals of its resource (Global
        /// grid, with global access), directly represented variables in their own grid.
        /// </summary>
        private static List<IAcfVariable> Variables(IAcfElement context, AcfStandardDataType dataType, bool hasGlobalAccess, WbVisibleGridType grids)
        {
            var variables = new List<IAcfVariable>();
            foreach (IAcfScope scope in context.GetThreadElements<IAcfScope>())
            {
                bool global = scope is IAcfResource;
                if (global && !hasGlobalAccess)
                {
                    continue;
                }
                foreach (IAcfVariable variable in scope.Variables)
                {
                    bool direct = variable.Kind == AcfVariableKind.VarDirectlyRepresented || variable.Kind == AcfVariableKind.DirectlyRepresented;
                    WbVisibleGridType grid = direct ? WbVisibleGridType.DirectlyRepresented : global ? WbVisibleGridType.Global : WbVisibleGridType.Local;
                    if ((grids & grid) != 0 && (dataType.ToString().StartsWith("Any", StringComparison.Ordinal)
                        || (variable.DataType != null && variable.DataType.StandardDataType == dataType)))
                    {
                        variables.Add(variable);
                    }
                }
            }
            return variables;
        }

        private static IAcfVariableAccess CreateAccess(IAcfElement context, IAcfVariable variable)
        {
            var access = ((IAcfPartFactory)context).CreatePart(typeof(IAcfVariableAccess)) as IAcfVariableAccess;
            if (access == null)
            {
                return null;
            }
            access.Reference = variable.Name;
            ((IAcfExpression)access).UpdateReferences(context.CreateSymbolicElementTable());
            return access;
        }
    }
}
