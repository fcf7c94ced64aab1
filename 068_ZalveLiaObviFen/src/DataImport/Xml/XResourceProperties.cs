/*
 * Maps a resource's properties row to and from the attributes of a "Properties" XML element. Each
 * property reads or writes one attribute through the XmlBase helpers ReadAttribute and
 * WriteAttribute, and some pass a second argument such as true, 16 or 32000. Export copies every
 * column of the resource's properties row into these properties, putting a fixed value in place of
 * a null column. Import writes every property back into the same row. Several property names
 * differ from their column names, so the two methods pair them by hand and must be kept in step
 * when a setting is added.
 */
using System;
using System.Linq.Expressions;
using ZalveLia.ObviFen.Control.Iec61131;
using static ZalveLia.ObviFen.ProjectStructure;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    /// <summary>
    /// EmbeddedSfc, DumpPou and OnlineMemorySfc are virtual, as is Import, so a subclass can change
    /// how those settings are stored. Export and Import go through the properties rather than the
    /// attributes, so they use any such override.
    /// </summary>
    public class XResourceProperties : XmlBase
    {
        public override string ElementName { get { return "Properties"; } }

        public Boolean Test
        {
            // The lambda only names the property whose attribute is read; evaluating it would call
            // this getter again. True is the second argument here, and Export also uses true when
            // the Test column is null.
            get { return ReadAttribute(() => Test, true); }
            set { WriteAttribute(() => Test, value); }
        }

        /// <summary>
        /// The attribute side is TrigCycle while the row column is TrigCycles; Export and Import
        /// pair the two names explicitly.
        /// </summary>
        public Boolean TrigCycle
        {
            get { return ReadAttribute(() => TrigCycle); }
            set { WriteAttribute(() => TrigCycle, value); }
        }

        public Int32 CyTiming
        {
            get { return ReadAttribute(() => CyTiming); }
            set { WriteAttribute(() => CyTiming, value); }
        }

        public Boolean DeErrors
        {
            get { return ReadAttribute(() => DeErrors, true); }
            set { WriteAttribute(() => DeErrors, value); }
        }

        public Int32 NbStErrors
        {
            get { return ReadAttribute(() => NbStErrors, 16); }
            set { WriteAttribute(() => NbStErrors, value); }
        }

        public Boolean ExecMode
        {
            get { return ReadAttribute(() => ExecMode, true); }
            set { WriteAttribute(() => ExecMode, value); }
        }

        public Boolean EmbedTable
        {
            get { return ReadAttribute(() => EmbedTable); }
            set { WriteAttribute(() => EmbedTable, value); }
        }

        public Int32 TypeEmbedTable
        {
            get { return ReadAttribute(() => TypeEmbedTable, 2); }
            set { WriteAttribute(() => TypeEmbedTable, value); }
        }

        public Boolean EmbedSource
        {
            get { return ReadAttribute(() => EmbedSource); }
            set { WriteAttribute(() => EmbedSource, value); }
        }

        public Int32 TypeEmbedSource
        {
            get { return ReadAttribute(() => TypeEmbedSource); }
            set { WriteAttribute(() => TypeEmbedSource, value); }
        }

        public Boolean SimulationCode
        {
            get { return ReadAttribute(() => SimulationCode, true); }
            set { WriteAttribute(() => SimulationCode, value); }
        }

        /// <summary>
        /// SfcGain and SfcOffset pass 8 and 18 as the second argument, the same numbers Export uses
        /// for null SFCGain and SFCOffset columns.
        /// </summary>
        public Int32 SfcGain
        {
            get { return ReadAttribute(() => SfcGain, 8); }
            set { WriteAttribute(() => SfcGain, value); }
        }

        public Int32 SfcOffset
        {
            get { return ReadAttribute(() => SfcOffset, 18); }
            set { WriteAttribute(() => SfcOffset, value); }
        }

        public virtual Boolean EmbeddedSfc
        {
            get { return ReadAttribute(() => EmbeddedSfc, true); }
            set { WriteAttribute(() => EmbeddedSfc, value); }
        }

        public Boolean ReadableImage
        {
            get { return ReadAttribute(() => ReadableImage); }
            set { WriteAttribute(() => ReadableImage, value); }
        }

        public Boolean RealImage
        {
            get { return ReadAttribute(() => RealImage); }
            set { WriteAttribute(() => RealImage, value); }
        }

        public Boolean LocExp
        {
            get { return ReadAttribute(() => LocExp); }
            set { WriteAttribute(() => LocExp, value); }
        }

        /// <summary>
        /// The lowercase unlab property is paired with the row's Unlab column in Export and Import,
        /// so the two names differ only in case.
        /// </summary>
        public Boolean unlab
        {
            get { return ReadAttribute(() => unlab); }
            set { WriteAttribute(() => unlab, value); }
        }

        public Boolean AriOpe
        {
            get { return ReadAttribute(() => AriOpe); }
            set { WriteAttribute(() => AriOpe, value); }
        }

        public Boolean BooOpe
        {
            get { return ReadAttribute(() => BooOpe); }
            set { WriteAttribute(() => BooOpe, value); }
        }

        public Boolean BooExp
        {
            get { return ReadAttribute(() => BooExp); }
            set { WriteAttribute(() => BooExp, value); }
        }

        public Boolean GloExp
        {
            get { return ReadAttribute(() => GloExp); }
            set { WriteAttribute(() => GloExp, value); }
        }

        public Boolean VarCpy
        {
            get { return ReadAttribute(() => VarCpy); }
            set { WriteAttribute(() => VarCpy, value); }
        }

        /// <summary>
        /// Paired with the row column UnCod, which differs in the case of one letter.
        /// </summary>
        public Boolean Uncod
        {
            get { return ReadAttribute(() => Uncod); }
            set { WriteAttribute(() => Uncod, value); }
        }

        public Boolean MapFile
        {
            get { return ReadAttribute(() => MapFile); }
            set { WriteAttribute(() => MapFile, value); }
        }

        public virtual Boolean DumpPou
        {
            get { return ReadAttribute(() => DumpPou); }
            set { WriteAttribute(() => DumpPou, value); }
        }

        /// <summary>
        /// Paired with the row column DumpConfiguration in Export and Import.
        /// </summary>
        public Boolean DumpConfig
        {
            get { return ReadAttribute(() => DumpConfig); }
            set { WriteAttribute(() => DumpConfig, value); }
        }

        public Boolean DumpNetwork
        {
            get { return ReadAttribute(() => DumpNetwork); }
            set { WriteAttribute(() => DumpNetwork, value); }
        }

        public Boolean CompileIncrementally
        {
            get { return ReadAttribute(() => CompileIncrementally, true); }
            set { WriteAttribute(() => CompileIncrementally, value); }
        }

        public Boolean LinkIncrementally
        {
            get { return ReadAttribute(() => LinkIncrementally, true); }
            set { WriteAttribute(() => LinkIncrementally, value); }
        }

        public Boolean CheckArray
        {
            get { return ReadAttribute(() => CheckArray); }
            set { WriteAttribute(() => CheckArray, value); }
        }

        public Boolean ArrStr
        {
            get { return ReadAttribute(() => ArrStr); }
            set { WriteAttribute(() => ArrStr, value); }
        }

        /// <summary>
        /// Paired with the row column OnLineMemory, whose capital L differs from this property's
        /// name. The second argument is 32000, matching Export's value for a null column.
        /// </summary>
        public Int32 OnlineMemory
        {
            get { return ReadAttribute(() => OnlineMemory, 32000); }
            set { WriteAttribute(() => OnlineMemory, value); }
        }

        /// <summary>
        /// Paired with OnLineMemoryVariable on the row. The second argument is 2048, matching
        /// Export.
        /// </summary>
        public Int32 OnlineMemoryVariable
        {
            get { return ReadAttribute(() => OnlineMemoryVariable, 2048); }
            set { WriteAttribute(() => OnlineMemoryVariable, value); }
        }

        /// <summary>
        /// A string setting, read with String.Empty as its second argument; see Export for the
        /// value used when the column is null.
        /// </summary>
        public String MemRetain
        {
            get { return ReadAttribute(() => MemRetain, String.Empty); }
            set { WriteAttribute(() => MemRetain, value); }
        }

        public Boolean FunctionInternalStateEnable
        {
            get { return ReadAttribute(() => FunctionInternalStateEnable, true); }
            set { WriteAttribute(() => FunctionInternalStateEnable, value); }
        }

        public Int32 FbdBehaviorMode
        {
            get { return ReadAttribute(() => FbdBehaviorMode); }
            set { WriteAttribute(() => FbdBehaviorMode, value); }
        }

        public Int32 OnlineMaxExtraPous
        {
            get { return ReadAttribute(() => OnlineMaxExtraPous); }
            set { WriteAttribute(() => OnlineMaxExtraPous, value); }
        }

        public virtual Int32 OnlineMemorySfc
        {
            get { return ReadAttribute(() => OnlineMemorySfc, 4096); }
            set { WriteAttribute(() => OnlineMemorySfc, value); }
        }

        public Int32 CyUsTiming
        {
            get { return ReadAttribute(() => CyUsTiming); }
            set { WriteAttribute(() => CyUsTiming, value); }
        }

        public Boolean IsDisableAccessFBLocalVar
        {
            get { return ReadAttribute(() => IsDisableAccessFBLocalVar); }
            set { WriteAttribute(() => IsDisableAccessFBLocalVar, value); }
        }

        public Boolean EnableCVT
        {
            get { return ReadAttribute(() => EnableCVT); }
            set { WriteAttribute(() => EnableCVT, value); }
        }

        #region methods

        /// <summary>
        /// Fills this element from the resource's properties row. Each GetValue call pairs a column
        /// getter with that column's IsXNull() check and a value to use in its place. For example,
        /// a null NbStErrors column gives 16, and a null OnLineMemory column gives 32000. For every
        /// setting here whose value is neither false nor zero, the value equals the matching
        /// getter's second argument, except MemRetain and OnlineMaxExtraPous.
        /// </summary>
        public void Export(Isa5Resource resource, ExportOptions options)
        {
            // The row is fetched once, and every assignment below reads from it. Export only reads
            // the row and never writes to it.
            Resource_propertiesRow row = resource.GetPropertiesRow();
            Test = GetValue(() => row.Test, row.IsTestNull(), true);
            TrigCycle = GetValue(() => row.TrigCycles, row.IsTrigCyclesNull(), false);
            CyTiming = GetValue(() => row.CyTiming, row.IsCyTimingNull(), 0);
            DeErrors = GetValue(() => row.DeErrors, row.IsDeErrorsNull(), true);
            NbStErrors = GetValue(() => row.NbStErrors, row.IsNbStErrorsNull(), 16);
            ExecMode = GetValue(() => row.ExecMode, row.IsExecModeNull(), true);
            EmbedTable = GetValue(() => row.EmbedTable, row.IsEmbedTableNull(), false);
            TypeEmbedTable = GetValue(() => row.TypeEmbedTable, row.IsTypeEmbedTableNull(), 2);
            EmbedSource = GetValue(() => row.EmbedSource, row.IsEmbedSourceNull(), false);
            TypeEmbedSource = GetValue(() => row.TypeEmbedSource, row.IsTypeEmbedSourceNull(), 0);
            SimulationCode = GetValue(() => row.SimulationCode, row.IsSimulationCodeNull(), true);
            SfcGain = GetValue(() => row.SFCGain, row.IsSFCGainNull(), 8);
            SfcOffset = GetValue(() => row.SFCOffset, row.IsSFCOffsetNull(), 18);
            EmbeddedSfc = GetValue(() => row.EmbeddedSFC, row.IsEmbeddedSFCNull(), true);
            ReadableImage = GetValue(() => row.ReadableImage, row.IsReadableImageNull(), false);
            RealImage = GetValue(() => row.RealImage, row.IsRealImageNull(), false);
            LocExp = GetValue(() => row.LocExp, row.IsLocExpNull(), false);
            unlab = GetValue(() => row.Unlab, row.IsUnlabNull(), false);
            AriOpe = GetValue(() => row.AriOpe, row.IsAriOpeNull(), false);
            BooOpe = GetValue(() => row.BooOpe, row.IsBooOpeNull(), false);
            BooExp = GetValue(() => row.BooExp, row.IsBooExpNull(), false);
            GloExp = GetValue(() => row.GloExp, row.IsGloExpNull(), false);
            VarCpy = GetValue(() => row.VarCpy, row.IsVarCpyNull(), false);
            Uncod = GetValue(() => row.UnCod, row.IsUnCodNull(), false);
            MapFile = GetValue(() => row.MapFile, row.IsMapFileNull(), false);
            DumpPou = GetValue(() => row.DumpPOU, row.IsDumpPOUNull(), false);
            DumpConfig = GetValue(() => row.DumpConfiguration, row.IsDumpConfigurationNull(), false);
            DumpNetwork = GetValue(() => row.DumpNetwork, row.IsDumpNetworkNull(), false);
            CompileIncrementally = GetValue(() => row.CompileIncrementally, row.IsCompileIncrementallyNull(), true);
            LinkIncrementally = GetValue(() => row.LinkIncrementally, row.IsLinkIncrementallyNull(), true);
            CheckArray = GetValue(() => row.CheckArray, row.IsCheckArrayNull(), false);
            ArrStr = GetValue(() => row.ArrStr, row.IsArrStrNull(), false);
            OnlineMemory = GetValue(() => row.OnLineMemory, row.IsOnLineMemoryNull(), 32000);
            OnlineMemoryVariable = GetValue(() => row.OnLineMemoryVariable, row.IsOnLineMemoryVariableNull(), 2048);
            // A null MemRetain column becomes "RETAIN", while the MemRetain getter passes
            // String.Empty as its second argument. The two paths therefore do not share the same
            // value.
            MemRetain = GetValue(() => row.MemRetain, row.IsMemRetainNull(), "RETAIN");
            FunctionInternalStateEnable = GetValue(() => row.FunctionInternalStateEnable, row.IsFunctionInternalStateEnableNull(), true);
            FbdBehaviorMode = GetValue(() => row.FBDBehaviorMode, row.IsFBDBehaviorModeNull(), 0);
            // A null OnlineMaxExtraPous column becomes 20, while the getter for that property
            // passes no second argument.
            OnlineMaxExtraPous = GetValue(() => row.OnlineMaxExtraPous, row.IsOnlineMaxExtraPousNull(), 20);
            OnlineMemorySfc = GetValue(() => row.OnlineMemorySfc, row.IsOnlineMemorySfcNull(), 4096);
            CyUsTiming = GetValue(() => row.CyUsTiming, row.IsCyUsTimingNull(), 0);
            IsDisableAccessFBLocalVar = GetValue(() => row.IsDisableAccessFBLocalVar, row.IsIsDisableAccessFBLocalVarNull(), false);
            EnableCVT = GetValue(() => row.EnableCVT, row.IsEnableCVTNull(), false);
        }

        /// <summary>
        /// Writes every property into the resource's properties row without any null check. Every
        /// listed column is assigned, and none is set back to null. The row comes from the same
        /// GetPropertiesRow call Export uses, so an Export followed by an Import on one resource
        /// writes back the values Export chose, including the values that replaced null columns.
        /// </summary>
        public virtual void Import(Isa5Resource resource, ImportOptions options)
        {
            Resource_propertiesRow row = resource.GetPropertiesRow();
            // Assignments mirror Export's order and name pairs: TrigCycle to TrigCycles, unlab to
            // Unlab, Uncod to UnCod, DumpConfig to DumpConfiguration, and the OnLine columns.
            row.Test = Test;
            row.TrigCycles = TrigCycle;
            row.CyTiming = CyTiming;
            row.DeErrors = DeErrors;
            row.NbStErrors = NbStErrors;
            row.ExecMode = ExecMode;
            row.EmbedTable = EmbedTable;
            row.TypeEmbedTable = TypeEmbedTable;
            row.EmbedSource = EmbedSource;
            row.TypeEmbedSource = TypeEmbedSource;
            row.SimulationCode = SimulationCode;
            row.SFCGain = SfcGain;
            row.SFCOffset = SfcOffset;
            row.EmbeddedSFC = EmbeddedSfc;
            row.ReadableImage = ReadableImage;
            row.RealImage = RealImage;
            row.LocExp = LocExp;
            row.Unlab = unlab;
            row.AriOpe = AriOpe;
            row.BooOpe = BooOpe;
            row.BooExp = BooExp;
            row.GloExp = GloExp;
            row.VarCpy = VarCpy;
            row.UnCod = Uncod;
            row.MapFile = MapFile;
            row.DumpPOU = DumpPou;
            row.DumpConfiguration = DumpConfig;
            row.DumpNetwork = DumpNetwork;
            row.CompileIncrementally = CompileIncrementally;
            row.LinkIncrementally = LinkIncrementally;
            row.CheckArray = CheckArray;
            row.ArrStr = ArrStr;
            row.OnLineMemory = OnlineMemory;
            row.OnLineMemoryVariable = OnlineMemoryVariable;
            // No substitution happens on the way in. Whatever MemRetain returns, an empty string
            // included, is stored as is rather than replaced by "RETAIN".
            row.MemRetain = MemRetain;
            row.FunctionInternalStateEnable = FunctionInternalStateEnable;
            row.FBDBehaviorMode = FbdBehaviorMode;
            row.OnlineMaxExtraPous = OnlineMaxExtraPous;
            row.OnlineMemorySfc = OnlineMemorySfc;
            row.CyUsTiming = CyUsTiming;
            row.IsDisableAccessFBLocalVar = IsDisableAccessFBLocalVar;
            row.EnableCVT = EnableCVT;
        }

        #endregion
    }
}
