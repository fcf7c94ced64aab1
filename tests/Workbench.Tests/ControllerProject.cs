using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Control.Imperative.Fbd;

namespace Workbench.Tests
{
    /// <summary>
    /// One controller project as the project database would hand it over (Fake elements): a
    /// resource with global variables and programs whose FBD bodies (068's containers, read by
    /// 068's parser) use them. The Workbench, ControllerModel and CrossReference tests share it.
    /// The model's own resource (HostShell.NewProject's) can't stand here under Mono: listing its
    /// POUs, and renaming its variables, stop at CollectionChangedEventManager.AddListener
    /// (Isa5Resource.DataTypes' sync with its POUs).
    /// </summary>
    internal sealed class ControllerProject
    {
        private readonly Isa5Library _library = new Isa5Library();
        private readonly Fake _resource = new Fake(typeof(IAcfResource), typeof(IIsa5Resource)).Set("Name", "Micro850")
            .Set("Interrupts", new Fake(typeof(IAcfCollection<IAcfVariable>)).As<IAcfCollection<IAcfVariable>>());
        public readonly IAcfProject Project;
        public readonly IAcfSolution2 Solution;

        /// <param name="camProjectType">The type that the project's document answers to.</param>
        public ControllerProject(Type camProjectType = null)
        {
            var configuration = new Fake(typeof(IAcfConfiguration)).Set("Name", "Config");
            configuration.Items.Add(Resource);
            var camProject = new Fake(camProjectType ?? typeof(IAcfCamProject));
            camProject.Items.Add(configuration.As<IAcfConfiguration>());
            Project = new Fake(typeof(IAcfProject)).Set("Name", "Controller").Set("CamProject", camProject.As<IAcfCamProject>()).As<IAcfProject>();
            var projects = new Fake(typeof(IAcfCollection<IAcfProject>));
            projects.Items.Add(Project);
            Solution = new Fake(typeof(IAcfSolution2), typeof(IAcfSolution), typeof(IAcfProjectCollectionProvider))
                .Set("Projects", projects.As<IAcfCollection<IAcfProject>>()).As<IAcfSolution2>();
        }

        public IAcfResource Resource { get { return _resource.As<IAcfResource>(); } }

        public IAcfVariable Global(string name, IAcfDataType type = null)
        {
            var variable = _resource.Items.OfType<IAcfVariable>().FirstOrDefault(v => v.Name == name);
            if (variable == null)
            {
                variable = new Fake(typeof(IAcfVariable), typeof(IIsa5Variable), typeof(IAcfAttributes)).Set("Name", name).Set("FullName", name)
                    .Set("Parent", Resource).Set("DataType", type).Set("Attributes", 0).As<IAcfVariable>();
                _resource.Items.Add(variable);
            }

            return variable;
        }

        public IAcfPou Program(string name, params string[] operands)
        {
            return Program(name, new string[0], operands);
        }

        /// <summary>
        /// A program with its local variables, whose FBD body reads each operand, resolved to the
        /// global of its name.
        /// </summary>
        public IAcfPou Program(string name, string[] locals, params string[] operands)
        {
            var pou = new Fake(typeof(IAcfPou), typeof(IIsa5Program)).Set("Name", name).Set("Parent", Resource);
            var variables = new Fake(typeof(IAcfCollection<IAcfVariable>));
            variables.Items.AddRange(locals.Select(l => new Fake(typeof(IAcfVariable)).Set("Name", l).Set("Parent", pou.As<IAcfPou>()).As<IAcfVariable>()));
            var body = new Isa5FBDLanguageContainer(_library, new System.Drawing.Size(10, 10), new System.Drawing.Point(1, 1)) { Parent = pou.As<IAcfPou>() };
            var parser = (IAcfExpressionParser)_library.GetService(typeof(IAcfExpressionParser));
            foreach (string operand in operands)
            {
                var access = (IAcfVariableAccess)parser.ParseExpression(null, operand);
                body.Statements.Add(access);
                access.Variable = Global(operand);
            }

            pou.Items.Add(body);
            var containers = new Fake(typeof(IAcfCollection<IAcfLanguageContainer>));
            containers.Items.Add(body);
            pou.Set("Variables", variables.As<IAcfCollection<IAcfVariable>>()).Set("LangageContainers", containers.As<IAcfCollection<IAcfLanguageContainer>>());
            _resource.Items.Add(pou.As<IAcfPou>());
            return pou.As<IAcfPou>();
        }

        /// <summary>
        /// The variable accesses of a program's FBD body, in order.
        /// </summary>
        public static List<IAcfVariableAccess> Accesses(IAcfPou pou)
        {
            return pou.GetCollectionsItems<Isa5FBDLanguageContainer>().Single().Statements.OfType<IAcfVariableAccess>().ToList();
        }

        public static string[] Operands(IAcfPou pou)
        {
            return Accesses(pou).Select(a => a.Reference).ToArray();
        }
    }
}
