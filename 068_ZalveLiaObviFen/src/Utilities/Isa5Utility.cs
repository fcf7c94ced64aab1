#region Using directives
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using ZalveLia.Acf;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.DotNet.Util;
using ZalveLia.ObviFen.Aam.Util;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Core.DistributedComponents;
using ZalveLia.ObviFen.FeatureMatrix;
using ZalveLia.ObviFen.Viewpoints;
using ZalveLia.Workbench.Aam;
using Microsoft.VisualStudio.Shell;
using EnvDTE;
#endregion

namespace ZalveLia.ObviFen.Utilities
{
	/// <summary>
	///   Provides a collection of general helper operations for using the ZalveLia 5 framework.
	/// </summary>
	/// <ingroup publicUtilityApi
	/// 
	/// <remarks>
	///   The ZalveLia 5 ZalveLia.ObviFen.Utilities class library contains a number of helper operations (grouped in multiple classes) that can help you to perform ZalveLia 5 tasks.
	/// 
	///   Some operations provided here may have similar functionality as the framework. But because these operations are located in this assembly, developper just need to include the ZalveLia.ObviFen.Utilities assembly to get access to the operations.
	/// </remarks> 
	public static class Isa5Utility
	{
		/// <summary>
		/// Asks the element for its viewpoint factory service and builds the viewpoint for the
		/// given id; throws InvalidOperationException when no factory is registered, so callers
		/// never get null.
		/// </summary>
		public static object GetViewpointFromFactory(
			this AcfServiceProviderElement element,
			Guid viewpoint)
		{
			var factory = element.GetService(typeof(IIsa5ViewpointFactory))
				as IIsa5ViewpointFactory;
			if (factory != null)
			{
				return factory.CreateViewpoint(viewpoint, element);
			}
			throw new InvalidOperationException("Missing viewpoint factory");
		}

		/// <summary>
		/// Returns null when no help link provider service is available, otherwise the help link
		/// the provider gives for the type and key.
		/// </summary>
		public static string GetHelpKeyword(
			IServiceProvider serviceProvider,
			Type type,
			object key)
		{
			var helpLinkProvider = serviceProvider.GetService(
				typeof(IAcfHelpLinkProvider))
				as IAcfHelpLinkProvider;
			if (helpLinkProvider != null){
				return helpLinkProvider.GetHelpLink(type, key).HelpLink;
			}
			return null;
		}

		/// <summary>
		/// Updates the compile version first, then exports sources only when the resource embeds
		/// them; the embedded source type picks the scope: whole project, whole configuration or
		/// this resource alone.
		/// </summary>
		public static void GenerateEmbeddedSourceFile(
			IIsa5Resource resource,
			string zipPath)
		{
			if (resource == null)
			{
				throw new ArgumentNullException("resource");
			}
			if (String.IsNullOrEmpty(zipPath))
			{
				throw new ArgumentNullException("zipPath");
			}

			((Isa5Resource)resource).UpdateCompileVersion();

			if (resource.IsEmbeddingSource)
			{
				var portFactory = (IAcfPortFactory)((IServiceProvider)resource)
					.GetService(typeof(IAcfPortFactory));
				var wrappersHost = new Isa5DistributedWrappersHost(portFactory);
				// Any other embedded source type matches none of the branches, so nothing is
				// exported.
				if (((Isa5Resource)resource).EmbeddedSourceType ==
				    Isa5EmbeddedSourceType.Project)
				{
					var camProject = AcfUtility.SearchInParent<IAcfCamProject>(resource);
					wrappersHost.ExportElement(camProject, zipPath, null);
				}
				else if (((Isa5Resource)resource).EmbeddedSourceType ==
				         Isa5EmbeddedSourceType.Device)
				{
					var configuration = AcfUtility.SearchInParent<IAcfConfiguration>(resource);
					wrappersHost.ExportElement(configuration, zipPath, null);
				}
				else if (((Isa5Resource)resource).EmbeddedSourceType ==
				         Isa5EmbeddedSourceType.Resource)
				{
					wrappersHost.ExportElement(resource, zipPath, null);
				}
			}
		}

		/// <summary>
		/// Returns the first device node among the element's thread elements, or null when the
		/// element is null or has none.
		/// </summary>
		public static IAcfDeviceNode GetDeviceNode(
			IAcfElement element)
		{
			var obj = (IAcfDeviceNode)null;
			if (element != null)
			{
				var devices = element.GetThreadElements<IAcfDeviceNode>();
				if (devices != null)
				{
					obj = devices.FirstOrDefault();
				}
			}

			return obj;
		}

		/// <summary>
		/// Collects the IEC 61499 binding variables from every resource of every configuration in
		/// the library; each resource must be an Isa5Resource or the cast throws.
		/// </summary>
		public static IEnumerable<Isa5Variable> GetVariablesUsedFor61499Bindings(
			Isa5Library library)
		{
			var tempParams1 = library.Configurations.SelectMany<IAcfConfiguration, IAcfResource>(
				config => config.Resources)
				.Cast<Isa5Resource>();
			Func<Isa5Resource, IEnumerable<Isa5Variable>>
				selector = GetVariablesUsedFor61499Bindings;

			return tempParams1.SelectMany(selector);
		}

		/// <summary>
		/// Exported and imported variables are each made distinct, but the two lists are only
		/// concatenated, so a variable bound both ways appears twice.
		/// </summary>
		public static IEnumerable<Isa5Variable> GetVariablesUsedFor61499Bindings(
			Isa5Resource resource)
		{
			var exportedVars1 = resource.ExportedBindingGroups.SelectMany<IIsa5ExportedBindingGroup, IIsa5VariableView>(
				group => group.BindingVariables)
				.Cast<Isa5ExportedBindingVariable>()
				.Where(exportedVar => exportedVar.IsFor61499)
				.Select<Isa5ExportedBindingVariable, IAcfVariable>(exportedVar => exportedVar.Variable)
				.Distinct()
				.Cast<Isa5Variable>();
			var importedVars1 = resource.ImportedBindingGroups.SelectMany<IIsa5ImportedBindingGroup, IIsa5VariableView>(
				group => group.BindingVariables)
				.Cast<Isa5ImportedBindingVariable>()
				.Where(importedVar => importedVar.IsFor61499)
				.Select<Isa5ImportedBindingVariable, IAcfVariable>(importedVar => importedVar.Variable)
				.Distinct()
				.Cast<Isa5Variable>();

			return exportedVars1.Concat(importedVars1);
		}

		/// <summary>
		/// The resource number is written in upper-case hex and padded to at least three digits,
		/// e.g. number 26 gives "IDS01A01".
		/// </summary>
		public static string GetSymbolTableFileName(
			Isa5Resource resource)
		{
			var name = "IDS" +
				resource.Number.ToString("X").PadLeft(3, '0') + "01";
			return name;
		}

		/// <summary>
		/// Same scheme as the symbol table name with suffix "03", e.g. number 26 gives "IDS01A03".
		/// </summary>
		public static string GetEmbeddedSourceFileName(
			Isa5Resource resource)
		{
			var name = "IDS" +
				resource.Number.ToString("X").PadLeft(3, '0') + "03";
			return name;
		}

		public static string GetTargetFileFullPathForDownload(
			Isa5Resource resource)
		{
			var name = GetEmbeddedSourceFileName(resource);
			var fullClassName = Path.Combine(
				resource.GetFileSystemPath(
					AcfFileSystemBindingKind.Active).FullName, name);
			return fullClassName;
		}

		/// <summary>
		/// The upload path prefixes the resource name to the embedded source file name, e.g.
		/// "R1_IDS01A03", so it differs from the download path.
		/// </summary>
		public static string GetTargetFileFullPathForUpload(
			Isa5Resource resource)
		{
			var name = resource.Name + "_" +
				GetEmbeddedSourceFileName(resource);
			var fullClassName = Path.Combine(
				resource.GetFileSystemPath(
					AcfFileSystemBindingKind.Active).FullName, name);

			return fullClassName;
		}

		/// <summary>
		/// Reformat the string of a value for the REAL type (Single or Double).
		/// <remarks>
		/// The reformating consists of adding a decimal separator an one zero at the
		/// end of the string is there is none.
		/// </remarks>
		/// </summary>
		/// <param name="textValue">The string to format.</param>
		/// <returns>The reformated string.</returns>
		public static string FormatStringRealValue(
			string textValue)
		{
			// Upper-casing makes a lower-case exponent marker count too; the separator is always
			// the invariant ".", whatever the current culture.
			var expIndex = textValue.ToUpper().IndexOf('E');
			var decSep =
				CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator;
			int decIndex;
			if ((decIndex = textValue.LastIndexOf(
				decSep, StringComparison.Ordinal)) == -1)
			{

				// No separator: ".0" goes at the end or before the exponent, e.g. "5" gives "5.0"
				// and "1E5" gives "1.0E5".
				if (expIndex == -1)
				{
					textValue += (decSep + "0");
				}
				else
				{
					textValue = textValue.Insert(expIndex, (decSep + "0"));
				}
			}
			else
			{
				// A trailing separator gets a zero, e.g. "5." gives "5.0"; a separator just before
				// the exponent gets one too, e.g. "1.E5" gives "1.0E5".
				if (decIndex >= (textValue.Length - 1))
				{
					textValue += "0";
				}
				else
				{
					if ((decIndex + 1) == expIndex)
					{
						textValue = textValue.Insert(expIndex, "0");
					}
				}
			}

			return textValue;
		}

		/// <summary>
		/// Queries the path to the containing file that implements the IAcfQueryEdit interface 
		/// and set it to edit mode for the current object.
		/// The query and set to edit mode method does not check for the permission to edit.  
		/// The method will still set the element to edit mode in silent mode even if the file is read-only.
		/// NOTE : Even if the file can not be edited, 
		/// this method will not invalidate the query for the part
		/// resulting to the element to be still read-only.
		/// </summary>
		/// 
		/// <param name="element"> 
		/// The element to query for edit.
		/// </param>
		/// 
		/// <returns> An IDisposable object to be used in a using statement to manage
		/// the lifetime of the editing operation on the current part. If
		/// the current part can not be found an null is return. 
		/// </returns>
		/// 
		public static IDisposable QueryEditAndSuspend(
			IAcfElement element)
		{
			// Returns null when no suspendable part is found above the element, or when the edit
			// service refuses the edit; with no edit service the suspend still goes ahead.
			var suspendableQueryEditAcfPart =
				element.GetFirstObjectSearchingUpHierarchy<
					IAcfSuspendableQueryEditPart>();
			if (suspendableQueryEditAcfPart == null)
			{
				return null;
			}
			var editService =
				EditUtils.GetQueryEditService(suspendableQueryEditAcfPart);
			if (editService != null)
			{
				// Trigger query edit.
				if (!editService.QueryEdit(
					suspendableQueryEditAcfPart, false))
				{
					return null;
				}
			}

			// Do NOT test the result of SuspendQueryEdit since the method do not actually check for permission. 
			// The method does not actually check for the permission to edit the file.

			return suspendableQueryEditAcfPart.SuspendQueryEdit(false);
		}

		/// <summary>
		/// This method will retrieve every part link to a specific tag.
		/// </summary>
		/// <param name="tag">The tag.</param>
		/// <returns>Every taggable parts link to the tag.</returns>
		public static IEnumerable<IAcfTaggedPart> GetTaggedParts(
			IAcfTag tag)
		{
			if (tag == null)
			{
				return Enumerable.Empty<IAcfTaggedPart>();
			}

			// Only variables that are proxies whose remote is a tagged part are searched, so a
			// tagged part reachable only in another way is not returned.
			return tag.Parent
				.GetDistinctDescendentCollectionsItems<IAcfVariable>()
				.OfType<IIsa5Proxy>()
				.Select(proxy => (object)proxy.Remote)
				.OfType<IAcfTaggedPart>()
				.Where(taggedPart => taggedPart.TagReferences.Contains(tag));
		}

		/// <summary>
		/// This method refreshs the "Tags" label to take into account an addition or removal of
		/// a tag from a taggable part.
		/// </summary>
		/// <param name="taggedParts">The taggable parts needing a update of the Tags property.
		/// </param>
		public static void SimulateTaggedPartsPropertyChanged(
			IEnumerable<IAcfTaggedPart> taggedParts)
		{
			if (taggedParts != null)
			{
				// Must use ToList to prevent side effects.
				taggedParts.OfType<AcfNotifyChange>().ToList().ForEach(
					notifyPart => notifyPart.SimulateNotifyPropertyChanged(
						"TagReferences"));
			}
		}

		/// <summary>
		/// The user wants to change a password, but he canceled the change
		/// from the user password window. We display a warning but only once
		/// per session and per element.
		/// </summary>
		public static bool WarningOnPasswordCancelationFromPropertyWindow(
			IAcfServiceProviderElement element)
		{
			// Starts as true and turns false only when the "Report
			// AcfOperationCanceledByUserException" feature is found and not allowed; a null
			// element or a missing service or matrix leaves it true.
			var bForbiddenToNotifyWarning = true;
			if (element != null)
			{
				// 
				// Retrieves the feature matrix service.
				// 
				var matrixService = element.GetService(typeof(SAcfFeatureMatrix))
					as IAcfFeatureMatrix;
				if (matrixService != null)
				{
					//
					// Gets the matrix
					//
					var matrix = matrixService.GetGlobalFeatureMatrix();
					if (matrix != null)
					{
						var permission = matrix.New(matrix.New(
							FeatureDefinitionAcfVsx.guidAcfVsxPkg,
							"Report AcfOperationCanceledByUserException"),
							AcfFeaturePermissionAccess.ReadWrite);
						if (permission != null)
						{
							if (!permission.IsAllowed())
							{
								bForbiddenToNotifyWarning = false;
							}
						}
					}
					else
					{
						Isa5Logger.Logger.Warn(
							"Could not get GlobalFeatureMatrix.");
					}
				}
				else
				{
					Isa5Logger.Logger.Warn(
						"Could not get FeatureMatrixService.");
				}
			}
			return bForbiddenToNotifyWarning;
		}
	}
}
