using ZalveLia.Acf;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Authoring.Vsc;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Core.Rights;
using ZalveLia.ObviFen.FeatureMatrix;
using ZalveLia.ObviFen.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ZalveLia.ObviFen
{
    /// <summary>
    /// Common methods accross ObviFen assembly.
    /// </summary>
    public static class Isa5Element
    {
        public static readonly AcfElementStatus DefaultStatus = (AcfElementStatus.Readable | AcfElementStatus.Modifiable | AcfElementStatus.Deletable);

        public static void DisposePart(IAcfPart part)
        {
            if (part is IDisposable)
            {
                ((IDisposable)part).Dispose();
            }
        }

        /// <summary>
        /// Update the status using the underlying DataRow current status and its parent Status.
        /// </summary>
        /// <param name="vscInfo">The info for the VSC in which we want to evaluate the status. If none,
        /// then it is an open document scenario.</param>
        /// <param name="row"></param>
        /// <param name="parent">If null then assume a toplevel element</param>
        /// <param name="status">The current value for status, and receives
        ///                      the evaluated one.</param>
        /// <returns>A new status.</returns>
        public static AcfElementStatus EvaluateStatus(IAcfVscInfo vscInfo, DataRow row, IAcfElement parent, ref AcfElementStatus status)
        {
            // A missing row means the document is closed, so the element reports Deleted whatever
            // status it had before.
            if (row == null)
            {
                Isa5Logger.Logger.Info("Document is closed in EvaluateStatus");
                status = AcfElementStatus.Deleted;
            }
            else
            {
                // Inherit constraints from our parent: it cannot grant something
                // that its parent doesn't have access to.
                AcfElementStatus parentStatus = (parent == null) ? (AcfElementStatus.Readable | AcfElementStatus.Modifiable | AcfElementStatus.Deletable) : parent.Status;

                // A read-only parent marks the child as ReadOnly before the row status is merged in by
                // UpdateStatus.
                bool isParentReadOnly = (parentStatus & AcfElementStatus.ReadOnly) == AcfElementStatus.ReadOnly;
                if (isParentReadOnly)
                {
                    status |= AcfElementStatus.ReadOnly;
                }

                // Let's take a look at our current row status etc.
                Isa5RowWrapper.UpdateStatus(row, ref status);
            }

            return status;
        }

        /// <summary>
        /// Tells whether the element hangs under a project (a library among itself and its parents); elements made
        /// but not yet added to a project are not.
        /// </summary>
        public static bool IsInProjectHierarchy(this IAcfElement element)
        {
            return element.GetThreadElements<IAcfLibrary>().Any();
        }

        /// <summary>
        /// The query-edit service (source control and access rights) that the element's services offer; null when none.
        /// </summary>
        public static IAcfQueryEdit GetQueryEditService(this IAcfElement element)
        {
            return EditUtils.GetQueryEditService(element);
        }

        /// <summary>
        /// Tells from the element's status whether it may be modified; with <paramref name="isQueryingDescendants"/> the
        /// elements of its collections must be modifiable too.
        /// </summary>
        public static bool IsModifiable(this IAcfElement element, bool isQueryingDescendants)
        {
            if ((element.Status & AcfElementStatus.Modifiable) != AcfElementStatus.Modifiable)
            {
                return false;
            }

            return !isQueryingDescendants || element.GetCollectionsItems<IAcfElement>().All(child => child.IsModifiable(true));
        }

        /// <summary>
        /// Update the status using the parent Status.
        /// </summary>
        /// <param name="element">The element currently processing its status.</param>
        /// <param name="status">The current value for status, and receives
        ///                      the evaluated one.</param>
        /// <returns>A new status.</returns>
        public static AcfElementStatus FollowParentDenyAccesses(this IAcfElement element, ref AcfElementStatus status)
        {
            // Flags are only ever removed here, never added: a child keeps Denied, ReadOnly or New
            // only while its parent has them too.
            if (element == null)
            {
                throw new ArgumentNullException();
            }
            //If parent is null we stay with denied status.
            IAcfElement parent = element.Parent;
            // A top-level element keeps whatever restrictions it already holds.
            if (parent == null)
            {
                return status;
            }

            {
                AcfElementStatus parentStatus = parent.Status;
                if ((parentStatus & AcfElementStatus.Denied) != AcfElementStatus.Denied)
                {
                    status &= ~AcfElementStatus.Denied;
                }

                if ((parentStatus & AcfElementStatus.ReadOnly) != AcfElementStatus.ReadOnly)
                {
                    status &= ~AcfElementStatus.ReadOnly;
                }

                if ((parentStatus & AcfElementStatus.New) != AcfElementStatus.New)
                {
                    status &= ~AcfElementStatus.New;
                }
            }

            return status;
        }

        /// <summary>
        /// Display password enter pop-up is necessary. <br/>
        /// Used also in write mode of an element.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static bool ValidatePassword(IAcfElement element)
        {
            // Every provider is asked to validate, even after one stays locked, so each gets the
            // chance to prompt; the result is false if any remains locked.
            var passwordProviders = element.GetThreadElements<IIsa5PasswordProvider>().ToList();
            foreach (var provider in passwordProviders)
            {
                provider.ValidatePassword();
            }
            return !passwordProviders.Any(x => x.IsLocked);
        }

        public static bool ProcessDemandFeature(Guid featureId, IAcfFeatureArgs featureArgs)
        {
            ZalveLia.Acf.IAcfElement partOnWhichToPerformDemandFeature;
            var partsThatWillBeModified = GetPartsThatWillBeModified(featureId, featureArgs, out partOnWhichToPerformDemandFeature);
            // Nothing to edit means the feature is allowed without any password prompt or query
            // edit.
            if (partsThatWillBeModified.Count == 0)
            {
                return true;
            }
            // The password outcome is ignored here; permission is decided by the query edit alone.
            ValidatePasswordForModification(partsThatWillBeModified);
            return PerformQueryEdit(partOnWhichToPerformDemandFeature, partsThatWillBeModified);
        }

        private static List<IAcfQueryEditPart> GetPartsThatWillBeModified(Guid featureId, IAcfFeatureArgs featureArgs,
                                                                          out IAcfElement targetedElement)
        {
            var partsThatWillBeModified = new List<IAcfQueryEditPart>();
            // display the modal frame of password when edit is being requested.
            targetedElement = null;
            if (Isa5FeatureGroups.EditFeatures.Contains(featureId))
            {
                var argument = featureArgs as IAcfElementFeatureArg;
                if (argument != null && argument.Element != null)
                {
                    targetedElement = argument.Element;
                }
                else
                {
                    throw new ArgumentException("Expecting an element in feature arguments.");
                }
                // Elements outside the project hierarchy return no parts, so editing them is
                // always allowed.
                if (!targetedElement.IsInProjectHierarchy())
                {
                    return partsThatWillBeModified;
                }

                // Since order property is very specific it asks for its Parent's
                if (argument is IAcfPropertyFeatureArgs && ((IAcfPropertyFeatureArgs)argument).PropertyName.Equals("Order"))
                {
                    partsThatWillBeModified.Add(targetedElement.Parent as IAcfQueryEditPart);
                }
                else
                {
                    partsThatWillBeModified = targetedElement.GetQueryEditDependentParts().ToList();
                }
            }
            else if (Isa5FeatureGroups.AddFeatures.Contains(featureId) || Isa5FeatureGroups.RemoveFeatures.Contains(featureId))
            {
                var argument = featureArgs as IAcfCollectionFeatureArgs;
                // Add and remove features target the element that owns the collection, not the
                // item being added or removed.
                if (argument != null && argument.Collection != null && (argument.Collection.Aggregator is AcfElement))
                {
                    targetedElement = (IAcfElement)argument.Collection.Aggregator;
                }
                else
                {
                    throw new ArgumentException("Expecting an element as aggregator of the collection specified in feature arguments.");
                }
                partsThatWillBeModified = targetedElement.GetQueryEditDependentParts().ToList();
            }
            else
            {
                return partsThatWillBeModified;
            }

            return partsThatWillBeModified;
        }

        /// <summary>
        /// Perform a query edit on the specified part. <br/>
        /// On returns, if the part indicates that it can be modified, the
        /// element may be modified successfully.
        /// </summary>
        /// <param name="partOnWhichToPerformQueryEdit">The part of the database that will be affected.</param>
        /// <returns>True if the part is successfully checked out (modifiable); false otherwise.</returns>
        /// <exception cref="VscAccessDeniedException"></exception>
        public static bool PerformQueryEdit(IAcfElement targetedElement, IAcfQueryEditPart partOnWhichToPerformQueryEdit)
        {
            return PerformQueryEdit(targetedElement, new List<IAcfQueryEditPart> { partOnWhichToPerformQueryEdit });
        }

        public static bool PerformQueryEdit(IAcfElement targetedElement, List<IAcfQueryEditPart> partsOnWhichToPerformQueryEdit)
        {
            // While query edit is suspended every edit is allowed without asking source control.
            if (AcfQueryEdit.IsSuspended)
            {
                return true;
            }

            var qryEdit = targetedElement.GetQueryEditService();
            // Without a query edit service the answer comes from the element's own modifiable
            // state instead of throwing.
            if (qryEdit == null)
            {
                return targetedElement.IsModifiable(false);
            }

            // A refused check-out throws instead of returning false, so callers only ever see true
            // from this path.
            if (!qryEdit.QueryEdit(partsOnWhichToPerformQueryEdit, false))
            {
                throw Isa5ExceptionBuilder.VscAccessDeniedException(partsOnWhichToPerformQueryEdit.Cast<IAcfElement>());
            }

            return true;
        }

        public static void ValidatePasswordForModification(IEnumerable<IAcfQueryEditPart> partsThatWillBeModified)
        {
            foreach (var p in partsThatWillBeModified)
            {
                // Each part is cast to IAcfElement, so a part that is not an element throws
                // InvalidCastException.
                ValidatePassword((IAcfElement)p);
            }
        }

        /// <summary>
        /// Check the target element is modified..
        /// </summary>
        /// <param name="acfElement"></param>
        /// <returns>true when the element is modified otherwise false</returns>
        public static bool IsElementsModified(IAcfElement acfElement)
        {
            // This part was modified we are done.
            if ((acfElement.Status & AcfElementStatus.Modified) != 0)
            {
                return true;
            }

            {
                var typedElement = acfElement as IAcfTypedElement;
                if (typedElement != null)
                {
                    // Structure and union types are checked through their data type definition as
                    // well as through their own child collections.
                    if (typedElement.DataType.StandardDataType == AcfStandardDataType.Structure
                        || typedElement.DataType.StandardDataType == AcfStandardDataType.Union) //Union, #1017
                    {
                        if (IsElementsModified(typedElement.DataType))
                        {
                            return true;
                        }
                    }
                }
            }

            {
                var arrayType = acfElement as IAcfArrayType;
                if (arrayType != null)
                {
                    if (arrayType.ElementDataType.StandardDataType == AcfStandardDataType.Structure
                        || arrayType.ElementDataType.StandardDataType == AcfStandardDataType.Union) //Union, #1017
                    {
                        if (IsElementsModified(arrayType.ElementDataType))
                        {
                            return true;
                        }
                    }
                }
            }

            // Recurses into every child collection; true as soon as any descendant carries
            // Modified.
            var collectionItems = acfElement.GetCollectionsItems<IAcfElement>().ToList();
            return collectionItems.Any(Isa5Element.IsElementsModified);
        }
    }
}
