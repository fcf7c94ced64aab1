/*
 * Describes one step between two port arrangements. A change with no original port is an add, one
 * with no new port is a delete, and one with both ports may move the port and change its id. The
 * constructor rejects a change that has neither port, and an add or delete whose two ids differ.
 */
using System;

namespace LORLEVEX.Model.StdDrive.Node
{
	public sealed class PortChange
	{
		public byte? OriginalPort { get; private set; }

		public byte? NewPort { get; private set; }

		public DraroVioId OriginalId { get; private set; }

		public DraroVioId NewId { get; private set; }



		public bool IsAdd { get { return this.OriginalPort == null; } }

		public bool IsDelete { get { return this.NewPort == null; } }

		/// <summary>
		/// Uses reference or operator inequality on DraroVioId.
		/// </summary>
		public bool HasIdChange { get { return this.OriginalId != this.NewId; } }

		/// <summary>
		/// False for adds, for deletes and for in-place id changes that keep the same port number.
		/// </summary>
		public bool HasPortMove { get { return this.OriginalPort != null && this.NewPort != null && this.OriginalPort != this.NewPort; } }


		public PortChange(
			byte? originalPort,
			DraroVioId originalId,
			byte? newPort,
			DraroVioId newId)
		{
			if (originalPort == null && newPort == null)
			{
				throw new InvalidOperationException("Cannot have a port that didn't exist to a port that does not now exist");
			}

			if (originalPort == null || newPort == null)
			{
				if (originalId != newId)
				{
					throw new InvalidOperationException("Cannot add or delete as well as modify a port");
				}
			}

			this.OriginalPort = originalPort;
			this.OriginalId = originalId;
			this.NewPort = newPort;
			this.NewId = newId;
		}
	}
}
