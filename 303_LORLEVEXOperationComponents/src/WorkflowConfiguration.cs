/*
 * Holds the base and configured nodes of a workflow, along with its cancel setting and workflow
 * info. Setting a non-null configured node builds a DeviceConfiguration, which loads the device
 * helpers from the operations catalog for a module id and raises DeviceConfigurationInitialized.
 * Helpers are initialized lazily, the first time a lookup returns them. Close disposes the
 * workflow info values, replaces the info object and closes helpers that implement IClosable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents
{
    public class DeviceConfiguration
    {
        private List<IDeviceConfiguration> m_configurationHelpers;
        private IWorkflowConfiguration m_workflowConfiguration;

        public DeviceConfiguration(IWorkflowConfiguration workflowConfiguration)
        {
            m_workflowConfiguration = workflowConfiguration;
            Response<List<IDeviceConfiguration>> helpers =
                OperationsCatalog.GetHelpers(ObjectCatalog.Default, GetModuleId(), m_workflowConfiguration);
            // A failed catalog lookup throws here, so a DeviceConfiguration always holds a helper
            // list.
            helpers.Result.ThrowIfNotSuccess();
            m_configurationHelpers = helpers.Data;
        }

        /// <summary>
        /// A TempNode base takes its module id from the configured node; any other base uses its
        /// own id.
        /// </summary>
        private ModuleId GetModuleId()
        {
            if (m_workflowConfiguration.BaseNode is TempNode)
            {
                return ((IModuleNode) m_workflowConfiguration.ConfiguredNode).ModuleId;
            }

            return ((IModuleNode) m_workflowConfiguration.BaseNode).ModuleId;
        }

        public void AddAdditionalConfigurationHelpers(IList<IDeviceConfiguration> configurationHelpers)
        {
            m_configurationHelpers.AddRange(configurationHelpers);
        }

        /// <summary>
        /// Every matching helper is initialized if it has not been yet. The loop does not stop at
        /// the first match, so with several matches the last one is returned; with none, default(T)
        /// is returned.
        /// </summary>
        public T GetDeviceConfiguration<T>() where T : IDeviceConfiguration
        {
            T result = default (T);
            foreach (IDeviceConfiguration helper in m_configurationHelpers)
            {
                if (helper is T)
                {
                    result = (T)helper;
                    if (helper.InitializeResult.InitAmount == InitializedAmount.None)
                    {
                        helper.Initialize(m_workflowConfiguration);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Runs lazily: a helper is initialized only when enumeration reaches it.
        /// </summary>
        public IEnumerable<T> GetAllDeviceConfiguration<T>() where T : IDeviceConfiguration
        {
            foreach (var helper in m_configurationHelpers.OfType<T>())
            {
                if (helper.InitializeResult.InitAmount == InitializedAmount.None)
                {
                    helper.Initialize(m_workflowConfiguration);
                }

                yield return helper;
            }
        }

        internal void Close()
        {
            foreach (IDeviceConfiguration helper in m_configurationHelpers)
            {
                if (helper is IClosable)
                {
                    ((IClosable) helper).Close();
                }
            }
        }
    }

    public class WorkflowConfiguration : IWorkflowConfiguration
    {
        private INode m_configuredNode;

        public event EventHandler<EventArgs> DeviceConfigurationInitialized;

        public INode BaseNode { get; }

        public INode ConfiguredNode
        {
            get { return m_configuredNode; }
            // Assigning null keeps the previous DeviceConfiguration; only a non-null node builds a
            // new one.
            set
            {
                m_configuredNode = value;
                if (value.IsNotNull())
                {
                    DeviceConfiguration = new DeviceConfiguration(this);
                    DeviceConfigurationInitialized?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public DeviceConfiguration DeviceConfiguration { get; private set; }

        public CancelInformation CancelInfo { get; set; } = CancelInformation.SafeCancel;

        public WorkflowInfo WorkflowInfo { get; private set; } = new WorkflowInfo();

        public WorkflowConfiguration(INode baseNode, INode configuredNode = null)
        {
            BaseNode = baseNode;
            // A null configured node leaves DeviceConfiguration null until one is assigned.
            ConfiguredNode = configuredNode;
        }

        /// <summary>
        /// A new WorkflowInfo replaces the disposed one, so later steps start with an empty value
        /// set.
        /// </summary>
        public virtual void Close()
        {
            WorkflowInfo.Dispose();
            WorkflowInfo = new WorkflowInfo();
            DeviceConfiguration?.Close();
        }
    }
}
