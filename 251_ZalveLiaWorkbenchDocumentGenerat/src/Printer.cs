using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Workbench.DocumentGenerator
{
	/// <summary>
	/// A class overriding this class must implement the functions that actually generate the documentation.
	/// </summary>
    class Printer
    {
		/// <summary> Shared logger for this class. </summary>
		protected static log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(DocumentGeneratorPackage));
		/// <summary>
		/// Do the printing of the project. Override to do anything to print.
		/// Typical use is to use Reporting.WriteLine()
		/// </summary>
		/// <param name="project">the project to print.</param>
		public virtual void PrintProject(IAcfProject project)
		{
			_logger.Info("{");
			Reporting.WriteLine("Printing project " + project.FullName);
			_logger.Info("}");
		}
		
		/// <summary>
		/// Do the printing of the configuration and its own variables.
		/// Override PrintConfiguration to do anything to print.
		/// Typical use is to use Reporting.WriteLine()
		/// </summary>
		/// <param name="configuration">the configuration to print.</param>
		public void PrintConfigurationWithVariables(IAcfConfiguration configuration)
		{
			// The configuration heading is written before its variables, which keeps the report's
			// nesting order.
			_logger.Info("{");
			this.PrintConfiguration(configuration);
			this.PrintVariables(this.GetVariables(configuration));
			_logger.Info("}");
		}
		/// <summary>
		/// Do the printing of the configuration. Override to do anything to print.
		/// Typical use is to use Reporting.WriteLine()
		/// </summary>
		/// <param name="configuration">the configuration to print.</param>
		public virtual void PrintConfiguration(IAcfConfiguration configuration)
		{
			_logger.Info("{");
			Reporting.WriteLine("  Printing configuration " + configuration.FullName);
			_logger.Info("}");
		}

		/// <summary>
		/// Do the printing of the resource and its own variables.
		/// Override PrintResource to do anything to print.
		/// Typical use is to use Reporting.WriteLine()
		/// </summary>
		/// <param name="resource">the resource to print.</param>
		public void PrintResourceWithVariables(IAcfResource resource)
		{
			_logger.Info("{");
			this.PrintResource(resource);
			// Uses the IAcfElement overload of GetVariables, which returns only the first variable
			// collection found.
			this.PrintVariables(this.GetVariables(resource));
			_logger.Info("}");
		}
		/// <summary>
		/// Do the printing of the resource. Override to do anything to print.
		/// Typical use is to use Reporting.WriteLine()
		/// </summary>
		/// <param name="resource">the resource to print.</param>
		public virtual void PrintResource(IAcfResource resource)
		{
			_logger.Info("{");
			Reporting.WriteLine("    Printing resource " + resource.Name + " of type " + resource.GetType().ToString());
			_logger.Info("}");
		}

		/// <summary>
		/// Do the printing of the POU and its own variables.
		/// Override PrintPou to do anything to print.
		/// Typical use is to use Reporting.WriteLine()
		/// </summary>
		/// <param name="pou">the POU to print.</param>
		public void PrintPouWithVariables(IAcfPou pou)
		{
			_logger.Info("{");
			this.PrintPou(pou);
			this.PrintVariables(this.GetVariables(pou));
			// POUs that contain other POUs are walked depth-first. Each child appears after its
			// parent's variables and before the parent's next sibling. A containment cycle would
			// recurse without end.
			IAcfPouCollectionProvider pcp = pou as IAcfPouCollectionProvider;
			if (pcp != null)
			{
				foreach (IAcfPou childPou in pcp.Pous)
				{
					this.PrintPouWithVariables(childPou);
				}
			}
			_logger.Info("}");
		}
		/// <summary>
		/// Do the printing of the POU. Override to do anything to print.
		/// Typical use is to use Reporting.WriteLine()
		/// </summary>
		/// <param name="pou">the POU to print.</param>
		public virtual void PrintPou(IAcfPou pou)
		{
			_logger.Info("{");
			Reporting.WriteLine("      Printing POU " + pou.Name + " of type " + pou.GetType().ToString());
			_logger.Info("}");
		}

		/// <summary>
		/// Do the printing of the variables. Override PrintVariable to do anything to print.
		/// </summary>
		/// <param name="varCollection">the variables collection.</param>
		public void PrintVariables(IAcfCollection<IAcfVariable> varCollection)
		{
			// A null collection means the element has no variables and prints nothing, which is
			// not an error.
			if (varCollection != null)
			{
				foreach (IAcfVariable var in varCollection)
				{
					this.PrintVariable(var);
				}
			}
		}
		
		/// <summary>
		/// Helper function to find a variable collection provider within an element.
		/// </summary>
		/// <param name="element">Get the variable collection provider of that element.</param>
		/// <returns>the variable collection (or null if no variable is present)</returns>
		public IAcfCollection<IAcfVariable> GetVariables(IAcfElement element)
		{
			// Only the first collection of variables is returned. Any later variable collections
			// on the same element are never printed.
			foreach (IAcfCollection c in element.GetCollections())
			{
				IAcfCollection<IAcfVariable> cv = c as IAcfCollection<IAcfVariable>;
				if (cv != null)
				{
					return cv;
				}
			}
			return null;
		}
		/// <summary>
		/// Helper function to find the variables from a variable collection provider.
		/// </summary>
		/// <param name="varCollectionProvider">the variable provider.</param>
		/// <returns>the variable collection (or null if no variable is present)</returns>
		public IAcfCollection<IAcfVariable> GetVariables(IAcfVariableCollectionProvider varCollectionProvider)
		{
			// A null provider gives null, and PrintVariables treats that as nothing to print.
			return (varCollectionProvider == null) ? null : varCollectionProvider.Variables;
		}

		/// <summary>
		/// Do the printing of the variable. Override to do anything to print.
		/// Typical use is to use Reporting.WriteLine()
		/// </summary>
		/// <param name="var">the variable to print.</param>
		public virtual void PrintVariable(IAcfVariable var)
		{
			// Each indent step is two spaces. The prefixes grow from project through
			// configuration, resource and POU to variable, so the indents show the nesting.
			// Overrides should keep this scheme.
			Reporting.WriteLine("        Printing variable " + var.Name);
		}

        /// <summary>
        /// Called when finished printing documentation.  Performs any finishing.
        /// </summary>
        public virtual void FinishPrinting()
        {
        }

    }
}
