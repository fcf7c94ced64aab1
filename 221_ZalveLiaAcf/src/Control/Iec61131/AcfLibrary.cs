/*
 * Base library that lazily owns three collections, for POUs, data types and configurations, each
 * supplied by an abstract factory method. Every collection follows the same cycle. The first read
 * through its public property or its Get...Core method calls the factory and registers the result
 * with PostInitializeChild, and later reads return that instance. Dispose unsubscribes from it,
 * disposes it and clears it. The Create... methods obtain parts from CreatePart, keyed by
 * interface type. Public getters take SyncRoot, and the constructor passes EditLibrary as the edit
 * right.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.Acf.Control.Iec61131
{
    public abstract class AcfLibrary : AcfSymbolicElement, IAcf61131Library
    {
        /// <summary>
        /// These are protected so subclasses can reach the collections directly, but they stay null
        /// until first read through the Get...Core methods, so direct access must allow for null.
        /// </summary>
        protected IAcfCollection<IAcfPou> _pous;
        protected IAcfCollection<IAcfDataType> _dataTypes;
        protected IAcfCollection<IAcfConfiguration> _configurations;

        protected abstract IAcfCollection<IAcfPou> CreateInitialPous();
        protected abstract IAcfCollection<IAcfDataType> CreateInitialDataTypes();
        protected abstract IAcfCollection<IAcfConfiguration> CreateInitialConfigurations();

        protected AcfLibrary()
            : base(AcfControlFeatures.EditLibrary)
        { }

        /// <summary>
        /// Clears configurations first, then POUs, then data types; each reset skips a collection
        /// that was never built.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ResetConfigurations();
                ResetPous();
                ResetDataTypes();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Building this array calls all three getters at once, so every collection is created, in
        /// the order POUs, data types, configurations, as soon as this method runs and before the
        /// result is enumerated.
        /// </summary>
        protected override IEnumerable<IAcfCollection> GetCollectionsCore()
        {
            return base.GetCollectionsCore().Concat(
                new IAcfCollection[] {
                    GetPousCore(),
                    GetDataTypesCore(),
                    GetConfigurationsCore()
                });
        }

        /// <summary>
        /// The field is stored before PostInitializeChild runs, so a reentrant read during that
        /// call gets this same collection rather than a second one.
        /// </summary>
        IAcfCollection<IAcfPou> InitializePous()
        {
            _pous = this.CreateInitialPous();
            PostInitializeChild(_pous);
            return _pous;
        }

        /// <summary>
        /// Unsubscribes before disposing, then nulls the field so that a later GetPousCore builds a
        /// fresh collection instead of returning the disposed one.
        /// </summary>
        void ResetPous()
        {
            if (_pous != null)
            {
                UnsubscribeFromComponent(_pous);
                if (_pous is IDisposable)
                {
                    ((IDisposable)_pous).Dispose();
                }
                _pous = null;
            }
        }
        /// <summary>
        /// This is virtual so subclasses can supply a different source; the public Pous getter and
        /// GetCollectionsCore both go through it.
        /// </summary>
        protected virtual IAcfCollection<IAcfPou> GetPousCore()
        {
            return _pous ?? this.InitializePous();
        }

        IAcfCollection<IAcfDataType> InitializeDataTypes()
        {
            _dataTypes = this.CreateInitialDataTypes();
            PostInitializeChild(_dataTypes);
            return _dataTypes;
        }

        void ResetDataTypes()
        {
            if (_dataTypes != null)
            {
                UnsubscribeFromComponent(_dataTypes);
                if (_dataTypes is IDisposable)
                {
                    ((IDisposable)_dataTypes).Dispose();
                }
                _dataTypes = null;
            }
        }
        protected virtual IAcfCollection<IAcfDataType> GetDataTypesCore()
        {
            return _dataTypes ?? this.InitializeDataTypes();
        }

        IAcfCollection<IAcfConfiguration> InitializeConfigurations()
        {
            _configurations = this.CreateInitialConfigurations();
            PostInitializeChild(_configurations);
            return _configurations;
        }

        void ResetConfigurations()
        {
            if (_configurations != null)
            {
                UnsubscribeFromComponent(_configurations);
                if (_configurations is IDisposable)
                {
                    ((IDisposable)_configurations).Dispose();
                }
                _configurations = null;
            }
        }
        protected virtual IAcfCollection<IAcfConfiguration> GetConfigurationsCore()
        {
            return _configurations ?? this.InitializeConfigurations();
        }

        #region IAcf61131Library Members
        public IAcfCollection<IAcfPou> Pous
        {
            get
            {
                // The null check and lazy creation happen under SyncRoot, so concurrent first
                // reads create only one collection.
                lock (SyncRoot)
                {
                    return GetPousCore();
                }
            }
        }
        /// <summary>
        /// CreatePart is asked for an IAcfProgram. The cast throws InvalidCastException if the
        /// returned object does not implement that interface, and passes a null through unchanged.
        /// </summary>
        public IAcfProgram CreateProgram()
        {
            return (IAcfProgram)CreatePart(typeof(IAcfProgram));
        }
        public IAcfFunction CreateFunction()
        {
            return (IAcfFunction)CreatePart(typeof(IAcfFunction));
        }
        public IAcfFunctionBlock CreateFunctionBlock()
        {
            return (IAcfFunctionBlock)CreatePart(typeof(IAcfFunctionBlock));
        }


        public IAcfCollection<IAcfDataType> DataTypes
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetDataTypesCore();
                }
            }
        }

        /// <summary>
        /// The data type factories follow the same pattern, with one CreatePart call per type
        /// interface.
        /// </summary>
        public ZalveLia.Acf.Control.IAcfElementaryType CreateElementaryType()
        {
            return (ZalveLia.Acf.Control.IAcfElementaryType)CreatePart(typeof(ZalveLia.Acf.Control.IAcfElementaryType));
        }
 
        public ZalveLia.Acf.Control.IAcfArrayType CreateArrayType()
        {
            return (ZalveLia.Acf.Control.IAcfArrayType)CreatePart(typeof(ZalveLia.Acf.Control.IAcfArrayType));
        }

        public ZalveLia.Acf.Control.IAcfStringType CreateStringType()
        {
            return (ZalveLia.Acf.Control.IAcfStringType)CreatePart(typeof(ZalveLia.Acf.Control.IAcfStringType));
        }

        public ZalveLia.Acf.Control.IAcfStructureType CreateStructureType()
        {
            return (ZalveLia.Acf.Control.IAcfStructureType)CreatePart(typeof(ZalveLia.Acf.Control.IAcfStructureType));
        }

        public ZalveLia.Acf.Control.IAcfEnumType CreateEnumType()
        {
            return (ZalveLia.Acf.Control.IAcfEnumType)CreatePart(typeof(ZalveLia.Acf.Control.IAcfEnumType));
        }

        public ZalveLia.Acf.Control.IAcfPouInstanceType CreatePouInstanceType()
        {
            return (ZalveLia.Acf.Control.IAcfPouInstanceType)CreatePart(typeof(ZalveLia.Acf.Control.IAcfPouInstanceType));
        }


        public IAcfCollection<IAcfConfiguration> Configurations
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetConfigurationsCore();
                }
            }
        }

        /// <summary>
        /// This method only returns the part; it does not add it to the Configurations collection.
        /// </summary>
        public IAcfConfiguration CreateConfiguration()
        {
            return (IAcfConfiguration)CreatePart(typeof(IAcfConfiguration));
        }
        #endregion

        /// <summary>
        /// Both port methods do nothing by default, so a subclass that needs persistence must
        /// override them.
        /// </summary>
        public virtual void Serialize(IAcfCorePortArguments options)
        { }
        public virtual void Deserialize(IAcfCorePortArguments options)
        { }

        #region IAcfCorePort Members
        /// <summary>
        /// Throws NotImplementedException unless a subclass overrides it, and FileDefaultExtension
        /// behaves the same way.
        /// </summary>
        public virtual string FileDefaultName
        {
            get { throw new NotImplementedException(); }
        }

        public virtual string FileDefaultExtension
        {
            get { throw new NotImplementedException(); }
        }
        #endregion
    }
}
