using System;
using System.Runtime.CompilerServices;

namespace LORLEVEX.Utilities
{
	public static class EventHandlerExtensions
	{
		/// <summary>
		/// Avoid shortcommings of MSDN pattern recomendation, as well as mitigate a race condition:
		/// http://blogs.msdn.com/b/ericlippert/archive/2009/04/29/events-and-races
		/// so rather than:
		/// 
		/// if (myevent != null)
		/// {
		/// 	myevent(new myeventargs());
		/// }
		/// 
		/// use:
		/// 
		/// myevent.raiseevent(new myeventargs());
		/// 
		/// http://stackoverflow.com/questions/803534/c-having-to-check-for-null-before-event-invocation-can-be-avoided
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="handler"></param>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[System.Diagnostics.DebuggerStepThrough]
		public static void RaiseEvent<T>(this EventHandler<T> handler, object sender, T e)
		{
			// Because this is an extension method, calling it on a null event is allowed and does
			// nothing.
			if (handler != null)
			{
				// Calls the delegate passed in as an argument, so an unsubscribe on another thread
				// cannot make it null between the check and the call.
				handler(sender, e);
			}
		}
	}
}
