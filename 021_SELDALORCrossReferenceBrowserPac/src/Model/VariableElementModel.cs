/*
 * Describes a variable for the browser, building a full dotted or indexed path from nested parent
 * variables. Scope and defined-by are read from the root variable, and the data type shown is
 * simplified for arrays.
 */
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using stringResources = SELDALOR.Core.Globalization.CrossReferenceBrowser;
using CCWUtilities = TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.CrossReferenceBrowserPackage.Model
{
    public class VariableElementModel : SymbolicElementModel
    {
        /// <summary>
        /// Protected so that UnusedVariableElementModel can search the variable's ancestors.
        /// </summary>
        protected IIsa5Variable _variable;

        public VariableElementModel(IIsa5Variable variable)
            : base(variable)
        {
            _variable = variable;
        }

        /// <summary>
        /// Walks up through parent variables and prefixes each parent's name. Example: "x" under
        /// "[2]" under "arr" first becomes "[2].x", then, because that starts with "[", becomes
        /// "arr[2].x" with no dot.
        /// </summary>
        protected override string GetName()
        {
            var parent = _variable.Parent as IIsa5Variable;
            var name = _variable.Name;
            while(parent != null)
            { 
                if(name.StartsWith("[") == true)
                    name = string.Format(parent.Name + name);
                else
                    name = string.Format(parent.Name + "." + name);
                parent = parent.Parent as IIsa5Variable;                
            }
            return name;
        }        

        protected override string GetScope()
        {
            // Scope is global when the root variable sits directly under a resource; in every
            // other case it is local.
            if (CCWUtilities.VariableUtility.GetRootIAcfVariable(_variable).Parent is IIsa5Resource)
                return stringResources.GlobalScope;
            else
                return stringResources.LocalScope;
        }

        protected override string GetDataType()
        {
            var dataType = _variable.DataType;
            if (dataType != null)
            {
                // An unnamed array type shows its element type instead. Example: an anonymous
                // array of INT shows "INT", while a named array type shows its own name.
                if (dataType.StandardDataType == ZalveLia.Acf.Control.AcfStandardDataType.Array)
                {
                    var arrayDataType = dataType as ZalveLia.Acf.Control.IAcfArrayType;
                    if (arrayDataType != null)
                    {
                        if (string.IsNullOrEmpty(arrayDataType.Name))
                            return arrayDataType.ElementDataType.Name;
                        else
                            return arrayDataType.Name;
                    }
                }
                // Also reached for an array whose type is not IAcfArrayType; a null data type
                // gives an empty string.
                return dataType.Name;
            }
            return string.Empty;
        }

        protected override string GetDefinedBy()
        {
            // Decided on the root variable, so every member of a structure shows the same caption
            // as its root.
            if (CCWUtilities.VariableUtility.IsUserDefinedVar(CCWUtilities.VariableUtility.GetRootIAcfVariable(_variable)))
                return stringResources.UserDefinedCaption;
            return stringResources.SystemDefinedCaption;
        }
    }
}
