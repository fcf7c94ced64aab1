/*
 * Serializable project identifier; construction is left entirely to AcfPersistId.
 */
using System;

namespace ZalveLia.Acf.ProjectType.Concrete
{
	[Serializable]
	public class AcfProjectId : AcfPersistId
	{
		public AcfProjectId() : base()
		{
			// Nothing ...
		}
	}
}
