/*
 * Holds the list of per-item definition records. Cloning copies each item unfrozen, and freezing
 * locks the list and every item in it.
 */
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.StatusEvent
{
	/// <summary>
	/// Information read at refresh of the drive configuration from the descriptor files. Immutable.
	/// </summary>
	public class StatusEventDefinitionData : RecordInfo
	{
		private IList<StatusEventDefinitionItemData> m_items = new List<StatusEventDefinitionItemData>();
		public IList<StatusEventDefinitionItemData> Items { get { return m_items; } }

		public override bool Equals(RecordInfo obj, RecordTypes recordType)
		{
			// The exact type must match, and items are compared in order only when the Database
			// flag is set.
			if (obj.IsNull() || GetType() != obj.GetType())
			{
				return false;
			}

			var other = (StatusEventDefinitionData)obj;

			bool isTheSame = true;
			if (recordType.HasFlag(RecordTypes.Database))
			{
				isTheSame = isTheSame && Items.SequenceEqual(other.Items);
			}

			return isTheSame;
		}

		public override int GetHashCode()
		{
			return IntHashAlgorithm.GetSequenceHash(Items);
		}

		protected override RecordInfo CloneUnfrozenOverride()
		{
			var clone = new StatusEventDefinitionData();
			clone.Items.AddRange(Items.Select(a => (StatusEventDefinitionItemData)a.CloneUnfrozen()));
			return clone;
		}

		protected override void OnFrozen()
		{
			// The list is wrapped read-only first, then each item is frozen in turn.
			m_items = m_items.AsReadOnly();
			m_items.ForEach(a => { a.Freeze(); });
		}
	}
}
