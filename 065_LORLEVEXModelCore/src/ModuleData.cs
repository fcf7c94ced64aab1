/*
 * Module-level data that delegates its connection, write checks, validation and path id to its
 * owning node. Initialization runs in two phases. SetupInitRatio asks each of the node's init
 * steps for a weight and splits the progress token among them. It keeps only the steps that return
 * a weight. InternalInitialize then runs those kept steps in order and clears InitInfo.
 * SetupInitRatio must therefore run first, and after InternalInitialize neither method can run
 * again on this instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using LORLEVEX.Model.Core.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using Tup = System.Tuple<LORLEVEX.Utilities.TaskToken, LORLEVEX.Model.Core.IInitializeModuleData, object>;

namespace LORLEVEX.Model.Core
{
	public abstract class ModuleData : DataManager, IModuleData
	{
		internal const char PathGuidSeparator = ';';

		protected internal abstract Version ObjectVersion { get; }

		public Version ConfigDataVersion => this.ObjectVersion;

		public abstract bool IsSupported { get; }

		[System.Diagnostics.DebuggerStepThrough]
		protected ModuleData(Guid dataGuid)
			: base(dataGuid)
		{
			this.InitInfo = new InitInformation();
		}

		/// <summary>
		/// Derived classes may need to load needed data
		/// </summary>
		/// <param name="token"></param>
		/// <returns>Object version, user may change this version to be different from the Assembly value</returns>
		protected internal abstract Version Initialize(TaskToken token);

		public override IConnection Connection
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				if (this.Node.IsNull())
					return null;

				return this.Node.Connection;
			}
		}

		public abstract string Description { get; }

		/// <summary>
		/// Checks run in order: disposed, then unsupported, then no node. The first failing check
		/// returns its Result. Otherwise the node decides, receiving this object as the data
		/// manager.
		/// </summary>
		public override Result CanWrite(IChangingData writable)
		{
			if (this.IsDisposed)
				return new Result("Unable to write - is disposed", string.Empty, Resources.WriteDisposed, new string[] { Resources.RWDisposed_Cause1, Resources.RWDisposed_Cause2 });

			if (!writable.IsSupported)
			{
				string description = writable?.Description ?? String.Empty;

				return new Result("Cannot write when object isn't supported: " + writable.PathId, CommonStrings.UnableToWrite(description),
								  string.Format(CultureInfo.CurrentCulture, Resources.NotSupported_Message, description));
			}

			if (this.Node.IsNull())
				return new Result("Cannot write when there is no node");

			return this.Node.CanWrite(writable, this);
		}

		/// <summary>
		/// With no node, every response is given a failing Result; otherwise the node fills in the
		/// responses.
		/// </summary>
		public override void Validate<TData>(IValidateData<TData> element, IEnumerable<ValidateResponse<TData>> values)
		{
			if (this.Node.IsNull())
			{
				foreach (var value in values)
					value.Result = new Result("Cannot write when there is no node");
			}

			else
				this.Node.Validate(element, values);
		}

		public IModuleNode Owner
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return base.Owner as IModuleNode; }
		}

		/// <summary>
		/// Computed by the node on every read, not cached.
		/// </summary>
		public sealed override string PathId => this.Node.GetPathToModuleData(this);

		internal class InitInformation
		{
			public List<Tup> InitSteps
			{
				get;
				set;
			}

			public InitResult InitResult
			{
				get;
				set;
			}

			public InitInformation()
			{
				this.InitResult = new InitResult(Math2.Version0);
			}
		}

		internal InitInformation InitInfo
		{
			get;
			private set;
		}

		/// <summary>
		/// Returns the summed weight. Example: steps reporting 2, null and 5 split the token three
		/// ways. The second sub-token is scaled to 0 and not queued, the total is 7, and two steps
		/// are stored.
		/// </summary>
		internal uint SetupInitRatio(TaskToken token)
		{
			List<Tup> list = new List<Tup>();
			List<TaskToken> subProgress = token.Split(this.Node.InitModuleDataSteps.Count);

			uint total = 0;
			for (int i = 0; i < this.Node.InitModuleDataSteps.Count; ++i)
			{
				var step = this.Node.InitModuleDataSteps[i];
				var tk = subProgress[i];
				object state;
				var ratio = step.GetInitRatio(this, out state);
				if (ratio == null)
					tk.Progress.ChangeScale(0);
				else
				{
					tk.Progress.ChangeScale(ratio.Value);
					total += ratio.Value;
					list.Add(new Tup(tk, step, state));
				}
			}

			this.InitInfo.InitSteps = list;

			return total;
		}

		internal override InitResult InternalInitialize()
		{
			// Each stored step receives its own sub-token and the state it returned from
			// GetInitRatio. Its sub-token reports 1 only after the step returns.
			for (int i = 0; i < this.InitInfo.InitSteps.Count; ++i)
			{
				var op = this.InitInfo.InitSteps[i];

				op.Item2.Initialize(this, op.Item1, op.Item3);

				op.Item1.Progress.Report(1);
			}

			var result = this.InitInfo.InitResult;

			// Dropping InitInfo releases the stored steps, tokens and states once initialization
			// ends.
			this.InitInfo = null;  // release objects

			return result;
		}

		/// <summary>
		/// Looks the record up in ModuleStoreManager by module id and data guid; the return value
		/// tells whether it was found.
		/// </summary>
		public static bool TryGetDatabaseInfo(ModuleId moduleId, Guid dataGuid, out RecordInfo databaseInfo)
		{
			return ModuleStoreManager.TryGetModuleData(moduleId, dataGuid, out databaseInfo);
		}
	}
}
