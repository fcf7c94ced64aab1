/*
 * Attribute holding one integer index, set by its constructor and exposed read-only.
 */
using System;

namespace PF755ProfileWizard
{
	public class DisplayIndexAttribute : Attribute
	{
		private int m_index;
		
		public DisplayIndexAttribute(int index)
		{
			m_index = index;
		}
		
		public int Index
		{
			get { return m_index; }
		}
	}
}
