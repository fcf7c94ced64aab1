using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.Control.Iec61499
{
	/// <summary>
	/// IEC 61499 program
	/// </summary>
	public class Isa5Iec61499Program : Isa5Program, IIsa5Iec61499Program
	{
		#region Public methods

		/// <summary>
		/// Initializes the specified parent.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="language">The language.</param>
		/// <param name="customFbd">The custom FBD.</param>
		/// <param name="isIec61499">if set to <c>true</c> [is iec61499].</param>
		/// <param name="name">The name.</param>
		/// <param name="isNamePrefix">if set to <c>true</c> [is name prefix].</param>
		public override void Initialize(IAcfPouCollectionProvider parent, Isa5Language language, int customFbd, bool isIec61499, string name, bool isNamePrefix = false)
		{
			//#170831 - Password are now shared between IEC 1131-3 and IEC 61499 applications
			if(parent!=null)
			{
				// The parent must be an IAcfElement whose Root provides configurations, or these
				// casts throw.
				var relatedApplications = GetRelatedApplications((IAcfConfigurationCollectionProvider)((IAcfElement)parent).Root, name, this);
				foreach (var pou in relatedApplications)
				{
					var app = pou as Isa5Iec61499Program;
					if(app!=null)
					{
						if (string.IsNullOrEmpty(app.Password))
						{
							break;
						}

						GetPouRow().Password = app.Password;
						this.SetLockedCore(app.IsLocked);
						break;
					}
				}
			}
			// Password and lock state are copied before the base Initialize adds the program to
			// its parent.
			base.Initialize(parent, language, customFbd, isIec61499, name, isNamePrefix);
		}

		/// <summary>
		/// Creates the default validator for the As5TypedElement.
		/// </summary>
		/// <returns>The validator.</returns>
		protected override IAcfValidator CreateValidatorCore()
		{
			// With no validator, the base Initialize skips validation, so duplicate names are
			// accepted; same-named applications are exactly what shares a password.
			return null;
		}
		#endregion

		#region Isa5CollectionMember Overrides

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
				return false;
			}
		}

		#endregion

		#region Isa5Program overriden members

		#region Symbolic element

		/// <summary>
		/// Creates the symbolic element table factory.
		/// </summary>
		/// <returns>The symbolic element table factory.</returns>
		/// <seealso cref="IAcfSymbolicElement" />
		public override IAcfSymbolicElementTable CreateSymbolicElementTable()
		{
			return new Isa5ApplicationSymbolicElementTable(this);
		}

		#endregion
		
		/// <summary>
		/// <see cref="IIsa5Program.AreDependenciesShared"/>
		/// </summary>
		public override bool AreDependenciesShared()
		{
			// Dependencies count as shared when another application anywhere in the root has the
			// same name.
			return this.RelatedApplications.Any();
		}

		/// <summary>
		/// Gets or sets the password.
		/// </summary>
		/// <value>The password.</value>
		internal override string Password 
		{
			get
			{
				return base.GetPasswordCore();
			}
			
			set
			{
				// The Core setters are used on the related applications, so the spread does not go
				// on from each of them and cannot loop back.
				base.SetPasswordCore(value);

				var relatedApplications = this.RelatedApplications;
				foreach (var pou in relatedApplications)
				{
					var app = pou as Isa5Iec61499Program;
					if(app!=null)
					{
						app.SetPasswordCore(value);
					}
				}
			}
		}

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Isa5Iec61499Program"/> is locked.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is locked; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// ST-60876. Eventhough this property is not used by IEC1131 applications, we want to keep the value in sync for these ones.
        /// </remarks>
        public override bool IsLocked 
        {
            get
            {
                return base.IsLocked;
            }

            internal set
            {
                // The lock state is spread to every same-named 61499 application, in the same way
                // as the password.
                base.IsLocked = value;

	            var relatedApplications = this.RelatedApplications;

				foreach (var pou in relatedApplications)
				{
					var app = pou as Isa5Iec61499Program;
					if(app!=null)
					{
						app.SetLockedCore(value);
					}
				}
            }
        }

		protected override bool IsRowStateAdded
		{
			get
			{
					// The row counts as newly added if this program's POU row or the POU row of
					// any same-named 61499 application is in the Added state.
					bool isRowStateAdded = this.GetPouRow().RowState == DataRowState.Added;
					if (!isRowStateAdded)
					{
						var relatedApplications = this.RelatedApplications;
						foreach (var pou in relatedApplications)
						{
							var app = pou as Isa5Iec61499Program;
							if( app != null && app.GetPouRow().RowState == DataRowState.Added )
							{
								isRowStateAdded = true;
								break;
							}
						}
					}
					return isRowStateAdded;
			}
		}

        /// <summary>
        /// Gets the applications using the POU having the same name in the specified root
        /// </summary>
        /// <value>
        /// The applications using the POU
        /// </value>
        private IEnumerable<IAcfPou> RelatedApplications
        {
            get
            {
                return GetRelatedApplications((IAcfConfigurationCollectionProvider)this.Root, this.Name, this);
            }
        }

        /// <summary>
        /// Gets the applications using the POU having the same name in the specified root
        /// </summary>
        /// <value>
        /// The applications using the POU
        /// </value>
        private static IEnumerable<IAcfPou> GetRelatedApplications(IAcfConfigurationCollectionProvider root, string pouName, IAcfPou currentPou)
        {
	        // Names are compared with ordinal Equals, so the match is case-sensitive; only POUs
	        // directly in resources are searched, and the current instance is left out by
	        // reference.
	        return from pou in root.Configurations.SelectMany(configuration => configuration.Resources).Cast<IAcfPouCollectionProvider>().SelectMany(resource => resource.Pous)
	               where pou.Name.Equals(pouName) && !object.ReferenceEquals(pou, currentPou)
	               select pou;
        }

        #endregion
	}
}
