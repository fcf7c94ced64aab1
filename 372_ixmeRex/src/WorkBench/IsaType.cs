/*
 * Describes a data type parsed from a comma-separated definition and, for arrays, expands its
 * dimensions into every indexed element path.
 */
using System.Collections.Generic;
using System.Linq;

namespace ixmeRex.WorkBench
{
	public class IsaType
	{
		public enum SymBaseType
		{
			BOOL	= 1,
			SINT	= 2,
			DINT	= 3,
			TIME	= 4,
			REAL	= 5,
			STRING	= 6,
			BLOCK	= 7,
			USINT	= 8,
			INT		= 9,
			UINT	= 10,
			UDINT	= 11,
			LINT	= 12,
			ULINT	= 13,
			DATE	= 14,
			LREAL	= 15
		}

		public enum SymKind
		{
			Simple	= 0,
			Array	= 1,
			Struct	= 2
		}

		public int Id { get; private set; }

		public string Name { get; set; }

		public SymKind Kind { get; private set; }

		public int Size { get; private set; }

		public SymBaseType BaseType { get; private set; }

		public int ElementCount { get; private set; }

		public int ElementRef { get; private set; }

		public List<IsaDim> Dimensions { get; private set; }
        
        public List<IsaField> Fields { get; private set; }

		/// <summary>
		/// Joins each dimension's text with commas, and is empty when there are no dimensions.
		/// </summary>
		public string Dim
		{
			get
			{
				string value = "";

				Dimensions.ForEach(x => value += x.ToString() + ",");
				return value.TrimEnd(',');
			}
		}

		public IsaType()
		{
			Id = 0;
			Name = "";
			Kind = SymKind.Simple;
			Size = 0;
            Dimensions = new List<IsaDim>();
            Fields = new List<IsaField>();
		}

		public IsaType(string definition)
		{
			Id = 0;
			Dimensions = new List<IsaDim>();
			Fields = new List<IsaField>();

			// After the name come kind, size, base type, element count, element reference,
			// dimension count, then one pair per dimension; "x5=A,1,40,3,10,3,1,0,9" gives Id 5,
			// an Array of Size 40 and BaseType DINT, ElementCount 10, ElementRef 3 and one
			// dimension from "0" and "9".
			string[] words = definition.Split('=', ',');

			Id = int.Parse(words[0].Substring(1));
			Name = words[1];
			Kind = (SymKind)int.Parse(words[2]);
			Size = int.Parse(words[3]);
			BaseType = (SymBaseType)int.Parse(words[4]);

			if (Kind != SymKind.Simple)
			{
				ElementCount = int.Parse(words[5]);
			}

			// Array dimension
			if (Kind == SymKind.Array)
			{
				ElementRef = int.Parse(words[6]);
				int nbDim = int.Parse(words[7]);
				for (int i = 0; i < nbDim; i++)
				{
					IsaDim dim = new IsaDim(words[8 + i * 2], words[9 + i * 2]);
					Dimensions.Add(dim);
				}
			}
		}

		/// <summary>
		/// Appends each index of the first dimension, Low to High inclusive, plus a comma, then
		/// recurses on the rest; at the end it trims the trailing comma and closes the bracket.
		/// </summary>
		private void EnumDim(string path, List<IsaDim> dims, List<string> list)
		{
			if (dims.Count == 0)
				list.Add(path.TrimEnd(',') + "]");
			else
			{
				IsaDim dim = dims[0];
				for (int i = dim.Low; i <= dim.High; i++)
					EnumDim(path + i.ToString() + ",", dims.Skip(1).ToList(), list);
			}
		}

		/// <summary>
		/// With dimensions 0..1 and 1..2, DimList("A") returns A[0,1], A[0,2], A[1,1], A[1,2]; with
		/// none it returns "A[]".
		/// </summary>
		public List<string> DimList(string path)
		{
			List<string> list = new List<string>();

			EnumDim(path + "[", Dimensions, list);
			return list;
		}
	}
}
