using System;
using Microsoft.Build.Framework;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.MLConverter.CAMCCW;
using ZalveLia.MLConverter.Globalization;
using ZalveLia.MLConverter.Mapping;

namespace ZalveLia.MLConverter
{
    /// <summary>
    /// One conversion of a legacy project: the engine (the reports and names) is set up with the
    /// parameters, the program file is parsed, then the engine is started (names that the workbench
    /// project already uses are avoided), the program mapped to IEC 61131 and imported into the
    /// workbench project; the engine is shut down whatever happened. A file that doesn't parse, or that
    /// the mapping refuses, stops the conversion with its errors in the reports.
    /// </summary>
    public class MlConverter
    {
        private readonly IMlConverterParameter _parameters;
        private readonly IMlConverterEngine _engine;

        public MlConverter(IMlConverterParameter parameters, IMlConverterEngine engine)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }
            if (engine == null)
            {
                throw new ArgumentNullException("engine");
            }
            _parameters = parameters;
            _engine = engine;
        }

        public FinishState Convert()
        {
            _engine.Init(_parameters);
            var state = FinishState.Error;
            try
            {
                var reporter = Report.GetReporter();
                var sources = ProjectProperties.ConstructProperties(_parameters.SlcSourceProjectFilePath, _parameters.EasSourceProjectAddressDescriptionsFilePath,
                    _parameters.EicSourceProjectInstructionCommentsFilePath, _parameters.ErpSourceProjectRungDescriptionFilePath, _parameters.EsgSourceProjectSymbolGroupsFilePath);
                reporter.LogConversionStartedEvent(new ProjectStartedEventArgs(ConversionReportResource.ConversionStarted, null,
                    _parameters.DestinationProjectDirectory, _parameters.TargetCatalogId, sources, null));

                // The program file is read first: one that doesn't parse stops the conversion
                // before the workbench project is touched.
                var manager = new MlConverterManager
                {
                    SourceEncoding = _parameters.SourceProjectCommentsEncoding,
                    SlcFilePath = _parameters.SlcSourceProjectFilePath
                };
                ProjectMapped projectMapped;
                var mapping = Singleton<ZalveLia.MLConverter.Mapping.Mapping>.Instance;
                if (manager.IsParseSuccess && Start() && mapping.Execute(manager.StartProd, out projectMapped))
                {
                    var serializer = new CcwSerializer(_parameters);
                    serializer.Import(projectMapped, mapping.MapVariableInitialisation, mapping.MapLiterals, manager.LocalVar);
                    if (_parameters.CleanUpTemporaryFiles)
                    {
                        serializer.CleanUp();
                    }
                    state = FinishState.Success;
                }
                reporter.LogConversionFinishedEvent(new ProjectFinishedEventArgs(state.ToString(), null,
                    _parameters.SlcSourceProjectFilePath, state == FinishState.Success));
            }
            finally
            {
                _engine.Shutdown();
            }
            return state;
        }

        private bool Start()
        {
            _engine.Start();
            return true;
        }
    }
}
