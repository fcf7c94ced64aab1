using System;
using System.Collections.Generic;
using System.ComponentModel;
using ZenmeTro;

namespace GalroLia
{
	/// <summary>
	/// Class that holds information about a Compatible Wizard.
	/// </summary>
	public class CompatibleWizard
	{
		// private data

        /// <summary>
        /// The list of ports that suport this vi.
        /// </summary>
        protected List<byte> portsList;

        /// <summary>
        /// Programmatic identifier for the Supported Connection as defined in elCommType.
        /// </summary>
        protected int supportedConnections;

        /// <summary>
        /// A bitmap representing the access modes that this wizard supports.
        /// </summary>
        protected int m_accessMode;

        /// <summary>
        /// The WizardType associated with the class specified as an enum.
        /// </summary>
        protected WizardTypes wizardType;

		/// <summary>
		/// Assembly that holds the wizard
		/// </summary>
		protected string		strAssembly			= string.Empty;
		/// <summary>
		/// Class (within Assembly) that implements the Wizard.
		/// </summary>
		protected string		strClass			= string.Empty;
		/// <summary>
		/// User-readable Description of the Wizard.
		/// </summary>
		protected string		strDescription		= string.Empty;
		/// <summary>
		/// Short description suitable for tooltips.
		/// </summary>
		protected string		strDescriptionTip		= string.Empty;
		/// <summary>
		/// Wizard Category (Startup, Application, Diagnostic, Other).
		/// </summary>
		protected string		strWizardType		= ZenmeTro.WizardType.GetTypeName(WizardTypes.Other);
		/// <summary>
		/// Set to true if the wizard is compatible with this version of the VDE.
		/// </summary>
        protected bool _SupportedClientVersion = true;
        

		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="bSupportedClientVersion"> Updated as the if the wizard is compatible with this VDE.</param>
		public CompatibleWizard( string strAssembly, string strClass, string strDescription, string strDescriptionTip, string strWizardType, bool bSupportedClientVersion )
		{
			// The strWizardType field keeps its initializer (the Other category) unless a
			// non-null name is passed below; wizardType, portsList, supportedConnections and
			// m_accessMode keep their defaults (0, null, 0, 0) in this overload.
			this.strAssembly		= strAssembly;
			this.strClass			= strClass;
			this.strDescription		= strDescription;
			this.strDescriptionTip	= strDescriptionTip;
			this._SupportedClientVersion =	bSupportedClientVersion;

			// A null category keeps the default Other name rather than overwriting it, so
			// WizardType never returns null through this constructor.
			if ( strWizardType != null )
				this.strWizardType = strWizardType;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="bSupportedClientVersion"> Updated as the if the wizard is compatible with this VDE.</param>
		public CompatibleWizard( string strAssembly, string strClass, string strDescription, string strDescriptionTip, bool bSupportedClientVersion )
		{
			// The category stays at the Other default and WizardTypeEnum stays at the enum's
			// zero value, so the two properties can disagree for wizards built this way.
			this.strAssembly		= strAssembly;
			this.strClass			= strClass;
			this.strDescription		= strDescription;
			this.strDescriptionTip	= strDescriptionTip;
			this._SupportedClientVersion =	bSupportedClientVersion;
		}

        /// <summary>
        /// Constructor.
        /// </summary>
        public CompatibleWizard(string strAssembly, string strClass, string strDescription, string strDescriptionTip, WizardType wizardType, bool bSupportedClientVersion, List<byte> portsList, int supportedConnections, int accessMode)
        {
            this.strAssembly        = strAssembly;
            this.strClass           = strClass;
            this.strDescription     = strDescription;
            this.strDescriptionTip  = strDescriptionTip;
            this._SupportedClientVersion = bSupportedClientVersion;

            // Both the enum and its display name come from the same WizardType object here, so
            // WizardTypeEnum and WizardType agree only for wizards built through this constructor.
            this.wizardType = wizardType.wizardType;

            strWizardType = wizardType.GetTypeName();

            // The list is stored by reference, so changes the caller makes later show through
            // PortsList.
            this.portsList = portsList;

            // Kept as a raw bitmap; callers test bits against it rather than comparing for
            // equality.
            m_accessMode = accessMode;
            this.supportedConnections = supportedConnections;
        }


        /// <summary>
		/// Constructor.  Only the basic info are needed for this type of
		/// instance, Description is optional.
		/// </summary>
		public CompatibleWizard( string strAssembly, string strClass, string strDescription )
		{
			// DescriptionTip stays empty and the category stays the Other default.
			this.strAssembly		= strAssembly;
			this.strClass			= strClass;
			this.strDescription		= strDescription;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public CompatibleWizard( string strAssembly, string strClass )
		{
			this.strAssembly		= strAssembly;
			this.strClass			= strClass;
		}

		/// <summary>
		/// Default constructor.
		/// </summary>
		public CompatibleWizard() { }
		#endregion

		#region Overrriden functions
		/// <summary>
		/// Returns a string describing this object.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// The description is the text shown when the object is bound to a list control, so an
			// empty description shows as a blank entry.
			return strDescription;
		}
		#endregion

		#region public interface

		#region Properties
		/// <summary>
		/// The Assembly that contains this wizard.  The Assembly must be a 
		/// managed assembly.
		/// </summary>
		public string Assembly
		{	get { return strAssembly; } }

		/// <summary>
		/// The Classname of this wizard.
		/// </summary>
		public string Class
		{	get { return strClass; } }

		/// <summary>
		/// The textual description of the class
		/// </summary>
		public string Description
		{   get {return strDescription;} }

		/// <summary>
		/// Short description suitable for tooltips
		/// </summary>
		public string DescriptionTip
		{	get {return strDescriptionTip;} }

		/// <summary>
		/// True if the loaded version of the DLE client is 
		/// compatible with this class.
		/// </summary>
		public bool SupportedClientVersion
		{	get { return _SupportedClientVersion; } }

        /// <summary>
        /// Wizard type represented by the class specified as a WizardType enum.
        /// </summary>
        public WizardTypes WizardTypeEnum
        { get { return wizardType; } }

		/// <summary>
		/// Wizard type for this wizard
		/// </summary>
        public string WizardType
		{	get {return strWizardType;} }

        /// <summary>
        /// The list of ports that this vi supports.
        /// </summary>
        public List<byte> PortsList
        { get { return portsList; } }

        /// <summary>
        /// Programmatic identifier for the Supported Connection as defined in elCommType.
        /// </summary>
        public int SupportedConnections
        { get { return supportedConnections; } }

        /// <summary>
        /// A bitmap representing the access modes that this wizard supports.
        /// </summary>
        public int AccessModes
        { get { return m_accessMode; } }

		#endregion

		#endregion

	}


	/// <summary>
	/// Collection of Compatible Wizards.  This is used by the application
	/// to store the list of useable Wizards.
	/// </summary>
	public class CompatibleWizardCollection : System.Collections.ArrayList
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public CompatibleWizardCollection()
		{
		}

		#region Indexer (Key/Value) Collection properties

		/// <summary>
		/// Returns the CompatibleWizard stored at the given index.
		/// </summary>
		public new CompatibleWizard this[int index]
		{
			// The "as" cast yields null, rather than throwing, for any non-CompatibleWizard item
			// added through the untyped ArrayList members.
			get { return base[index] as CompatibleWizard; }
			set{ base[index] = value;}
		}

		/// <summary>
		/// Returns the CompatibleWizard with this Description.
		/// </summary>
		/// <remarks> 
		/// Different objects may share a description; the first match is returned.
		/// </remarks>
		public CompatibleWizard this[string descriptionText]
		{
			get 
			{ 
				// Linear scan in insertion order; the first wizard whose description matches
				// exactly (case-sensitive) wins, and no match gives null.
				foreach(object o in this)
				{
					CompatibleWizard cw = o as CompatibleWizard;

					if ( cw != null && cw.Description == descriptionText )
						return cw as CompatibleWizard; 
				}

				return null;
			}

		}
		#endregion

		#region CompatibleWizardCollection members
		/// <summary>
		/// Adds a new Wizard to the collection.
		/// </summary>
		public new int Add( CompatibleWizard cw )
		{
            // Hides the ArrayList Add for typed callers only; code holding the base ArrayList
            // reference can still add other types.
            return base.Add(cw);
		}

		/// <summary>
		/// true if the given Wizard is in the collection.
		/// </summary>
		public new bool Contains( CompatibleWizard cw )
		{
            // ArrayList.Contains uses Equals, which this class does not override, so this is a
            // reference match, not a match on assembly and class.
            return base.Contains( cw );
		}

		/// <summary>
		/// Removes a Wizard from the collection.
		/// </summary>
		public new void Remove( CompatibleWizard cw )
		{
            base.Remove( cw );
		}
		#endregion

	}
}
