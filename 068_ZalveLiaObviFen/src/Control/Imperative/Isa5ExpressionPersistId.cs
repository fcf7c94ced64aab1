/*
 * Identifies an expression by the column and line of its text location, optionally inside the id
 * of its enclosing language container. CreateExpressionPersistId builds such an id from a live
 * expression. BindStatement goes the other way, tracing the container's statements and returning
 * the first expression at the same position. The position can also be read as one 64-bit number, a
 * pair of integers, or debug text.
 */
using System;
using System.Collections.Generic;
using ZalveLia.ObviFen.Control.Imperative.Ld;
using System.Linq;
using ZalveLia.ObviFen.Control.Imperative;
using ZalveLia.Acf;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
namespace ZalveLia.ObviFen.Control.Imperative
{
	/// <summary>
	/// Represents a statement's persistent identifier containing its text buffer location (its line and column) that uniquely identify it.
	/// </summary>
	[Serializable]
	public class Isa5ExpressionPersistId : Isa5StatementPersistId, IAcfExpressionPersistId
	{
		private readonly int _textBufferColumn;
		private readonly int _textBufferLine;
		public Isa5ExpressionPersistId(IAcfLanguageContainerPersistId outerPersistId, int column, int line) : base(outerPersistId)
		{
			this._textBufferColumn = column;
			this._textBufferLine = line;
		}
		public override IAcfElement BindStatement(IAcfLanguageContainer languageContainer)
		{
			if (languageContainer == null)
			{
				return null;
			}
			// Binding yields null when there is no container, no tracer service, or no matching
			// expression. Every traced expression must implement the text location provider, or
			// the cast throws.
			IIsa5StatementTracer isa5StatementTracer = languageContainer.GetService(typeof(IIsa5StatementTracer)) as IIsa5StatementTracer;
			if (isa5StatementTracer == null)
			{
				return null;
			}
			IEnumerable<IAcfExpression> source = isa5StatementTracer.Trace(languageContainer).OfType<IAcfExpression>();
			return source.FirstOrDefault((IAcfExpression statement) => ((IAcfTextBufferLocationPartProvider)statement).TextBufferLocation.TextBufferColumn == this._textBufferColumn && ((IAcfTextBufferLocationPartProvider)statement).TextBufferLocation.TextBufferLine == this._textBufferLine);
		}
		public override string ToString()
		{
			return string.Format("{0}Expression[REF:{1}, {2}]", (base.OuterLanguageContainerPersistId != null) ? string.Format("{0} + ", base.OuterLanguageContainerPersistId) : string.Empty, this._textBufferColumn, this._textBufferLine);
		}
		public override long ToInt64()
		{
			return (long)this._textBufferLine << 32 | (long)this._textBufferColumn;
		}
		public static Isa5ExpressionPersistId CreateExpressionPersistId(IAcfExpression expression)
		{
			var acfLanguageContainerPersist = (from container in ((IAcfElement)expression).GetThreadElements<IAcfLanguageContainer>()
			select container).FirstOrDefault<IAcfLanguageContainer>();
			IAcfLanguageContainerPersistId acfLanguageContainerPersistId = acfLanguageContainerPersist != null ? (IAcfLanguageContainerPersistId)((IAcfElement)acfLanguageContainerPersist).Id : null;
			return new Isa5ExpressionPersistId(acfLanguageContainerPersistId, ((IAcfTextBufferLocationPartProvider)expression).TextBufferLocation.TextBufferColumn, ((IAcfTextBufferLocationPartProvider)expression).TextBufferLocation.TextBufferLine);
		}
		/// <summary>
		/// Column is the left value and line the right, matching the constructor order.
		/// </summary>
		public void ToInt32Pair(out int leftIdentifier, out int rightIdentifier)
		{
			leftIdentifier = this._textBufferColumn;
			rightIdentifier = this._textBufferLine;
		}
	}
}
