/*
 * Abstract base that binds a data object to a guid fixed at construction. It declares what
 * subclasses must supply: connection, path id, lookup of changing data by path, write checks and
 * validation. Its internal constructor limits derivation to this assembly.
 */
using System;
using System.Collections.Generic;

using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.Core
{
	public abstract class DataManager : NodeCacheable, IDataManager
	{
		public Guid DataGuid { get; private set; }

		[System.Diagnostics.DebuggerStepThrough]
		internal DataManager(Guid primaryGuid)
			: base()
		{
			this.DataGuid = primaryGuid;
		}

		public abstract IConnection Connection { get; }

		public abstract string PathId { get; }

		public abstract bool TryGetChangingData(string pathId, out IChangingData changingData);

		public abstract Result CanWrite(IChangingData writable);

		public abstract void Validate<TData>(IValidateData<TData> element, IEnumerable<ValidateResponse<TData>> values);
	}
}
