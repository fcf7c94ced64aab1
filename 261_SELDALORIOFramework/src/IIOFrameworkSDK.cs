/*
 * Contracts for XAML-profile modules, which expose a profile path and feature pages, and for their
 * resource managers, which return localized strings by id and culture.
 */
using System.Collections.Generic;
using SELDALOR.MSP.ModuleProfileLoader.Base;
using SELDALOR.MSP.XamlConfig.Base;

namespace SELDALOR.IOFramework {
    public interface IXAMLIOModule :
        IIOModule,IIOModuleEx {
        string ModuleProfilePath { get; }

        List<IFeaturePageDef> FeaturePages { get; }
    }

    public interface IXAMLModuleResourceMgr:
        IModuleResourceMgr {
        string GetString(string id,
            System.Globalization.CultureInfo ci);

        IPkgResMgr GetPkgResManager();
    }
}
