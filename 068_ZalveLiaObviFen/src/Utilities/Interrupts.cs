using System;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Network;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.Utilities
{
	/// <summary>
	/// Helper class for interrupts
	/// </summary>
	public static class Interrupts 
	{
		/// <summary>
		/// Determines if the device node has any interrupts or not
		/// </summary>
		public static bool DeviceHasInterrupts(IAcfDeviceNode deviceNode)
		{
		    bool retVal = false;

			// A null result means the device node is null or its Info is not an IIsa5Target; it
			// reports false rather than throwing.
			IAcfCollection<IIsa5TargetInterrupt> interrupts = GetDeviceInterrupts(deviceNode);

			if (interrupts != null)
			{
				retVal = interrupts.Count > 0;
			}
		
			return retVal;
		}

		/// <summary>
		/// Determines if the given <see cref="IAcfElement"/> (i.e. program, etc)
		/// has any interrupts or not
		/// </summary>
		public static bool DeviceHasInterrupts(IAcfElement element)
		{
		    bool retVal = false;

			IAcfDeviceNode deviceNode = Isa5Utility.GetDeviceNode(element);
            
			// Unlike the overload taking a device node, a missing device node here is an error and
			// throws instead of returning false.
			if (deviceNode == null)
			{
			    throw new InvalidOperationException(
			        "Could not find the device node from the provided context");
			}

			retVal = DeviceHasInterrupts(deviceNode);
                    		
			return retVal;
		}

		/// <summary>
		/// Retrieves a list of device interrupts for the given device
		/// </summary>
		public static IAcfCollection<IIsa5TargetInterrupt> GetDeviceInterrupts(IAcfDeviceNode deviceNode)
		{
		    IAcfCollection<IIsa5TargetInterrupt> interrupts = null;

		    if (deviceNode != null)
			{
				// Only targets expose interrupts; any other Info type yields null, not an empty
				// collection, so callers must tell "no target" apart from "no interrupts".
				IIsa5Target target = deviceNode.Info as IIsa5Target;

				if (target != null)
				{
					// A fresh collection is built on each call so callers may remove items without
					// touching target.Interrupts.
					interrupts = new AcfCollection<IIsa5TargetInterrupt>();
					// ToList snapshots the target's interrupts before they are copied into the new
					// collection.
					interrupts.AddRange(target.Interrupts.ToList());
				}
			}

			return interrupts;
		}

		/// <summary>
		/// Retrieves a list of device interrupts for the given device
		/// from the specified <see cref="IAcfElement"/>
		/// </summary>
		public static IAcfCollection<IIsa5TargetInterrupt> GetDeviceInterrupts(IAcfElement element)
		{
		    IAcfCollection<IIsa5TargetInterrupt> interrupts = null;

			if (element != null)
			{
				// Null element or no device node both give null rather than throwing.
				IAcfDeviceNode deviceNode = Isa5Utility.GetDeviceNode(element);

			    if (deviceNode != null)
				{
					interrupts = GetDeviceInterrupts(deviceNode);
				}
			}
        
		    return interrupts;
		}

		/// <summary>
		/// Retrieves a list of unused interrupts for the given device
		/// </summary>
		public static IAcfCollection<IIsa5TargetInterrupt> GetUnusedInterrupts(IAcfDeviceNode deviceNode)
		{
		    IAcfCollection<IIsa5TargetInterrupt> interrupts = null;

			if (deviceNode != null)
			{
				interrupts = GetDeviceInterrupts(deviceNode);

				if (interrupts != null)
				{
					// Every resource on the device is scanned, so an interrupt bound in any
					// resource counts as used.
					var resources = deviceNode.GetCollectionsItems<IIsa5Resource>();
					foreach (var resource in resources)
					{
						// Only proxy entries are checked; other entry types in resource.Interrupts
						// are passed over and their interrupts stay listed as unused.
						foreach (var interruptVar in resource.Interrupts.OfType<Isa5VariableProxy>())
						{
							var info = interruptVar.GetVariable() as IIsa5ResourceInterrupt;
							// A binding with no target interrupt cannot claim a number, so it is
							// skipped.
							if (info != null && info.Interrupt != null)
							{
								// Matching is by Number, not by reference; e.g. if interrupts 1, 2
								// and 3 exist and a resource binds number 2, the result is 1 and
								// 3.
								var removeInterrupt = interrupts.FirstOrDefault(i => i.Number == info.Interrupt.Number);
								if (removeInterrupt != null)
								{
									// Only the first match is removed; a second binding of the
									// same number finds nothing left and is ignored.
									interrupts.Remove(removeInterrupt);
								}
							}
						}
					}
				}
			}

			return interrupts;
		}

		/// <summary>
		/// Gets a collection of unused device interrupts for the specified <see cref="IAcfElement"/>
		/// </summary>
		public static IAcfCollection<IIsa5TargetInterrupt> GetUnusedInterrupts(IAcfElement element)
		{
		    IAcfCollection<IIsa5TargetInterrupt> interrupts = null;

			if (element != null)
			{
				IAcfDeviceNode deviceNode = Isa5Utility.GetDeviceNode(element);

			    if (deviceNode != null)
				{
					interrupts = GetUnusedInterrupts(deviceNode);
				}
			}
        
		    return interrupts;
		}

		/// <summary>
		/// Gets the <see cref="IIsa5Resource"/> recursively from the provided <see cref="IAcfElement"/>
		/// </summary>
		private static IIsa5Resource GetResource(IAcfElement element)
		{
		    IIsa5Resource retResource = null;

			if (element != null)
			{
                // The first resource found among the element's thread elements is used; any others
                // are ignored.
                var collection = element.GetThreadElements<IIsa5Resource>();
                if (collection != null)
                {
                    retResource = collection.FirstOrDefault();
                }
			}

			return retResource;
		}

		/// <summary>
		/// Creates a new <see cref="IIsa5ResourceInterrupt"/> on the resource
		/// </summary>
		public static IIsa5ResourceInterrupt AddInterruptToResource(IIsa5Program program,
		    IIsa5TargetInterrupt interrupt, IIsa5Resource resource)
		{
		    IIsa5ResourceInterrupt retInterrupt = null;

			// Any null argument returns null and leaves the resource unchanged.
			if (program != null && interrupt != null && resource != null)
			{
				IIsa5ResourceInterrupt resourceInterrupt = resource.CreateInterrupt();

				if (resourceInterrupt != null)
				{
					// Program and interrupt are set before AddInterrupt so the resource never
					// holds a half-filled binding.
					resourceInterrupt.Program = program;
					resourceInterrupt.Interrupt = interrupt;
					resource.AddInterrupt(resourceInterrupt);

					retInterrupt = resourceInterrupt;
				}
			}

			return retInterrupt;
		}

		/// <summary>
		/// Creates a new <see cref="IIsa5ResourceInterrupt"/> on the resource, this
		/// will automatically find the resource for the program
		/// </summary>
		public static IIsa5ResourceInterrupt AddInterruptToResource(IIsa5Program program,
		    IIsa5TargetInterrupt interrupt)
		{
		    IIsa5ResourceInterrupt retInterrupt = null;

			if (program != null && interrupt != null)
			{
				// The resource may be null here; the three-argument overload then returns null
				// without adding anything.
				IIsa5Resource resource = Interrupts.GetResource(program);
				retInterrupt = Interrupts.AddInterruptToResource(program, interrupt, resource);
			}

			return retInterrupt;
		}

		/// <summary>
		/// Queries a resource for an <see cref="IIsa5ResourceInterrupt"/> that matches the
		/// provided program
		/// </summary>
		public static IIsa5ResourceInterrupt GetInterruptForProgram(IIsa5Program program, IIsa5Resource resource)
		{
		    IIsa5ResourceInterrupt retInterrupt = null;

			if (program != null && resource != null)
			{
				IAcfCollection<IIsa5ResourceInterrupt> interrupts = resource.GetInterrupts();

				if (interrupts != null)
				{
					// Matching is by reference, so an equal but separate program object is not
					// found; only the first binding for the program is returned.
					retInterrupt =
				        interrupts.FirstOrDefault(interrupt => ReferenceEquals(interrupt.Program, program));
				}
			}

			return retInterrupt;
		}

		/// <summary>
		/// Gets the <see cref="IIsa5ResourceInterrupt"/> for the provided <see cref="IIsa5Program"/> without the
		/// need to know the parent <see cref="IIsa5Resource"/>
		/// </summary>
		public static IIsa5ResourceInterrupt GetInterruptForProgram(IIsa5Program program)
		{
		    IIsa5ResourceInterrupt retInterrupt = null;

			if (program != null)
			{
				IIsa5Resource resource = GetResource(program);
                // A program with no resource has no binding, so null is returned.
                if (resource != null)
				{
					retInterrupt = GetInterruptForProgram(program, resource);
				}
			}

			return retInterrupt;
		}

		/// <summary>
		/// Gets the <see cref="IIsa5ResourceInterrupt"/> with the provided
		/// interrupt number
		/// </summary>
		public static IIsa5ResourceInterrupt GetInterruptWithNumber(IAcfElement element, int interruptNumber)
		{
			IIsa5Resource resource = Interrupts.GetResource(element);

			if (resource == null)
			{
				return null;
			}

			// Each entry resolves GetVariable more than once; entries whose Interrupt is null
			// would throw on .Number, so bindings are expected to carry an interrupt.
			return resource.Interrupts.OfType<Isa5VariableProxy>()
				.Where(variable => variable.GetVariable() is IIsa5ResourceInterrupt
				&& ((IIsa5ResourceInterrupt)variable.GetVariable()).Interrupt.Number == interruptNumber)
				.Select(variable => (IIsa5ResourceInterrupt)variable.GetVariable()).FirstOrDefault();
		}

		/// <summary>
		/// Removes a <see cref="IIsa5ResourceInterrupt"/> from the resource
		/// whose corresponding program is the one given
		/// </summary>
		public static void RemoveInterruptForProgram(IIsa5Program program, IIsa5Resource resource)
		{
			if (program != null && resource != null)
			{
				IIsa5ResourceInterrupt interrupt =
					Interrupts.GetInterruptForProgram(program, resource);

				if (interrupt != null)
				{
					// Only the first binding found for the program is removed; a program bound
					// twice keeps the other one.
					resource.RemoveInterrupt(interrupt);
				}
			}
		}

		/// <summary>
		/// Removes the <see cref="IIsa5ResourceInterrupt"/> for the provided
		/// <see cref="IIsa5Program"/> without the need to know the parent <see cref="IIsa5Resource"/>
		/// </summary>
		public static void RemoveInterruptForProgram(IIsa5Program program)
		{
		    var resource = GetResource(program);
		    // No resource means nothing to remove; the call is a no-op.
		    if (resource == null) return;
		    RemoveInterruptForProgram(program, resource);
		}
	}
}
