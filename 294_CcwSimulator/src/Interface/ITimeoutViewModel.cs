/*
 * Declares a single OnTimeout event with plain EventArgs.
 */
using System;

namespace Ccw.Simulator.Interface
{
	public interface ITimeoutViewModel
	{
		event EventHandler OnTimeout;
	}
}
