/*
 * A minimal node with a fixed Guid and no name, description or image. It places modules into
 * sub-element slots and re-initializes all modules after each placement. Its other operations are
 * fixed results or do nothing.
 */
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

using System;
using System.Drawing;

namespace LORLEVEX.Model.Core
{/// <summary>
 /// A set of classes that provide a minimum working framework to build modules and modules data of
 /// different types.
 /// </summary>

    public class TempNode : Node
    {
        #region Constants

        /// <summary>
        /// Parsed in the constructor, so every TempNode, including clones, has the same node Guid.
        /// </summary>
        private const string s_TempNodeGuid = "565DEC0D-C6DB-4C3E-A573-60194EAB0A8D";

        #endregion Constants 

        #region Fields

        private Module m_myModuleA;

        #endregion Fields 

        #region Constructors

        public TempNode()
            : base(new System.Guid(s_TempNodeGuid))
        {
            this.ModuleId = new NativeTypeId();
        }

        /// <summary>
        /// Every call re-runs initialization of all modules, using a fresh token that is disposed
        /// afterward.
        /// </summary>
        public void SetModule(int index, Module module)
        {
            SubElements.SetAt(index, module);

            using (var token = new TaskToken())
            {
                InitAllModules(token);
            }

        }
        #endregion Constructors 

        #region Properties

        public override string Name
        {
            get { return string.Empty; }
        }

        protected override bool TryGetChangingDataOfSelf(string pathId, out IChangingData changingData)
        {
            changingData = null;
            return false;
        }

        public override System.Drawing.Image LargeImage
        {
            get { return null; }
        }

        /// <summary>
        /// The setter always uses slot 0. SetModule(0, ...) fills the same slot but leaves this
        /// field unchanged.
        /// </summary>
        public Module MyModuleA
        {
            get
            {
                return m_myModuleA;
            }
            set
            {
                m_myModuleA = value;
                SubElements.SetAt(0, m_myModuleA);

                using (var token = new TaskToken())
                {
                    InitAllModules(token);
                }
            }
        }

        public override string Description
        {
            get { return string.Empty; }
        }

        #endregion Properties 

        #region Methods

        /// <summary>
        /// Always false, so PushToModule throws ArgumentException whenever the target module's node
        /// is a TempNode.
        /// </summary>
        public override bool AreModulesCompatible(IModule module1, IModule module2)
        {
            return false;
        }

        protected override InitResult InitializeNode()
        {
                return new InitResult(Math2.Version0);
        }


        public override string GetPathToModule(IModule module)
        {
            return string.Empty;
        }

        /// <summary>
        /// Ignores the path and returns MyModuleA; the result is true only once that module is set.
        /// </summary>
        public override bool TryGetModule(string path, out IModule module)
        {
            module = this.MyModuleA;
            return module.IsNotNull();
        }

        protected override Result LoadConfigurationData(ModuleId id)
        {
            return Result.GetSuccessResult();
        }

        public override void UploadConfigData(TaskToken token)
        {
        }

        /// <summary>
        /// The clone is a new TempNode without any modules.
        /// </summary>
        protected internal override CacheableObject CloneWithoutData()
        {
            return new TempNode();
        }

        #region Module Data Operations

        public override void UploadModuleData(TaskToken token)
        {
        }

        #endregion
        #endregion Methods 
    }
}
