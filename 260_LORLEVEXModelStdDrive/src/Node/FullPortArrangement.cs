/*
 * Models a drive node's numbered ports, each mapped to a DraroVioId, with an optional primary and
 * connected port. It can also hold the arrangement it came from and the PortChange list between
 * the two. An instance is built in one of three ways: from a plain dictionary, by diffing an old
 * and a new arrangement, or by applying a change list to an old arrangement. All setters are
 * private, so an instance stays as built. Helper methods reverse the transition, drop or extract
 * the old side, and map an old port number to its new id.
 */
using LORLEVEX.Model.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.StdDrive.Node
{
	public sealed class FullPortArrangement : IEquatable<FullPortArrangement>
	{
		public byte? PrimaryPort { get; private set; }

		public byte? ConnectedPort { get; private set; }

		public ReadOnlySortedList<byte, DraroVioId> Ports { get; private set; }

		public byte? OldPrimaryPort { get; private set; }

		public byte? OldConnectedPort { get; private set; }

		public ReadOnlySortedList<byte, DraroVioId> OldPorts { get; private set; }

		public IReadOnlyList<PortChange> Changes { get; private set; }

		/// <summary>
		/// Arrangements built from a dictionary, or through GetWithoutOldData or GetEmpty, have
		/// neither changes nor old ports, so they report false.
		/// </summary>
		public bool HasFullUpdate
		{
			get
			{
				if (this.Changes.Count > 0)
				{
					return true;
				}

				if (this.OldPorts.Count > 0)
				{
					return true;
				}

				return false;
			}
		}


		private FullPortArrangement()
		{ }

		/// <summary>
		/// An empty dictionary with both ports null is valid. {1:A, 2:B} with primary 1 and
		/// connected null is also valid, but the same set with primary null throws. The dictionary
		/// is copied into a new SortedList, so later edits to it don't reach this arrangement.
		/// </summary>
		public FullPortArrangement(IDictionary<byte, DraroVioId> ports, byte? primaryPort, byte? connectedPort)
		{
			if (ports.IsNull())
			{
				throw new ArgumentNullException("ports");
			}

			if (primaryPort != null && !ports.ContainsKey(primaryPort.Value))
			{
				throw new ArgumentOutOfRangeException("primaryPort", "primary port must exist in the port set");
			}

			if (connectedPort != null && !ports.ContainsKey(connectedPort.Value))
			{
				throw new ArgumentOutOfRangeException("connectedPort", "connected port must exist in the collection of ports, or be -1");
			}

			if (ports.Values.Contains((DraroVioId)null))
			{
				throw new ArgumentNullException("ports_value", "all ports must have a value");
			}

			if (primaryPort == null && ports.Count > 0)
			{
				throw new ArgumentOutOfRangeException("primaryPort", "primary port must exist if any port exists");
			}

			this.PrimaryPort = primaryPort;
			this.ConnectedPort = connectedPort;
			this.Ports = new ReadOnlySortedList<byte, DraroVioId>(new SortedList<byte, DraroVioId>(ports));
			this.OldPorts = new ReadOnlySortedList<byte, DraroVioId>(new SortedList<byte, DraroVioId>());
			this.Changes = new List<PortChange>().AsReadOnly();
		}

		/// <summary>
		/// Diffs two arrangements. With old {1:A, 2:B} and new {2:B', 3:C}, where B' is compatible
		/// with B, the changes are: delete 1:A, change port 2 from B to B', and add 3:C. If B' were
		/// incompatible, port 2 would instead produce a delete of B and an add of B'.
		/// </summary>
		public FullPortArrangement(FullPortArrangement oldArrangement, FullPortArrangement newArrangement, IStdDriveNodeUtility helper)
		{
			Guard.ArgumentNotNull(oldArrangement, "oldArrangement");
			Guard.ArgumentNotNull(newArrangement, "newArrangement");
			Guard.ArgumentNotNull(helper, "helper");

			this.OldPrimaryPort = oldArrangement.PrimaryPort;
			this.OldConnectedPort = oldArrangement.ConnectedPort;
			this.OldPorts = oldArrangement.Ports;

			this.PrimaryPort = newArrangement.PrimaryPort;
			this.ConnectedPort = newArrangement.ConnectedPort;
			this.Ports = newArrangement.Ports;

			var changes = new List<PortChange>();

			foreach (var oldPort in oldArrangement.Ports)
			{
				DraroVioId newId;
				if (!newArrangement.Ports.TryGetValue(oldPort.Key, out newId))
				{
					// A delete keeps the same id on both sides, which is what PortChange requires
					// for deletes.
					changes.Add(new PortChange(oldPort.Key, oldPort.Value, null, oldPort.Value));
					continue;
				}

				// Uses reference or operator equality on DraroVioId, so an equal but distinct
				// instance still goes through the compatibility check.
				if (newId == oldPort.Value)
				{
					continue;
				}

				if (helper.AreIdsCompatible(newId, oldPort.Value))
				{
					changes.Add(new PortChange(oldPort.Key, oldPort.Value, oldPort.Key, newId));
				}
				else
				{
					changes.Add(new PortChange(oldPort.Key, oldPort.Value, null, oldPort.Value));
				}
			}

			foreach (var newPort in newArrangement.Ports)
			{
				DraroVioId oldId;
				if (!oldArrangement.Ports.TryGetValue(newPort.Key, out oldId))
				{
					changes.Add(new PortChange(null, newPort.Value, newPort.Key, newPort.Value));
					continue;
				}

				if (newPort.Value == oldId)
				{
					continue;
				}

				// A compatible replacement was already recorded as an in-place change by the first
				// loop.
				if (helper.AreIdsCompatible(newPort.Value, oldId))
				{
					continue;
				}

				changes.Add(new PortChange(null, newPort.Value, newPort.Key, newPort.Value));
			}

			this.Changes = changes.AsReadOnly();
		}

		/// <summary>
		/// Checks that every change's original port and id match the old arrangement, then applies
		/// the changes in a fixed order: deletes, then moves, then adds. All moved ports are
		/// removed before any is added back, so a swap such as 1→2 and 2→1 doesn't collide;
		/// SortedList.Add throws on a key that is already taken. An in-place id change goes through
		/// the move path with the same port number.
		/// </summary>
		public FullPortArrangement(FullPortArrangement oldArrangement, byte? primaryPort, byte? connectedPort, IEnumerable<PortChange> changes)
		{
			Guard.ArgumentNotNull(oldArrangement, "oldArrangement");
			Guard.ArgumentNotNull(changes, "changes");

			this.OldPrimaryPort = oldArrangement.PrimaryPort;
			this.OldConnectedPort = oldArrangement.ConnectedPort;
			this.OldPorts = oldArrangement.Ports;
			this.Changes = changes.ToList().AsReadOnly();

			foreach (var change in this.Changes)
			{
				if (change.IsNull())
				{
					throw new ArgumentNullException("changes_value");
				}

				if (change.OriginalPort != null)
				{
					DraroVioId oldId;
					if (!this.OldPorts.TryGetValue(change.OriginalPort.Value, out oldId))
					{
						throw new InvalidOperationException("Cannot move or delete a port that did not exist");
					}

					if (change.OriginalId != oldId)
					{
						throw new InvalidOperationException("Change from port ID does not match old ID");
					}
				}
			}

			this.PrimaryPort = primaryPort;
			this.ConnectedPort = connectedPort;

			var ports = new SortedList<byte, DraroVioId>();
			ports.AddRange(oldArrangement.Ports);

			foreach (var deleted in this.Changes.Where(a => a.IsDelete))
			{
				ports.Remove(deleted.OriginalPort.Value);
			}

			var moved = new List<Tuple<byte, DraroVioId>>();
			foreach (var change in this.Changes.Where(a => a.OriginalPort != null && a.NewPort != null))
			{
				moved.Add(new Tuple<byte, DraroVioId>(change.NewPort.Value, change.NewId));
				ports.Remove(change.OriginalPort.Value);
			}

			foreach (var move in moved)
			{
				ports.Add(move.Item1, move.Item2);
			}

			foreach (var added in this.Changes.Where(a => a.IsAdd))
			{
				ports.Add(added.NewPort.Value, added.NewId);
			}

			// Primary and connected ports are checked against the resulting port set, not the old
			// one.
			if (this.PrimaryPort != null && !ports.ContainsKey(this.PrimaryPort.Value))
			{
				throw new ArgumentOutOfRangeException("primaryModule", "primary module must exist in the new port set");
			}

			if (this.ConnectedPort != null && !ports.ContainsKey(this.ConnectedPort.Value))
			{
				throw new ArgumentOutOfRangeException("connectedPort", "connected port must exist in the new collection of ports, or be null");
			}

			this.Ports = new ReadOnlySortedList<byte, DraroVioId>(ports);
		}


		/// <summary>
		/// object.Equals deals with nulls on either side before it calls the Equals override.
		/// </summary>
		public static bool operator ==(FullPortArrangement first, FullPortArrangement second)
		{
			return object.Equals(first, second);
		}

		public static bool operator !=(FullPortArrangement first, FullPortArrangement second)
		{
			return !object.Equals(first, second);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as FullPortArrangement);
		}

		public override int GetHashCode()
		{
			return IntHashAlgorithm.GetHashCode(new object[]
			{
				this.PrimaryPort,
				this.ConnectedPort,
				IntHashAlgorithm.GetSequenceHash(this.Ports.Select(a => IntHashAlgorithm.GetHashCode(new int[] { a.Key, a.Value.GetHashCode() }))),
				this.OldPrimaryPort,
				this.OldConnectedPort,
				IntHashAlgorithm.GetSequenceHash(this.OldPorts.Select(a => IntHashAlgorithm.GetHashCode(new int[] { a.Key, a.Value.GetHashCode() })))
			});
		}

		/// <summary>
		/// Compares the four port numbers and the current Ports sequence; OldPorts and Changes are
		/// not compared, although GetHashCode includes OldPorts.
		/// </summary>
		public bool Equals(FullPortArrangement other)
		{
			if (other.IsNull())
			{
				return false;
			}

			if (this.PrimaryPort != other.PrimaryPort
				|| this.ConnectedPort != other.ConnectedPort
				|| this.OldPrimaryPort != other.OldPrimaryPort
				|| this.OldConnectedPort != other.OldConnectedPort)
			{
				return false;
			}

			return this.Ports.SequenceEqual2(other.Ports, (a, b) => a.Key == b.Key && a.Value.Equals(b.Value));
		}


		/// <summary>
		/// Keeps only the current side; OldPrimaryPort and OldConnectedPort stay at their null
		/// default.
		/// </summary>
		public FullPortArrangement GetWithoutOldData()
		{
			return new FullPortArrangement()
			{
				PrimaryPort = this.PrimaryPort,
				ConnectedPort = this.ConnectedPort,
				Ports = this.Ports,
				OldPorts = new ReadOnlySortedList<byte, DraroVioId>(new SortedList<byte, DraroVioId>()),
				Changes = new List<PortChange>().AsReadOnly()
			};
		}

		public static FullPortArrangement GetEmpty()
		{
			return new FullPortArrangement()
			{
				PrimaryPort = null,
				ConnectedPort = null,
				Ports = new ReadOnlySortedList<byte, DraroVioId>(new SortedList<byte, DraroVioId>()),
				OldPrimaryPort = null,
				OldConnectedPort = null,
				OldPorts = new ReadOnlySortedList<byte, DraroVioId>(new SortedList<byte, DraroVioId>()),
				Changes = new List<PortChange>().AsReadOnly()
			};
		}

		/// <summary>
		/// Swaps the two sides and flips each change, so the delete (1, A, null, A) becomes the add
		/// (null, A, 1, A). Each flipped change goes through the PortChange constructor again.
		/// </summary>
		public FullPortArrangement GetReverse()
		{
			var reverse = new FullPortArrangement();
			reverse.Ports = this.OldPorts;
			reverse.PrimaryPort = this.OldPrimaryPort;
			reverse.ConnectedPort = this.OldConnectedPort;
			reverse.OldPorts = this.Ports;
			reverse.OldPrimaryPort = this.PrimaryPort;
			reverse.OldConnectedPort = this.ConnectedPort;

			var changes = new List<PortChange>();
			foreach (var change in this.Changes)
			{
				changes.Add(new PortChange(change.NewPort, change.NewId, change.OriginalPort, change.OriginalId));
			}

			reverse.Changes = changes.AsReadOnly();
			return reverse;
		}

		/// <summary>
		/// Compares the old side of this transition with the current side of the given arrangement;
		/// ports are compared as key/value pairs in sorted order.
		/// </summary>
		public bool StartsAtArrangement(FullPortArrangement oldArrangement)
		{
			return this.OldPrimaryPort == oldArrangement.PrimaryPort
				&& this.OldConnectedPort == oldArrangement.ConnectedPort
				&& this.OldPorts.SequenceEqual(oldArrangement.Ports);
		}

		public FullPortArrangement GetStartingArrangement()
		{
			return new FullPortArrangement()
			{
				PrimaryPort = this.OldPrimaryPort,
				ConnectedPort = this.OldConnectedPort,
				Ports = this.OldPorts,
				OldPrimaryPort = null,
				OldConnectedPort = null,
				OldPorts = new ReadOnlySortedList<byte, DraroVioId>(new SortedList<byte, DraroVioId>()),
				Changes = new List<PortChange>().AsReadOnly()
			};
		}

		/// <summary>
		/// Returns false only when the port was not in OldPorts. A port with no change keeps its
		/// old id, and the first change found for that port supplies the new id. A deleted port
		/// also returns its old id, because a delete carries the same id on both sides.
		/// </summary>
		public bool TryGetNewIdForOldPort(byte oldPortNumber, out DraroVioId newId)
		{
			newId = null;

			DraroVioId oldId;
			if (!this.OldPorts.TryGetValue(oldPortNumber, out oldId))
			{
				return false;
			}

			var change = this.Changes.FirstOrDefault(a => a.OriginalPort == oldPortNumber);
			if (change.IsNotNull())
			{
				newId = change.NewId;
				return true;
			}

			newId = oldId;
			return true;
		}
	}
}
