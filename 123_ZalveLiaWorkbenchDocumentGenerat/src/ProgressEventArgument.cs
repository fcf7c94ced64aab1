/*
 * Event data for generation progress: current count, total and message fixed at construction, plus
 * a settable Cancel flag.
 */
using System;

namespace ZalveLia.Workbench.DocumentGenerator.Internal
{
	public class ProgressEventArgument : EventArgs
	{
		private int _current;
		private int _total;
		private string _message;
		private bool _cancel;

		public ProgressEventArgument(int current, int total, string message)
		{
			_current = current;
			_total = total;
			_message = message;
		}

		public int Current => _current;

		public int Total => _total;

		public string Message => _message;

		/// <summary>
		/// Only writable member; it starts false because the constructor never sets it.
		/// </summary>
		public bool Cancel
		{
			get { return _cancel; }
			set { _cancel = value; }
		}
	}
}
