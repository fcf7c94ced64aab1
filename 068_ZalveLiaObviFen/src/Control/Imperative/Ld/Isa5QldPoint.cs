/*
 * Point whose coordinates live in a text buffer location: X is the column and Y the line, read and
 * written straight through to that location. Every instance returns the same hash code, so
 * equality rests on comparing Pt.
 */
using System;
using System.Drawing;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;

namespace ZalveLia.ObviFen.Control.Imperative.Ld
{
	public class Isa5QldPoint : AcfElement, IAcfPoint
	{
		private readonly static int HashCode = typeof(IAcfPoint).GetHashCode();
		
		private IAcfTextBufferLocationPart _location;

		public Isa5QldPoint(IAcfTextBufferLocationPart location)
		{
			if ((object) location == null)
			{
				throw new ArgumentNullException("location");
			}
			_location = location;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			// Objects with another hash code are unequal at once. Objects with an equal hash fall
			// through to the Pt comparison.
			if (obj.GetHashCode() != GetHashCode())
			{
				return false;
			}
			return Equals(obj as IAcfPoint);
		}

		public override int GetHashCode()
		{
			return HashCode;
		}

		public Point Pt
		{
			get
			{
				return new Point(_location.TextBufferColumn, _location.TextBufferLine);
			}
			set
			{
				_location.TextBufferColumn = value.X;
				_location.TextBufferLine = value.Y;
			}
		}

		public bool Equals(IAcfPoint other)
		{
			if (other == null)
			{
				return false;
			}
			return other.Pt == Pt;
		}
	}
}
