/*
 * Wraps a function's POU row and function row from the project dataset as an editable function
 * element, and keeps those rows in step with the element's parent. When a parent is set,
 * SetParentCore picks an action by owner type: it adds the detached rows to the owner's database
 * for a resource or target, and does nothing for a library. Clearing the parent deletes the rows
 * and any target association. The return type, conversion direction and identifier are read from
 * the function row, and the return type is cached until it is next set. Variables are the base
 * list followed by the function's parameter rows, sorted by direction.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.ComponentModel.TypeConverters;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;
using static ZalveLia.ObviFen.ProjectStructure;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace ZalveLia.ObviFen.Control.Iec61131 {
	[TypeConverter(typeof(ConcreteElementTypeConverter))]
	[TypeDescriptionProvider(typeof(TypeDescriptionProviderProxy))]
	public class Isa5Function : Isa5Pou, IIsa5Function, IAcfFunction {
		#region Private Fields
		/// <summary>
		/// Set together with the POU row under SyncRoot through SetFunctionRow. Most members below
		/// dereference it without a null check, so they assume it has been set.
		/// </summary>
		private FunctionsRow _functionRow = null;
		private Isa5FunctionValidator _validator = new Isa5FunctionValidator();
		/// <summary>
		/// Cached return-type wrapper. InitializeReturnType fills it on first read, and
		/// SetReturnType clears it so the next read reloads it from the function row.
		/// </summary>
		private IAcfDataType _returnType = null;
		#endregion

		#region Internals
		/// <summary>
		/// Both rows are assigned inside one lock, so readers holding SyncRoot never see a new POU
		/// row paired with the old function row. Detach passes two nulls here to drop both
		/// references.
		/// </summary>
		internal void SetFunctionRow(POUsRow pouRow, FunctionsRow functionRow) {
			lock (SyncRoot) {
				SetPouRow(pouRow);
				_functionRow = functionRow;
			}
		}

		internal FunctionsRow GetFunctionRow() {
			lock (SyncRoot) {
				return _functionRow;
			}
		}
		#endregion

		#region Protected Overrides
		public override AcfPouCategory Category {
			get {
				AcfPouCategory category = base.Category;
				// // FIX BUG ISA5-3449 - START
				// // Check if function is SUB_DATE_DATE
				// // If true then return category Normal Function, else return the category returned by base.Category
				if (category == AcfPouCategory.Conversion && Name.Equals("SUB_DATE_DATE", StringComparison.OrdinalIgnoreCase)) {
					return AcfPouCategory.Standard;
				}
				// // FIX BUG ISA5-3449 - END
				return category;
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				_functionRow = null;
				_validator = null;
				_returnType = null;
			}
			base.Dispose(disposing);
		}

		protected override IAcfValidator CreateValidatorCore() {
			return _validator;
		}

		/// <summary>
		/// Renaming also renames the output parameter, so the output variable's name follows the
		/// function name.
		/// </summary>
		protected override void SetNameCore(string newName) {
			base.SetNameCore(newName);
			SetOutputParameterName();
		}

		public void SetOutputParameterName() {
			// Does nothing until the element is in the project hierarchy. It then renames only the
			// first VarOutput variable and does nothing if there is none.
			if (!this.IsInProjectHierarchy()) {
				return;
			}
			IAcfVariable outputParameter = Variables.FirstOrDefault(parameter => parameter.Kind == AcfVariableKind.VarOutput);
			if (outputParameter != null) {
				outputParameter.Name = this.Name;
			}

		}

		protected override void SetParentCore(IAcfElement newParent) {
			// Returning early for the same parent keeps the setter from adding rows a second time.
			if (newParent == Parent) {
				return;
			}
			if (newParent == null) {
				Action<IAcfElement> remover = GetOwnerRemovers(Parent);
				remover(Parent);
			} else {
				// A move to an owner of a different type is rejected. An owner that is not a
				// library, target or resource gets a null setter and is rejected below. A move
				// between two owners of the same type runs only the new owner's setter.
				if (Parent != null && Parent.GetType() != newParent.GetType()) {
					throw new ArgumentException("Cannot change owner type", "newParent");
				}
				Action<IAcfElement> setter = GetOwnerSetters(newParent);
				if (setter == null) {
					throw new ArgumentException("Invalid hierarchy", "newParent");
				}
				setter(newParent);
			}
			base.SetParentCore(newParent);
		}

		private Action<IAcfElement> GetOwnerSetters(IAcfElement owner) {
			if (owner is Isa5Library) {
				// Library owners get an empty action, so attaching under a library writes nothing
				// to the dataset here.
				return delegate (IAcfElement element) {
				};
			} else if (owner is Isa5Target) {
				return delegate (IAcfElement element) {
					AttachToTarget((Isa5Target)element);
				};
			} else if (owner is Isa5Resource) {
				return delegate (IAcfElement element) {
					AttachToResource((Isa5Resource)element);
				};
			}
			return null;
		}

		private Action<IAcfElement> GetOwnerRemovers(IAcfElement owner) {
			if (owner is Isa5Library) {
				return delegate(IAcfElement element) {
					DetachFromLibrary();
				};
			} else if (owner is Isa5Target) {
				return delegate(IAcfElement element) {
					DetachFromTarget((Isa5Target)element);
				};
			} else if (owner is Isa5Resource) {
				return delegate(IAcfElement element) {
					DetachFromResource();
				};
			}
			return null;
		}

		private void AttachToResource(Isa5Resource resource) {
			ProjectStructure db = resource.GetDatabase();
			POUsRow pouRow = GetPouRow();
			// Rows are added only while the POU row is Detached, so a row already in a table is
			// not added twice. The POU row is linked to the resource and added before the function
			// row is linked to it.
			if (pouRow == null || pouRow.RowState != DataRowState.Detached) {
				return;
			}
			pouRow.ResourcesRow = resource.GetRow();
			db.POUs.AddPOUsRow(pouRow);
			FunctionsRow functionRow = GetFunctionRow();
			functionRow.POUsRow = pouRow;
			db.Functions.AddFunctionsRow(functionRow);
			bool outputVariableExists = false;
			foreach (IAcfVariable variable in Variables) {
				if (variable.Kind == AcfVariableKind.VarOutput) {
					outputVariableExists = true;
					break;
				}
			}
			// A function attached to a resource gets a VarOutput variable if it lacks one, and
			// that variable is given the output-parameter attributes.
			if (!outputVariableExists) {
				IAcfVariable outputParameter = CreateVariable();
				outputParameter.Kind = AcfVariableKind.VarOutput;
				Variables.Add(outputParameter);
				if (outputParameter is IAcfAttributes) {
					((IAcfAttributes)outputParameter).Attributes = Isa5AttributesUtility.OutputParameterAttributes;
				}
			}
		}

		private void AttachToTarget(Isa5Target target) {
			ProjectStructure db = target.GetDatabase();
			POUsRow pouRow = GetPouRow();
			if (pouRow.RowState != DataRowState.Detached) {
				return;
			}
			// Under a target, RefResource is set to 0 instead of a resource link. Membership is
			// recorded through a new TargetPOUList row that joins the target and the POU.
			pouRow.RefResource = 0;
			db.POUs.AddPOUsRow(pouRow);
			FunctionsRow functionRow = GetFunctionRow();
			functionRow.POUsRow = pouRow;
			db.Functions.AddFunctionsRow(functionRow);
			TargetPOUListRow targetPouListRow = db.TargetPOUList.NewTargetPOUListRow();
			targetPouListRow.TargetRow = target.GetRow();
			targetPouListRow.POUsRow = pouRow;
			db.TargetPOUList.AddTargetPOUListRow(targetPouListRow);
		}

		private void Detach() {
			// The function row is deleted before its POU row, and both references are then
			// cleared.
			if (GetFunctionRow() != null) {
				GetFunctionRow().Delete();
			}
			if (GetPouRow() != null) {
				GetPouRow().Delete();
			}
			SetFunctionRow(null, null);
		}

		private void DetachFromLibrary() {
			Detach();
		}

		private void DetachFromTarget(Isa5Target target) {
			POUsRow pouRow = GetPouRow();
			if (pouRow != null) {
				// Only association rows whose RefPOU matches this POU's RefPOUs are deleted. Other
				// POUs' entries for the target stay.
				IEnumerable<TargetPOUListRow> associations = target.GetRow().GetTargetPOUListRows().Where(row => row.RefPOU == pouRow.RefPOUs);
				foreach (TargetPOUListRow association in associations) {
					association.Delete();
				}
			}
			Detach();
		}

		private void DetachFromResource() {
			POUsRow pouRow = GetPouRow();
			if (pouRow != null) {
				// The resource link is cleared before the rows are deleted.
				pouRow.SetRefResourceNull();
			}
			Detach();
		}

		protected override IEnumerable<IAcfVariable> GetInitialVariables() {
			ProjectStructure db = this.GetDatabase();
			// Deleted parameter rows are skipped, and rows match on the function row's RefPOUs. If
			// that key is null, no parameter matches.
			IEnumerable<Isa5Parameter> parameters = db.Functions_and_FB_Parameters.Where(row => row.RowState != DataRowState.Deleted && !GetFunctionRow().IsRefPOUsNull() && row.RefPOUs == GetFunctionRow().RefPOUs).Select(row => row.GetWrapper());
			List<Isa5Parameter> sortedParameters = new List<Isa5Parameter>(parameters);
			// List.Sort is not stable, so parameters with the same direction may come out in any
			// order relative to each other.
			sortedParameters.Sort(Isa5ParameterDirectionOrdering.CompareByDirection);
			IEnumerable<IAcfVariable> borrowedParameters = sortedParameters.Select(parameter => parameter.GetProxy());
			return base.GetInitialVariables().Concat(borrowedParameters);
		}
		#endregion

		#region IIsa5Function Implementation
		public override int Order {
			get {
				return base.Order;
			}
			set {
				// Setting an equal value is skipped, except for 1. For example, setting 3 when
				// Order is 3 returns, but setting 1 when Order is 1 still reaches base.Order.
				if (Order == value && Order != 1) {
					return;
				}
				base.Order = value;
			}
		}

		public long IdentifierNumber {
			get {
				// A null IdentifierNb reads as 0.
				if (GetFunctionRow().IsIdentifierNbNull()) {
					return 0L;
				}
				return GetFunctionRow().IdentifierNb;
			}
		}

		public Isa5ConversionDirection ConversionDirection {
			get {
				// A null ConvDirection reads as NoConversion. Otherwise the stored int is cast to
				// the enum.
				if (GetFunctionRow().IsConvDirectionNull()) {
					return Isa5ConversionDirection.NoConversion;
				}
				return (Isa5ConversionDirection)GetFunctionRow().ConvDirection;
			}
			set {
				if (ConversionDirection == value) {
					return;
				}
				// Writing needs the EditPou feature. If DemandFeature returns false, the value
				// stays unchanged and no error is raised.
				if (!DemandFeature("SetConversionDirection", AcfControlFeatures.EditPou, AcfFeatureArgs.Empty)) {
					return;
				}
				GetFunctionRow().ConvDirection = (int)value;
			}
		}
		#endregion

		#region IAcfFunction Implementation
		public IAcfDataType ReturnType {
			get {
				lock (SyncRoot) {
					// The first read loads the type from the function row and caches it.
					return (_returnType) ?? InitializeReturnType();
				}
			}
			set {
				lock (SyncRoot) {
					SetReturnType(value);
				}
			}
		}

		private IAcfDataType GetInitialReturnType() {
			ProjectStructure db = this.GetDatabase();
			Definition_typeRow defTypeRow = db.Definition_type.FindByRefDefType(GetFunctionRow().RefDefType);
			return defTypeRow.GetWrapper();
		}

		private IAcfDataType InitializeReturnType() {
			_returnType = GetInitialReturnType();
			return _returnType;
		}

		private void SetReturnType(IAcfDataType dataType) {
			// Reference comparison against the cache. While the cache is empty, any non-null
			// argument goes on to the feature check.
			if (Object.ReferenceEquals(_returnType, dataType)) {
				return;
			}
			if (!DemandFeature("SetReturnType", AcfControlFeatures.EditPou, AcfFeatureArgs.Empty)) {
				return;
			}
			// The cache is cleared before the type check, so an argument that is not an
			// Isa5DefinitionType throws but still leaves the cache empty. The next read then
			// reloads the unchanged row.
			ResetReturnType();
			ProjectStructure db = this.GetDatabase();
			Isa5DefinitionType normalType = dataType as Isa5DefinitionType;
			if (normalType == null) {
				throw new ArgumentException("Specified data type is not valid");
			}
			// Change notifications bracket the write of RefDefType to the function row.
			NotifyPropertyChanging("ReturnType");
			GetFunctionRow().RefDefType = normalType.GetRow().RefDefType;
			NotifyPropertyChanged("ReturnType");
		}

		private void ResetReturnType() {
			_returnType = null;
		}
		#endregion

		#region IIsa5Action Implementation
		public Guid Guid {
			get {
				// Reads and writes the s_GUID column directly, with no feature check or change
				// notification.
				return GetFunctionRow().s_GUID;
			}
			set {
				GetFunctionRow().s_GUID = value;
			}
		}
		#endregion

		#region IAcfPou Implementation
		// Can't rely on base behavior, as C3-only private functions
		// do support priority above 0.
		public override bool SupportsInterrupts {
			get {
				return false;
			}
		}
		#endregion

		#region IAcfDocumentedPart Implementation
		public override string HelpLink {
			get {
				// The link is computed once and kept in _HelpLink. An empty result means it is
				// recomputed on the next read. Standard functions take it from the row's Help
				// column, using an empty string when that is null. Others ask the
				// IAcfHelpLinkProvider service with the upper-cased name and use the Help2 format.
				// With no provider, the link stays empty.
				if (String.IsNullOrEmpty(_HelpLink)) {
					if (Category == AcfPouCategory.Standard) {
						IAcfHelpLinkedPart acfHelpLinkedPart = Isa5HelpLinkConverter.GetAcfHelpLink(_functionRow.IsHelpNull() ? String.Empty : _functionRow.Help);
                        _HelpLink = acfHelpLinkedPart.HelpLink;
                        _HelpLinkFormat = acfHelpLinkedPart.HelpLinkFormat;
					} else {
						IAcfHelpLinkProvider provider = (IAcfHelpLinkProvider)GetService(typeof(IAcfHelpLinkProvider));
						if (provider != null) {
							string relativeLink = provider.GetHelpLink(this.GetType(), this.Name.ToUpper()).HelpLink;
                            _HelpLink = relativeLink;
                            _HelpLinkFormat = AcfHelpLinkFormat.Help2;
						}
					}
				}
				return _HelpLink;
			}
		}
		#endregion
	}
}
