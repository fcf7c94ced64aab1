using System.Collections.Generic;

using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.ComponentModel
{
	/// <summary>
	/// Read/Write access provider.
	/// This static class provides useful read/write access items to be used as lists of values in
	/// property grid.
	/// </summary>
	public static class ReadWriteAccessProvider
	{
		/// <summary>
		/// Gets the read/write access available for all variables.
		/// </summary>
		/// <returns></returns>
		public static IEnumerable<AcfReadWriteAccess> GetAcfVariableWriteAccess()
		{
			yield return AcfReadWriteAccess.Input;
			yield return AcfReadWriteAccess.InputOutput;
			yield return AcfReadWriteAccess.Output;
		}

		/// <summary>
		/// Gets the read/write access available for input variables.
		/// </summary>
		/// <returns></returns>
		public static IEnumerable<AcfReadWriteAccess> GetAcfVariableWriteAccessForInput()
		{
			yield return AcfReadWriteAccess.Input;
		}

		/// <summary>
		/// Gets the read/write access available for output variables.
		/// </summary>
		/// <returns></returns>
		public static IEnumerable<AcfReadWriteAccess> GetAcfVariableWriteAccessForOutput()
		{
			yield return AcfReadWriteAccess.InputOutput;
			yield return AcfReadWriteAccess.Output;
		}

		/// <summary>
		/// Gets the default variable access.
		/// </summary>
		/// <returns></returns>
		public static AcfReadWriteAccess GetDefaultVariableAccess()
		{
			return AcfReadWriteAccess.InputOutput;
		}

		/// <summary>
		/// Gets the default variable access for input variable.
		/// </summary>
		/// <returns></returns>
		public static AcfReadWriteAccess GetDefaultVariableAccessForInput()
		{
			return AcfReadWriteAccess.Input;
		}

		/// <summary>
		/// Gets the default variable access for output variable.
		/// </summary>
		/// <returns></returns>
		public static AcfReadWriteAccess GetDefaultVariableAccessForOutput()
		{
			return AcfReadWriteAccess.InputOutput;
		}

    /// <summary>
    /// Gets read & write access descriptor.
    /// </summary>
    /// <returns>string values for all properties.</returns>
    public static IEnumerable<KeyValuePair<object, string>> GetStringValues()
		{
			yield return new KeyValuePair<object, string>(AcfReadWriteAccess.Input, Viewpoints_Dictionary.Read);
			yield return new KeyValuePair<object, string>(AcfReadWriteAccess.Output, Viewpoints_Dictionary.Write);
			yield return new KeyValuePair<object, string>(AcfReadWriteAccess.InputOutput, Viewpoints_Dictionary.ReadWrite);
		}
	}
}
