/*
 * Exposes package resource loading as an exported loader in the ResourceLoaderFactory category;
 * each call builds a new PkgResMgr that reads its files at once.
 */
using SELDALOR.MSP.XamlConfig.Base;
using SELDALOR.VersionControlFramework;
using System;

namespace SELDALOR.MSP.XamlConfig.ResourceLoader
{
    [FileLoaderExport(Name = "PkgResourceLoader v1.0", Version = "1.0", Category = "ResourceLoaderFactory")]
    public class PkgResourceLoader : IPkgResourceLoader, IFileLoader
    {
        public IPkgResMgr LoadPkgResource(string file)
        {
            return new PkgResMgr(file);
        }
    }
}
