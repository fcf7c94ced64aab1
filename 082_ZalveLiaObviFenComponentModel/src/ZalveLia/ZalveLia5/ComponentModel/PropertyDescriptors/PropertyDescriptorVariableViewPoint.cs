/*
 * Works out read-only state and forced browsability for properties of variables, fields and their
 * viewpoints in a property grid. A wrapped instance gives an Aam viewpoint element and a symbolic
 * owner, which is found by climbing past variable parents. IsReadOnly combines the base
 * descriptor, an overridable debug check and an ordered list of rule delegates; the first rule
 * that reports read-only ends the check. Several rules look up feature permissions in a global
 * feature matrix reached through the owning library's service provider. The results are memoised
 * in a dictionary shared by all instances, keyed by feature name or by library CamId plus feature
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using System.ComponentModel;
using ZalveLia.Acf.VsxBase;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen.Core.Rights;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;


namespace ZalveLia.ObviFen.ComponentModel.PropertyDescriptors
{
    /// <summary>
    /// Only used for Internal Variable and Input Output Variable
    /// </summary>
    public class PropertyDescriptorVariableViewPoint : BasePropertyDescriptor, IDisposable
    {
        /// <summary>
        /// Rule signature: symbolic owner, Aam viewpoint element, the raw viewpoint instance, and
        /// the property name. The result is true when the property must be read-only.
        /// </summary>
        private delegate bool IsReadOnlyFunc(IAcfElement symbolicOwner, IAcfElement acfViewPointEquivalent, object viewPoint, string propertyName);

        #region Protected
        /// <summary>
        /// Passes a null base descriptor yet still fills the rule list so IsReadOnly can iterate
        /// it.
        /// </summary>
        protected PropertyDescriptorVariableViewPoint() : base(null) {  Initialization(); }
        
        /// <summary>
        /// Null when the stored instance is not an IAcfElement, which disables every rule and the
        /// debug check.
        /// </summary>
        protected IAcfElement VpInstance {
            get {
                return _vpInstance as IAcfElement;
            }
        }

        private void Initialization()
        {
            // Order matters: IsReadOnly stops at the first rule returning true, so earlier rules
            // take precedence and later ones are not evaluated.
            _queryOptionsList = new List<IsReadOnlyFunc>()
            {
                IsTargetFeatureArinprfReadOnly,
                IsRetainedPropertyReadOnly,
                IsSymbolicOwnerDrvVariable,
                IsSymbolicOwnerSystemVariable,
                IsAcfViewPointEquivalentHiddenVariable,
                IsFunctionVarOutputPropertyReadOnly
            };
         }
        
        #endregion Protected

        #region Constructors

        public PropertyDescriptorVariableViewPoint(object inst, PropertyDescriptor baseDescriptor, string propertyName)
            : base(baseDescriptor, propertyName, null)
        {
            _vpInstance = inst;
            Initialization();
        }

        public PropertyDescriptorVariableViewPoint(object inst, PropertyDescriptor baseDescriptor, string propertyName, string displayName)
            : base(baseDescriptor, propertyName, displayName, null)
        {
            _vpInstance = inst;
            Initialization();
        }

        public PropertyDescriptorVariableViewPoint(object inst, PropertyDescriptor baseDescriptor, string propertyName, string displayName, string description)
            : base(baseDescriptor, propertyName, displayName, description, null)
        {
            _vpInstance = inst;
            Initialization();
        }

        public PropertyDescriptorVariableViewPoint(object inst, PropertyDescriptor baseDescriptor, string propertyName, string displayName, string description, string category)
            : base(baseDescriptor, propertyName, displayName, description, category)
        {
            _vpInstance = inst;
            Initialization();
        }

        /// <summary>
        /// The finalizer calls Dispose(false), which skips the disposing block, so finalization
        /// releases nothing here.
        /// </summary>
        ~PropertyDescriptorVariableViewPoint()
        {
            Dispose(false);
        }

        #endregion Constructors

        #region Fields

        private object _vpInstance;
        private IAcfElement _symbolicElementOwner;
        private bool? _forceBrowsable = default(bool?);
        private List<IsReadOnlyFunc> _queryOptionsList;
        #endregion Fields

        #region Properties

        IAcfElement AamElement {
            get {
                if (VpInstance == null) { return null; }
                // Assumes the instance implements IAcfViewpointProvider; a viewpoint that is not
                // an IAcfElement gives null.
                return (VpInstance as IAcfViewpointProvider).GetViewpoint(AcfViewpoint.Aam) as IAcfElement;
            }
        }

        IAcfElement SymbolicElementOwner {
            get {
                // A non-null owner is cached until SetViewPointInstance or Dispose clears it; a
                // null result is searched again on each access.
                _symbolicElementOwner = _symbolicElementOwner ?? GetOwnerSymbolicElement(VpInstance);
                return _symbolicElementOwner;
            }
        }

        bool IsDebugMode {
            get {
                // Without an owner or owner parent the debug lock does not apply.
                if (SymbolicElementOwner == null || SymbolicElementOwner.Parent == null) { return false; }
                return !ZalveLia.Acf.VsxBase.Utility.OnlineBehavior.IsElementEditable(SymbolicElementOwner.Parent);
            }
        }

        /// <summary>
        /// This property is used to force Browsable of the PropertyDescriptor
        /// </summary>
        public bool? ForceBrowsable
        {
            get
            {
                return _forceBrowsable;
            }
            set
            {
                _forceBrowsable = value;
            }
        }
              
        #endregion
        #region Query
        private static bool IsStatusControlerReadOnly(IAcfElement statusControler, IAcfElement acfViewPointEquivalent, string propertyName)
        {
            if (statusControler == null) { return false; }
            return !((statusControler.Status & AcfElementStatus.ReadAllowed) == AcfElementStatus.ReadAllowed);
        }

        /// <summary>
        /// Only the TextLogicalValue, TextPhysicalValue and Lock properties are affected, and only
        /// for a field inside a configuration whose Info is a target.
        /// </summary>
        private static bool IsTargetFeatureArinprfReadOnly(IAcfElement statusControler, IAcfElement acfViewPointEquivalent, object viewPoint, string propertyName)
        {
            bool rep = false;
            if (statusControler != null)
            {
                // The configuration is taken from the owner's thread elements; if none exists,
                // target stays null and the rule returns false.
                IIsa5Configuration configuration = statusControler.GetThreadElements<IIsa5Configuration>().FirstOrDefault();
                IIsa5Target target = configuration != null ? configuration.Info as IIsa5Target : null;

                switch (propertyName)
                {
                    case "TextLogicalValue":
                    case "TextPhysicalValue":
                    case "Lock":
                        if (target != null && acfViewPointEquivalent is IAcfField)
                        {
                            IAcfVariableCollectionProvider vp = acfViewPointEquivalent.GetThreadElements<IAcfVariableCollectionProvider>().FirstOrDefault();

                            // A field is considered only when its variable provider holds a
                            // variable named exactly CURRENT_VALUE of kind ImplicitLocalVariable.
                            IAcfVariable currentVal = vp == null ? null : vp.Variables.FirstOrDefault(v => v.Name.Equals("CURRENT_VALUE"));

                            if (currentVal != null && currentVal.Kind == AcfVariableKind.ImplicitLocalVariable)
                            {
                                // The result is the IsSupported flag of the ARINPRF target
                                // feature; if the target lists no such feature, FirstOrDefault
                                // yields false and the property stays editable.
                                rep = target.TargetFeatures.Where(feature => feature.Name.Equals(Isa5TargetFeatureDefinition.ARINPRF.ToString())).Select(feature => feature.IsSupported).FirstOrDefault();
                            }
                        }
                        break;
                }
            }
            
            return rep;
        }

        public static bool IsRetainedPropertyReadOnly(IAcfElement statusControler, IAcfElement acfViewPointEquivalent, object viewPoint = null, string propertyName = null)
        {
            if (statusControler != null)
            {
                // A null name matches too, so a caller without a name gets the IsRetained rule.
                if (propertyName == null || propertyName.Equals("IsRetained", StringComparison.OrdinalIgnoreCase))
                {
                    
                    bool isVarPublic = false; //is Var with PUBLIC attribute
                    bool isVarStructParentRetain = false; //is array or struct element child of a RetainApag Struct
        
                    if (acfViewPointEquivalent is IAcfVariable)
                    {                        
                        // When the Aam element is itself a variable, only the Public kind can make
                        // retain editable.
                        isVarPublic = (acfViewPointEquivalent as IAcfVariable).Kind == AcfVariableKind.Public;
                    }
                    else
                    {
                        bool allowFBInstanceRetain = false;
                        // Otherwise, retain on function block instances depends on a feature
                        // permission looked up in the library's CamId scope; access above ReadOnly
                        // enables it.
                        IAcfFeaturePermission fp = GetFeaturePermission(statusControler, "Support Retain For FB instances", GlobalFeatureMatrixScope.CamId);
                        if (fp != null  )
                        {
                            allowFBInstanceRetain = fp.AllowedPermissionAccess > AcfFeaturePermissionAccess.ReadOnly;
                        }
                        
                        // Even with the permission, only a viewpoint that is both a field and a
                        // variable is examined.
                        if (allowFBInstanceRetain && viewPoint is IAcfField)
                        {
                            IAcfVariable var = viewPoint as IAcfVariable; 
                            if (var != null)
                            {
                                isVarPublic = var.Kind == AcfVariableKind.Public;

                                if (statusControler is IAcfVariable)
                                {
                                    IAcfVariable statusVar = statusControler as IAcfVariable;
                                    if (statusVar.DataType.StandardDataType == AcfStandardDataType.Structure)
                                    {
                                        // Inside a Structure-typed owner, a FunctionOutput or
                                        // RetainBmc member is treated like a public one.
                                        isVarStructParentRetain = (var.Kind == AcfVariableKind.FunctionOutput) || (var.Kind == AcfVariableKind.RetainBmc);
                                    }
                                }
                            }
                        }
                    }

                    bool isInFunction  = statusControler.Parent is IAcfFunction;
                    // Example: a public variable whose owner sits in a program, not a function,
                    // returns false and stays editable; the same variable under a function returns
                    // true.
                    if (isVarPublic || isVarStructParentRetain) { return isInFunction; }
                  
                    // Any case not marked public or struct-retain keeps IsRetained read-only.
                    return true;
                }
            }
            return false ;
        }

        /// <summary>
        /// Checks whether a property of a function output argument is ReadOnly
        /// </summary>
        /// <param name="statusControler"></param>
        /// <param name="acfViewPointEquivalent"></param>
        /// <returns></returns>
        public static bool IsFunctionVarOutputPropertyReadOnly(IAcfElement statusControler, IAcfElement acfViewPointEquivalent, object viewPoint, string propertyName)
        {
            if (statusControler != null)
            {
                // Only these five names, compared case-insensitively, or a null name are covered;
                // other properties of a function output stay editable.
                if (propertyName == null || 
                    propertyName.Equals("Name", StringComparison.OrdinalIgnoreCase) || 
                    propertyName.Equals("TextInitialValue", StringComparison.OrdinalIgnoreCase) || 
                    propertyName.Equals("Direction", StringComparison.OrdinalIgnoreCase) ||
                    propertyName.Equals("Attribute", StringComparison.OrdinalIgnoreCase) ||
                    propertyName.Equals("UserAddress", StringComparison.OrdinalIgnoreCase))
                {

                    bool isFunctionVarOutput = acfViewPointEquivalent is IAcfVariable ? (acfViewPointEquivalent as IAcfVariable).Kind == AcfVariableKind.FunctionOutput : false;
                    bool isInFunction = statusControler.Parent is IAcfFunction;
                    // A function output is locked only when its owner's parent is a function;
                    // otherwise the rule falls through to false.
                    if (isFunctionVarOutput) { return isInFunction; }
                }
            }
            return false;
        }
        
        
        private static bool IsAcfViewPointEquivalentHiddenVariable(IAcfElement symbolicOwner, IAcfElement acfViewPointEquivalent, object viewPoint, string propertyName)
        {
            if (acfViewPointEquivalent == null) { return false; }
            // Equality is used here, not a flag test, so only a status exactly equal to Hidden
            // locks the property.
            return acfViewPointEquivalent.Status == AcfElementStatus.Hidden;
        }
        
        /// <summary>
        /// Checks whether the symbolic owner is a SYSTEM variable or an USER Response Variable.
        /// Only property Value (TextInitialValue) is editable
        /// </summary>
        /// <param name="symbolicOwner"></param>
        /// <param name="acfViewPointEquivalent"></param>
        /// <returns></returns>
        private static bool IsSymbolicOwnerSystemVariable(IAcfElement symbolicOwner, IAcfElement acfViewPointEquivalent, object viewPoint, string propertyName)
        {
            IAcfVariable variableOwner = symbolicOwner as IAcfVariable;
            // Every property of a SYSTEM variable is read-only unless the proxy case below says
            // otherwise.
            if (variableOwner != null && variableOwner.Kind == AcfVariableKind.SystemVariable)
            {
                //Is proxy isa5 variable
                if (variableOwner is IIsa5Proxy)
                {
                    IIsa5ResourceUserSystemVariable response = (variableOwner as IIsa5Proxy).Remote as IIsa5ResourceUserSystemVariable;
                    // For a proxy whose remote is a user system variable, TextInitialValue stays
                    // editable unless AccessRights is Read; propertyName is non-null here because
                    // IsReadOnly only runs rules for a non-empty Name.
                    if (response != null && propertyName.Equals("TextInitialValue")) { return variableOwner.AccessRights == AcfReadWriteAccess.Read; }//If mode is read only the value is readonly 
                }

                return true;
            }
            
            
           return false;
        }
        
        /// <summary>
        /// Checks whether the symbolic owner is a DRV variable. Only name and comment are editable
        /// </summary>
        /// <param name="symbolicOwner"></param>
        /// <param name="acfViewPointEquivalent"></param>
        /// <param name="viewPoint"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        private bool IsSymbolicOwnerDrvVariable(IAcfElement symbolicOwner, IAcfElement acfViewPointEquivalent, object viewPoint, string propertyName)
        {
            IAcfFeaturePermission fp = null; 
            // Only owners of variable kind Circuit count as DRV variables.
            bool isDrvVariable = symbolicOwner is IAcfVariable && (symbolicOwner as IAcfVariable).Kind == AcfVariableKind.Circuit;
            if (isDrvVariable)
            {
               // Only Name and Comment map to a feature; any other property gives null, so no
               // permission is looked up and the rule returns false.
               string featureName = GetDrvFeatureName(propertyName);
               fp = !string.IsNullOrEmpty(featureName) ? GetFeaturePermission(symbolicOwner, featureName, GlobalFeatureMatrixScope.General) : null;
            }
            
            if (fp == null) { return false; }
            // With a permission found, the property is locked when IsAllowed reports false.
            return !fp.IsAllowed();
        }
        /// <summary>
        /// Subclasses may override this to decide the debug lock for each property; by default it
        /// ignores the name.
        /// </summary>
        protected virtual bool IsReadOnlyDebug(string propertyName)
        {
            return IsDebugMode;
        }
        #endregion Query

        #region Override

        public override bool IsReadOnly
        {
            get
            {
                bool rep = base.IsReadOnly || IsReadOnlyDebug(Name);
                
                // Rules need an owner, an Aam element and a non-empty Name; otherwise only the
                // base and debug results decide.
                if (!rep && SymbolicElementOwner != null && AamElement != null && !string.IsNullOrEmpty(Name))
                {
                    foreach (var query in _queryOptionsList)
                    {
                        // The raw VpInstance is passed as the viewPoint argument, which
                        // IsRetainedPropertyReadOnly inspects for field and variable types.
                        rep |= query(SymbolicElementOwner, AamElement, VpInstance, Name);
                        if (rep) { break; }
                    }
                }

                return rep;
                
            }
        }
         
        /// <summary>
        /// If Is a browsable forced PropertyDiscriptor add/remove des BrowsableAttribute to the existing attribute list
        /// </summary>
        public override AttributeCollection Attributes
        {
            get
            {
                if (!_forceBrowsable.HasValue) { return base.Attributes; }

                var baseAttributeList = base.AttributeArray;
                List<Attribute> newAttributList = new List<Attribute>();
                foreach (var attrib in baseAttributeList)
                {
                    // Every BrowsableAttribute is dropped so the forced setting alone decides.
                    if (!(attrib is BrowsableAttribute)) { newAttributList.Add(attrib); }
                }

                // For true nothing is added, leaving the component model default of browsable; for
                // false an explicit Browsable(false) hides the property.
                if (!_forceBrowsable.Value) { newAttributList.Add(new BrowsableAttribute(false)); }
                return new AttributeCollection(newAttributList.ToArray());
            }
        }

        public override void SetValue(object component, object value)
        {
            //Disable the implicit set value process protection this way because we need to respect function argument icd
            base.BaseDescriptor.SetValue(component, value);
        }

        #endregion Override

        IAcfElement GetOwnerSymbolicElement(IAcfElement instance)
        {

            if (instance == null || instance.Parent == null || !(instance.Parent is IAcfVariable))
            {
                // Stop case: no parent or a non-variable parent, so this element's Aam viewpoint
                // becomes the owner.
                return instance == null ? null : (instance as IAcfViewpointProvider).GetViewpoint(AcfViewpoint.Aam) as IAcfElement;
            }
            else
            {
                // Climbs through nested variables; for example, a member of struct variable V
                // returns V's Aam viewpoint when V's parent is not a variable.
                return GetOwnerSymbolicElement(instance.Parent);
            }

            
        }

        /// <summary>
        /// Sets the view point instance
        /// </summary>
        /// <param name="vpInstance"></param>
        public void SetViewPointInstance(IAcfElement vpInstance)
        {
            _vpInstance = vpInstance;
            // Clearing the cache makes SymbolicElementOwner recompute from the new instance on
            // next access.
            _symbolicElementOwner = null;
        }

        #region ForceReadOnly //Nov-12-2014
        /// <summary>
        /// Maps a property name to the feature-matrix feature that grants editing it on a DRV
        /// variable; lookups are case-sensitive.
        /// </summary>
        Dictionary<string, string> _drvFeaturePermissionList = new Dictionary<string, string>()
        {
            { "Name" , "DRV Name Column" },
            { "Comment", "DRV Comment Column" }
        };
        
        private string GetDrvFeatureName(string propertyName)
        {
            // After Dispose the map is null, so no DRV feature is found and the DRV rule reports
            // editable.
            if (_drvFeaturePermissionList == null) { return null; }
            if (!_drvFeaturePermissionList.ContainsKey(propertyName)) { return null; }

            return _drvFeaturePermissionList[propertyName];

        }

        private static IAcfFeaturePermission GetFeaturePermission(IAcfElement symbolicOwner, string featureName, GlobalFeatureMatrixScope scope = GlobalFeatureMatrixScope.General)
        {
            IAcfFeaturePermission rep = null;

            // An empty key means no CamId library was found; the method then returns null without
            // touching the cache or the matrix.
            string key = MakeKey(symbolicOwner, featureName, scope);
            
            if (!string.IsNullOrEmpty(key))
            {
                // The cache is static and only ever added to here, so a permission built once for
                // a key is reused by every instance.
                if (_localFeatureCache.Keys.Contains(key)) { return _localFeatureCache[key]; }

                IAcfGlobalFeatureMatrix gfm = GetGlobalFeatureMatrix(symbolicOwner, scope);
                

                // The permission is built through the matrix's New overloads, from the package
                // feature identifier and name, with ReadWrite access.
                rep = gfm != null ? gfm.New(gfm.New(Isa5VsxFeatureDefinition.GuidIsa5VsxPkg, featureName), AcfFeaturePermissionAccess.ReadWrite) : null;
                if (rep != null) { _localFeatureCache.Add(key, rep); }
            }
            
            return rep;
        }

        private static string MakeKey(IAcfElement symbolicOwner, string featureName, GlobalFeatureMatrixScope scope)
        {
            string rep = string.Empty;

            // CamId keys combine the library CamId and the feature name, so the same feature is
            // cached separately for each library.
            if (scope == GlobalFeatureMatrixScope.CamId) {

                // A null owner throws here in CamId scope; General scope keys need no owner.
                if (symbolicOwner == null) { throw new NullReferenceException("symbolicOwner"); }
                    
                IIsa5Library library = symbolicOwner.GetThreadElements<IIsa5Library>().FirstOrDefault();
                if (library != null) { rep = library.CamId + " : " + featureName; }
            }
            else
            {
                // General scope keys are the bare feature name, so all owners share one cached
                // permission per feature.
                rep = featureName;
            }
            

            return rep;
        }
        private static Dictionary<string, IAcfFeaturePermission> _localFeatureCache = new Dictionary<string,IAcfFeaturePermission>();

        private static IAcfGlobalFeatureMatrix GetGlobalFeatureMatrix(IAcfElement symbolicOwner, GlobalFeatureMatrixScope scope = GlobalFeatureMatrixScope.General)
        {
            IAcfGlobalFeatureMatrix rep = null;
            
            // No library among the owner's thread elements means no matrix; the caller then gets a
            // null permission.
            IIsa5Library library = symbolicOwner.GetThreadElements<IIsa5Library>().FirstOrDefault();
            if (library == null) { return null; }

            // The matrix comes from the library acting as an IServiceProvider, requested by the
            // SAcfFeatureMatrix service type.
            IAcfFeatureMatrix fm = (library as IServiceProvider).GetService(typeof(SAcfFeatureMatrix)) as IAcfFeatureMatrix;
            if (fm != null)
            {
                switch (scope)
                {
                    case GlobalFeatureMatrixScope.CamId:
                        // CamId scope asks for the matrix bound to this library's CamId; General
                        // and any other value use the parameterless overload.
                        rep = fm.GetGlobalFeatureMatrix(library.CamId);
                        break;
                    case GlobalFeatureMatrixScope.General:
                    default:
                        rep = fm.GetGlobalFeatureMatrix();
                        break;
                    
                }
                
            }
            

            return rep;
        }
        
        /// <summary>
        /// Selects both how permission cache keys are built and which global feature matrix is
        /// asked.
        /// </summary>
        enum GlobalFeatureMatrixScope
        {
            General,
            CamId
        }
        #endregion ForceReadOnly

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposing clears the DRV map and cached state; the static permission cache is left
        /// untouched.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_drvFeaturePermissionList != null)
                {
                    _drvFeaturePermissionList.Clear();
                    _drvFeaturePermissionList = null;
                }

                _symbolicElementOwner = null;
                _vpInstance = null;
                // Resetting ForceBrowsable makes Attributes return the base attributes unchanged
                // again.
                _forceBrowsable = default(bool?);
                
            }
        }

    }
}
