/*
 * Keeps the monitoring of one cam project's variable instances in step with the project's online
 * status. Variables are collected first with AddVariable, and Init then hooks the status event and
 * applies the current status at once. While the session is running, one monitoring session covers
 * all simple values of the instances and each value gets its subscription. When the session stops
 * running, the subscriptions are cleared, monitoring is stopped and the instances are marked
 * offline.
 */
namespace ZalveLia.Workbench.DependencyTree.Model 
{
	using ZalveLia.Acf;
	using ZalveLia.Acf.Control.Imperative;
    using ZalveLia.Workbench.Controls.Monitoring;
    using System;
    using System.Collections.Generic;
    using System.Linq;
	using ZalveLia.Acf.Core.Authoring;
	using ZalveLia.Acf.Fieldbus.Monitor;
	
	public class OnlineProjectManagement
	{
        static public string CONTEXT_NAME_ID="DependencyTree";
        static public uint UPDATE_RATE = 100;

        private readonly IAcfCamProject _camProject;
        private readonly string _contextName;

        private readonly HashSet<VariableInstance> _instances = new HashSet<VariableInstance>();
        private IAcfMonitoringSession _monitoringSession;

        public OnlineProjectManagement(IAcfCamProject camProject, string contextNamePrefix)
        {
            _camProject = camProject;
            // The context name joins the prefix, a fixed text and the project's full name, so it
            // differs for each project full name within one tree.
            _contextName = contextNamePrefix + "CONTEXT_NAME_ID" + camProject.FullName;
        }

        public IAcfCamProject CamProject { get { return _camProject; } }
        public IAcfOnlineSession OnlineSession { get { return CamProject.OnlineSessionManager; } }
        public IEnumerable<VariableInstance> Instances { get { return _instances; } }

        /// <summary>
        /// Duplicates are ignored, since the instances are held in a set.
        /// </summary>
        public void AddVariable(VariableInstance variable)
        {
            if (!_instances.Contains(variable))
            {
                _instances.Add(variable);
            }
        }

        public string ContextName { get { return _contextName; } }
        public IAcfMonitoringSession MonitoringSession { get { return _monitoringSession; } private set { _monitoringSession = value; } }

        public void Init()
        {
            OnlineSession.StatusChange += OnlineSession_StatusChange;

            // Calling the handler directly applies the status the session already has, because no
            // status event may come if the session is already running.
            OnlineSession_StatusChange(OnlineSession, new EventArgs());
        }

        private void OnlineSession_StatusChange(object sender, EventArgs e)
        {
            if (OnlineSession.Status == Acf.Fieldbus.Monitor.AcfOnlineStatus.Running)
            {
                // A second Running notification while a session exists starts nothing new.
                if (MonitoringSession == null)
                {
                    // Create the monitor session
                    var simpleValues = Instances.SelectMany(i => i.SimpleValues).ToList();
                    // The accesses are taken from the same materialized list as the simple values,
                    // so subscription i below belongs to simple value i; this pairing relies on
                    // the session returning its subscriptions in access order.
                    var accesses = simpleValues.Select(s => s.VariableAccess).ToList();

                    MonitoringSession = this.CamProject.OnlineSessionManager.StartMonitoring(accesses, UPDATE_RATE, ContextName, false, false);

                    for (int i = 0; i < MonitoringSession.Subscriptions.Count; i++)
                    {
                        var sub = MonitoringSession.Subscriptions[i];
                        var simple = simpleValues[i];

                        simple.Subscription = sub;
                    }

                    foreach (var variable in Instances)
                    {
                        variable.IsOnline = true;
                    }
                }
            }
            else 
            {
                if (MonitoringSession != null)
                {
                    var simpleValues = Instances.SelectMany(i => i.SimpleValues).ToList();

                    foreach (var simple in simpleValues)
                    {
                        simple.Subscription = null;
                    }

                    this.CamProject.OnlineSessionManager.StopMonitoring(MonitoringSession);
                    MonitoringSession = null;

                    foreach (var variable in Instances)
                    {
                        variable.IsOnline = false;
                    }
                }
            }
        }
    }
}
