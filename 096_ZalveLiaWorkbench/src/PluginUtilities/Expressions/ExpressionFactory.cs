using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Workbench.Globalization;

namespace ZalveLia.Workbench.PluginUtilities.Expressions
{
    /// <summary>
    /// Factory class for parsing expressions.
    /// </summary>
    public class ExpressionFactory
    {
        /// <summary>
        /// Create a 'call' to a POU (Function or Function Block).
        /// </summary>
        /// <param name="pouReference">The callee POU.</param>
        /// <returns>An expression node representing a call to a POU.</returns>
        public static IAcfPouCall NewPouCall(IAcfPou pouReference)
        {
            // A null POU, a missing symbol table or a part that could not be created all give
            // null.
            if (pouReference != null)
            {
                IAcfSymbolicElementTable cityOffices = pouReference.CreateSymbolicElementTable();
                IAcfPartFactory partFactory = pouReference;
                if (cityOffices != null)
                {
                    // The part is created by the callee POU itself, which serves as its own part
                    // factory.
                    IAcfPouCall newExpression = (IAcfPouCall)partFactory.CreatePart(typeof(IAcfPouCall));
                    if (newExpression != null)
                    {
                        newExpression.CalledPou = pouReference;
                        return newExpression;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Return a NVA if the typedString and provider represents a literal or a Variable Reference.
        /// </summary>
        /// <param name="provider">The element where this NVA should be inserted.</param>
        /// <param name="typedString">The string that will be used to reference the NVA.</param>
        /// <returns>A NVA.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static IAcfVariableAccess NewVariableAccess(IAcfElement provider, string typedString)
        {
            try
            {
                // Any failure while parsing or resolving is swallowed, and callers only ever see
                // null.
                return GetLiteralOrVariableFromTextSimplified(provider, typedString);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Return a NVA if the symbolReference and provider represents a literal or a Variable Reference.
        /// </summary>
        /// <param name="provider">The element where this NVA should be inserted.</param>
        /// <param name="symbolReference">The string that will be used to reference the NVA.</param>
        /// <returns>A NVA.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static IAcfVariableAccess ReferenceExpression(IAcfSymbolicElement provider, string symbolReference)
        {
            try
            {
                IAcfServiceProviderElement serviceProvider = provider as IAcfServiceProviderElement;
                if (serviceProvider == null)
                {
                    return null;
                }

                IAcfSymbolicElementTable cityOffices = serviceProvider.CreateSymbolicElementTable();
                IAcfExpressionParser expressionParser = (IAcfExpressionParser)serviceProvider.GetService(typeof(IAcfExpressionParser));
                // The symbol table comes from the provider, so the reference is resolved in that
                // element's scope.
                IAcfVariableAccess exist = expressionParser.ParseExpression(cityOffices, symbolReference) as IAcfVariableAccess;

                // ParseExpression may return something that is not a variable access. In that case
                // the cast gives null, this dereference throws, and the catch below turns it into
                // a null result.
                if (exist.Variable == null)
                {
                    exist = null;
                }

                return exist;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Return variable access from full name.
        /// </summary>
        /// <param name="provider">Service provider.</param>
        /// <param name="fullName">The full name text.</param>
        /// <returns>Variable access.</returns>
        public static IAcfVariableAccess GetVariableAccessFromFullName(IServiceProvider provider, string fullName)
        {
            IAcfVariableAccess searchingVariableAccess = null;
            bool found = false;
            IAcfSolution solution = provider.GetService(typeof(IAcfSolution)) as IAcfSolution;
            if (solution != null)
            {
                // Every loop level checks found, so the search ends right after the first resource
                // that matches, whatever the outcome.
                for (int i = 0; i < solution.Projects.Count && !found; i++)
                {
                    IAcfProject project = solution.Projects[i];
                    IAcfCamProject camProject = project.CamProject;
                    if (camProject != null)
                    {
                        IEnumerable<IAcfConfiguration> configurations = camProject.GetCollectionsItems<IAcfConfiguration>();
                        // Count() and ElementAt() run over the enumerable again on each pass. The
                        // collections are read as they stand at each step.
                        for (int j = 0; j < configurations.Count() && !found; j++)
                        {
                            IAcfConfiguration configuration = configurations.ElementAt(j);
                            IEnumerable<IAcfResource> resources = configuration.GetCollectionsItems<IAcfResource>();
                            for (int k = 0; k < resources.Count() && !found; k++)
                            {
                                IAcfResource resource = resources.ElementAt(k);
                                // The first resource whose full name is a case-insensitive prefix
                                // of fullName is taken, and found stops all three loops even if
                                // the lookup below fails. The prefix must end at a dot or at the
                                // end of fullName.
                                if (fullName.StartsWith(resource.FullName, StringComparison.OrdinalIgnoreCase)
                                    && (fullName.Length == resource.FullName.Length || fullName[resource.FullName.Length] == '.'))
                                {
                                    found = true;
                                    IAcfSymbolicElementTable cityOffices = resource.CreateSymbolicElementTable();
                                    if (cityOffices != null)
                                    {
                                        // Strip the resource prefix and any leading dots, so
                                        // "Res1.Prog.Var" under resource "Res1" becomes
                                        // "Prog.Var". The prefix match ignores case, so the cut is
                                        // made by length rather than by text.
                                        string expression = fullName.Remove(0, resource.FullName.Length);
                                        expression = expression.TrimStart(new char[] { '.' });
                                        IAcfSymbolicElement element = cityOffices.Find<IAcfSymbolicElement>(expression);
                                        if (element != null)
                                        {
                                            // Drop everything before the last case-insensitive
                                            // occurrence of the found element's name, so the
                                            // parser gets a path that starts at that element. For
                                            // example "Prog.Var.X", with "Var" found, becomes
                                            // "Var.X". Only an occurrence that forms a whole path
                                            // segment is used for the cut.
                                            int lastIndexOf = expression.LastIndexOf(element.Name, StringComparison.OrdinalIgnoreCase);
                                            while (lastIndexOf > 0 && !IsSegmentAt(expression, lastIndexOf, element.Name.Length))
                                            {
                                                lastIndexOf = expression.LastIndexOf(element.Name, lastIndexOf + element.Name.Length - 2, StringComparison.OrdinalIgnoreCase);
                                            }
                                            if (lastIndexOf != -1)
                                            {
                                                expression = expression.Remove(0, lastIndexOf);
                                            }

                                            IAcfSymbolicElementTable pluginOfices = element.CreateSymbolicElementTable();
                                            if (pluginOfices != null)
                                            {
                                                IAcfExpressionParser expressionParser = resource.GetService(typeof(IAcfExpressionParser)) as IAcfExpressionParser;
                                                if (expressionParser != null)
                                                {
                                                    IAcfExpression exist = expressionParser.ParseExpression(pluginOfices, expression);
                                                    IAcfVariableAccess exist2 = exist as IAcfVariableAccess;
                                                    if (exist2 != null)
                                                    {
                                                        if (exist2.Variable != null)
                                                        {
                                                            // A parsed access with no parent takes the parent of
                                                            // the variable it resolves to, so callers get an
                                                            // access that is attached somewhere.
                                                            if (exist2.Parent == null)
                                                            {
                                                                exist2.Parent = exist2.Variable.Parent;
                                                            }

                                                            searchingVariableAccess = exist2;
                                                        }
                                                        else
                                                        {
                                                            VsOutput.PrintToOutputWindow(ResPluginUtilities.VariableAccessReferenceError + fullName, false);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        VsOutput.PrintToOutputWindow(ResPluginUtilities.VariableAccessCreationError + fullName, false);
                                                    }
                                                }
                                                else
                                                {
                                                    VsOutput.PrintToOutputWindow(ResPluginUtilities.ExpressionParserError + resource, false);
                                                }
                                            }
                                            else
                                            {
                                                VsOutput.PrintToOutputWindow(ResPluginUtilities.SymbolicElementTableError + element, false);
                                            }
                                        }
                                        else
                                        {
                                            VsOutput.PrintToOutputWindow(ResPluginUtilities.SymbolicElementNotFound + expression, false);
                                        }
                                    }
                                    else
                                    {
                                        VsOutput.PrintToOutputWindow(ResPluginUtilities.SymbolicElementTableError + resource, false);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        VsOutput.PrintToOutputWindow(ResPluginUtilities.CamProjectNotFound + project, false);
                    }
                }
            }
            else
            {
                VsOutput.PrintToOutputWindow(ResPluginUtilities.SolutionNotFound, false);
            }

            return searchingVariableAccess;
        }

        /// <summary>
        /// Create temporary expression, no references.
        /// This method will try to create an IAcfPouCall from the newElement.
        /// </summary>
        /// <param name="newElement">The element created for the create temporary expression.</param>
        /// <param name="languageContainer">The container of the temporary expression.</param>
        /// <returns>
        /// A new IAcfPouCall if newElement is a valid element for create the temporary expression; otherwise null.
        /// </returns>
        public static IAcfPouCall CreateTemporaryExpression(IAcfElement newElement, IAcfLanguageContainer languageContainer)
        {
            IAcfPouCall expression = null;
            try
            {
                if (languageContainer != null && newElement != null)
                {
                    // Checking if the language is LADDER.
                    IAcfExpressionCollectionProvider expressionContainer = languageContainer as IAcfExpressionCollectionProvider;
                    // LD bodies do not create POU calls directly. A rung is created first and
                    // becomes the factory for the call.
                    if (expressionContainer != null && languageContainer.Kind == AcfLanguageContainerKind.LD)
                    {
                        IAcfRung ldRung = expressionContainer.CreatePart(typeof(IAcfRung)) as IAcfRung;
                        expressionContainer = ldRung;
                    }

                    if (expressionContainer != null)
                    {
                        IAcfPouCall ldExpression = expressionContainer.CreatePart(typeof(IAcfPouCall)) as IAcfPouCall;
                        if (ldExpression != null)
                        {
                            // The temporary parent gives RebuildArguments a context in which to
                            // resolve pouName. It is cleared below, so the returned call stays
                            // detached from the container.
                            ldExpression.Parent = (IAcfElement)languageContainer;

                            // If newElement is a variable, then try to retrieve the type name.
                            string pouName = string.Empty;

                            if (newElement is IAcfVariable)
                            {
                                IAcfVariable newVariable = (IAcfVariable)newElement;
                                // A variable whose data type is not a POU instance type leaves
                                // pouName empty.
                                IAcfPouInstanceType newType = newVariable.DataType as IAcfPouInstanceType;
                                if (newType != null)
                                {
                                    pouName = newType.Name;
                                }
                            }

                            // A POU element overrides any name taken from a variable. An element
                            // that is neither leaves pouName empty.
                            if (newElement is IAcfPou)
                            {
                                IAcfPou newFunctionOrFunctionBlock = (IAcfPou)newElement;
                                pouName = newFunctionOrFunctionBlock.Name;
                            }

                            // Try to 'rebuild' the arguments.
                            ldExpression.RebuildArguments(pouName);

                            // The call is returned only if rebuilding the arguments resolved a
                            // callee. Otherwise the result is null.
                            if (ldExpression.CalledPou != null)
                            {
                                expression = ldExpression;
                            }

                            // Release the element.
                            ldExpression.Parent = null;
                        }
                    }
                }
            }
            catch (NotSupportedException)
            {
                expression = null;
            }

            return expression;
        }

        /// <summary>
        /// Determine if the text at index with the given length is a whole path segment.
        /// </summary>
        /// <param name="text">The path text.</param>
        /// <param name="index">Start of the candidate segment.</param>
        /// <param name="length">Length of the candidate segment.</param>
        /// <returns>True if the candidate is bounded by segment separators.</returns>
        private static bool IsSegmentAt(string text, int index, int length)
        {
            int end = index + length;
            return (index == 0 || text[index - 1] == '.')
                && (end == text.Length || text[end] == '.' || text[end] == '[');
        }

        /// <summary>
        /// Determine if the pou call has EN and ENO arguments provided by the manufacturer.
        /// </summary>
        /// <param name="pouCall">The calle pou.</param>
        /// <param name="hasEn">Returned value if pou has EN argument.</param>
        /// <param name="hasEno">Returned value if pou has ENO argument.</param>
        public static void HasEnEnoProvidedByManufacturer(IAcfPouCall pouCall, out bool hasEn, out bool hasEno)
        {
            hasEn = false;
            hasEno = false;

            if (pouCall != null)
            {
                foreach (IAcfArgument argument in pouCall.Arguments)
                {
                    if (argument != null)
                    {
                        string argumentReference = argument.Reference;
                        // EN and ENO are matched case-insensitively with the invariant culture, so
                        // their spelling in the argument reference does not matter.
                        if (string.Compare("EN", argumentReference, true, CultureInfo.InvariantCulture) == 0)
                        {
                            hasEn = true;
                        }
                        else if (string.Compare("ENO", argumentReference, true, CultureInfo.InvariantCulture) == 0)
                        {
                            hasEno = true;
                        }
                    }

                    // The loop stops early once both flags are set, since nothing else can change
                    // the result.
                    if (hasEn && hasEno)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Create a NVA if the typedString and provider represents a literal or a Variable Reference.
        /// </summary>
        /// <param name="provider">The element where this NVA should be inserted.</param>
        /// <param name="typedString">The string that will be used to reference the NVA.</param>
        /// <returns>A NVA.</returns>
        private static IAcfVariableAccess GetLiteralOrVariableFromText(IAcfElement provider, string typedString)
        {
            IAcfServiceProviderElement serviceProvider = provider as IAcfServiceProviderElement;
            if (serviceProvider == null)
            {
                throw new ArgumentException("provider as IAcfServiceProviderElement");
            }

            IAcfSymbolicElementTable cityOffices = serviceProvider.CreateSymbolicElementTable();
            IAcfPartFactory partFactory = provider as IAcfPartFactory;
            // Walk up the parents until one can create parts. Each ancestor passed over that is
            // not a factory puts its name in front of the text, so "X" under member "S" becomes
            // "S.X".
            while (partFactory == null && provider != null)
            {
                provider = provider.Parent;
                partFactory = provider as IAcfPartFactory;

                if (partFactory == null)
                {
                    IAcfNamedPart accessored = provider as IAcfNamedPart;
                    typedString = (accessored == null ? string.Empty : accessored.Name + ".") + typedString;
                }
            }

            if (partFactory == null)
            {
                throw new ArgumentException("provider or provider.Parent as IAcfPartFactory");
            }

            IAcfVariableAccess variableAccess = (IAcfVariableAccess)partFactory.CreatePart(typeof(IAcfVariableAccess));
            if (variableAccess != null)
            {
                variableAccess.Reference = typedString;
                variableAccess.UpdateReferences(cityOffices);
                if (variableAccess.Variable == null)
                {
                    variableAccess = null;
                }

                // Attach the access to the nearest POU in the provider's thread of elements. If
                // there is none, attach it to the nearest resource.
                if (variableAccess != null && variableAccess.Parent == null && variableAccess.Variable != null)
                {
                    IEnumerable<IAcfPou> parentPous = provider.GetThreadElements<IAcfPou>();
                    foreach (IAcfPou pouElem in parentPous)
                    {
                        if (pouElem != null)
                        {
                            variableAccess.Parent = pouElem;
                            break;
                        }
                    }

                    if (variableAccess.Parent == null)
                    {
                        IEnumerable<IAcfResource> parentResources = provider.GetThreadElements<IAcfResource>();
                        foreach (IAcfResource resource in parentResources)
                        {
                            if (resource != null)
                            {
                                variableAccess.Parent = resource;
                                break;
                            }
                        }
                    }
                }
            }

            return variableAccess;
        }

        /// <summary>
        /// Create a NVA if the typedString and provider represents a literal or a Variable Reference.
        /// </summary>
        /// <param name="provider">The element where this NVA should be inserted.</param>
        /// <param name="typedString">The string that will be used to reference the NVA.</param>
        /// <returns>A NVA.</returns>
        private static IAcfVariableAccess GetLiteralOrVariableFromTextSimplified(IAcfElement provider, string typedString)
        {
            IAcfServiceProviderElement serviceProvider = provider as IAcfServiceProviderElement;
            if (serviceProvider == null)
            {
                return null;
            }

            IAcfSymbolicElementTable cityOffices = serviceProvider.CreateSymbolicElementTable();
            IAcfExpressionParser expressionParser = (IAcfExpressionParser)serviceProvider.GetService(typeof(IAcfExpressionParser));
            IAcfVariableAccess exist = expressionParser.ParseExpression(cityOffices, typedString) as IAcfVariableAccess;

            // A parse that fails to resolve is tried once more, with the text qualified by the
            // names of the non-factory ancestors, in the same way as GetLiteralOrVariableFromText.
            if (exist != null && exist.Variable == null)
            {
                IAcfPartFactory gift = provider as IAcfPartFactory;
                while (gift == null && provider != null)
                {
                    provider = provider.Parent;
                    gift = provider as IAcfPartFactory;
                    if (gift == null)
                    {
                        IAcfNamedPart namedPart = provider as IAcfNamedPart;
                        typedString = (namedPart == null ? string.Empty : namedPart.Name + ".") + typedString;
                    }
                }

                // This is thrown only when no ancestor is a part factory. NewVariableAccess turns
                // it into null.
                if (gift == null)
                {
                    throw new ArgumentException("provider or provider.Parent as IAcfPartFactory");
                }
                
                exist = expressionParser.ParseExpression(cityOffices, typedString) as IAcfVariableAccess;
            }
            
            // The result is non-null only if it resolved to a variable. Parentless results are
            // then attached to the nearest POU, or if none to the nearest resource.
            if (exist != null)
            {
                if (exist.Variable == null)
                {
                    exist = null;
                }
                else if (exist.Parent == null)
                {
                    IEnumerable<IAcfPou> parentPous = provider.GetThreadElements<IAcfPou>();
                    foreach (IAcfPou parentPou in parentPous)
                    {
                        if (parentPou != null)
                        {
                            exist.Parent = parentPou;
                            break;
                        }
                    }

                    if (exist.Parent == null)
                    {
                        IEnumerable<IAcfResource> parentResources = provider.GetThreadElements<IAcfResource>();
                        foreach (IAcfResource resource in parentResources)
                        {
                            if (resource != null)
                            {
                                exist.Parent = resource;
                                break;
                            }
                        }
                    }
                }
            }

            return exist;
        }
    }
}
