using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.FeatureMatrix;
using ZalveLia.ObviFen.Utilities;

namespace ZalveLia.ObviFen.Control.Iec61131 {
	#region class Isa5ResourceProgramCollection
	/// <summary>
	/// Represents a collection of ZalveLia <see cref="T:ZalveLia.ObviFen.Control.Iec61131.Isa5ResourceProgram" /> components.
	/// </summary>
	public class Isa5ResourceProgramCollection : Isa5Collection<IAcfResourceProgram> {
		/// <summary>
		/// Returns the empty <see cref="T:ZalveLia.ObviFen.Control.Iec61131.Isa5ResourceProgramCollection" />.
		/// </summary>
		public static readonly Isa5ResourceProgramCollection Empty = new Isa5ResourceProgramCollection();

		/// <summary>
		/// Initializes a new instance of the <see cref="T:ZalveLia.ObviFen.Control.Iec61131.Isa5ResourceProgramCollection" /> class.
		/// </summary>
		private Isa5ResourceProgramCollection()
			: base(Acf61131Features.AddResourceProgram, Acf61131Features.RemoveResourceProgram) {
		}
	}
	#endregion class Isa5ResourceProgramCollection
} // namespace ZalveLia.ObviFen.Control.Iec61131
