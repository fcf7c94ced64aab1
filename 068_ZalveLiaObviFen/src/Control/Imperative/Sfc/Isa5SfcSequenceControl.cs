#region Directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Control.Imperative.Sfc;

#endregion // Directives

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
	/// <summary>
	/// Represents an ZalveLia 5 SFC sequence control.
	/// </summary>
	public class Isa5SfcSequenceControl : Isa5SfcElement, IAcfSequenceControl
	{
		#region Constants

		/// <summary>
		/// Computed and rounded once, when the type is initialized, from the container's coordinate
		/// factor.
		/// </summary>
		private static readonly int DefaultDistanceBetweenPorts =
			(int) Math.Round(48f * Isa5SfcLanguageContainer.StandardCoordinateFactor.X);

		/// <summary>
		/// Gets the delta to be applied to the logical position of this element to yield the position of the
		/// top-left corner of the first input port of a diverging sequence control.
		/// </summary>
		/// <returns>
		/// Logical delta as a <see cref="Size"/> value
		/// </returns>
		public static readonly Size DivergingInputPortDelta = new Size
		                                                      	{
		                                                      		Width =
		                                                      			(int) Math.Round(24f *
		                                                      			                 Isa5SfcLanguageContainer.StandardCoordinateFactor.X),
		                                                      		Height =
		                                                      			(int) Math.Round(1f *
		                                                      			                 Isa5SfcLanguageContainer.StandardCoordinateFactor.Y)
		                                                      	};

		/// <summary>
		/// Gets the delta to be applied to the logical position of this element to yield the position of the
		/// top-left corner of the first output port of a diverging sequence control.
		/// </summary>
		/// <returns>
		/// Logical delta as a <see cref="Size"/> value
		/// </returns>
		public static readonly Size DivergingOutputPortDelta = new Size
		                                                       	{
		                                                       		Width =
		                                                       			(int) Math.Round(8f *
		                                                       			                 Isa5SfcLanguageContainer.StandardCoordinateFactor.X),
		                                                       		Height =
		                                                       			(int) Math.Round(11f *
		                                                       			                 Isa5SfcLanguageContainer.StandardCoordinateFactor.Y)
		                                                       	};

		/// <summary>
		/// Gets the delta to be applied to the logical position of this element to yield the position of the
		/// top-left corner of the first input port of a converging sequence control.
		/// </summary>
		/// <returns>
		/// Logical delta as a <see cref="Size"/> value
		/// </returns>
		public static readonly Size ConvergingInputPortDelta = new Size
		                                                       	{
		                                                       		Width =
		                                                       			(int) Math.Round(8f *
		                                                       			                 Isa5SfcLanguageContainer.StandardCoordinateFactor.X),
		                                                       		Height =
		                                                       			(int) Math.Round(1f *
		                                                       			                 Isa5SfcLanguageContainer.StandardCoordinateFactor.Y)
		                                                       	};

		/// <summary>
		/// Gets the delta to be applied to the logical position of this element to yield the position of the
		/// top-left corner of the first output port of a converging sequence control.
		/// </summary>
		/// <returns>
		/// Logical delta as a <see cref="Size"/> value
		/// </returns>
		public static readonly Size ConvergingOutputPortDelta = new Size
		                                                        	{
		                                                        		Width =
		                                                        			(int) Math.Round(24f *
		                                                        			                 Isa5SfcLanguageContainer.StandardCoordinateFactor.X),
		                                                        		Height =
		                                                        			(int) Math.Round(11f *
		                                                        			                 Isa5SfcLanguageContainer.StandardCoordinateFactor.Y)
		                                                        	};

		#endregion // Constants

		#region Properties

		/// <summary>
		/// Is the <see cref="AcfSfcElement"/> normalized.
		/// </summary>
		public bool IsNormalized { get; set; }

		#endregion // Properties

		#region Fields

		private AcfSequenceQualifier? _qualifier;
		private IAcfBrokenLine _brokenLine;
		private bool _updatingLinkedPorts;

		#endregion // Fields

		#region Constructors

		/// <summary>
		/// Creates an instance of this class.
		/// </summary>
		/// <param name="context">Context of this element</param>
		public Isa5SfcSequenceControl(IAcfElement context) : 
			base(context)
		{
			// New controls take part in automatic port layout in UpdatePorts.
			IsNormalized = true;
		}

		#endregion // Constructors

		#region Methods

		/// <summary>
		/// Returns an array of all the input port Points of this SFC element.
		/// </summary>
		/// <returns>
		/// An array of the input port <see cref="IAcfPoint"/> instances of this SFC element
		/// </returns>
		public override IAcfPoint[] GetInputPorts()
		{
			// Broken line layout: point 0 is the single port and points 1.. are the branch ports.
			// A converging control reads its inputs from points 1.. and a diverging one reads its
			// single input from point 0.
			if (!BrokenLine.Points.Any())
			{
				return new AcfPoint[0];
			}

			if (IsConverging)
			{
				return BrokenLine.Points.Skip(1).ToArray();
			}

			return new[] { BrokenLine.Points.First() };
		}

		/// <summary>
		/// Returns an array of all the output port Points of this SFC element.
		/// </summary>
		/// <returns>
		/// An array of the output port <see cref="IAcfPoint"/> instances of this SFC element
		/// </returns>
		public override IAcfPoint[] GetOutputPorts()
		{
			// Mirror of GetInputPorts: a diverging control has its outputs at points 1.. and a
			// converging one has its single output at point 0.
			if (!BrokenLine.Points.Any())
			{
				return new AcfPoint[0];
			}

			if (IsDiverging)
			{
				return BrokenLine.Points.Skip(1).ToArray();
			}

			return new[] { BrokenLine.Points.First() };
		}

		/// <summary>
		/// Gets a value indicating whether this sequence control is diverging.
		/// </summary>
		/// <value>
		/// <c>true</c> if this sequence control is diverging; <c>false</c> if this 
		/// sequence control is not diverging.
		/// </value>
		public bool IsDiverging
		{
			get
			{
				return Qualifier == AcfSequenceQualifier.SimultaneousDivergence ||
				       Qualifier == AcfSequenceQualifier.SelectionDivergence;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this sequence control is converging.
		/// </summary>
		/// <value>
		/// <c>true</c> if this sequence control is converging; <c>false</c> if this 
		/// sequence control is not converging.
		/// </value>
		public bool IsConverging
		{
			get { return !IsDiverging; }
		}

		/// <summary>
		/// Gets the <see cref="Type"/> to be used by the help system.
		/// </summary>
		/// <returns>
		/// Help type, if any
		/// </returns>
		protected override Type GetHelpType()
		{
			return typeof (IAcfSequenceControl);
		}

		private static int CompareLinkedPreceedingElementPositionX(IAcfLink x, IAcfLink y)
		{
			return CompareLinkedElementPositionX(x, y, link => link.From);
		}

		private static int CompareLinkedSucceedingElementPositionX(IAcfLink x, IAcfLink y)
		{
			return CompareLinkedElementPositionX(x, y, link => link.To);
		}

		private static int CompareLinkedElementPositionX(IAcfLink x, IAcfLink y, Func<IAcfLink, IAcfSfcElement> connector)
		{
			// A link with a missing endpoint, or one without a point provider, always compares as
			// greater.
			if (((object) connector(x) == null) || ((object) connector(y) == null))
			{
				return 1;
			}

			IAcfPointProvider xProvider = ((object) connector(x)) as IAcfPointProvider;
			IAcfPointProvider yProvider = ((object) connector(y)) as IAcfPointProvider;

			if (((object) xProvider == null) || ((object) yProvider == null))
			{
				return 1;
			}

			// Orders links left to right by the X of the linked element's anchor point.
			return xProvider.Point.Pt.X - yProvider.Point.Pt.X;
		}

		/// <summary>
		/// Updates the collections behind <see cref="IAcfSfcElement.GetInputPorts"/> and <see cref="IAcfSfcElement.GetOutputPorts"/>.
		/// </summary>
		public override void UpdatePorts()
		{
			// Controls that are not normalized keep their stored port positions untouched.
			if (!IsNormalized)
			{
				return;
			}

			IAcfSfcStatementCollectionProvider sfcElementContainer = GetThreadElements<IAcfSfcStatementCollectionProvider>().FirstOrDefault();
			
			// Without a containing statement collection there are no links to align to, so the
			// ports are left as they are.
			if (sfcElementContainer == null)
			{
				return;
			}

			IEnumerable<Isa5SfcLink> threadLinks = sfcElementContainer.SfcStatements.OfType<Isa5SfcLink>();
			IEnumerable<Isa5SfcLink> incomingLinks = threadLinks.Where(link => ((object) link.To != null) && (((object) link.To).Equals(this)));
			List<Isa5SfcLink> sortedIncomingLinks = incomingLinks.ToList();

			sortedIncomingLinks.Sort(CompareLinkedPreceedingElementPositionX);

			IEnumerable<Isa5SfcLink> outgoingLinks = threadLinks.Where(link => ((object) link.From != null) && (((object) link.From).Equals(this)));
			List<Isa5SfcLink> sortedOutgoingLinks = outgoingLinks.ToList();

			sortedOutgoingLinks.Sort(CompareLinkedSucceedingElementPositionX);

			if (!BrokenLine.Points.Any())
			{
				// Three points give the single port plus two branch ports, the least a split or
				// join needs. The loops below add more branch points when there are more links.
				for (int i = 0; i < 3; i++)
				{
					BrokenLine.Points.Add(new AcfPoint());
				}
			}

			if (IsDiverging)
			{
				UpdateDivergingInputPorts(sortedIncomingLinks);
				UpdateDivergingOutputPorts(sortedOutgoingLinks);
			}

			// IsConverging is the negation of IsDiverging, so exactly one of these two branches
			// runs on each call.
			if (IsConverging)
			{
				UpdateConvergingOutputPorts(sortedOutgoingLinks);
				UpdateConvergingInputPorts(sortedIncomingLinks);
			}
		}

		private void UpdateDivergingInputPorts(IEnumerable<Isa5SfcLink> links)
		{
			Isa5SfcElement fromElement = links.Any() ? links.First().From as Isa5SfcElement : null;
			IAcfPoint inputPort = GetInputPorts().First();

			// An unplaced single port takes the default offset. Any linked step or transition then
			// only shifts its X, and the method returns without further alignment.
			if (inputPort.Pt.IsEmpty)
			{
				inputPort.Pt = GetDefaultFirstInputPort();

				if ((fromElement is Isa5SfcStep) || (fromElement is Isa5SfcTransition))
				{
					inputPort.Pt = new Point(fromElement.GetInputPorts().First().Pt.X, inputPort.Pt.Y);
				}

				return;
			}

			if (!links.Any())
			{
				return;
			}
			
			Isa5SfcLink firstLink = links.First();

			// A user-drawn link keeps its current port position.
			if (firstLink.IsGraphicallyLinked())
			{
				return;
			}

			if (fromElement == null)
			{
				return;
			}


			if ((fromElement is Isa5SfcStep) || (fromElement is Isa5SfcTransition))
			{
				inputPort.Pt = new Point(fromElement.GetOutputPorts().First().Pt.X, inputPort.Pt.Y);
			}
			else if (fromElement is Isa5SfcSequenceControl)
			{
				// Behind another sequence control, the port X resets to the default offset instead
				// of following that control.
				inputPort.Pt = new Point(GetDefaultFirstInputPort().X, inputPort.Pt.Y);
			}
		}

		private void UpdateConvergingInputPorts(IEnumerable<Isa5SfcLink> links)
		{
			List<Isa5SfcLink> sfcLinks = links.ToList();
			// Ports are only ever added, never removed, so surplus branch points remain after
			// links are deleted.
			int numberOfPortsToAdd = sfcLinks.Count - GetInputPorts().Count();
			while (numberOfPortsToAdd > 0)
			{
				BrokenLine.Points.Add(new AcfPoint());
				numberOfPortsToAdd--;
			}

            IEnumerable<IAcfPoint> inputPorts = GetInputPorts().ToList();
            List<IAcfPoint> inputPortsList = inputPorts.ToList<IAcfPoint>();

			for (int index = 0; index < inputPortsList.Count; index++)
			{
				Point defaultLocation;
				IAcfPoint inputPort = inputPortsList[index];

				if (index != 0)
				{
					// Unplaced branch ports are spaced from the previous one. With a coordinate
					// factor of 1, a first port at X=108 puts the next at 156.
					defaultLocation = new Point(inputPortsList[index - 1].Pt.X + DefaultDistanceBetweenPorts, inputPortsList[index - 1].Pt.Y);
				}
				else
				{
					defaultLocation = GetDefaultFirstInputPort();
				}

				Isa5SfcElement connectedElement = (index < sfcLinks.Count) ? (sfcLinks[index].From as Isa5SfcElement) : null;

				if ((connectedElement != null) && !_updatingLinkedPorts)
				{
					// The linked element is refreshed first so the port X copied from it below is
					// current.
					_updatingLinkedPorts = true;
					try
					{
						connectedElement.UpdatePorts();
					}
					finally
					{
						_updatingLinkedPorts = false;
					}
				}

				// Point.IsEmpty is true only at (0,0), so a port placed exactly at the origin is
				// treated as unplaced and gets recomputed.
				if (inputPort.Pt.IsEmpty)
				{
					if ((connectedElement == null) ||
						(!connectedElement.GetOutputPorts().Any()))
					{
						inputPort.Pt = defaultLocation;
					}
					else
					{
						inputPort.Pt = new Point(connectedElement.GetOutputPorts().First().Pt.X, defaultLocation.Y);
					}

					continue;
				}

				// Links the user has drawn explicitly keep their port where it is. Branch ports
				// beyond the number of links have no element and also stay put.
				if ((connectedElement == null) || sfcLinks[index].IsGraphicallyLinked())
				{
					continue;
				}

				// Only X follows the linked element. Y stays on the default row so all branch
				// ports line up horizontally.
				inputPort.Pt = new Point(connectedElement.GetOutputPorts().First().Pt.X, defaultLocation.Y);
			}
		}

		private void UpdateConvergingOutputPorts(IEnumerable<Isa5SfcLink> links)
		{
			Isa5SfcElement toElement = links.Any() ? links.First().To as Isa5SfcElement : null;
			IAcfPoint outputPort = GetOutputPorts().First();

			if (outputPort.Pt.IsEmpty)
			{
				outputPort.Pt = GetDefaultFirstOutputPort();

				if ((toElement is Isa5SfcStep) || (toElement is Isa5SfcTransition))
				{
					outputPort.Pt = new Point(toElement.GetOutputPorts().First().Pt.X, outputPort.Pt.Y);
				}

				return;
			}

			if (!links.Any())
			{
				return;
			}
			
			Isa5SfcLink firstLink = links.First();

			if (firstLink.IsGraphicallyLinked())
			{
				return;
			}

			if (toElement == null)
			{
				return;
			}


			if ((toElement is Isa5SfcStep) || (toElement is Isa5SfcTransition))
			{
				outputPort.Pt = new Point(toElement.GetInputPorts().First().Pt.X, outputPort.Pt.Y);
			}
			else if (toElement is Isa5SfcSequenceControl)
			{
				outputPort.Pt = new Point(GetDefaultFirstOutputPort().X, outputPort.Pt.Y);
			}
		}

		private void UpdateDivergingOutputPorts(IEnumerable<Isa5SfcLink> links)
		{
			List<Isa5SfcLink> sfcLinks = links.ToList();
			int numberOfPortsToAdd = sfcLinks.Count - GetOutputPorts().Count();
			while (numberOfPortsToAdd > 0)
			{
				BrokenLine.Points.Add(new AcfPoint());
				numberOfPortsToAdd--;
			}

            IEnumerable<IAcfPoint> outputPorts = GetOutputPorts().ToList();
            List<IAcfPoint> outputPortsList = outputPorts.ToList<IAcfPoint>();

			for (int index = 0; index < outputPortsList.Count; index++)
			{
				Point defaultLocation;
				IAcfPoint outputPort = outputPortsList[index];

				if (index != 0)
				{
					defaultLocation = new Point(outputPortsList[index - 1].Pt.X + DefaultDistanceBetweenPorts, outputPortsList[index - 1].Pt.Y);
				}
				else
				{
					defaultLocation = GetDefaultFirstOutputPort();
				}

				Isa5SfcElement connectedElement = (index < sfcLinks.Count) ? (sfcLinks[index].To as Isa5SfcElement) : null;

				if ((connectedElement != null) && !_updatingLinkedPorts)
				{
					_updatingLinkedPorts = true;
					try
					{
						connectedElement.UpdatePorts();
					}
					finally
					{
						_updatingLinkedPorts = false;
					}
				}

				// Point.IsEmpty is true only at (0,0), so a port placed exactly at the origin is
				// treated as unplaced.
				if (outputPort.Pt.IsEmpty)
				{
					if ((connectedElement == null) ||
						!connectedElement.GetInputPorts().Any())
					{
						outputPort.Pt = defaultLocation;
					}
					else
					{
						outputPort.Pt = new Point(connectedElement.GetInputPorts().First().Pt.X, defaultLocation.Y);
					}

					continue;
				}

				if ((connectedElement == null) || sfcLinks[index].IsGraphicallyLinked())
				{
					continue;
				}

				// Only X follows the linked element. Y stays on the default row so all branch
				// ports line up horizontally.
				outputPort.Pt = new Point(connectedElement.GetInputPorts().First().Pt.X, defaultLocation.Y);
			}
		}

		private Point GetDefaultFirstInputPort()
		{
			// With a factor of 1, a diverging control at (100,50) has its input at (124,51) and
			// its first output at (108,61). A converging one has its first input at (108,51) and
			// its output at (124,61).
			return Point.Pt + (IsConverging ? ConvergingInputPortDelta : DivergingInputPortDelta);
		}

		private Point GetDefaultFirstOutputPort()
		{
			return Point.Pt + (IsDiverging ? DivergingOutputPortDelta : ConvergingOutputPortDelta);
		}

		/// <summary>
		/// Returns the data to be used as a key by the Help system.
		/// </summary>
		/// <returns>
		/// Help key data, if any
		/// </returns>
		protected override object MakeHelpKey()
		{
			return Qualifier;
		}

		/// <summary>
		/// Creates the validator for this element.
		/// </summary>
		/// <returns>
		/// Element validator
		/// </returns>
		protected override IAcfValidator CreateValidatorCore()
		{
			return Isa5SfcSequenceControlValidator.Singleton;
		}

		/// <summary>
		/// Gets or sets the <seealso cref="AcfSequenceQualifier"/> value.
		/// </summary>
		/// <value>
		/// Sequence qualifier
		/// </value>
		public AcfSequenceQualifier Qualifier
		{
			get
			{
				// Lazily defaults to DivergingAndConverging on first read, which IsDiverging
				// counts as diverging, so a new control lays out as a split.
				return _qualifier ?? InitializeQualifier();
			}
			set
			{
				lock (SyncRoot)
				{
					SetQualifier(value);
				}

				NotifyPropertiesChanged();
			}
		}

		private void SetQualifier(AcfSequenceQualifier qualifier)
		{
			// Reading Qualifier here may lazily set the default, so _qualifier can already hold a
			// value by the check below.
			if (qualifier == Qualifier)
			{
				return;
			}

			// Point 0 changes meaning between input and output when the qualifier flips, so
			// existing points are dropped. This happens only when a qualifier was already set, and
			// the next UpdatePorts rebuilds the three default points.
			if (_qualifier.HasValue)
			{
				ResetBrokenLine();
			}

			SetQualifierCore(qualifier);
			DeferPropertyChanged("qualifier");
		}

		/// <summary>
		/// Sets the <seealso cref="AcfSequenceQualifier"/> value.
		/// </summary>
		/// <remarks>
		/// Parents should call this method to initialize the qualifier value. The 
		/// behavior of the <see cref="Qualifier"/> property may trigger actions to 
		/// be taken by the Workbench which are inappropriate during object parsing and 
		/// initialization. This method allows parents to work around this problem by 
		/// supporting the Workbench code.
		/// </remarks>
		protected void SetQualifierCore(AcfSequenceQualifier qualifier)
		{
			AcfSequenceQualifier? oldQualifier = _qualifier;
			_qualifier = qualifier;

			// An invalid qualifier restores the previous value, including null, without throwing.
			if (Isa5SfcSequenceControlValidator.IsValidCurrentSequenceQualifier(this))
			{
				return;
			}

			_qualifier = oldQualifier;
		}

		private AcfSequenceQualifier InitializeQualifier()
		{
			_qualifier = AcfSequenceQualifier.SimultaneousDivergence;
			return _qualifier.Value;
		}

		private void ResetBrokenLine()
		{
			BrokenLine.Points.Clear();
		}

		/// <summary>
		/// Gets the <seealso cref="IAcfBrokenLine"/> object.
		/// </summary>
		/// <value>
		/// <see cref="IAcfBrokenLine"/> containing nodes
		/// </value>
		public IAcfBrokenLine BrokenLine
		{
			get
			{
				lock (SyncRoot)
				{
					return GetBrokenLine();
				}
			}
		}

		private IAcfBrokenLine GetBrokenLine()
		{
			return _brokenLine ?? InitializeBrokenLine();
		}

		private IAcfBrokenLine InitializeBrokenLine()
		{
			_brokenLine = new Isa5SfcBrokenLine();
			// The broken line is created on first access and registered as a child of this
			// element.
			PostInitializeChild(_brokenLine);
			return _brokenLine;
		}

		#endregion // Methods

		#region ICloneable Members

		/// <summary>
		/// Serves as a hash function for this sequence control.
		/// </summary>
		/// <returns>
		/// A hash code based on the sequence qualifier.
		/// </returns>
		public override int GetHashCode()
		{
			// Derived only from the qualifier, so every control with the same qualifier shares one
			// hash code.
			return (int)Qualifier;
		}

		/// <summary>
		/// Determines whether the specified <see cref="T:System.Object"/> is equal 
		/// to the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
		/// <returns><c>true</c> if the specified <see cref="T:System.Object"/> is equal to the current 
		/// <see cref="T:System.Object"/>; otherwise, <c>false</c>.
		/// </returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(obj, this))
			{
				return true;
			}

			if (obj == null)
			{
				return false;
			}

			// GetHashCode is the qualifier, so a differing hash already means a differing
			// qualifier and the object can be rejected early.
			if (obj.GetHashCode() != GetHashCode())
			{
				return false;
			}

			Isa5SfcSequenceControl other = obj as Isa5SfcSequenceControl;

			if (other == null)
			{
				return false;
			}

			// Equality also requires both controls to be normalized, so two non-normalized
			// controls never compare equal.
			return ((other.Qualifier == Qualifier) &&
					other.Point.Equals(Point) &&
			        other.BrokenLine.Equals(BrokenLine) &&
					other.IsNormalized && IsNormalized);
		}

		/// <summary>
		/// Supports cloning, which creates a new instance of a class with 
		/// the same value as an existing instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public object Clone()
		{
			Isa5SfcSequenceControl control = Isa5SfcLanguageContainerFactory.CreateSequenceControl(Context);
			// Qualifier is assigned before the points are copied because changing it can clear the
			// broken line.
			control.Qualifier = Qualifier;
			control.IsNormalized = IsNormalized;
			control.Point.Pt = Point.Pt;

			foreach (IAcfPoint point in BrokenLine.Points)
			{
				// Each point is copied into a new AcfPoint so the clone never shares point
				// instances with this control.
				control.BrokenLine.Points.Add(new AcfPoint(point.Pt));
			}

			return control;
		}

		#endregion // ICloneable Members
	}
}
