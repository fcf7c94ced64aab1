/*
 * Splits a set of variable instances by the cam project they belong to, keeps one monitoring
 * manager per project, and starts each manager only after every instance has been assigned.
 */
namespace ZalveLia.Workbench.DependencyTree.Model
{
	using ZalveLia.Acf.Core.Authoring;
	using ZalveLia.Acf.DeviceManagement;
	using ZalveLia.Acf.Fieldbus.Monitor;
	using ZalveLia.Workbench.Controls.Monitoring;
	using System.Collections.Generic;
	using System.Linq;

	public class OnlineManagement
	{
		public OnlineManagement(IEnumerable<VariableInstance> variables, string contextNamePrefix)
		{
			_contextNamePrefix = contextNamePrefix;
			foreach (var v in variables)
			{
				// Each variable must have a cam project among its thread elements, because First
				// throws when there is none.
				var camProject = v.Variable.GetThreadElements<IAcfCamProject>().First();

				if (!_onlineSessionManager.ContainsKey(camProject))
				{
					_onlineSessionManager[camProject] = new OnlineProjectManagement(camProject, _contextNamePrefix);
				}

				var onlineManagement = _onlineSessionManager[camProject];
				onlineManagement.AddVariable(v);

			}
			// Init runs only after all variables are added, because it may start monitoring at
			// once with the instances gathered so far.
			foreach (var m in _onlineSessionManager.Values)
			{
				m.Init();
			}
		}

		private readonly string _contextNamePrefix;

		#region OnlineSession
		private readonly Dictionary<IAcfCamProject, OnlineProjectManagement> _onlineSessionManager = new Dictionary<IAcfCamProject, OnlineProjectManagement>();

		public string ContextNamePrefix { get { return _contextNamePrefix; } }
		#endregion
	}
}
