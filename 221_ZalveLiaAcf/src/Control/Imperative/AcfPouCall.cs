/*
 * Models a call to another pou, made either through a named instance variable or directly by pou
 * type. The names are text, and UpdateReferencesCore resolves them against a symbol table into
 * CalledPou and Instance; setting an instance also derives the called pou from the instance's data
 * type. Once resolved, the call listens to PropertyChanged on the pou and the instance, so renames
 * flow back into the names and a target whose Parent becomes null is detached. Arguments are
 * created lazily and are validated or resolved only while a pou is resolved. The setters for names
 * and flags demand EditLanguageContainer and return silently if it is refused.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.Acf.Control.Imperative
{
	/// <summary>
	/// Is is an generic expression that is a call to another pou. 
	/// It supports a instance or a call to a pou type. 
	/// </summary>
	public abstract class AcfPouCall : AcfExpression, IAcfPouCall
	{
		/// <summary>
		/// Never null: the constructor and SetCalledPouCore store empty text, and SetCalledPouName
		/// throws on null.
		/// </summary>
		private string _calledPouName;
		/// <summary>
		/// Empty or integer text marks an automatic instance, in which case the pou is looked up by
		/// _calledPouName instead.
		/// </summary>
		private string _instanceName;

		private bool _forceAdditionalEN;
		private bool _forceAdditionalENO;

		/// <summary>
		/// Created on first access through GetArguments, and set back to null by Dispose.
		/// </summary>
		private IAcfCollection<IAcfArgument> _arguments;
		private IAcfPou _pou;

		private IAcfVariable _instance;

		/// <summary>
		/// Derived classes supply the called pou's EN variable. IsPowerFlowArgument compares
		/// argument variables against it by reference.
		/// </summary>
		protected abstract IAcfVariable GetCalledPouEN();

		protected abstract IAcfVariable GetCalledPouENO();

		#region Construction

		protected AcfPouCall()
		{
			_calledPouName = string.Empty;
			_instanceName = string.Empty;
		}
		#endregion

		#region IValueProvider Members

		/// <summary>
		/// Overriden to always return no value to avoid any computation
		/// </summary>
		/// <returns>no value</returns>
		protected override IAcfValue GetValueCore()
		{
			return AcfValue.NoValue;
		}

		/// <summary>
		/// The argument collection is the only child collection, and enumerating it creates that
		/// collection if it does not exist yet.
		/// </summary>
		protected override IEnumerable<IAcfCollection> GetCollectionsCore()
		{
			yield return this.GetArguments();
		}

		#endregion

		#region IAcfElement Members

		/// <summary>
		/// Hash codes are compared first as a quick rejection. After that only the called pou name
		/// and the instance name are compared, ordinally; arguments and resolved objects are
		/// ignored.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (obj.GetHashCode() != this.GetHashCode())
			{
				return false;
			}
			var pouCall = obj as AcfPouCall;
			if (pouCall == null)
			{
				return false;
			}
			if (!pouCall._calledPouName.Equals(_calledPouName))
			{
				return false;
			}
			if (!pouCall._instanceName.Equals(_instanceName))
			{
				return false;
			}
			return true;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		#endregion

		#region IAcfPouCall Members

		#region Static helpers

		/// <summary>
		/// Examples: null or "" gives true, "3", "-2" and " 7 " give true because
		/// NumberStyles.Integer allows a sign and surrounding spaces, and "Timer1" gives false.
		/// </summary>
		private static bool IsAutomaticInstance(string instanceName)
		{
			if (string.IsNullOrEmpty(instanceName))
			{
				return true;
			}
			int dummy;
			return int.TryParse(instanceName, System.Globalization.NumberStyles.Integer,
				Thread.CurrentThread.CurrentCulture, out dummy);
		}

		/// <summary>
		/// Matches an argument whose variable is the very EN or ENO object of its own call, not
		/// just a variable with the same name. Such arguments are skipped during validation.
		/// </summary>
		private static bool IsPowerFlowArgument(IAcfArgument argument)
		{
			var pouCall = argument.PouCall as IAcfPouCall;
			if (pouCall != null)
			{
				if (ReferenceEquals(argument.Variable, pouCall.CalledPouEN))
				{
					return true;
				}
				if (ReferenceEquals(argument.Variable, pouCall.CalledPouENO))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Matches by text instead, with "EN" or "ENO" in any case, and only when the call's direct
		/// parent is a power-flow statement. Such arguments are skipped during reference updates.
		/// </summary>
		private static bool IsPowerFlowNamedArgument(IAcfArgument argument)
		{
			var powerFlowStmt = argument.PouCall.Parent as IAcfPowerFlowStatement;
			if (powerFlowStmt == null)
			{
				return false;
			}
			return argument.Reference.Equals("EN", StringComparison.OrdinalIgnoreCase) ||
				argument.Reference.Equals("ENO", StringComparison.OrdinalIgnoreCase);
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Event handlers are detached before the fields are nulled so that later changes
				// to the pou or instance no longer reach this disposed call.
				var disposableArgs = _arguments as IDisposable;
				if (disposableArgs != null)
				{
					disposableArgs.Dispose();
				}
				_arguments = null;

				this.UnsubscribeFromCalledPouIfRequired(_pou);
				this.UnsubscribeFromInstanceIfRequired(_instance);
				_pou = null;
				_instance = null;
			}
			base.Dispose(disposing);
		}


		protected override void FillWithErrorsCore(ICollection<IAcfValidationResult> results)
		{
			base.FillWithErrorsCore(results);

			// check pou and local instance existence
			var msg = string.Empty;
			// Example: with instance "" and pou name "FB1" but no resolved pou, the message is
			// UndefinedPou formatted with "FB1". With instance "Timer1" and no pou, it is
			// UndefinedPouInstance. At most one such message is added.
			if (IsAutomaticInstance(_instanceName))
			{
				// the instance is automatic, the pou name is required
				if (string.IsNullOrEmpty(_calledPouName))
				{
					msg = Globalization.Imperative.ExpectingPouName;
				}
				else if (_pou == null)
				{
					// the pou is missing, we signal it
					msg = string.Format(Thread.CurrentThread.CurrentCulture,
										Globalization.Imperative.UndefinedPou,
										_calledPouName);
				}
			}
			else if (!string.IsNullOrEmpty(_instanceName) && _pou == null)
			{
				// the instance is a variable and the pou is missing, we signal it!
				msg = string.Format(Thread.CurrentThread.CurrentCulture,
									Globalization.Imperative.UndefinedPouInstance,
									_instanceName);
			}

			// both name and called pou can't be null or empty
			if (!string.IsNullOrEmpty(msg))
			{
				results.Add(new AcfValidationResult(this, msg, false));
			}

			// check arguments
			if (_pou != null) // otherwise no arguments can be available!
			{
				// Argument validators run only when a pou is resolved, and power-flow arguments
				// are excluded.
				foreach (var argument in this.Arguments.Where(arg => ! IsPowerFlowArgument(arg)))
				{
					argument.Validator.Validate(argument, results);
				}
			}
		}

		protected override void UpdateReferencesCore(IAcfSymbolicElementTable symbolsTable)
		{
			base.UpdateReferencesCore(symbolsTable);

			// The pou must be resolved first, because UpdateArgumentsReferences does nothing while
			// _pou is null.
			this.UpdateInstanceOrCalledPouReferences(_instanceName, _calledPouName, symbolsTable);

			this.UpdateArgumentsReferences(symbolsTable);
		}

		protected void UpdateInstanceOrCalledPouReferences(string instanceName, string calledPouName, IAcfSymbolicElementTable symbolsTable)
		{
			// A named instance is looked up as a variable, and SetInstance then derives the pou
			// from its type. An automatic instance with a pou name is looked up as a pou. If both
			// are missing, instance and pou are cleared.
			if (!IsAutomaticInstance(instanceName))
			{
				this.SetInstance(symbolsTable.Find<IAcfVariable>(instanceName));
			}
			else
			{
				if (!string.IsNullOrEmpty(calledPouName))
				{
					this.SetCalledPou(symbolsTable.Find<IAcfPou>(calledPouName));
				}
				else
				{
					this.SetInstance(null);
					this.SetCalledPou(null);
				}
			}
		}

		protected void UpdateArgumentsReferences(IAcfSymbolicElementTable symbolsTable)
		{
			// now deal with arguments references!
			if (_pou != null)
			{
				foreach (var argument in this.Arguments.Where(argument => ! IsPowerFlowNamedArgument(argument)))
				{
					argument.UpdateReferences(symbolsTable);
				}
			}
		}

		/// <summary>
		/// Also overwrites the stored name with the pou's name, or with empty text for null, so
		/// clearing the pou clears its name too.
		/// </summary>
		protected virtual void SetCalledPouCore(IAcfPou pou)
		{
			this.UnsubscribeFromCalledPouIfRequired(_pou);
			_calledPouName = (pou == null ? string.Empty : pou.Name);
			_pou = pou;
			this.SubscribeToCalledPouIfRequired(pou);
		}

		protected virtual void SetInstanceCore(IAcfVariable instance)
		{
			this.UnsubscribeFromInstanceIfRequired(_instance);
			if (instance != null)
			{
				// Goes through the public InstanceName setter, so the feature demand applies and
				// may leave the name unchanged. A null instance keeps the old name.
				this.InstanceName = instance.Name;
			}
			_instance = instance;
			this.SubscribeToInstanceIfRequired(instance);
		}

		private string GetCalledPouName()
		{
			return _calledPouName;
		}

		private void SetCalledPouName(string calledPouName)
		{
			if (!this.DemandFeature(
				"SetCalledPouName",
				AcfControlFeatures.EditLanguageContainer,
				AcfFeatureArgs.Empty))
			{
				return;
			}
			if (calledPouName == null)
			{
				throw new ArgumentNullException("calledPouName");
			}
			if ((_calledPouName != null || !calledPouName.Equals(_calledPouName)))
			{
				NotifyPropertyChanging("calledPouName");
				_calledPouName = calledPouName;
				NotifyPropertyChanged("calledPouName");
			}
		}

		/// <summary>
		/// A stored non-empty name wins. The resolved instance's name is used only when the stored
		/// name is empty.
		/// </summary>
		private string GetInstanceName()
		{
			if (Instance == null)
			{
				return _instanceName;
			}

			if (! string.IsNullOrEmpty(_instanceName))
			{
				return _instanceName;
			}

			return Instance.Name;
		}

		private void SetInstanceName(string instanceName)
		{
			if (!this.DemandFeature(
				"SetInstanceName",
				AcfControlFeatures.EditLanguageContainer,
				AcfFeatureArgs.Empty))
			{
				return;
			}
			if (instanceName == null)
			{
				throw new ArgumentNullException("instanceName");
			}
			if (!instanceName.Equals(_instanceName))
			{
				NotifyPropertyChanging("calledInstanceName");
				_instanceName = instanceName;
				NotifyPropertyChanged("calledInstanceName");
			}
		}

		protected void SetCalledPou(IAcfPou pou)
		{
			// Nothing is done when the pou is equal by Equals or when both are null, so no change
			// notification fires.
			if (CalledPou != null && CalledPou.Equals(pou))
			{
				return;
			}

			if (CalledPou == null && pou == null)
			{
				return;
			}

			NotifyPropertyChanging("calledPou");
			this.SetCalledPouCore(pou);
			NotifyPropertyChanged("calledPou");
		}

		protected void SetInstance(IAcfVariable instance)
		{
			// Compares by reference. The calledPou notifications are nested inside the instance
			// notifications.
			if (this.Instance == instance)
			{
				return;
			}

			NotifyPropertyChanging("instance");
			this.SetInstanceCore(instance);
			// the instance has changed -> update the called pou value
			if (instance != null)
			{
				var discreteType = instance.DataType as IAcfPouInstanceType;
				var instancePou = discreteType == null ? null : discreteType.Pou;

				// An instance whose type is not a pou instance type yields a null pou, which
				// clears the called pou and its name. Setting a null instance leaves the pou as it
				// is.
				if (instancePou != CalledPou)
				{
					NotifyPropertyChanging("calledPou");
					this.SetCalledPouCore(instancePou);
					NotifyPropertyChanged("calledPou");
				}
			}

			NotifyPropertyChanged("instance");
		}

		/// <summary>
		/// The default throws NotSupportedException. The single-argument RebuildArguments passes
		/// null for argumentsNumber.
		/// </summary>
		[System.CLSCompliant(false)]
		protected virtual void RebuildArgumentsCore(string calledPouName, uint? argumentsNumber)
		{
			throw new NotSupportedException();
		}

		protected IAcfPou GetCalledPou()
		{
			return _pou;
		}

		private IAcfVariable GetInstance()
		{
			return _instance;
		}

		/// <summary>
		/// By default output ports are never united, and the matching setter ignores the value.
		/// </summary>
		protected virtual bool GetIsUnionOutputPortsCore()
		{
			return false;
		}

		protected virtual void SetIsUnionOutputPortsCore(bool union)
		{
		}

		/// <summary>
		/// A hook that lets derived types provide their own argument collection.
		/// </summary>
		protected virtual IAcfCollection<IAcfArgument> CreateArgumentsCore()
		{
			return new AcfCollection<IAcfArgument>();
		}

		private IAcfCollection<IAcfArgument> InitializeArguments()
		{
			_arguments = CreateArgumentsCore();
			// Registers the new collection as a child of this call.
			this.PostInitializeChild(_arguments);
			return _arguments;
		}

		private IAcfCollection<IAcfArgument> GetArguments()
		{
			return _arguments ?? InitializeArguments();
		}

		#endregion

		#region IAcfPouCall Members

		public string CalledPouName
		{
			get
			{
				lock (SyncRoot)
				{
					return GetCalledPouName();
				}
			}
			set
			{
				lock (SyncRoot)
				{
					SetCalledPouName(value);
				}
			}
		}

		public string InstanceName
		{
			get
			{
				lock (SyncRoot)
				{
					return GetInstanceName();
				}
			}
			set
			{
				lock (SyncRoot)
				{
					SetInstanceName(value);
				}
			}
		}

		public IAcfPou CalledPou
		{
			get
			{
				lock (SyncRoot)
				{
					return GetCalledPou();
				}
			}
			set
			{
				lock (SyncRoot)
				{
					SetCalledPou(value);
				}
			}
		}

		public IAcfVariable Instance
		{
			get
			{
				lock (SyncRoot)
				{
					return GetInstance();
				}
			}
			set
			{
				lock (SyncRoot)
				{
					SetInstance(value);
				}
			}
		}

		public IAcfVariable CalledPouEN
		{
			get
			{
				lock (SyncRoot)
				{
					return GetCalledPouEN();
				}
			}
		}

		public IAcfVariable CalledPouENO
		{
			get
			{
				lock (SyncRoot)
				{
					return GetCalledPouENO();
				}
			}
		}

		public bool IsUnionOutputPorts
		{
			get
			{
				lock (SyncRoot)
				{
					return GetIsUnionOutputPortsCore();
				}
			}
			set
			{
				lock (SyncRoot)
				{
					SetIsUnionOutputPortsCore(value);
				}
			}
		}


		public void RebuildArguments(string calledPouName)
		{
			if (calledPouName == null)
			{
				throw new ArgumentNullException("calledPouName");
			}
			RebuildArgumentsCore(calledPouName, null);
		}

		[System.CLSCompliant(false)]
		public void RebuildArguments(string calledPouName, UInt32 argumentsNumber)
		{
			if (calledPouName == null)
			{
				throw new ArgumentNullException("calledPouName");
			}
			RebuildArgumentsCore(calledPouName, argumentsNumber);
		}

		#endregion

		#region IAcfArgumentCollectionProvider

		public IAcfCollection<IAcfArgument> Arguments
		{
			get
			{
				lock (SyncRoot)
				{
					return GetArguments();
				}
			}
		}

		#endregion

		#region IAcfPouCall members

		/// <summary>
		/// SubscribeTo... methods call this before adding a handler, so subscribing twice does not
		/// add the handler twice.
		/// </summary>
		private void UnsubscribeFromCalledPouIfRequired(IAcfPou pou)
		{
			if (pou == null)
			{
				return;
			}
			pou.PropertyChanged -= OnCalledPouPropertyChanged;
		}

		private void SubscribeToCalledPouIfRequired(IAcfPou pou)
		{
			if (pou == null)
			{
				return;
			}
			this.UnsubscribeFromCalledPouIfRequired(pou);
			pou.PropertyChanged += OnCalledPouPropertyChanged;
		}

		private void SubscribeToInstanceIfRequired(IAcfVariable instance)
		{
			if (instance == null)
			{
				return;
			}
			this.UnsubscribeFromInstanceIfRequired(instance);
			instance.PropertyChanged += OnInstancePropertyChanged;
		}

		private void UnsubscribeFromInstanceIfRequired(IAcfVariable instance)
		{
			if (instance == null)
			{
				return;
			}
			instance.PropertyChanged -= OnInstancePropertyChanged;
		}

		private void OnInstancePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Events from anything other than the current instance are ignored.
			if (sender != Instance)
			{
				return;
			}
			var name = e.PropertyName;
			switch (name)
			{
				// A rename is copied into InstanceName through the public setter.
				case "Name":
					InstanceName = Instance.Name;
					break;
				// A type change re-derives the called pou from the new type.
				case "DataType":
				{
					var instanceType = Instance.DataType as IAcfPouInstanceType;
					SetCalledPou((instanceType != null) ? instanceType.Pou : null);
				}
					break;
			}

			// check if the instance has been deleted, if so, unsubscribe!
			if (Instance != null && Instance.Parent == null)
			{
				this.SetInstance(null);
			}
		}

		private void OnCalledPouPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Events from anything other than the current called pou are ignored.
			if (sender != CalledPou)
			{
				return;
			}
			if (e.PropertyName == "Name")
			{
				// Goes through the CalledPouName setter, which is subject to the feature demand.
				CalledPouName = CalledPou.Name;
			}

			// check if the pou has been deleted, if so, unsubscribe!
			if (CalledPou.Parent == null)
			{
				// the called pou remove it from the call!
				this.SetCalledPou(null);
			}
		}
		#endregion


		public bool ForceAdditionalEN
		{
			get
			{
				lock (SyncRoot)
				{
					return GetForceAdditionalEN();
				}
			}
			set
			{
				lock (SyncRoot)
				{
					SetForceAdditionalEN(value);
				}
			}
		}

		public bool ForceAdditionalENO
		{
			get
			{
				lock (SyncRoot)
				{
					return GetForceAdditionalENO();
				}
			}
			set
			{
				lock (SyncRoot)
				{
					SetForceAdditionalENO(value);
				}
			}
		}

		private bool GetForceAdditionalEN()
		{
			return _forceAdditionalEN;
		}

		private void SetForceAdditionalEN(bool value)
		{
			// Listeners get the change notification under "AdditionalEN", not under the property
			// name.
			if (!this.DemandFeature("ForceAdditionalEN",
				AcfControlFeatures.EditLanguageContainer, AcfFeatureArgs.Empty))
			{
				return;
			}
			if (_forceAdditionalEN != value)
			{
				NotifyPropertyChanging("AdditionalEN");
				_forceAdditionalEN = value;
				NotifyPropertyChanged("AdditionalEN");
			}
		}

		private bool GetForceAdditionalENO()
		{
			return _forceAdditionalENO;
		}

		private void SetForceAdditionalENO(bool value)
		{
			// Listeners get the change notification under "AdditionalENO".
			if (!this.DemandFeature("ForceAdditionalENO",
				AcfControlFeatures.EditLanguageContainer, AcfFeatureArgs.Empty))
			{
				return;
			}
			if (_forceAdditionalENO != value)
			{
				NotifyPropertyChanging("AdditionalENO");
				_forceAdditionalENO = value;
				NotifyPropertyChanged("AdditionalENO");
			}
		}
	}

	/// <summary>
	/// Lays out on an absolute rectangle, and both EN getters throw, so reading CalledPouEN or
	/// CalledPouENO on it throws NotSupportedException.
	/// </summary>
	[Obsolete]
	public class AcfCorner : AcfPouCall
	{
		public AcfCorner()
		{
		}

		protected override Core.Graphical.IAcfRectangle CreateRectangleCore()
		{
			return new Core.Graphical.AcfAbsoluteRectangle();
		}

		protected override IAcfVariable GetCalledPouEN()
		{
			throw new NotSupportedException();
		}

		protected override IAcfVariable GetCalledPouENO()
		{
			throw new NotSupportedException();
		}
	}
}
