/*
 * Builds the referring side of one cross-reference row, meaning the device, container, location
 * and name cells, plus the language kind of the referring code. Each cell is worked out once, in
 * the constructor. When the entry supplies ICrossReferenceDisplayInfo its values are used
 * directly. Otherwise the cells are derived from the referring element's ancestors and its
 * text-buffer location. Problems that cannot be resolved are logged and leave the cell empty.
 */
using System.Drawing;
using System.Linq;
using stringResources = SELDALOR.Core.Globalization.CrossReferenceBrowser;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.JALRITO.CrossReference.Api;
using ZalveLia.Workbench.Internal.CrossReference;
using CCWUtilities = TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using SELDALOR.Framework.Types;

namespace SELDALOR.CrossReferenceBrowserPackage.Model
{
    public class ReferringElementModel
    {
        private string _device;
        private string _container;
        private string _location;
        private string _name;        
        private ContainerKind _containerKind;
        private IAcfElement _referringElement;
        private IWbCrossReference _crossReferenceEntry;
        /// <summary>
        /// One logger shared by all instances, named after this class through reflection.
        /// </summary>
        private static SELDALOR.Logger.CCWLogger _logger = SELDALOR.Logger.CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// crossReferenceEntry must be non-null because each cell helper dereferences it. Fields
        /// are assigned before the helpers run because the helpers read them.
        /// </summary>
        public ReferringElementModel(IAcfElement referringElement, SELDALOR.CrossReferenceBrowserPackage.ViewModel.CrossReferenceType crossReferenceType, IWbCrossReference crossReferenceEntry)
        {
            _referringElement = referringElement;
            _crossReferenceEntry = crossReferenceEntry;        
            _device = GetDeviceCellValue();
            _container = GetContainerCellValue(crossReferenceType);
            // GetContainerKind reads Element, so it must run after _referringElement is assigned
            // on the first line.
            _containerKind = GetContainerKind();
            _location = GetLocationCellValue();
            _name = GetNameCellValue();
        }

        public string Device
        {
            get { return _device; }
        }

        public string Container
        {
            get { return _container; }
        }

        public ContainerKind ContainerKind
        {
            get { return _containerKind; }
        }

        public string Location
        {
            get { return _location; }
        }

        public string Name
        {
            get { return _name; }
        }

        public IAcfElement Element
        {
            get { return _referringElement; }
        }

        private string GetDeviceCellValue()
        {
            // Display info supplied by the entry wins over anything derived here.
            var navigationService = _crossReferenceEntry as ICrossReferenceDisplayInfo;
            if (navigationService != null)
            {
                return navigationService.Device;
            }

            if (_crossReferenceEntry.Referring != null)
            {
                // The fallback takes the name of the nearest ancestor resource and is left blank
                // when there is none.
                IAcfResource device = CCWUtilities.AcfUtil.GetParentOfType<IAcfResource>(_crossReferenceEntry.Referring);
                if (device != null)
                    return device.Name;
            }

            return string.Empty;
        }

        private string GetContainerCellValue(SELDALOR.CrossReferenceBrowserPackage.ViewModel.CrossReferenceType crossReferenceType)
        {
            // AllTypes, and any other value without a case, falls through to an empty container.
            switch (crossReferenceType)
            {
                case SELDALOR.CrossReferenceBrowserPackage.ViewModel.CrossReferenceType.Variables:
                case SELDALOR.CrossReferenceBrowserPackage.ViewModel.CrossReferenceType.DefinedWords:
                case SELDALOR.CrossReferenceBrowserPackage.ViewModel.CrossReferenceType.Instructions:
                    {
                        var navigationService = _crossReferenceEntry as ICrossReferenceDisplayInfo;
                        if (navigationService != null)
                        {
                            return navigationService.Container;
                        }

                        // Ancestors are tried in the order program, then function block (named
                        // after its POU), then function. The first one found gives the container
                        // name.
                        IIsa5Program program = CCWUtilities.AcfUtil.GetParentOfType<IIsa5Program>(_crossReferenceEntry.Referring);
                        if (program != null)
                            return program.Name;

                        IIsa5FunctionBlock functionBlock = CCWUtilities.AcfUtil.GetParentOfType<IIsa5FunctionBlock>(_crossReferenceEntry.Referring);
                        if (functionBlock != null)
                            return functionBlock.Pou.Name;

                        IIsa5Function function = CCWUtilities.AcfUtil.GetParentOfType<IIsa5Function>(_crossReferenceEntry.Referring);
                        if (function != null)
                            return function.Name;

                        // Nothing matched, so the miss is logged, the switch is left, and the cell
                        // ends up empty.
                        _logger.ErrorFormat("Unable to resolve Container column in Cross References Browser");
                        break;
                    }
                // For programs the container is taken only from display info; no ancestor search
                // is made.
                case SELDALOR.CrossReferenceBrowserPackage.ViewModel.CrossReferenceType.Programs:
                    {
                        var navigationService = _crossReferenceEntry as ICrossReferenceDisplayInfo;
                        if (navigationService != null)
                        {
                            return navigationService.Container;
                        }
                    }
                    break;
            }
            return string.Empty;
        }

        private string GetLocationCellValue()
        {
            var navigationService = _crossReferenceEntry as ICrossReferenceDisplayInfo;
            if (navigationService != null)
            {
                return navigationService.Location;
            }

            string location = string.Empty;
            // Elements that are not expressions produce an empty location without logging.
            IAcfExpression sourceExpression = _crossReferenceEntry.Referring as IAcfExpression; //all the referring elements must be expression
            if (sourceExpression != null)
            {
                // The format depends on the language: LD shows a rung caption, FBD shows "column,
                // line", and ST shows a line caption. Other languages leave the location empty.
                if (sourceExpression.LanguageContainer.Kind == AcfLanguageContainerKind.LD)
                {
                    // Example: a reference in the third rung gives index 2, which GetRungNumber
                    // turns into 3 before it is formatted into RungCaption.
                    int rungNumber = GetRungNumber(sourceExpression);
                    if (rungNumber >= 0)
                        location = string.Format(stringResources.RungCaption, rungNumber.ToString());
                    else
                        _logger.ErrorFormat("Rung number returns negative value in Cross References Browser Location column.");
                }
                else if (sourceExpression.LanguageContainer.Kind == AcfLanguageContainerKind.FBD)
                {
                    Point coordinate = GetCoordinate(sourceExpression);
                    if (coordinate != Point.Empty)
                        location = string.Format("{0}, {1}", coordinate.X, coordinate.Y);
                    else
                        _logger.ErrorFormat("Coordinate returns empty value in Cross References Browser Location column.");
                }
                else if (sourceExpression.LanguageContainer.Kind == AcfLanguageContainerKind.ST)
                {
                    // The line comes straight from the text buffer with no offset applied, unlike
                    // rung numbers, which are shifted to start at one.
                    int lineNumber = GetLineNumber(sourceExpression);
                    if (lineNumber >= 0)
                        location = string.Format(stringResources.LineCaption, lineNumber.ToString());
                    else
                        _logger.ErrorFormat("Line number returns negative value in Cross References Browser Location column.");
                }
            }
            return location;
        }

        private string GetNameCellValue()
        {
            var navigationService = _crossReferenceEntry as ICrossReferenceDisplayInfo;
            if (navigationService != null)
            {
                return navigationService.Name;
            }
            return string.Empty;
        }

        private int GetLineNumber(IAcfExpression sourceExpression)
        {
            // -1 signals that no text-buffer location is available, and the caller logs it.
            var lineNumber = -1;
            var sourcePart = sourceExpression as IAcfTextBufferLocationPartProvider;
            if (sourcePart != null && sourcePart.TextBufferLocation != null)
            {
                lineNumber = sourcePart.TextBufferLocation.TextBufferLine;
            }
            return lineNumber;
        }

        private Point GetCoordinate(IAcfExpression sourceExpression)
        {
            Point coordinate = Point.Empty;
            var sourcePart = sourceExpression as IAcfTextBufferLocationPartProvider;
            if (sourcePart != null && sourcePart.TextBufferLocation != null)
            {
                // X holds the column and Y holds the line, so the FBD location reads column first.
                coordinate = new Point(sourcePart.TextBufferLocation.TextBufferColumn, sourcePart.TextBufferLocation.TextBufferLine);
            }
            return coordinate;
        }

        private int GetRungNumber(IAcfExpression expression)
        {
            // Only expressions whose parent symbolic element is a rung inside a statement
            // container can have a rung number; all other cases return -1.
            var statement = expression.ParentSymbolicElement as IAcfRung;
            if (statement != null)
            {
                var container = statement.Parent as IAcfStatementLanguageContainer;
                if (container != null)
                {
                    // Only rungs are counted, so other statements in the container do not shift
                    // the numbering. The index is zero-based and is returned plus one.
                    int rungIndex = container.Statements.OfType<IAcfRung>().ToList().IndexOf(statement);
                    if (rungIndex >= 0)
                        return rungIndex + 1;
                }
            }
            return -1;
        }

        private ContainerKind GetContainerKind()
        {
            // Unlike GetLocationCellValue, a missing language container is guarded against here.
            // It maps to Others, as do non-expressions and unlisted languages.
            var reference = Element as IAcfExpression;
            if (reference != null && reference.LanguageContainer != null)
            {
                if (reference.LanguageContainer.Kind == AcfLanguageContainerKind.LD)
                    return ContainerKind.LD;
                else if (reference.LanguageContainer.Kind == AcfLanguageContainerKind.FBD)
                    return ContainerKind.FBD;
                else if (reference.LanguageContainer.Kind == AcfLanguageContainerKind.ST)
                    return ContainerKind.ST;
            }
            return ContainerKind.Others;
        }
    }
}
