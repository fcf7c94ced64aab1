/*
 * Represents a POU call in a function block diagram that is bound to a device and resource by
 * name. Its names are joined with dots into project-qualified keys. UpdateReferencesCore looks
 * those keys up in a symbol table to find the device, resource, instance and called POU, then
 * fills in argument variables from the called POU. The box number doubles as the text buffer line,
 * and an empty instance name marks an automatic instance.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Iec61131;
using System;
using System.Linq;

namespace ZalveLia.ObviFen.Control.Imperative.Fbd
{
	public sealed class Isa5FBDDistributedPouCall : AcfDistributedPouCall, IIsa5DistributedPouCall
    {
        public IAcfElement Context { get; private set; }

        /// <summary>
        /// Only the BoxNumber setter writes this and only GetXmlElement reads it; the BoxNumber
        /// getter reads the text buffer line instead.
        /// </summary>
        private readonly Isa5BoxNumber _boxNumber = new Isa5BoxNumber();

		public Isa5FBDDistributedPouCall(IAcfElement context)
		{
			Context = context;
		}

        // Do not use for code generation, since they would be incorrect for resource-local pou instances.
		public string ResourceProjectQualifiedName
		{
			// Device "C1" and resource "R1" give "C1.R1".
			get { return String.Format("{0}.{1}", DeviceName, ResourceName); }
		}

		public string ProgramProjectQualifiedName
		{
			get
			{
				// Without a parent program the name falls back to the resource form; with program
				// "Main" it is "C1.R1.Main".
				var program = ParentSymbolicElement as IAcfProgram;
				if (program == null)
				{
					return ResourceProjectQualifiedName;
				}
				return String.Format("{0}.{1}.{2}", DeviceName, ResourceName, program.Name);
			}
		}

		public string LocalInstanceProjectQualifiedName
		{
			get
			{
				var program = ParentSymbolicElement as IAcfProgram;
				if (program == null)
				{
					// Empty without a parent program; otherwise instance "I1" gives
					// "C1.R1.Main.I1".
					return String.Empty;
				}
				return String.Format("{0}.{1}.{2}", ResourceProjectQualifiedName, program.Name, InstanceName);
			}
		}

		public string InstanceProjectQualifiedName
		{
			// Instance "I1" gives "C1.R1.I1", which is searched when the program-local name finds
			// nothing.
			get { return String.Format("{0}.{1}", ResourceProjectQualifiedName, InstanceName); }
		}

        public string CalledPouProjectQualifiedName
        {
            get
            {
                return String.Format("{0}.{1}", ResourceProjectQualifiedName, CalledPouName);
            }
        }

        protected override void SetInstanceCore(IAcfVariable instance)
        {
            // When the instance is null, the name read before the base call is put back. A lookup
            // that finds nothing therefore keeps the name for the next lookup.
            var currentInstanceName = InstanceName;
            base.SetInstanceCore(instance);
            if (instance == null)
            {
                InstanceName = currentInstanceName;
            }
        }

        protected override IAcfVariable GetCalledPouEN()
        {
            return null;
        }

        protected override IAcfVariable GetCalledPouENO()
        {
            return null;
        }

		protected override void UpdateReferencesCore(IAcfSymbolicElementTable symbolsTable)
		{
			// Reference to the device
			DeviceCore = String.IsNullOrEmpty(DeviceName)
				? null
				: (IAcfDeviceNode)symbolsTable.Find<IIsa5Configuration>(DeviceName);

			// Reference to the resource
			ResourceCore = string.IsNullOrEmpty(ResourceName)
				? null
				: (IAcfResource)symbolsTable.Find<IIsa5Resource>(ResourceProjectQualifiedName);

			// A resource whose parent is not the device found by DeviceName is rejected with an
			// exception.
			if (ResourceCore != null && DeviceCore != null && ResourceCore.ParentSymbolicElement != DeviceCore)
			{
				throw new ApplicationException("Config found in symbol table does not match resource's parent symbolic element");
			}

            // Instance and pou
            string calledPouName = CalledPouName;
            string qualifiedCalledPouName = CalledPouProjectQualifiedName;
            // A named instance is looked up program-local first, then resource-wide. The called
            // POU is looked up by qualified name first, then by plain name. An automatic instance
            // only resolves the POU, and an automatic instance with no POU name clears both
            // references.
            if (!IsAutomaticInstance)
            {
                SetInstance(symbolsTable.Find<IAcfVariable>(LocalInstanceProjectQualifiedName));

                if (Instance == null)
                {
                    SetInstance(symbolsTable.Find<IAcfVariable>(InstanceProjectQualifiedName));
                }

                if (!string.IsNullOrEmpty(calledPouName))
                {
                    // Reference to called pou: project-wide qualified name first
                    SetCalledPou(symbolsTable.Find<IAcfPou>(qualifiedCalledPouName));

                    if (CalledPou == null)
                    {
                        SetCalledPou(symbolsTable.Find<IAcfPou>(calledPouName));
                    }
                }
            }
            else if (!string.IsNullOrEmpty(calledPouName))
            {
                // Reference to called pou: project-wide qualified name first
                SetCalledPou(symbolsTable.Find<IAcfPou>(qualifiedCalledPouName));

                if (CalledPou == null)
                {
                    SetCalledPou(symbolsTable.Find<IAcfPou>(calledPouName));
                }
            }
            else
            {
                SetInstance(null);
                SetCalledPou(null);
            }

            UpdateArgumentsReferences(symbolsTable);

            if (CalledPou != null)
            {
                // This runs after UpdateArgumentsReferences, so only arguments it left without a
                // variable are matched, by exact name, to the called POU's variables. No match
                // leaves the variable null.
                foreach (var acfArgument in Arguments.OfType<Isa5Argument>())
                {
                    if (acfArgument.Variable == null)
                    {
                        acfArgument.Variable = CalledPou.Variables.FirstOrDefault(v => v.Name == acfArgument.Reference);
                    }
                }
            }
		}

		protected override void RebuildArgumentsCore(string calledPouName, uint? argumentsNumber)
		{
            Isa5PouCall.RebuildArgumentsCoreS(Context, calledPouName, argumentsNumber, this);
		}

		public bool IsAutomaticInstance
		{
			get { return string.IsNullOrEmpty(InstanceName); }
			set
			{
				// Turning this off on an automatic instance names it from POU name and box number,
				// for example "TON" and 4 give "TON4". Turning it on clears the name, and setting
				// the current state does nothing.
				if (!value)
				{
					if (IsAutomaticInstance)
					{
						InstanceName = CalledPouName + BoxNumber;
					}
				}
				else if (!IsAutomaticInstance)
				{
					InstanceName = string.Empty;
				}
			}
		}

		public int BoxNumber
		{
			get { return TextBufferLocation.TextBufferLine; }
			set
			{
				// For an automatic call the instance is first named from the old box number, then
				// the line changes, then the name is cleared again. The call ends automatic with
				// an empty name, and an equal value changes nothing.
				var current = TextBufferLocation.TextBufferLine;
				if (value != current)
				{
                    bool isAutomaticInstance = IsAutomaticInstance;
                    if (isAutomaticInstance)
                    {
                        IsAutomaticInstance = false;
                    }

                    TextBufferLocation.TextBufferLine = value;
                    _boxNumber.BoxNumber = value;

                    if (isAutomaticInstance)
                    {
                        IsAutomaticInstance = true;
                    }
				}
			}
		}

        public override System.Xml.Linq.XElement GetXmlElement()
        {
            var ele = base.GetXmlElement();
            ele.Add(_boxNumber.GetXmlElement());
            return ele;
        }
	}
}
