/*
 * Translates between catalog XML and the ParametersCatalogData held by an IDsiParametersClass.
 * GetCatalogData(XmlNode) builds the data from XML, SetCatalogData stores it on a target, and
 * GetCatalogData(Object) reads it back.
 */
using System;
using System.Xml;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DSI.Parameters
{
    internal class ParametersCatalogAdapter : ICatalogAdapter
    {
        #region ICatalogAdapter Implementation

        public void SetCatalogData(Object auxData, Object target)
        {
            ((IDsiParametersClass)target).CatalogData = (ParametersCatalogData)auxData;
        }

        public Object GetCatalogData(XmlNode sourceData)
        {
            ParametersCatalogData data = new ParametersCatalogData();
            
            // Any direct child named HideHidden turns the flag on. With no such child the flag
            // stays as the constructor left it.
            foreach (XmlNode subNode in sourceData)
            {
                if(subNode.Name == "HideHidden")
                {
                    data.HideHidden = true;
                }
            }

            return data;
        }

        public Object GetCatalogData(Object target)
        {
            return ((IDsiParametersClass)target).CatalogData;
        }

        #endregion
    }
}
