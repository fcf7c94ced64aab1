using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Collections.Generic;

using EnvDTE;

using LORLEVEX.Utilities;
using LORLEVEX.OperationComponents;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns;
using LORLEVEX.Framework.API;
using LORLEVEX.Utilities.WPF;
using System.Windows;
using Microsoft.VisualStudio.Shell;

namespace SELDALOR.DeviceManager
{
	/// <summary>
	/// Helper Class the is used to store all the RADeviceNode of the project and provide services that stem from the project scope.
	/// </summary>
	[Serializable]
	public class ProjectOwnedRADeviceNodes : ISerializable
	{
		#region fields
		List<RADeviceNodeInfo> m_raviceNodes = new List<RADeviceNodeInfo>();
		List<string> m_deviceNodeUniqueNames = new List<string>();

		Dictionary<string, Guid> m_imageGuids = new Dictionary<string, Guid>();
		#endregion

		#region constructors

		public ProjectOwnedRADeviceNodes()
		{
		}

		/// <summary>
		/// Nothing is restored, so a deserialized instance starts with empty node, name and image
		/// lists.
		/// </summary>
		protected ProjectOwnedRADeviceNodes(SerializationInfo info, StreamingContext context)
		{
		}
		#endregion

		#region properties

		public List<RADeviceNodeInfo> RADeviceNodes
		{
			get
			{
				return m_raviceNodes;
			}
		}

		public List<string> RADeviceNodeUniqueNames
		{
			get
			{
				return m_deviceNodeUniqueNames;
			}
		}

		public Dictionary<string, Guid> ImageGuids 
		{ 
			get 
			{
				return m_imageGuids; 
			} 
		}
		#endregion

		#region methods
		bool AddUniqueName(string uniqueName)
		{
			if (!RADeviceNodeUniqueNames.Contains(uniqueName))
			{
				RADeviceNodeUniqueNames.Add(uniqueName);
				return true;
			}

			return false;
		}

		public string GetUniqueName(string name)
		{
			var cnt = 1;

			// Candidates run name_1, name_2 and so on; with "PLC_1" and "PLC_2" already taken,
			// "PLC" yields "PLC_3".
			var defaultText = name + "_";

			var uniqueName = defaultText + cnt;	

			while(RADeviceNodeUniqueNames.Contains(uniqueName))
			{
				cnt++;
				uniqueName = defaultText + cnt;		
			}

			// The chosen name is registered here, so a second call with the same name returns the
			// next number rather than the same one.
			AddUniqueName(uniqueName);

			return uniqueName;
		}

		#region License On Copy
		/// <summary>
		/// An unused name comes back unchanged and is not registered; only a generated copy name is
		/// added to the list.
		/// </summary>
		public string GetUniqueCopyName(string name)
		{
			if(!RADeviceNodeUniqueNames.Contains(name))
			{
				return name;
			}

			// First tries the single-copy form, then the numbered form starting at 2, so the
			// second copy of a name gets number 2.
			var defaultText = Resources.CopyOf0;
			var cnt = 2;
			var uniqueName = string.Format(CultureInfo.CurrentCulture, defaultText, name);

			while (RADeviceNodeUniqueNames.Contains(uniqueName))
			{
				var templateString = Resources.Copy0Of1;
				uniqueName = string.Format(CultureInfo.CurrentCulture, templateString, cnt, name);
				cnt++;
			}

			AddUniqueName(uniqueName);
			return uniqueName;
		}
		#endregion
		/// <summary>
		/// Collects addresses from every display node that exposes network settings; nodes without
		/// them are skipped.
		/// </summary>
		public List<NodeAddress> GetNodeAddresses()
		{
			var nodeAddresses = new List<NodeAddress>();
			foreach(var nodeInfo in RADeviceNodes)
			{
				var netSet = nodeInfo.DisplayNode as INetworkSettings;
				if(netSet != null)
				{
					try
					{
						nodeAddresses.AddRange(netSet.GetNodeAddresses());
					}
					catch(Exception exc)
					{
						// A failure on one node shows a message and goes on with the rest, so the
						// result can be partial.
						var result = new Result(exc.ToString(), Resources.CantGetNodeAddresses, String.Empty);
						var msg = new ErrorMessage(result);
						BasicMessageHelper.ShowMessageBox(msg);
					}
				}
			}

			return nodeAddresses;
		}

		public void AppendUniqueName(string name)
		{
			AddUniqueName(name);
		}

		/// <summary>
		/// Returns false when newName is already taken by another node; oldName is then kept and
		/// registered again.
		/// </summary>
		public bool TryUpdateUniqueName(string oldName, string newName)
		{
			bool returnValue = true;
			if(RADeviceNodeUniqueNames.Contains(oldName))
			{
				RADeviceNodeUniqueNames.Remove(oldName);

				// Checked after oldName is removed, so renaming a node to its own current name
				// still succeeds.
				if (RADeviceNodeUniqueNames.Contains(newName))
				{
					newName = oldName;
					returnValue = false;
				}
			}
			
			// Runs even when oldName was never registered, so newName is added without any
			// duplicate check in that case.
			AddUniqueName(newName);
			
			return returnValue;
		}

		/// <summary>
		/// Updates the name with the new name
		/// </summary>
		/// <param name="oldName"></param>
		/// <param name="newName"></param>
		public void UpdateUniqueName(string oldName, string newName)
		{
			if(RADeviceNodeUniqueNames.Contains(oldName))
			{
				RADeviceNodeUniqueNames.Remove(oldName);
			}
			// Unlike TryUpdateUniqueName, a clash with an existing name is not reported;
			// AddUniqueName just leaves the single entry.
			AddUniqueName(newName);
		}

		/// <summary>
		/// Removes the device.
		/// </summary>
		/// <param name="info">The info.</param>
		public void RemoveDevice(RADeviceNodeInfo info)
		{
			RADeviceNodes.Remove(info);
			// The node is removed by reference while its name is removed by value; a renamed node
			// must have updated the name list first.
			RADeviceNodeUniqueNames.Remove(info.Name);
		}

		/// <summary>
		/// Adds the RA device node.
		/// </summary>
		/// <param name="defaultText">The default text.</param>
		/// <returns></returns>
		public RADeviceNodeInfo AddRADeviceNode(string defaultText)
		{
			RADeviceNodeInfo info = new RADeviceNodeInfo(this);

			int cnt = 1;

			var name = defaultText + cnt;
			while (HasCustomInfo(name))
			{
				cnt++;
				name = defaultText + cnt;
			}

			info.Name = name;
			
			RADeviceNodes.Add(info);

			return info;
		}

		/// <summary>
		/// Determines whether the specified name has custom info.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns>
		///   <c>true</c> if the specified name has custom info; otherwise, <c>false</c>.
		/// </returns>
		public bool HasCustomInfo(string name)
		{
			foreach (var info in m_raviceNodes)
			{
				if (info.Name == name)
				{
					return true;
				}
			}

			return false;
		}
		#endregion

		#region ISerializable Members
		/// <summary>
		/// Populates the serialization info; nothing is stored.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="context">The context.</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
		}

		#endregion
	}
}
