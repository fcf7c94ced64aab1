/*
 * Holds one parameter instance number as a freezable value. Equality, hashing and cloning all use
 * that one number. The setter is rejected once the value is frozen.
 */
using LORLEVEX.Utilities;
using System.Diagnostics;

namespace LORLEVEX.Model.DPI.FileGroups
{
	[DebuggerDisplay("{Number}")]
	public class FileGroupsDefinitionParameterData : FreezableBase
	{
		private ushort m_parameterInstance;

		public ushort ParameterInstance
		{
			[DebuggerStepThrough]
			get
			{
				return m_parameterInstance;
			}
			set
			{
				FailIfImmutable();
				m_parameterInstance = value;
			}
		}

		public override bool Equals(object obj)
		{
			FileGroupsDefinitionParameterData fileGroupsDefinitionParameterData = (obj as FileGroupsDefinitionParameterData);
			if (fileGroupsDefinitionParameterData.IsNull())
			{
				return false;
			}
			return ParameterInstance == fileGroupsDefinitionParameterData.ParameterInstance;
		}

		public override int GetHashCode()
		{
			// The hash is taken over a one-element int array that holds the instance number, which
			// is consistent with Equals.
			return IntHashAlgorithm.GetNextHashCode(0, new int[] { ParameterInstance });
		}

		public override IFreezable CloneUnfrozen()
		{
			return new FileGroupsDefinitionParameterData
			{
				ParameterInstance = ParameterInstance
			};
		}
	}
}
