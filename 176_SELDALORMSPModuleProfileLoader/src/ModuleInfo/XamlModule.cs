/*
 * Module built by the XAML loader: the shared sections plus its feature page definitions and a
 * product description ID taken per type node.
 */
using System.Collections.Generic;
using SELDALOR.MSP.ModuleProfileLoader.Base;
using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;

namespace SELDALOR.MSP.ModuleProfileLoader.ModuleInfo
{
    class XamlModule : ModuleBase, IXamlModule
    {
        #region Constructors

        #endregion

        #region properties

        public List<IFeaturePageDef> FeaturePages { get; internal set; }
        public string ProductDescriptionId { get; internal set; }

        #endregion
    }
}
