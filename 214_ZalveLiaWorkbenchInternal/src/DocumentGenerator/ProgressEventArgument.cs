/*
 * Carries one progress report: current step, total and message are fixed by the constructor, and
 * only Cancel can change afterwards.
 */
using System;

namespace ZalveLia.Workbench.Internal.DocumentGenerator
{
	public class ProgressEventArgument : EventArgs
	{
		private int _current = 0;
		private int _total = 0;
		private string _message;
		private bool _cancel = false;

		/// <summary>
		/// Values are stored unchecked, so current may exceed total, and zero or negative totals
		/// are accepted.
		/// </summary>
		public ProgressEventArgument(int current, int total, string message)
		{
			this._current = current;
			this._total = total;
			this._message = message;
		}
		public int Current
		{
			get { return _current; }
		}
		public int Total
		{
			get { return _total; }
		}
		public string Message
		{
			get { return _message; }
		}
		public bool Cancel
		{
			get { return _cancel; }
			set { _cancel = value; }
		}
	}
}
