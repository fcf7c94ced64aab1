using System;
using System.Linq;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Xml.Linq;

using ZalveLia.Acf;
using ZalveLia.ObviFen.Aam;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Control.Imperative;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
    /// <summary>
    /// The ZalveLia 5 SFC element
    /// </summary>
    public class Isa5SfcElement : AcfSymbolicElement, IIsa5SfcElement, IIsa5SfcBody
    {
        private string _name;

        private Isa5SfcBody _body;
        private Isa5SfcPoint _position;
        private IAcfCommentedPart _comment;
        private IAcfTextBufferLocationPart _textBufferLocation;
            
        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5SfcElement"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public Isa5SfcElement(IAcfElement context) : base(AcfControlFeatures.EditSfcElement)
        {
            this.Context = context;
        }

        /// <summary>
        /// Gets the context.
        /// </summary>
        /// <value>The context.</value>
        public IAcfElement Context { get; private set; }

        /// <summary>
        /// Updates the references.
        /// </summary>
        /// <param name="symbolTable">The symbol table.</param>
        public void UpdateReferences(IAcfSymbolicElementTable symbolTable)
        {
            this.UpdateReferencesCore(symbolTable);
        }

        /// <summary>
        /// Gets the input ports.
        /// </summary>
        /// <returns></returns>
        public virtual IAcfPoint[] GetInputPorts()
        {
            return new AcfPoint[0];
        }

        /// <summary>
        /// Gets the output ports.
        /// </summary>
        /// <returns></returns>
        public virtual IAcfPoint[] GetOutputPorts()
        {
            return new AcfPoint[0];            
        }

        /// <summary>
        /// Gets the effective output port that is succeeding
        /// </summary>
        /// <returns></returns>
        public IAcfPoint GetEffectiveOutputPort(Isa5SfcElement succeedingElement)
        {
            if (succeedingElement == null)
            {
                return null;
            }
            // Ports are read once per side, so a subclass that builds its port arrays on each call
            // is asked only once here; the later branches reuse these arrays.
            var outputPorts = this.GetOutputPorts();
            var succeedingInputPorts = succeedingElement.GetInputPorts();
            // With no port on either side there is nothing to connect, so the result is null
            // rather than an exception from First().
            if (!outputPorts.Any() && !succeedingInputPorts.Any())
            {
                return null;
            }
            //Output floating
            if (!outputPorts.Any())
            {
                return succeedingElement.GetInputPorts().First();
            }

            // A single output port is always the effective one, whatever the succeeding element's
            // input ports are.
            if (outputPorts.Count() == 1)
            {
                return outputPorts.First();
            }

            // With several output ports, the match is made by horizontal position: the output port
            // whose X equals the X of the succeeding element's first input port. For example,
            // outputs at X 40 and 80 and an input at X 80 give the port at 80.
            if (!succeedingInputPorts.Any()) return null;
            var effectivePort =
                outputPorts.FirstOrDefault(port => port.Pt.X == succeedingInputPorts.First().Pt.X);
            // Null means no output port lines up vertically with the succeeding element.
            if (effectivePort == null) return null;
            return effectivePort;
        }

        /// <summary>
        /// Gets the effective input port that is preceedint
        /// </summary>
        /// <returns></returns>
        public IAcfPoint GetEffectiveInputPort(Isa5SfcElement preceedingElement)
        {
            if (preceedingElement == null)
            {
                return null;
            }
            // This mirrors GetEffectiveOutputPort with the roles swapped: input ports of this
            // element are matched against the output ports of the preceding element.
            var inputPorts = this.GetInputPorts();
            var preceedingOutputPorts = preceedingElement.GetOutputPorts();
            if (!inputPorts.Any() && !preceedingOutputPorts.Any())
            {
                return null;
            }
            //Input floating
            if (!inputPorts.Any())
            {
                return preceedingElement.GetOutputPorts().First();
            }

            // Distinct() makes several entries for the same port count as one, so duplicates still
            // take the single-port path; AcfPoint equality decides what counts as the same.
            if (inputPorts.Distinct().Count() == 1)
            {
                return inputPorts.First();
            }

            if (!preceedingOutputPorts.Any()) return null;
            // With several distinct input ports, only the X of the preceding element's first
            // output port is compared, so its other output ports are never considered.
            var effectivePort =
                inputPorts.FirstOrDefault(port => port.Pt.X == preceedingOutputPorts.First().Pt.X);
            if (effectivePort == null) return null;
            return effectivePort;
        }

        
        /// <summary>
        /// Updates the ports.
        /// </summary>
        public virtual void UpdatePorts()
        {
         
        }

        /// <summary>
        /// Gets the default name.
        /// </summary>
        /// <returns></returns>
        public virtual string GetDefaultName()
        {
            return string.Empty;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The lazily created parts are disposed only on the managed path; parts that were
            // never created are still null here and go to DisposePart as null.
            if (disposing)
            {
                Isa5Element.DisposePart(_body);
                Isa5Element.DisposePart(_position);
                Isa5Element.DisposePart(_comment);
                Isa5Element.DisposePart(_textBufferLocation);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Demands the feature.
        /// </summary>
        /// <param name="featureId">The feature ID.</param>
        /// <param name="args">The args.</param>
        /// <returns></returns>
        protected override bool DemandFeature(Guid featureId, IAcfFeatureArgs args)
        {
            // Empty or null feature args are replaced by args naming this element, so the feature
            // check always has an element to check against.
            return Isa5Element.ProcessDemandFeature(featureId, AcfFeatureArgs.IsNullOrEmpty(args) ?
                new AcfElementFeatureArg(this) : args);
        }        

        /// <summary>
        /// Updates the references core.
        /// </summary>
        /// <param name="symbolTable">The symbol table.</param>        
        protected virtual void UpdateReferencesCore(IAcfSymbolicElementTable symbolTable)
        {                                              
            this.UpdateBodyReferences(symbolTable);
        }

        internal void SetInitialName(String name)
        {
            this.SetNameCore(name);
        }

        /// <summary>
        /// Gets the name core.
        /// </summary>
        /// <returns></returns>
        protected override string GetNameCore()
        {
            return _name;
        }

        /// <summary>
        /// Sets the name core.
        /// </summary>
        /// <param name="newName">The new name.</param>
        protected override void SetNameCore(string newName)
        {
            _name = newName;
        }

        /// <summary>
        /// Creates the id core.
        /// </summary>
        /// <returns></returns>
        protected override AcfPersistId CreateIdCore()
        {
            // An element not yet placed in an SFC language container gets a fresh container built
            // from Context, so an id can still be formed; that fallback container is not stored.
            IAcfLanguageContainer sfcContainer = (this.Parent as IAcfLanguageContainer) ??
                new Isa5SfcLanguageContainer(this.Context);
            // The persisted id is made of the container id, the text buffer location and the
            // concrete type, so moving an element to another grid cell changes its id.
            return new Isa5SfcElementPersistId((IAcfLanguageContainerPersistId)sfcContainer.Id, this.TextBufferLocation, this.GetType());
        }

        #region Updating References
                
        /// <summary>
        /// Updates the body references.
        /// </summary>
        /// <param name="symbolTable">The symbol table.</param>
        private void UpdateBodyReferences(IAcfSymbolicElementTable symbolTable)
        {
            // The check keeps reference updating from creating an empty body as a side effect;
            // LangageContainers would otherwise build one through GetBody.
            if (!this.IsBodyInitialized())
            {
                return;
            }            
            foreach (var part in this.LangageContainers)
            {
                part.UpdateReferences(symbolTable);
            }
        }

        #endregion

        #region Comment

        /// <summary>
        /// Resets the comment.
        /// </summary>
        private void ResetComment()
        {
            if (_comment == null)
            {
                return;
            }            

            // Unsubscribing first stops events from the discarded comment reaching this element
            // after it is replaced.
            this.UnsubscribeFromComponent(_comment);
            _comment = null;
        }

        internal IAcfCommentedPart GetComment()
        {
            // The comment part is created on first use, so reading a comment always yields a part;
            // the same lazy pattern is used for body, point and text buffer location.
            return _comment ?? InitializeComment();
        }

        /// <summary>
        /// Initializes the comment.
        /// </summary>
        /// <returns></returns>
        private IAcfCommentedPart InitializeComment()
        {
            _comment = new Isa5SfcComment();
            PostInitializeChild(_comment);
            return _comment;
        }


        #endregion        

        #region Expression
                
        internal Isa5SfcBody GetBody()
        {
            return _body ?? InitializeBody();
        }

        /// <summary>
        /// Initializes the body.
        /// </summary>
        /// <returns></returns>
        private Isa5SfcBody InitializeBody()
        {
            _body = new Isa5SfcBody();
            PostInitializeChild(_body);
            return _body;    
        }

        /// <summary>
        /// Determines whether [is body initialized].
        /// </summary>
        /// <returns></returns>
        private bool IsBodyInitialized()
        {
            return _body != null;
        }

        /// <summary>
        /// Resets the body.
        /// </summary>
        private void ResetBody()
        {
            if (_body == null)
            {
                return;
            }

            this.UnsubscribeFromComponent(_body);
            _body = null;
        }

        #endregion

        internal void SetComment(IAcfCommentedPart comment)
        {
            // Setting the part already held is a no-op; without this the part would be
            // unsubscribed and then initialized again as a child.
            if (ReferenceEquals(comment, _comment))
            {
                return;
            }
            // The old comment has to be detached before the new one is assigned, because
            // ResetComment works on the current _comment field.
            this.ResetComment();
            _comment = comment;
            this.PostInitializeChild(_comment);
        }

        internal void SetBody(Isa5SfcBody body)
        {
            // As with SetComment, reassigning the same body is ignored, so its subscription is not
            // dropped and added again.
            if (ReferenceEquals(body, _body))
            {
                return;
            }
            this.ResetBody();
            _body = body;
            this.PostInitializeChild(_body);
        }

        internal virtual void UpdateTextBufferLocation()
        {
            // The location is recomputed from the current graphical point and copied field by
            // field into the existing part, so holders of TextBufferLocation see the new values.
            IAcfTextBufferLocationPart textBufictionLocation = ToTextBufferLocation(this.Point.Pt);
            this.TextBufferLocation.TextBufferColumn = textBufictionLocation.TextBufferColumn;
            this.TextBufferLocation.TextBufferLine = textBufictionLocation.TextBufferLine;
        }

        #region Implements IAcfCommentedPart

        
        /// <summary>
        /// Gets the comment core.
        /// </summary>
        /// <returns></returns>
        protected override string GetCommentCore()
        {
            return this.GetComment().Comment;
        }

        /// <summary>
        /// Sets the comment core.
        /// </summary>
        /// <param name="comment">The comment.</param>
        protected override void SetCommentCore(string comment)
        {
            this.GetComment().Comment = comment;
        }
        #endregion

        /// <summary>
        /// Converts a graphical point to a text buffer location.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns></returns>
        private static IAcfTextBufferLocationPart ToTextBufferLocation(System.Drawing.Point point)
        {
            // Graphical coordinates are divided by the container's standard coordinate factor and
            // rounded, which turns pixel positions into grid column and line. For example, with a
            // factor of 10, the point (85, 42) gives column 9, line 4.
            System.Drawing.Point location = new System.Drawing.Point(
                (int)Math.Round(point.X / Isa5SfcLanguageContainer.StandardCoordinateFactor.X),
                (int)Math.Round(point.Y / Isa5SfcLanguageContainer.StandardCoordinateFactor.Y));
            return new Isa5TextBufferLocation() { TextBufferColumn = location.X, TextBufferLine = location.Y };
        }
  
        #region Point

        /// <summary>
        /// Standard delta of position for step transition input port
        /// </summary>
        public static readonly Size StepTransitionInputPortDelta = new Size((int)Math.Round(8 * Isa5SfcLanguageContainer.StandardCoordinateFactor.X),
                                                                            (int)Math.Round(1 * Isa5SfcLanguageContainer.StandardCoordinateFactor.Y)); //add delta 8,1 to the top left point of the element
        
        /// <summary>
        /// Standard delta of position for step transition output port
        /// </summary>
        public static readonly Size StepTransitionOutputPortDelta = new Size((int)Math.Round(8 * Isa5SfcLanguageContainer.StandardCoordinateFactor.X),
                                                                            (int)Math.Round(11 * Isa5SfcLanguageContainer.StandardCoordinateFactor.Y)); //add delta 8,11 to the top left point of the element

        #region Implements IAcfSymbolicElement

        /// <summary>
        /// Creates the language container.
        /// </summary>
        /// <returns></returns>
        public IAcfLanguageContainer CreateLanguageContainer()
        {
            // Body creation and container creation happen under SyncRoot, so two threads cannot
            // each create a body at the same time.
            lock(this.SyncRoot)
            {
                return GetBody().CreateLanguageContainer();
            }
        }

        /// <summary>
        /// Creates the text language container.
        /// </summary>
        /// <returns></returns>
        public IAcfTextLanguageContainer CreateTextLanguageContainer()
        {
            lock (this.SyncRoot)
            {
                return GetBody().CreateTextLanguageContainer();
            }
        }

        /// <summary>
        /// Gets the symbol collection.
        /// </summary>
        /// <value>The symbols.</value>
        public IAcfCollection<IAcfLanguageContainer> LangageContainers
        {
            get
            {
                lock (this.SyncRoot)
                {
                    return this.GetBody().LangageContainers;                    
                }                
            }
        }
  
        /// <summary>
        /// Creates the part.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <returns></returns>
        public IAcfLanguageContainer CreatePart(AcfLanguageContainerKind param)
        {
            lock (this.SyncRoot)
            {
                return CreatePartCore(param);
            }
        }

        /// <summary>
        /// Creates the part core.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <returns></returns>
        protected virtual IAcfLanguageContainer CreatePartCore(AcfLanguageContainerKind param)
        {
            return GetBody().CreatePart(param);
        }
        #endregion

        #endregion

        #region Implements IAcfPointProvider

        /// <summary>
        /// Gets the point.
        /// </summary>
        /// <value>The point.</value>
        public IAcfPoint Point
        {
            get
            {
                lock (this.SyncRoot)
                {
                    // The lazy creation happens inside the lock, so concurrent readers share one
                    // point instance.
                    return _position ?? InitializePoint();
                }
            }
        }

        /// <summary>
        /// Initializes the point.
        /// </summary>
        /// <returns></returns>
        private IAcfPoint InitializePoint()
        {
            // The point is told which element it belongs to before it is registered as a child.
            _position = new Isa5SfcPoint() { LocatedElement = this };
            PostInitializeChild(_position);
            return _position;
        }

        #endregion

        #region Implements IAcfExpressionPart

        /// <summary>
        /// An SFC element is placed by its point alone and has no bounds rectangle.
        /// </summary>
        IAcfRectangle IAcfExpressionPart.Bounds
        {
            get { return null; }
        }

        /// <summary>
        /// Only the elements drawn as lines (links, jumps, sequence controls) have a broken line.
        /// </summary>
        IAcfBrokenLine IAcfExpressionPart.BrokenLine
        {
            get
            {
                var provider = this as IAcfBrokenLineProvider;
                return provider == null ? null : provider.BrokenLine;
            }
        }

        /// <summary>
        /// The same element that an expression part of the framework writes.
        /// </summary>
        XElement IAcfXmlElementProvider.GetXmlElement()
        {
            return new XElement(AcfExpression.XmlElementNameExpression);
        }

        #endregion

        #region TextBufferLocation

        #region Implements IAcfTextBufferLocationPartProvider

        /// <summary>
        /// Gets the text buffer location part.
        /// </summary>
        /// <value>The text buffer location.</value>
        public IAcfTextBufferLocationPart TextBufferLocation
        {
            get
            {
                lock (this.SyncRoot)
                {
                    return this.GetTextBufferLocation();                    
                }
            }
        }
            
        #endregion


        /// <summary>
        /// Initializes the text buffer location.
        /// </summary>
        /// <returns></returns>
        private IAcfTextBufferLocationPart InitializeTextBufferLocation()
        {
            _textBufferLocation = this.CreateTextBufferLocation();
            PostInitializeChild((IAcfNotifyChange)_textBufferLocation);
            return _textBufferLocation;
        }

        /// <summary>
        /// Gets the text buffer location.
        /// </summary>
        /// <returns></returns>
        protected virtual IAcfTextBufferLocationPart GetTextBufferLocation()
        {
            // Lazy creation happens on the first read; the initial value comes from the current
            // point, which is itself created lazily.
            return _textBufferLocation ?? InitializeTextBufferLocation();            
        }

        /// <summary>
        /// Creates the text buffer location.
        /// </summary>
        /// <returns></returns>
        protected virtual IAcfTextBufferLocationPart CreateTextBufferLocation()
        {
            return ToTextBufferLocation(this.Point.Pt);
        }
        #endregion

        #region Implements IAcfHelpLinkedPart

        /// <summary>
        /// Gets the help link.
        /// </summary>
        /// <value>The help link.</value>
        public string HelpLink
        {
            get
            {
                // The help provider is looked up on every read; without one, HelpLink falls back
                // to an empty string and HelpLinkFormat to Web.
                IAcfHelpLinkedPart helpLink = MakeHelpLinkPart();
                if (helpLink != null)
                {
                    return helpLink.HelpLink;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the help link format.
        /// </summary>
        /// <value>The help link format.</value>
        public AcfHelpLinkFormat HelpLinkFormat
        {
            get
            {
                IAcfHelpLinkedPart helpLink = MakeHelpLinkPart();
                if (helpLink != null)
                {
                    return helpLink.HelpLinkFormat;
                }
                return AcfHelpLinkFormat.URL;
            }
        }

        /// <summary>
        /// Makes the help link part.
        /// </summary>
        /// <returns></returns>
        private IAcfHelpLinkedPart MakeHelpLinkPart()
        {
            IAcfHelpLinkProvider helpProvider = this.GetService(typeof(IAcfHelpLinkProvider)) as IAcfHelpLinkProvider;
            if (helpProvider != null)
            {
                return helpProvider.GetHelpLink(this.GetHelpType(), this.MakeHelpKey());
            }
            return null;
        }

        /// <summary>
        /// Gets the type of the help.
        /// </summary>
        /// <returns></returns>
        protected virtual Type GetHelpType()
        {
            return this.GetType();
        }


        /// <summary>
        /// Makes the help key.
        /// </summary>
        /// <returns></returns>
        protected virtual object MakeHelpKey()
        {
            // A null key by default; subclasses override it to give a more specific help entry.
            return null;
        }

        #endregion

        #region Implements IAcfExpressionElement

        /// <summary>
        /// Gets the expression id.
        /// </summary>
        /// <value>The expression id.</value>
        public virtual IAcfId ExpressionId
        {
            get 
            {
                // TextBufferLocation is always created lazily and is never null here unless a
                // subclass override returns null.
                if (this.TextBufferLocation == null)
                {
                    return null;
                }
                return new Isa5SfcExpressionId(this.TextBufferLocation); 
            }
        }
        
        #endregion

        #region IAcfElementOwner Members

        /// <summary>
        /// Determines whether the specified element is owns component.
        /// </summary>
        /// <param name="component">The element.</param>
        /// <returns>
        /// 	<c>true</c> if the specified element is owns component; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool IsOwnsComponent(IAcfElement component)
        {                                    
            // Only SFC elements and SFC language containers count as owned; any other element
            // type, and null, give false.
            return component != null && (
                component is Isa5SfcElement || component is Isa5SfcLanguageContainer);
        }
        #endregion
    }
}
