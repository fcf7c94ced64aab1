/*
 * Exception subclass adding nothing beyond the base parameterless and message constructors.
 */
using System;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
	internal class SearchPathSyncException : Exception
	{
		public SearchPathSyncException()
		{
		}

		public SearchPathSyncException(string message)
			: base(message)
		{
		}
	}
}
