/*
 * Caches one parameter's data: its value, limits, default, neighbouring parameter numbers, units,
 * multiplier/divisor/base/offset with their link numbers, name, data type and a list of enum
 * texts. Either SetData overload fills almost everything in one call and sets ReadOnce.
 * GetDataSize turns the stored data type into a byte width. The enum methods build a text list in
 * which index plus MinValue gives the parameter value, and FindEnum reports that value.
 */
using System;
using System.Collections;
using ZenmeTro;

namespace ZalmeNex
{
	public class ParamData
	{
		protected int BOOLArrayDescriptor;
		protected int nValue;
		protected int nMinValue;
		protected int nMaxValue;
		protected int	nDefaultValue;

		protected short nNextParameterNumber;
		protected short nPreviousParameterNumber;

		protected String strUnit;
		/// <summary>
		/// These four are stored as short while their properties take int. Each setter casts,
		/// keeping only the low 16 bits; for example, Multiplier = 70000 stores 4464.
		/// </summary>
		protected short nMultiplier;
		protected short	nDivisor;
		protected short nBase;
		protected short nOffset;
		/// <summary>
		/// Stays null until AddEnum or SetEnum creates it, and ClearEnums sets it back to null, so
		/// EnumArray can return null.
		/// </summary>
		private ArrayList m_EnumArray;

		/// <summary>
		/// InitData starts these at -1 rather than 0. Neither SetData overload touches them, so
		/// values set through the properties survive a later SetData.
		/// </summary>
		protected int nMultiplierLink;
		protected int nDivisorLink;
		protected int nBaseLink;
		protected int nOffsetLink;
		
		protected int nLinkValue;
		protected string strName;

		protected int nExtendedDescriptor;
		/// <summary>
		/// Holds the data type as a plain int, copied in by SetData. GetDataSize switches on it.
		/// </summary>
		protected int enumTypeParameter;
		/// <summary>
		/// Only the SetData overloads set this to true, and only InitData clears it.
		/// m_bExtDescReadOnce changes only through its property.
		/// </summary>
		protected bool m_bReadOnce;
		protected bool m_bExtDescReadOnce;

		public ParamData()
		{
			InitData();
		}

        /// <summary>
        /// Resets every scalar and string field. It does not touch m_EnumArray, so any enum texts
        /// survive the reset.
        /// </summary>
        protected void InitData()
        {
			BOOLArrayDescriptor = 0;
			nValue = 0;
			nMinValue = 0;
			nMaxValue = 0;
			nDefaultValue = 0;
			nNextParameterNumber = 0 ;
			nPreviousParameterNumber = 0;
			strUnit="";
			nMultiplier = 0;
			nDivisor = 0;
			nBase = 0;
			nOffset = 0;
			nLinkValue = 0;
			strName = "";
			enumTypeParameter = 0;
			nExtendedDescriptor = 0;
			m_bReadOnce = false;
			m_bExtDescReadOnce = false;

			nMultiplierLink = -1;
		    nDivisorLink = -1;
			nBaseLink = -1;
			nOffsetLink = -1;
        }

		//______________________________________________________________________
		public bool ReadOnce
		{
			get { return m_bReadOnce; }
		}
		//______________________________________________________________________
		public bool ExtDescReadOnce
		{
			get { return m_bExtDescReadOnce; }
			set { m_bExtDescReadOnce = value; }
		}
		//______________________________________________________________________
		public string Name
		{
			get { return strName; }
		}
		//______________________________________________________________________
		public int Descriptor
		{
			get { return BOOLArrayDescriptor; }
			set { BOOLArrayDescriptor = value; }
		}
		//______________________________________________________________________
		public int ExtendedDescriptor
		{
			get { return nExtendedDescriptor; }
			set { nExtendedDescriptor = value; }
		}
		//______________________________________________________________________
		public int Value
		{
			get { return nValue; }
			set { nValue = value; }
		}
		//______________________________________________________________________
		public int MinValue
		{
			get { return nMinValue; }
			set { nMinValue = value; }
		}
		//______________________________________________________________________
		public int MaxValue
		{
			get { return nMaxValue; }
			set { nMaxValue = value; }
		}
		//______________________________________________________________________
		public int DefaultValue
		{
			get { return nDefaultValue; }
		}
		//______________________________________________________________________
		public int Multiplier
		{
			get { return nMultiplier; }
			set { nMultiplier = (short) value; }
		}
		//______________________________________________________________________
		public int Divisor
		{
			get { return nDivisor; }
			set { nDivisor = (short) value; }
		}
		//______________________________________________________________________
		public int Base
		{
			get { return nBase; }
			set { nBase = (short) value; }
		}
		//______________________________________________________________________
		public int Offset
		{
			get { return nOffset; }
			set { nOffset = (short) value; }
		}
		//______________________________________________________________________
		public String Units
		{
			get { return strUnit; }
			set { strUnit = value; }
		}
		//______________________________________________________________________
		public ArrayList EnumArray
		{
			get { return m_EnumArray; }
		}
		//______________________________________________________________________
		public int MultiplierLink
		{
			get { return nMultiplierLink; }
			set { nMultiplierLink = value; }
		}
		//______________________________________________________________________
		public int DivisorLink
		{
			get { return nDivisorLink; }
			set { nDivisorLink = value; }
		}
		//______________________________________________________________________
		public int BaseLink
		{
			get { return nBaseLink; }
			set { nBaseLink = value; }
		}
		//______________________________________________________________________
		public int OffsetLink
		{
			get { return nOffsetLink; }
			set { nOffsetLink = value; }
		}
		//______________________________________________________________________
		public void SetData( structFullParameterInfo pi, int descriptor )
		{
			BOOLArrayDescriptor = descriptor;
			nValue = pi.nValue;
			nMinValue = pi.nMinValue;
			nMaxValue = pi.nMaxValue;
			nDefaultValue = pi.nDefaultValue;
			nNextParameterNumber = pi.nNextParameterNumber;
			nPreviousParameterNumber = pi.nPreviousParameterNumber;
			strUnit  = pi.strUnit;
			nMultiplier = pi.nMultiplier;
			nDivisor = pi.nDivisor;
			nBase = pi.nBase;
			nOffset = pi.nOffset;
			nLinkValue = pi.nLinkValue;
			strName = pi.strName;
			enumTypeParameter = (int)pi.descriptorAttributes.nParameterDataType;
			m_bReadOnce = true;
		}
		//______________________________________________________________________
		public void SetData( int nDescriptor, int nVal, int nLinkVal, String Name, String Unit, 
							int DefaultVal, int MinVal, int MaxValue, short nPrvParmNumber, short nNextParmNumber, 
							short nDivVal, short nMultVal, short nBaseVal, short nOffsetVal, int nDataTypeVal )
		{
			BOOLArrayDescriptor = nDescriptor;
			nValue = nVal;
			nMinValue = MinVal;
			nMaxValue = MaxValue;
			nDefaultValue = DefaultVal;
			nNextParameterNumber = nNextParmNumber;
			nPreviousParameterNumber = nPrvParmNumber; 
			strUnit  = Unit;
			nMultiplier = nMultVal;
			nDivisor = nDivVal;
			nBase = nBaseVal;
			nOffset = nOffsetVal;
			nLinkValue = nLinkVal;
			strName = Name;	
			enumTypeParameter = nDataTypeVal;
			m_bReadOnce = true;
		}
		//______________________________________________________________________
		public int GetDataSize()
		{
			switch( enumTypeParameter)
			{
				case (int)ParamDataType.byteParam:
				case (int)ParamDataType.float8Param:
				case (int)ParamDataType.short8Param:
				case (int)ParamDataType.ushort8Param:
				case (int)ParamDataType.ralong8Param:
				case (int)ParamDataType.boolArray8Param:
					return 1;

				case (int)ParamDataType.shortParam:
				case (int)ParamDataType.ushortParam:
				case (int)ParamDataType.short16Param:
				case (int)ParamDataType.ushort16Param:
				case (int)ParamDataType.ushortParam2:
					return 2;

				case (int)ParamDataType.longParam:
				case (int)ParamDataType.ulongParam:
				case (int)ParamDataType.long32Param:
				case (int)ParamDataType.ulong32Param:
				case (int)ParamDataType.boolArray32Param:
				case (int)ParamDataType.chargeRatingParam:
					return 4; 

				default:
					return 0;
			}
		}
		//______________________________________________________________________
		public void AddEnum( String enum_text )
		{
			if( m_EnumArray == null ) 
			{
				m_EnumArray = new ArrayList();
			}

			m_EnumArray.Add( enum_text );
		}
		//______________________________________________________________________
		public int SetEnum( String enum_text, int index )
		{
			if( m_EnumArray == null ) 
			{
				m_EnumArray = new ArrayList();
			}

			if( m_EnumArray.Count <= index )
			{
				return -1;
			}

			m_EnumArray[index] = enum_text;

			return 0;
		}
		//______________________________________________________________________
		public void ClearEnums()
		{
			if( m_EnumArray != null )
			{
				m_EnumArray.Clear();
			}
			m_EnumArray = null;
		}
		//______________________________________________________________________
		public int FindEnum( String strParameterEngineerValue, out int nParameterValue )
		{
			nParameterValue = -1;

			if( m_EnumArray == null ) 
			{
				return -1;
			}

			for( int i=0; i<m_EnumArray.Count; i++ )
			{
				string s;
				
				s = m_EnumArray[i] as string;

				if( s != null )
				{
					if( s == strParameterEngineerValue ) 
					{
						nParameterValue = i + nMinValue;
						return 0;
					}
				}
			}
			return -1;
		}
		//______________________________________________________________________
	}

}
