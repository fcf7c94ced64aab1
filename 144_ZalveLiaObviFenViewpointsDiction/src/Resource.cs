/*
 * Wraps an AAM resource so the dictionary editor sees it as an IEC 61131 resource. Name, comment,
 * debug flag, full name and groups pass straight through to the wrapped resource. Variables are
 * exposed as a separate dictionary-editor viewpoint collection, built on first access and kept in
 * step with the AAM variables by a collection sync. Tasks and programs come back as new empty
 * collections, access paths are not supported, and the AAM viewpoint returns the wrapped resource
 * itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using  ZalveLia.Acf;
using  ZalveLia.Acf.Control;
using  ZalveLia.Acf.Control.Iec61131;
using  ZalveLia.Acf.Core.Authoring;
using  ZalveLia.ObviFen.Control.Iec61131;
using  ZalveLia.ObviFen.ComponentModel;
using  ZalveLia.ObviFen.Globalization;
using  ZalveLia.ObviFen.Viewpoints.Dictionary.Utilities;
using  ZalveLia.Workbench.Aam.Dictionary;

namespace  ZalveLia.ObviFen.Viewpoints.Dictionary
{
    /// <summary>
    /// Resource class that sit between the Dictionary and the internal Resource from ZalveLia AAM  
    /// 
    /// Resource class that sit between the DicEditor and AAM
    /// The viewpoint collection Variables and the reference source (ZalveLia.Aam.Resource cannot
    /// be directly bound at Dic because Aam is a child collection of the Resource part.
    /// Also, resource program
    /// are not visible at Dicionary (use IOFolder instead).
    /// </summary>
    public class Resource: ServiceProviderElement,
        IAcf61131Resource
    {
        #region Fields

        protected readonly IIsa5Resource _resource;
        private VariableCollectionBase _variables;
        private readonly Isa5CollectionSync _variablesSync;

        #endregion

        #region Constructors

        /// <summary>
        /// The wrapped resource is also used as this element's alternate service provider, so
        /// viewpoint collection services come from the AAM side; a non-null resource that does not
        /// implement IServiceProvider makes the cast throw.
        /// </summary>
        public Resource( IIsa5Resource resource) :
            base()
        {
            // The sync object is created here with neither source nor target; InitializeVariables
            // wires both when Variables is first read.
            _variablesSync = new ViewpointCollectionSync(AcfViewpoint.DictionaryEditor);

            _resource = resource;
            // use AAM as service provider for handling viewpoint collection 
            AlternateServiceProvider = (IServiceProvider)resource;
        }

        #endregion

        #region ServiceProviderElement

        protected override IEnumerable<string> GetHiddenVariables()
        {
            // Reading Variables here builds the viewpoint collection if it does not exist yet.
            // Status is a flag set, so a variable whose status combines Hidden with other flags
            // still counts as hidden; null entries are skipped.
            return Variables.Where((variable) => variable != null &&
                ((variable.Status & AcfElementStatus.Hidden) == AcfElementStatus.Hidden))
                .Select((variable) => variable.Name);
        }
        #endregion

        #region AcfElement

        protected override Dictionary<IWbGridFilterTree, WbGridType> GridFilters
        {
            get {
                // The common variable grid filters are set again on every read, before the base
                // dictionary is returned.
                SetCommonVariableGridFilters();
                return base.GridFilters;
            }
        }


        protected override bool HasViewpointCore(Guid viewpoint)
        {
            // Only these two viewpoints are reported as available; any other GUID is not.
            return viewpoint == AcfViewpoint.DictionaryEditor || viewpoint == AcfViewpoint.Aam;
        }

        protected override object GetViewpointCore(Guid viewpoint)
        {   
            // The AAM viewpoint hands back the wrapped resource itself; the dictionary editor
            // viewpoint falls through to the base implementation.
            if (viewpoint == AcfViewpoint.Aam)
                return _resource;

            return base.GetViewpointCore(viewpoint);
        }

        protected override string GetCommentCore()
        {
            return _resource.Comment;
        }

        protected override void SetCommentCore(string comment)
        {
            // A null comment is stored on the AAM resource as an empty string.
            if (comment == null)
                comment = string.Empty;

            _resource.Comment = comment;
        }
        #endregion


	    #region internal implementation
        /// <summary>
        /// Always store the viewpoint collection as member
        /// </summary>
        private VariableCollectionBase InitializeVariables()
        {
            // use derived collection with synchronization
            _variables = FactoryUtilities.
                GetViewpointCollectionFromFactory<VariableCollectionBase>
                (this, AcfViewpoint.DictionaryEditor);

            // The new collection is tied to the AAM collection before it is filled. Each AAM
            // variable is then added through its dictionary-editor viewpoint in enumeration order,
            // so both collections list the same variables in the same positions.
            _variables.SubscribeToHomologousCollection(_resource.Variables);

            foreach (IAcfVariable variable in _resource.Variables)
            {
                // item viewpoint collection should have been created, in the same order as the homolog
                _variables.Add((IAcfVariable)variable.GetViewpoint(AcfViewpoint.DictionaryEditor));
            }

            // Post-initialization runs only once the collection is filled. The sync is wired last:
            // its source wraps the AAM variables in the AAM viewpoint, and its target is the new
            // collection.
            this.PostInitializeChild(_variables);

            // sync fom aam to dict viewpoint collection
            _variablesSync.Source = new ViewpointCollectionSync(_resource.Variables, _variablesSync, AcfViewpoint.Aam, true);

            _variablesSync.Target = _variables;

            return _variables;
        }
        #endregion

        #region IAcf61131Resource

        public bool IsGeneratingDebugInfo
        {
            get { return _resource.IsGeneratingDebugInfo; }
            set { _resource.IsGeneratingDebugInfo = value; }
        }

        public IAcfCollection<IAcfVariable> Variables
        {
            // The first read builds and stores the collection; later reads return the stored one.
            get { return _variables ?? InitializeVariables(); }
        }

        public IAcfVariable CreateVariable()
        {
            // The variable is created on the AAM resource, and the caller gets its
            // dictionary-editor viewpoint rather than the AAM object.
            return (IAcfVariable)_resource.CreateVariable().GetViewpoint(AcfViewpoint.DictionaryEditor);
        }

        public IAcfAccessPath CreateAccessPath()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Each read returns a new empty collection, so items added to it are not kept on the
        /// resource; the same holds for Programs.
        /// </summary>
        IAcfCollection<IAcfTask> IAcfTaskCollectionProvider.Tasks
        {
            get { return new AcfCollection<IAcfTask>(); }
        }

        IAcfCollection<IAcfResourceProgram> IAcfResourceProgramCollectionProvider.Programs
        {
            get { return new AcfCollection<IAcfResourceProgram>(); }
        }

        public string Name
        {
            get { return _resource.Name; }
            set { _resource.Name = value; }
        }

        public string FullName
        {
            get { return _resource.FullName; }
        }

        public IAcfCollection<IAcfGroup> Groups
        {
            get { return _resource.Groups; }
        }

        public IEnumerable GetTypeValues(Type type)
        {
            // AcfVariableKind is checked first, so its values come from
            // GetAcfVariableKindValuesForGlobal rather than Enum.GetValues. Other enums yield all
            // their values, and non-enum types yield an empty sequence.
            if (type == typeof(AcfVariableKind))
                return VariableKindProvider.GetAcfVariableKindValuesForGlobal();

            if (type.IsEnum)
                return Enum.GetValues(type);

            return Enumerable.Empty<object>();
        }
        #endregion
    }
}
