using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using Imperative = ZalveLia.Acf.Control.Imperative;

namespace ZalveLia.Acf.Control.Imperative
{
	/// <summary>
	/// A collection of statements.
	/// </summary>
	public class AcfStatementCollection :
		AcfCollection<IAcfExpression>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AcfStatementCollection"/>
		/// class with default componenents.
		/// </summary>
		public AcfStatementCollection()
			: base(AcfControlFeatures.EditLanguageContainer, AcfControlFeatures.EditLanguageContainer)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AcfStatementCollection"/>
		/// class with the specified components.
		/// </summary>
		/// <param name="enumeration"></param>
		public AcfStatementCollection(IEnumerable<IAcfExpression> enumeration)
			: base(AcfControlFeatures.EditLanguageContainer, AcfControlFeatures.EditLanguageContainer, enumeration)
		{
		}

		protected override void InsertItemCore(int index, IAcfExpression item)
		{
			base.InsertItemCore(index, item);

			// Adjust power-flow
			AdjustPowerFlow(null);
		}

		/// <summary>
		/// Read the item before removal since the index no longer refers to it afterwards.
		/// </summary>
		protected override void RemoveItemCore(int index)
		{
			IAcfExpression item = this[index];

			base.RemoveItemCore(index);

			// The new first statement no longer has a predecessor to link to
			if ((index == 0) && (this.Count > 0) &&
				(item is IAcfPowerFlowStatement) && !(item is Ld.IAcfRung))
			{
				IAcfPowerFlowStatement next = this[0] as IAcfPowerFlowStatement;
				if ((next != null) && !(next is Ld.IAcfRung))
				{
					next.EN = null;
				}
			}
			
			// Detach item
			item.Parent = null;

			// Adjust power-flow
			AdjustPowerFlow(item as IAcfPowerFlowStatement);
		}

		/// <summary>
		/// A removed power-flow statement loses its EN link, then every neighbouring pair is
		/// relinked. With A, B, C, removing B makes C's EN point to A's ENO.
		/// </summary>
		void AdjustPowerFlow(IAcfPowerFlowStatement item)
		{
			// In case that the statemet is power-flow and its EN is connected
			if (item != null)
			{
				// Clear any constant value in the EN (rung or inline)
				item.EN = null;
			}


			// Link the EN of statements based on power-flow
			IAcfPowerFlowStatement prevStmt;
			IAcfPowerFlowStatement currStmt;
			for (int i = 1 ; i<this.Count ; i++)
			{
				prevStmt = this[i-1] as IAcfPowerFlowStatement;
				currStmt = this[i] as IAcfPowerFlowStatement;

				// Rungs keep their own EN; a link is made only when both neighbours are non-rung
				// power-flow statements.
				if ((prevStmt!=null) && (currStmt!=null) &&
					!(prevStmt is Ld.IAcfRung) &&
					!(currStmt is Ld.IAcfRung))
				{
					currStmt.EN = prevStmt.ENO;
				}
			}
		}
	}
}
