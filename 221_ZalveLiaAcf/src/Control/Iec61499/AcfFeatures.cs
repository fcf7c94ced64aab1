using System;

namespace ZalveLia.Acf.Control.Iec61499
{
	/// <summary>
	/// Declares a set of features in the form of <b>GUID</b> objects to be used when using
	/// the <see cref="ZalveLia.Acf.Core.Rights.IAcfRightChecker"/> interface.
	/// </summary>
	/// <remarks>
	/// For access checking, see the <see cref="Rights"/> namespace. 
	/// </remarks>
	/// <seealso cref="ZalveLia.Acf.Core.Rights.IAcfRightChecker"/>
	/// <seealso cref="ZalveLia.Acf.Core.Rights.AcfRightChecker"/>
	/// <seealso cref="ZalveLia.Acf.IAcfSecurityContext"/>
	/// <seealso cref="ZalveLia.Acf.AcfSecurityContext"/>
	public static class AcfFeatures
	{
		/// <summary>Demand the <i>Edit</i> features of a program organization unit.</summary>
		/// <value>
		/// An instance of <see cref="Guid"/> which represents a demand for the <i>Edit</i>
		/// feature of a program organization unit.
		/// </value>
		public static readonly Guid EditDistributedPou = new Guid("C195664A-2CD1-49B3-9F42-8BCAA0A2A780");
		
		/// <summary>Demand the <i>Add</i> features of a program organization unit.</summary>
		/// <value>
		/// An instance of <see cref="Guid"/> which represents a demand for the <i>Add</i>
		/// feature of a program organization unit.
		/// </value>
		public static readonly Guid AddDistributedPou = new Guid("4DC24D27-A011-43bf-B217-BD486FCD00BE");

		/// <summary>Demand the <i>Remove</i> features of a program organization unit.</summary>
		/// <value>
		/// An instance of <see cref="Guid"/> which represents a demand for the <i>Remove</i>
		/// feature of a program organization unit.
		/// </value>
		public static readonly Guid RemoveDistributedPou = new Guid("97ABADE1-08C3-40ab-9D4F-AC30FD96B82B");
	}
}
