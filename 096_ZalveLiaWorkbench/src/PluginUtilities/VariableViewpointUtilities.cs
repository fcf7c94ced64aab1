/*
 * Works out which variable columns of the dictionary-editor grid the context does not support,
 * which ones are read-only, and which columns a grid options provider hides by default. Column
 * names come from the property descriptors of the variable list in the DictionaryEditor viewpoint.
 * Retain-related columns are marked unsupported for functions and function blocks, and every other
 * decision is left to FeatureMatrixUtils.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Iec61499;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Workbench.Aam.Dictionary;
using ZalveLia.Workbench.Internal.Dictionary;
using System.ComponentModel;

namespace ZalveLia.Workbench.PluginUtilities
{
    public static class VariableViewpointUtilities
    {
        /// <summary>
        /// Column names marked unsupported only when the context is a function block or a function;
        /// other contexts keep them.
        /// </summary>
        private static readonly List<string> _unsupportedFunctionAndFunctionBlockProperties = new List<string>
			{
				"IsRetained",
				"TextRetainFlags"
			};

        /// <summary>
        /// Throws on a null context. Both out lists start empty and stay empty unless the context
        /// is an IServiceProvider whose thread elements yield both a project and device info.
        /// </summary>
        public static void GetUnsupportedPropertiesFromFeatureMatrix(IAcfElement context, out List<string> columnNamesUnsupported, out List<string> columnNamesToReadOnly)
        {
            if (context == null)
            {
                throw new ArgumentNullException();
            }

            columnNamesUnsupported = new List<string>();
            columnNamesToReadOnly = new List<string>();

            IServiceProvider provider = context as IServiceProvider;
            List<string> columns = new List<string>();
            if (provider != null)
            {
                IAcfCamProject project = context.GetThreadElements<IAcfCamProject>().FirstOrDefault();

                // Device info is taken directly from the thread elements when present, otherwise
                // from the first device node's Info.
                IAcfDeviceInfo info = context.GetThreadElements<IAcfDeviceInfo>().FirstOrDefault();
                if (info == null)
                {
                    IAcfDeviceNode deviceNode = context.GetThreadElements<IAcfDeviceNode>().FirstOrDefault();
                    if (deviceNode != null)
                        info = deviceNode.Info;
                }

                if (info != null && project != null)
                {
                    // At this point the context must implement IAcfViewpointProvider; the direct
                    // cast throws InvalidCastException if it does not.
                    IAcfViewpointProvider viewPointProvider = (IAcfViewpointProvider)context;
                    IAcfVariableCollectionProvider variableCollectionProvider = viewPointProvider.GetViewpoint(AcfViewpoint.DictionaryEditor) as IAcfVariableCollectionProvider;
                    ITypedList iTypedList = (variableCollectionProvider != null) ? variableCollectionProvider.Variables as ITypedList : null;
                    // GetItemProperties(null) describes the list's items, and their property names
                    // become the column names. If any step of the chain yields null, columns stays
                    // empty and the feature-matrix queries receive an empty list.
                    PropertyDescriptorCollection pdc = (iTypedList != null) ? iTypedList.GetItemProperties(null) : null;
                    if (pdc != null)
                    {
                        int count = pdc.Count;
                        PropertyDescriptor[] pds = new PropertyDescriptor[count];
                        pdc.CopyTo(pds, 0);
                        columns = pds.Select(pd => pd.Name).ToList();
                    }

                    foreach (string columnName in columns)
                    {
                        // For example, IsRetained on a function block context is added to
                        // columnNamesUnsupported, while on any other context it is left for the
                        // feature matrix to judge.
                        if (_unsupportedFunctionAndFunctionBlockProperties.Contains(columnName))
                        {
                            if (context is IAcfFunctionBlock || context is IAcfFunction)
                            {
                                columnNamesUnsupported.Add(columnName);
                            }
                        }
                    }

                    columnNamesUnsupported.AddRange(FeatureMatrixUtils.GetUnsupportedPropertiesFromFeatureMatrix(context, columns));
                    // Replaces the empty read-only list created above instead of appending to it.
                    columnNamesToReadOnly = FeatureMatrixUtils.GetReadonlyPropertiesFromFeatureMatrix(context, columns);
                }
            }
        }

        /// <summary>
        /// Prefers IWbGridOptionsProvider2, the only interface that takes gridType, and falls back
        /// to IWbGridOptionsProvider. Each one counts only when its IsGridOptionsProvider is true.
        /// For example, an object that implements both with the flags false and true gets the
        /// older, grid-independent list. When neither applies, the result is an empty list.
        /// </summary>
        public static List<string> GetViewpointHiddenListOfColumns(object optionsProvider, WbGridType gridType)
        {
            IWbGridOptionsProvider2 optionsProvider2 = optionsProvider as IWbGridOptionsProvider2;
            if (optionsProvider2 != null && optionsProvider2.IsGridOptionsProvider)
            {
                return optionsProvider2.GetDefaultHiddenListOfColumns(gridType).ToList();
            }

            IWbGridOptionsProvider optionsProvider1 = optionsProvider as IWbGridOptionsProvider;
            if (optionsProvider1 != null && optionsProvider1.IsGridOptionsProvider)
            {
                return optionsProvider1.GetDefaultHiddenListOfColumns().ToList();
            }

            return new List<string>();
        }
    }
}
