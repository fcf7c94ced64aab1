using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.DotNet.Util;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.ComponentModel.TypeConverters;
using POUsRow = ZalveLia.ObviFen.ProjectStructure.POUsRow;
using ProgramsRow = ZalveLia.ObviFen.ProjectStructure.ProgramsRow;

namespace ZalveLia.ObviFen.Control.Iec61131
{
	/// <summary>
	/// 1131 Program
	/// </summary>
	/// <remarks></remarks>
	[TypeDescriptionProvider(typeof(TypeDescriptionProviderProxy))] 
	[TypeConverter(typeof(ConcreteElementTypeConverter))]
	public class Isa5Program : Isa5Pou, IIsa5Program
	{
		#region Private fields

		/// <summary>
		/// Null until SetProgramRow supplies it, and reset to null on detach and on dispose;
		/// members that read it without a null check assume the program is attached.
		/// </summary>
		private ProgramsRow _programRow;

		#endregion

		#region Isa5Program specific members

		/// <summary>
		/// Sets the program row.
		/// </summary>
		/// <param name="pouRow">The <em>POU</em> row.</param>
		/// <param name="programRow">The <em>program</em> row.</param>
		/// <remarks>
		/// No need to copy the POU class name to the programs table
		/// because the POU row is provided! All base types share the same extension table.
		/// </remarks>
		internal void SetProgramRow(POUsRow pouRow, ProgramsRow programRow)
		{
			// The POU row and the program row are swapped under one lock so a reader never sees
			// one row from the old pair and one from the new.
			lock (base.SyncRoot)
			{
				base.SetPouRow(pouRow);
				this._programRow = programRow;
			}
		}

		/// <summary>
		/// Gets the program row.
		/// </summary>
		/// <returns>The row.</returns>
		internal ProgramsRow GetProgramRow()
		{
			lock (base.SyncRoot)
			{
				return this._programRow;
			}
		}

		/// <summary>
		/// Gets the sub programs.
		/// </summary>
		/// <returns>The collection of sub programs.</returns>
		public IAcfCollection<IAcfPou> InitializeSubProgramsIfNecessary()
		{
			// Builds the sub-program collection from the database rows on first call; later calls
			// return the cached collection.
			lock (base.SyncRoot)
			{
				return this.GetSubPrograms();
			}
		}

		#endregion

		#region IIsa5Pou members

		/// <summary>
		/// Indicates if the POU supports interrupts.
		/// </summary>
		/// <value><em>True</em> if the POU supports interrupts, <em>false</em> otherwise.</value>
		/// <remarks>
		/// Only a REAL_TIME <see cref="IAcfProgram"/> supports interrupts.
		/// </remarks>
		public override bool SupportsInterrupts
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Gets or sets order of the variable display.
		/// </summary>
		/// <value>The order of variable display.</value>
		public override int Order
		{
			get
			{
				// A nested sub-program keeps its display order in the programs row, while a
				// top-level program keeps it in the POU row handled by the base class.
				return base.Parent is IAcfProgram ? this._programRow.Order : base.Order;
			}

			set
			{
				// An unchanged value is skipped unless it is 1, so setting 1 always runs again and
				// rewrites the rows and raises the change notifications.
				if (this.Order == value && this.Order != 1)
				{
					// Do nothing
					return;
				}

				if (base.Parent is IAcfProgram)
				{
					// The EditPou feature is demanded before any row is touched; if it is refused,
					// the order stays as it was and no notification is raised.
					var args = new AcfElementAndPropertyFeatureArgs(this, "Order");
					if (!base.DemandFeature("SetOrder", AcfControlFeatures.EditPou, args))
					{
						return;
					}
					
					base.NotifyPropertyChanging("Order");
					this._programRow.Order = value;
					// When a nested program's order lives in the programs row, the POU row order
					// is zeroed, so only one of the two rows carries the order.
					this.GetPouRow().Order = 0;
					base.NotifyPropertyChanged("Order");
				}
				else
				{
					base.Order = value;
				}				
			}
		}

		#endregion

		#region AcfPou Overrides

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		/// <param name="disposing">
		/// <b>true</b> to release both managed and unmanaged resources; <b>false</b> to release only 
		/// unmanaged resources.
		/// </param>
		/// <remarks></remarks>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Dispose managed objects.
				Isa5Element.DisposePart(this._subPrograms);
				// Nulling the cache means any later access to the sub-programs rebuilds them from
				// rows, and with the program row gone that gives an empty collection.
				this._subPrograms = null;
				this._programRow = null;
			}

			// Call base class
			base.Dispose(disposing);
		}

		#endregion
		
		#region Collection management

		/// <summary>
		///  Gets the collections contained by this object.
		/// </summary>
		/// <returns>
		/// A sequence containing all contained collections.
		/// </returns>
		protected override IEnumerable<IAcfCollection> GetCollectionsCore()
		{
			return base.GetCollectionsCore().Concat(GetLocalCollections());
		}

		/// <summary>
		/// Gets the local collections.
		/// </summary>
		/// <returns>The sequence of local collections.</returns>
		protected IEnumerable<IAcfCollection> GetLocalCollections()
		{
			// The sub-program collection is created lazily here, so enumerating the collections
			// also builds it from the rows.
			yield return GetSubPrograms();
		}

		/// <summary>
		/// Sets the parent.
		/// </summary>
		/// <param name="newParent">The new parent.</param>
		protected override void SetParentCore(IAcfElement newParent)
		{
			// Re-parenting to the same parent returns early so the rows are not added or deleted
			// twice.
			if (newParent == this.Parent)
			{
				return;	// nothing to do
			}

			if (newParent == null)
			{
				// The remover for the current parent's type deletes this program's rows before the
				// base class clears the parent.
				Action<IAcfElement> ownerRemover = this.GetOwnerRemovers(this.Parent);
				ownerRemover(this.Parent);
			}
			else
			{
				Action<IAcfElement> ownerSetter = this.GetOwnerSetters(newParent);
				// Only a resource or another program can own a program; any other parent is
				// rejected before the base parent changes.
				if (ownerSetter == null)
				{
					throw new ArgumentException("Invalid hierarchy", "newParent");
				}

				ownerSetter(newParent);
			}

			// Call base implementation
			base.SetParentCore(newParent);
		}

		/// <summary>
		/// Gets the owner setters.
		/// </summary>
		/// <param name="owner">The owner.</param>
		/// <returns>The delegate to use to set the owner.</returns>
		private Action<IAcfElement> GetOwnerSetters(IAcfElement owner)
		{
			// The returned delegate casts its argument, so it must be called with the same owner
			// that was used to choose it.
			if (owner is Isa5Resource)
			{
				// Setting parent to a resource 
				return element => AttachToResource((Isa5Resource)element);
			}

			if (owner is Isa5Program)
			{
				// Setting parent to a program 
				return element => AttachToProgram((Isa5Program)element);
			}

			return null;
		}

		/// <summary>
		/// Gets the owner removers.
		/// </summary>
		/// <param name="owner">The owner.</param>
		/// <returns>The delegate to use to remove the owner.</returns>
		private Action<IAcfElement> GetOwnerRemovers(IAcfElement owner)
		{
			if (owner is Isa5Resource)
			{
				// Removing parent from a resource 
				return element => DetachFromResource((Isa5Resource)element);
			}

			if (owner is Isa5Program)
			{
				// Removing parent from a program 
				return element => DetachFromProgram((Isa5Program)element);
			}
			
			return null;
		}

		/// <summary>
		/// Attaches the this program to the specified parent resource.
		/// </summary>
		/// <param name="resource">The <em>resource</em>.</param>
		/// <remarks>
		/// This method is called when the <see cref="IAcfElement.SetParent"/> is called 
		/// and a new parent resource is set.
		/// </remarks>
		private void AttachToResource(Isa5Resource resource)
		{
			var projectStructure = resource.GetDatabase();

			// Add the POUs row
			var pouRow = GetPouRow();
			if (pouRow != null)
			{
				// The resource link is set even when the rows are already attached, so an attached
				// program that moves to another resource still gets its link updated.
				pouRow.ResourcesRow = resource.GetRow();
				// Rows already in a table belong to the project structure, and adding them again
				// would fail, so only detached rows are added.
				if (pouRow.RowState != DataRowState.Detached)
				{
					// Ignore this, because this already belongs to the
					// project structure
					return;
				}

				// Add the POUs row
				projectStructure.POUs.AddPOUsRow(pouRow);

				// Add the programs row
				var programRow = GetProgramRow();
				// The programs row takes its key from the POU row, so the POU row has to be added
				// and linked before the programs row is added.
				programRow.POUsRow = pouRow; // Required for primary key                               	
				projectStructure.Programs.AddProgramsRow(programRow);
			}
		}

		/// <summary>
		/// Detaches the program from the resource.
		/// </summary>
		/// <param name="program">The <em>resource</em> to detach the program from.</param>
		private void DetachFromResource(Isa5Resource program)
		{
			// Either row may already be null, for example after an earlier detach, so each one is
			// checked before it is deleted.
			if (this.GetProgramRow() != null)
			{
				this.GetProgramRow().Delete();
			}
			
			if (this.GetPouRow() != null)
			{
				this.GetPouRow().Delete();
			}

			// Reset the rows
			SetProgramRow(null, null);
		}

		/// <summary>
		/// Attaches the this program to the specified parent program.
		/// </summary>
		/// <param name="program">The <em>program</em>.</param>
		/// <remarks>
		/// This method is called when the <see cref="IAcfElement.SetParent"/> is called 
		/// and a new parent resource is set.
		/// </remarks>
		private void AttachToProgram(Isa5Program program)
		{
			var projectStructure = program.GetDatabase();

			// Add the programs row
			var programRow = GetProgramRow();
			// Unlike the resource case, this step has no null check; a program attached to a
			// program must already have its rows.
			if (programRow.RowState != DataRowState.Detached)
			{
				// Ignore this, because this already belongs to the
				// project structure
				return;
			}

			// The parent link in the programs row is what GetInitialSubprograms later reads to
			// find this program as a child.
			programRow.ProgramsRowParent = program.GetProgramRow();

			// Add the POUs row
			var pouRow = GetPouRow();
			// A sub-program lives under the same resource as its parent program, so it takes the
			// resource link from the parent's POU row.
			pouRow.ResourcesRow = program.GetPouRow().ResourcesRow; 
			projectStructure.POUs.AddPOUsRow(pouRow);
			programRow.POUsRow = pouRow; // Required for primary key                               	
			projectStructure.Programs.AddProgramsRow(programRow);
		}

		/// <summary>
		/// Detaches the program from the resource.
		/// </summary>
		/// <param name="program">The <em>resource</em> to detach the program from.</param>
		private void DetachFromProgram(Isa5Program program)
		{
			// Remove self reference first
			this.GetProgramRow().SetRefFatherNull();
			// RefFather is cleared first because the row refers to another programs row, and it
			// has to be released before the row is deleted.
			this.GetProgramRow().Delete();
			this.GetPouRow().Delete();

			// Reset the rows
			SetProgramRow(null, null);
		}

		/// <summary>
		/// Gets the initial sub programs.
		/// </summary>
		/// <returns>The sequence of programs.</returns>
		private IEnumerable<IAcfPou> GetInitialSubprograms()
		{
			// An unattached program has no rows to read, so it starts with no sub-programs.
			if (this._programRow == null)
			{
				yield break;
			}

			ProgramsRow[] rows = this._programRow.GetProgramsRows();
			foreach (ProgramsRow row in rows)
			{
				POUsRow pouRow = row.POUsRow;
				// Each child POU row gives back its existing wrapper object, so the collection
				// holds the same instances that are used elsewhere.
				yield return pouRow.GetWrapper();
			}
		}

		/// <summary>
		/// Creates the initial sub programs.
		/// </summary>
		/// <returns>The collection.</returns>
		private IAcfCollection<IAcfPou> CreateInitialSubPrograms()

		{
			return new Isa5SubProgramCollection(this.GetInitialSubprograms());
		}

		/// <summary>
		/// Initializes the sub programs for the specified rows.
		/// </summary>
		private IAcfCollection<IAcfPou> InitializeSubPrograms()
		{
			_subPrograms = CreateInitialSubPrograms();
			// The collection is stored before PostInitializeChild runs, so code in that step that
			// asks for the sub-programs gets this instance and does not build it again.
			PostInitializeChild(_subPrograms);
			return _subPrograms;
		}

		/// <summary>
		/// Gets the sub programs collection.
		/// </summary>
		/// <returns>The <em>variables</em> collection.</returns>
		private IAcfCollection<IAcfPou> GetSubPrograms()
		{
			return this._subPrograms ?? this.InitializeSubPrograms();
		}

		private IAcfCollection<IAcfPou> _subPrograms;

		#endregion

		#region IIsa5Program members

		#region 1131 shared members

		/// <summary>
		/// Gets the collection of sub programs contained in the program.
		/// </summary>
		/// <returns>The collection of programs.</returns>
		public IAcfCollection<IAcfPou> Pous
		{
			get
			{
				lock (base.SyncRoot)
				{
					return this.GetSubPrograms();
				}
			}
		}

		/// <summary>
		/// Gets the collection of POUs that are not supported in the specified language
		/// but contained by this program.
		/// </summary>
		/// <value>The sequence of POUs that are not supported by the specified language.</value>
		/// <remarks>
		/// When using Matiec to perform the code generation, any IEC2011 POU that are contained by
		/// an IEC1131-3 POU are not recognised and thus forwarded to the C compiler; this generates errors!
		/// (see ST-22754). This collection returns all these POUs that shall be ignored when
		/// using Matiec.
		/// </remarks>
		/// <seealso cref="IIsa5Program.NotSupportedPous"/>
		public IAcfCollection<IAcfPou> NotSupportedPous
		{
			get
			{
				// #170457 - No more IEC2011 program, so nothing to return
				return new AcfCollection<IAcfPou>();
			}
		}

		#endregion

		/// <summary>
		/// Gets the absolute order of this program inside the topmost POU the program belongs to
		/// </summary>
		/// <value>The order of the program in the project structure.</value>
		public int RefFather
		{
			get
			{
				ProgramsRow row = this.GetProgramRow();
				if (row != null && !row.IsRefFatherNull())
				{
					return row.RefFather;
				}

				// 0 stands for both "not attached" and "no parent reference in the row".
				return 0;
			}
		}

		#endregion

		#region IAcfProgram members

		/// <summary>
		/// Creates a new sub-program.
		/// </summary>
		/// <returns>The created program.</returns>
		public IAcfProgram CreateProgram()
		{
			return (IAcfProgram)base.CreatePart(typeof(IAcfProgram));
		}

		/// <summary>
		/// Creates the function.
		/// </summary>
		/// <returns>The function.</returns>
		public IAcfFunction CreateFunction()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Creates the function block.
		/// </summary>
		/// <returns>The function block.</returns>
		public IAcfFunctionBlock CreateFunctionBlock()
		{
			throw new NotSupportedException();
		}

		#endregion

		#region IIsa5Cleanable Members

		/// <summary>
		/// Cleans rows relating to the POU.
		/// </summary>
		/// <param name="cleanOptions">The <see cref="T:ZalveLia.ObviFen.Isa5CleanOptions"/>.</param>
		/// <param name="cleanResults">Provides a way to get the result of the operation.</param>
		/// <remarks>
		/// If the parent program is cleaned this will not clean all resources below this program, hence
		/// this function is called per program. The child program collection contains all child POU's.
		/// </remarks>
		public override void Clean(Isa5CleanOptions cleanOptions, ICollection<Isa5CleanResult> cleanResults = null)
		{
			// Constant programs are not associated with PCL files
			if (!this.IsInProjectHierarchy() || string.IsNullOrEmpty(this.Name) || this.Category != AcfPouCategory.Program)
			{
				return;
			}

			// PRogram currently in use
			var result = new Isa5CleanResult(this.FullName);
			if (cleanResults != null)
			{
				cleanResults.Add(result);
			}

			if (cleanOptions.CleanFiles)
			{
				// Delete files belonging to this POU
				var fileSystemTombstone = cleanOptions.AddCleanedFileToFileSystemTombstone
					? GetServiceFromProvider<Isa5Library>(this).FileSystemTombstone
					: null;
				// This deletes the current outputs under the target path, for example
				// Compile_Main.ic and Main.ast for a program named Main.
				FileSystemUtils.DeleteFiles(GetPouFullPath(AcfFileSystemBindingKind.Target), GetApplicationOutputAndIntermediateFilePatterns(),
										false, result.ListOfDeletedFiles, fileSystemTombstone);
				
				// Delete files from previous build that belonged to non existing programs or resources
				FileSystemUtils.DeleteFiles(TemporaryGetPouRealFullyQualifiedPath(), GetOutputAndIntermediateFilePatterns(),
				                        false, result.ListOfDeletedFiles, fileSystemTombstone);
			}

			// Clean all sub programs
			foreach (IAcfPou childPou in this.GetSubPrograms())
			{
				((IIsa5Cleanable)childPou).Clean(cleanOptions, cleanResults);
			}
		}

		/// <summary>
		/// Gets the application output and intermediate file patterns.
		/// </summary>
		/// <returns>The sequence of patterns.</returns>
		protected IEnumerable<string> GetApplicationOutputAndIntermediateFilePatterns()
		{
			yield return "Compile_" + this.Name + ".ic";
			yield return this.Name + ".ast";
		}

		#endregion

		/// <summary>
		/// Initializes this POU
		/// </summary>
		/// <param name="parent">The POU parent</param>
		/// <param name="language">The POU language</param>
		/// <param name="customFbd">Set to 1 with the DefaultFbdLanguage setting</param>
		public virtual void Initialize(IAcfPouCollectionProvider parent, Isa5Language language, int customFbd, bool isIec61499, string name, bool isNamePrefix = false)
		{
			this.Language = language;
			this.CustomFBD = customFbd;
			this.IsIec61499 = isIec61499;
			// With a name prefix, a unique name is generated against the parent's contents;
			// otherwise the name is used as given.
			this.Name = isNamePrefix ? AcfSymbolicElement.GenerateName(name, parent, this) : name;
			if (this.Validator != null)
			{
				ICollection<IAcfValidationResult> vresults = this.Validator.Validate(this, parent);
				if (vresults.Count > 0)
				{
					AcfValidationResultCollection coll = vresults as AcfValidationResultCollection;
					// Results that are not in a collection, or in a collection that is marked
					// invalid, stop the program being added; the message and tag of the first
					// result go into the exception.
					if (coll == null || !coll.IsValid)
					{
						throw new ArgumentException(vresults.First().Message, vresults.First().Tag);
					}
				}
			}

			// The program is added to the parent only after validation passes, so a rejected
			// program never enters the parent's collection.
			parent.Pous.Add(this);
		}

		/// <summary>
		/// Initializes this POU
		/// </summary>
		/// <param name="parent">The POU parent</param>
		/// <param name="language">The POU language</param>
		/// <param name="customFbd">Set to 1 with the DefaultFbdLanguage setting</param>
		public void Initialize(IAcfPouCollectionProvider parent, Isa5Language language, int customFbd, string name)
		{
			Initialize(parent, language, customFbd, false, name);
		}
	}
}
