/*
 * Records which connection type and node creator type to instantiate, plus a guid and a path, so
 * that a node can be rebuilt later. Create captures these from a live connection. CreateNode makes
 * new instances from the stored types, opens the connection at the stored path and hands it to the
 * node creator. Equals and GetHashCode cover all four values, so instances can be compared or used
 * as keys.
 */
using System;

using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.Core
{
	public class ConnectionInfo
	{
		internal TypeInfo ConnectionType { get; private set; }

		internal TypeInfo NodeCreatorType { get; private set; }

		internal Guid ConnectionGuid { get; private set; }

		public string ConnectionPath { get; private set; }

		/// <summary>
		/// Casts the stored object's Data to NodeCreator, so a different type there throws
		/// InvalidCastException.
		/// </summary>
		public NodeCreator GetNodeCreator()
		{
			return (NodeCreator)NodeCreatorType.GetObject().Data;
		}

		public ConnectionInfo(TypeInfo connectionInfo, TypeInfo nodeCreatorInfo, Guid connectionGuid, string connectionPath)
		{
			Guard.ArgumentNotNull(connectionInfo, "connectionInfo");
			Guard.ArgumentNotNull(nodeCreatorInfo, "nodeCreatorInfo");
			Guard.ArgumentNotNull(connectionPath, "connectionPath");

			this.ConnectionType = connectionInfo;
			this.NodeCreatorType = nodeCreatorInfo;
			this.ConnectionGuid = connectionGuid;
			this.ConnectionPath = connectionPath;
		}

		/// <summary>
		/// The properties are only set by the constructor, so this returns a copy with only the
		/// path changed and leaves this instance as it was.
		/// </summary>
		public ConnectionInfo ChangePath(string newPath)
		{
			return new ConnectionInfo(this.ConnectionType, this.NodeCreatorType, this.ConnectionGuid, newPath);
		}

		/// <summary>
		/// Returns null for an offline connection, so callers must handle a null result.
		/// </summary>
		public static ConnectionInfo Create(IConnection connection, NodeCreator nodeCreator)
		{
			if (connection.IsOffline())
				return null; // no node for offline connection

			return new ConnectionInfo(new TypeInfo(connection.GetType()),
									  new TypeInfo(nodeCreator.GetType()),
									  connection.PrimaryConnectionType,
									  connection.ConnectionPath);
		}

		/// <summary>
		/// Any failure disposes the connection and rethrows. This covers a missing connection or
		/// creator, Open throwing, or the creator throwing. On success the open connection is
		/// handed to the node creator and not disposed here.
		/// </summary>
		public INode CreateNode(TaskToken token, Action<INode> nodeInitialized)
		{
			IConnection connection = ConnectionType.GetObject().GetIfValid(token) as IConnection;
			try
			{
				NodeCreator nodeCreator = NodeCreatorType.GetObject().GetIfValid(token) as NodeCreator;
				if (connection.IsNull() || nodeCreator.IsNull())
					throw new Exception("Bad data specified for Node");

				connection.Open(this.ConnectionPath);

				return nodeCreator.CreateNode(token, connection, this.ConnectionGuid, nodeInitialized);
			}
			catch
			{
				connection?.Dispose();
				throw;
			}
		}

		public override bool Equals(object obj)
		{
			// The as-cast yields null for a non-ConnectionInfo object, so the check below returns
			// false for both that and null.
			ConnectionInfo info = obj as ConnectionInfo;

			if (info.IsNull())
				return false;

			// The path comparison uses string.Equals, so it is ordinal and case-sensitive.
			return (this.ConnectionType.Equals(info.ConnectionType) && this.NodeCreatorType.Equals(info.NodeCreatorType) &&
					this.ConnectionGuid.Equals(info.ConnectionGuid) && this.ConnectionPath.Equals(info.ConnectionPath));
		}

		public override int GetHashCode()
		{
			return IntHashAlgorithm.GetHashCode(this.ConnectionType, this.NodeCreatorType, this.ConnectionGuid, this.ConnectionPath);
		}
	}
}
