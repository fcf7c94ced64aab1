/*
 * Represents a data type that is undefined. Its name comes from a resource string and cannot be
 * changed, every instance equals every other and all share one hash. It reports an Undefined
 * standard type, zero memory length, read-only access and no complex structure. Each read of
 * InitialValue builds a new empty elementary value, and writes are dropped. The CRC is computed
 * over the CRC source with its outer parentheses stripped, so (Undefined) is hashed as Undefined.
 */
namespace ZalveLia.ObviFen.Control
{
	using ZalveLia.Acf;
	using ZalveLia.Acf.Control;
	using ZalveLia.Acf.Core.Authoring;
	using ZalveLia.ObviFen;
	using ZalveLia.ObviFen.Control;
	using ZalveLia.ObviFen.Globalization;

	internal class Isa5UndefinedDataType : AcfSymbolicElement, IAcfDataType, IIsa5CRC
	{
		public Isa5UndefinedDataType()
		{
		}

		protected override string GetNameCore()
		{
			return Control.UndefinedDataType;
		}

		protected override void SetNameCore(string newName)
		{
		}

		public override bool Equals(object obj)
		{
			if(obj is Isa5UndefinedDataType)
			{
				return true;
			}

			return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			return GetType().GetHashCode();
		}

		public bool IsComplexType
		{
			get
			{
				return false;
			}
		}


		public AcfStandardDataType StandardDataType
		{
			get
			{
				return AcfStandardDataType.Undefined;
			}
			set
			{
			}
		}

		public int MemoryLength
		{
			get
			{
				return 0;
			}
		}

		public AcfReadWriteAccess AccessRights
		{
			get
			{
				return AcfReadWriteAccess.ReadOnly;
			}
		}

		public IAcfValue InitialValue
		{
			get
			{
				return new Isa5ElementaryValue();
			}
			set
			{
			}
		}

		public int CRC
		{
			get
			{
				string crcSource = MakeCRCSource();
				if(crcSource.Length >= 2 && crcSource[0] == '(' && crcSource[crcSource.Length - 1] == ')')
				{
					crcSource = crcSource.Substring(1, crcSource.Length - 2);
				}
				return Isa5CRC32.ToInt(Isa5CRC32.MakeCRC(crcSource));
			}
		}


		public string MakeCRCSource()
		{
			return "(Undefined)";
		}
	}
}
