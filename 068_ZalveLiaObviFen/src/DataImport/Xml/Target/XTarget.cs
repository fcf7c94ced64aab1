/*
 * Maps one target between its row in the project data and a "Target" XML element, in both
 * directions. Scalar settings are attributes on the element, except TargetDescription, which is a
 * child element. Each is read and written through the XmlBase helpers by passing an expression
 * that names the property. Twelve child collections sit in fields that only InitElement assigns.
 * Each collection gets its own Export and Import call with the same target and options. Export
 * fills the element from a TargetRow, Import writes the element back into the row and then into
 * the owning Isa5Library, and Clean forwards to seven of the collections.
 */
using System.Linq.Expressions;
using ZalveLia.DotNet.Util;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;
using static ZalveLia.ObviFen.ProjectStructure;

namespace ZalveLia.ObviFen.DataImport.Xml.Target
{
    /// <summary>
    /// Holds no copies of the scalar values. Every get and set goes straight through
    /// ReadAttribute/WriteAttribute or ReadElement/WriteElement, so the values live wherever
    /// XmlBase keeps them.
    /// </summary>
    public class XTarget : XmlBase
    {
        /// <summary>
        /// These are the backing fields for the sub-element properties further down. Each is
        /// assigned only through InitElement(ref ...) in its own getter and never directly in this
        /// class.
        /// </summary>
        private XNetworkRefs _networks;
        private XTargetPous _pous;
        private XIODevices _ioDevices;
        /// <summary>
        /// This is the store behind StdPous, not behind Pous, which uses _pous.
        /// </summary>
        private XStdPous _supportedPous;
        private XLanguageSupports _languages;
        private XDataTypeSupports _dataTypes;
        /// <summary>
        /// Backs the TargetFeatures collection, which is separate from the string attribute
        /// Features declared above.
        /// </summary>
        private XFeatures _feature;
        private XCustomFields _customFields;
        private XExtendedParameters _extendedParameters;
        private XSystemVariables _systemVariables;
        private XInterrupts _interrupts;
        private XCodeForTargets _codeTypes;

        /// <summary>
        /// The tag is fixed as "Target" and handed to XmlBase through this override; nothing in
        /// this class reads it.
        /// </summary>
        public override string ElementName
        {
            get { return "Target"; }
        }

        #region Internal properties

        /// <summary>
        /// Every scalar follows one pattern. The getter passes ReadAttribute an expression pointing
        /// at the property itself, and the setter passes the same expression plus the value to
        /// WriteAttribute. No attribute name string appears in this class.
        /// </summary>
        public string Name
        {
            get { return ReadAttribute(() => Name); }
            set { WriteAttribute(() => Name, value); }
        }

        /// <summary>
        /// This is the only scalar read as a child element rather than an attribute, and the only
        /// one given an explicit fallback, string.Empty.
        /// </summary>
        public string TargetDescription
        {
            get { return ReadElement(() => TargetDescription, string.Empty); }
            set { WriteElement(() => TargetDescription, value); }
        }

        /// <summary>
        /// A single string attribute, distinct from the CodeTypes collection below; Export and
        /// Import handle both.
        /// </summary>
        public string CodeType
        {
            get { return ReadAttribute(() => CodeType); }
            set { WriteAttribute(() => CodeType, value); }
        }

        /// <summary>
        /// For int properties, ReadAttribute's result is returned as int, just as it is returned as
        /// string, bool or byte[] for the properties of those types.
        /// </summary>
        public int Model
        {
            get { return ReadAttribute(() => Model); }
            set { WriteAttribute(() => Model, value); }
        }

        public int ByteOrder
        {
            get { return ReadAttribute(() => ByteOrder); }
            set { WriteAttribute(() => ByteOrder, value); }
        }

        public int AlignNumber
        {
            get { return ReadAttribute(() => AlignNumber); }
            set { WriteAttribute(() => AlignNumber, value); }
        }

        public int MaxBlockSize
        {
            get { return ReadAttribute(() => MaxBlockSize); }
            set { WriteAttribute(() => MaxBlockSize, value); }
        }

        public int UINT16Size
        {
            get { return ReadAttribute(() => UINT16Size); }
            set { WriteAttribute(() => UINT16Size, value); }
        }

        public int UINT32Size
        {
            get { return ReadAttribute(() => UINT32Size); }
            set { WriteAttribute(() => UINT32Size, value); }
        }

        public int UCHARSize
        {
            get { return ReadAttribute(() => UCHARSize); }
            set { WriteAttribute(() => UCHARSize, value); }
        }

        public int PointerSize
        {
            get { return ReadAttribute(() => PointerSize); }
            set { WriteAttribute(() => PointerSize, value); }
        }

        public int FirstVa
        {
            get { return ReadAttribute(() => FirstVa); }
            set { WriteAttribute(() => FirstVa, value); }
        }

        public int Quantum
        {
            get { return ReadAttribute(() => Quantum); }
            set { WriteAttribute(() => Quantum, value); }
        }

        public string EolChar
        {
            get { return ReadAttribute(() => EolChar); }
            set { WriteAttribute(() => EolChar, value); }
        }

        /// <summary>
        /// Flag attributes such as this one are bool on both sides: Export takes row.OKReal with
        /// its null flag, and Import assigns the bool back to the row.
        /// </summary>
        public bool OKReal
        {
            get { return ReadAttribute(() => OKReal); }
            set { WriteAttribute(() => OKReal, value); }
        }

        public bool OKString
        {
            get { return ReadAttribute(() => OKString); }
            set { WriteAttribute(() => OKString, value); }
        }

        public int SM
        {
            get { return ReadAttribute(() => SM); }
            set { WriteAttribute(() => SM, value); }
        }

        /// <summary>
        /// T1 to T5 and G1 to G4 are plain int attributes. Each has a matching row column and
        /// Is...Null method used in Export.
        /// </summary>
        public int T1
        {
            get { return ReadAttribute(() => T1); }
            set { WriteAttribute(() => T1, value); }
        }

        public int T2
        {
            get { return ReadAttribute(() => T2); }
            set { WriteAttribute(() => T2, value); }
        }

        public int T3
        {
            get { return ReadAttribute(() => T3); }
            set { WriteAttribute(() => T3, value); }
        }

        public int T4
        {
            get { return ReadAttribute(() => T4); }
            set { WriteAttribute(() => T4, value); }
        }

        public int T5
        {
            get { return ReadAttribute(() => T5); }
            set { WriteAttribute(() => T5, value); }
        }

        public int G1
        {
            get { return ReadAttribute(() => G1); }
            set { WriteAttribute(() => G1, value); }
        }

        public int G2
        {
            get { return ReadAttribute(() => G2); }
            set { WriteAttribute(() => G2, value); }
        }

        public int G3
        {
            get { return ReadAttribute(() => G3); }
            set { WriteAttribute(() => G3, value); }
        }

        public int G4
        {
            get { return ReadAttribute(() => G4); }
            set { WriteAttribute(() => G4, value); }
        }

        public bool UserData
        {
            get { return ReadAttribute(() => UserData); }
            set { WriteAttribute(() => UserData, value); }
        }

        public string SingleTextLine
        {
            get { return ReadAttribute(() => SingleTextLine); }
            set { WriteAttribute(() => SingleTextLine, value); }
        }

        public string Help
        {
            get { return ReadAttribute(() => Help); }
            set { WriteAttribute(() => Help, value); }
        }

        public string Keyword
        {
            get { return ReadAttribute(() => Keyword); }
            set { WriteAttribute(() => Keyword, value); }
        }

        /// <summary>
        /// The SysVar group are int attributes, each paired one to one with a row column of the
        /// same name in both Export and Import.
        /// </summary>
        public int SysVarCycleDate
        {
            get { return ReadAttribute(() => SysVarCycleDate); }
            set { WriteAttribute(() => SysVarCycleDate, value); }
        }

        public int SysVarCycycTime
        {
            get { return ReadAttribute(() => SysVarCycycTime); }
            set { WriteAttribute(() => SysVarCycycTime, value); }
        }

        public int SysVarCyCurrent
        {
            get { return ReadAttribute(() => SysVarCyCurrent); }
            set { WriteAttribute(() => SysVarCyCurrent, value); }
        }

        public int SysVarCyMaximum
        {
            get { return ReadAttribute(() => SysVarCyMaximum); }
            set { WriteAttribute(() => SysVarCyMaximum, value); }
        }

        public int SysVarCyOverFlow
        {
            get { return ReadAttribute(() => SysVarCyOverFlow); }
            set { WriteAttribute(() => SysVarCyOverFlow, value); }
        }

        public int SysVarScanCnt
        {
            get { return ReadAttribute(() => SysVarScanCnt); }
            set { WriteAttribute(() => SysVarScanCnt, value); }
        }

        public int SysVarCycleCnt
        {
            get { return ReadAttribute(() => SysVarCycleCnt); }
            set { WriteAttribute(() => SysVarCycleCnt, value); }
        }

        public int SysVarResMode
        {
            get { return ReadAttribute(() => SysVarResMode); }
            set { WriteAttribute(() => SysVarResMode, value); }
        }

        public int SysVarCCExec
        {
            get { return ReadAttribute(() => SysVarCCExec); }
            set { WriteAttribute(() => SysVarCCExec, value); }
        }

        public int SysVarKVBPerr
        {
            get { return ReadAttribute(() => SysVarKVBPerr); }
            set { WriteAttribute(() => SysVarKVBPerr, value); }
        }

        public int SysVarKVBCErr
        {
            get { return ReadAttribute(() => SysVarKVBCErr); }
            set { WriteAttribute(() => SysVarKVBCErr, value); }
        }

        public int SysVarWNGNum
        {
            get { return ReadAttribute(() => SysVarWNGNum); }
            set { WriteAttribute(() => SysVarWNGNum, value); }
        }

        public int SysVarWNGarg
        {
            get { return ReadAttribute(() => SysVarWNGarg); }
            set { WriteAttribute(() => SysVarWNGarg, value); }
        }

        /// <summary>
        /// Typed as int like the other SysVar entries, and copied as an int by both Export and
        /// Import.
        /// </summary>
        public int SysVarResName
        {
            get { return ReadAttribute(() => SysVarResName); }
            set { WriteAttribute(() => SysVarResName, value); }
        }

        public bool StrictAlignt
        {
            get { return ReadAttribute(() => StrictAlignt); }
            set { WriteAttribute(() => StrictAlignt, value); }
        }

        public int MaxParam
        {
            get { return ReadAttribute(() => MaxParam); }
            set { WriteAttribute(() => MaxParam, value); }
        }

        public int SysVarWNGCMD
        {
            get { return ReadAttribute(() => SysVarWNGCMD); }
            set { WriteAttribute(() => SysVarWNGCMD, value); }
        }

        public int SysVarWNGCMPTNM
        {
            get { return ReadAttribute(() => SysVarWNGCMPTNM); }
            set { WriteAttribute(() => SysVarWNGCMPTNM, value); }
        }

        public bool IsGaltabex
        {
            get { return ReadAttribute(() => IsGaltabex); }
            set { WriteAttribute(() => IsGaltabex, value); }
        }

        public string Features
        {
            get { return ReadAttribute(() => Features); }
            set { WriteAttribute(() => Features, value); }
        }

        public bool IsEnhancedTarget
        {
            get { return ReadAttribute(() => IsEnhancedTarget); }
            set { WriteAttribute(() => IsEnhancedTarget, value); }
        }

        /// <summary>
        /// This is the one byte[] attribute. It goes through the same ReadAttribute/WriteAttribute
        /// pair, so how the bytes become attribute text is left to XmlBase.
        /// </summary>
        public byte[] Image
        {
            get { return ReadAttribute(() => Image); }
            set { WriteAttribute(() => Image, value); }
        }

        public int MaxPouSize
        {
            get { return ReadAttribute(() => MaxPouSize); }
            set { WriteAttribute(() => MaxPouSize, value); }
        }

        #endregion

        #region Sub elements

        /// <summary>
        /// The sub-element accessors are read-only. Each hands its backing field by ref to
        /// InitElement and returns the result, so the field is set only in that call.
        /// </summary>
        public XNetworkRefs Networks
        {
            get { return InitElement(ref _networks); }
        }

        public XCodeForTargets CodeTypes
        {
            get { return InitElement(ref _codeTypes); }
        }

        public XCustomFields CustomFields
        {
            get { return InitElement(ref _customFields); }
        }

        public XExtendedParameters ExtendedParameters
        {
            get { return InitElement(ref _extendedParameters); }
        }

        public XFeatures TargetFeatures
        {
            get { return InitElement(ref _feature); }
        }

        public XLanguageSupports Languages
        {
            get { return InitElement(ref _languages); }
        }

        public XDataTypeSupports DataTypes
        {
            get { return InitElement(ref _dataTypes); }
        }

        public XSystemVariables SystemVariables
        {
            get { return InitElement(ref _systemVariables); }
        }

        public XInterrupts Interrupts
        {
            get { return InitElement(ref _interrupts); }
        }

        public XStdPous StdPous
        {
            get { return InitElement(ref _supportedPous); }
        }

        public XTargetPous Pous
        {
            get { return InitElement(ref _pous); }
        }

        public XIODevices IODevices
        {
            get { return InitElement(ref _ioDevices); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The element is filled from the target's row in three steps: the description first, then
        /// all twelve sub-elements with the same target and options, then the remaining scalar
        /// attributes. Because the sub-elements run before the attribute writes, any of them that
        /// read these attributes would see the values from before this call.
        /// </summary>
        public void Export(Isa5Target target, ExportOptions options)
        {
            // The row is fetched once and captured by every lambda below.
            TargetRow row = target.GetRow();

            // Each column is passed as a lambda together with its Is...Null flag, so reading the
            // column is left to GetValue rather than done here. TargetDescription is set before
            // the sub-elements, unlike every other scalar.
            TargetDescription = GetValue(() => row.TargetDescription, row.IsTargetDescriptionNull());

            // The sub-element order matches Import, and each one receives the Isa5Target itself
            // rather than the row.
            CodeTypes.Export(target, options);
            Networks.Export(target, options);
            CustomFields.Export(target, options);
            ExtendedParameters.Export(target, options);
            TargetFeatures.Export(target, options);
            Languages.Export(target, options);
            DataTypes.Export(target, options);
            SystemVariables.Export(target, options);
            Interrupts.Export(target, options);
            StdPous.Export(target, options);
            Pous.Export(target, options);
            IODevices.Export(target, options);


            // Attribute writes use one GetValue per column. The result type follows the property
            // being assigned (string, int or bool), so a type change on one side needs the same
            // change on the other.
            Name = GetValue(() => row.Name, row.IsNameNull());
            CodeType = GetValue(() => row.CodeType, row.IsCodeTypeNull());
            Model = GetValue(() => row.Model, row.IsModelNull());
            ByteOrder = GetValue(() => row.ByteOrder, row.IsByteOrderNull());
            AlignNumber = GetValue(() => row.AlignNumber, row.IsAlignNumberNull());
            MaxBlockSize = GetValue(() => row.MaxBlockSize, row.IsMaxBlockSizeNull());
            UINT16Size = GetValue(() => row.UINT16Size, row.IsUINT16SizeNull());
            UINT32Size = GetValue(() => row.UINT32Size, row.IsUINT32SizeNull());
            UCHARSize = GetValue(() => row.UCHARSize, row.IsUCHARSizeNull());
            PointerSize = GetValue(() => row.PointerSize, row.IsPointerSizeNull());
            FirstVa = GetValue(() => row.FirstVa, row.IsFirstVaNull());
            Quantum = GetValue(() => row.Quantum, row.IsQuantumNull());
            EolChar = GetValue(() => row.EolChar, row.IsEolCharNull());
            OKReal = GetValue(() => row.OKReal, row.IsOKRealNull());
            OKString = GetValue(() => row.OKString, row.IsOKStringNull());
            SM = GetValue(() => row.SM, row.IsSMNull());
            T1 = GetValue(() => row.T1, row.IsT1Null());
            T2 = GetValue(() => row.T2, row.IsT2Null());
            T3 = GetValue(() => row.T3, row.IsT3Null());
            T4 = GetValue(() => row.T4, row.IsT4Null());
            T5 = GetValue(() => row.T5, row.IsT5Null());
            G1 = GetValue(() => row.G1, row.IsG1Null());
            G2 = GetValue(() => row.G2, row.IsG2Null());
            G3 = GetValue(() => row.G3, row.IsG3Null());
            G4 = GetValue(() => row.G4, row.IsG4Null());
            UserData = GetValue(() => row.UserData, row.IsUserDataNull());
            SingleTextLine = GetValue(() => row.SingleTextLine, row.IsSingleTextLineNull());
            Help = GetValue(() => row.Help, row.IsHelpNull());
            Keyword = GetValue(() => row.Keyword, row.IsKeywordNull());
            SysVarCycleDate = GetValue(() => row.SysVarCycleDate, row.IsSysVarCycleDateNull());
            SysVarCycycTime = GetValue(() => row.SysVarCycycTime, row.IsSysVarCycycTimeNull());
            SysVarCyCurrent = GetValue(() => row.SysVarCyCurrent, row.IsSysVarCyCurrentNull());
            SysVarCyMaximum = GetValue(() => row.SysVarCyMaximum, row.IsSysVarCyMaximumNull());
            SysVarCyOverFlow = GetValue(() => row.SysVarCyOverFlow, row.IsSysVarCyOverFlowNull());
            SysVarScanCnt = GetValue(() => row.SysVarScanCnt, row.IsSysVarScanCntNull());
            SysVarCycleCnt = GetValue(() => row.SysVarCycleCnt, row.IsSysVarCycleCntNull());
            SysVarResMode = GetValue(() => row.SysVarResMode, row.IsSysVarResModeNull());
            SysVarCCExec = GetValue(() => row.SysVarCCExec, row.IsSysVarCCExecNull());
            SysVarKVBPerr = GetValue(() => row.SysVarKVBPerr, row.IsSysVarKVBPerrNull());
            SysVarKVBCErr = GetValue(() => row.SysVarKVBCErr, row.IsSysVarKVBCErrNull());
            SysVarWNGNum = GetValue(() => row.SysVarWNGNum, row.IsSysVarWNGNumNull());
            SysVarWNGarg = GetValue(() => row.SysVarWNGarg, row.IsSysVarWNGargNull());
            SysVarResName = GetValue(() => row.SysVarResName, row.IsSysVarResNameNull());
            // A bool attribute paired with its row column and null flag like the others.
            StrictAlignt = GetValue(() => row.StrictAlignt, row.IsStrictAligntNull());
            MaxParam = GetValue(() => row.MaxParam, row.IsMaxParamNull());
            SysVarWNGCMD = GetValue(() => row.SysVarWNGCMD, row.IsSysVarWNGCMDNull());
            SysVarWNGCMPTNM = GetValue(() => row.SysVarWNGCMPTNM, row.IsSysVarWNGCMPTNMNull());
            // IsGaltabex and MaxPouSize are copied straight from the row, without the null-flag
            // pairing used for the other columns.
            IsGaltabex = row.IsGaltabex;
            Features = GetValue(() => row.Features, row.IsFeaturesNull());
            // The row method is IsIsEnhancedTargetNull because the Is...Null naming is applied to
            // a column that already starts with Is, which doubles the prefix.
            IsEnhancedTarget = GetValue(() => row.IsEnhancedTarget, row.IsIsEnhancedTargetNull());
            MaxPouSize = row.MaxPouSize;
        }

        /// <summary>
        /// This is the reverse of Export. Every scalar property is copied into the row
        /// unconditionally, with no null checks, and only then does each sub-element import into
        /// the library and target. Row columns are therefore fully written before any sub-element
        /// Import runs.
        /// </summary>
        public void Import(Isa5Target target, ImportOptions options)
        {
            // The cast throws InvalidCastException if the target's parent is not an Isa5Library.
            // It runs before the row is touched, so a wrong parent leaves the row unchanged.
            var library = (Isa5Library)target.Parent;
            var row = target.GetRow();

            // Name is written first. Each assignment after it overwrites the row column with the
            // element's value, including IsGaltabex and MaxPouSize, which Export reads without
            // null flags.
            row.Name = Name;

            // Whatever ReadElement returns for the description, including its string.Empty
            // fallback, goes straight into the row column.
            row.TargetDescription = TargetDescription;
            row.CodeType = CodeType;
            row.Model = Model;
            row.ByteOrder = ByteOrder;
            row.AlignNumber = AlignNumber;
            row.MaxBlockSize = MaxBlockSize;
            row.UINT16Size = UINT16Size;
            row.UINT32Size = UINT32Size;
            row.UCHARSize = UCHARSize;
            row.PointerSize = PointerSize;
            row.FirstVa = FirstVa;
            row.Quantum = Quantum;
            row.EolChar = EolChar;
            row.OKReal = OKReal;
            row.OKString = OKString;
            row.SM = SM;
            row.T1 = T1;
            row.T2 = T2;
            row.T3 = T3;
            row.T4 = T4;
            row.T5 = T5;
            row.G1 = G1;
            row.G2 = G2;
            row.G3 = G3;
            row.G4 = G4;
            row.UserData = UserData;
            row.SingleTextLine = SingleTextLine;
            row.Help = Help;
            row.Keyword = Keyword;
            row.SysVarCycleDate = SysVarCycleDate;
            row.SysVarCycycTime = SysVarCycycTime;
            row.SysVarCyCurrent = SysVarCyCurrent;
            row.SysVarCyMaximum = SysVarCyMaximum;
            row.SysVarCyOverFlow = SysVarCyOverFlow;
            row.SysVarScanCnt = SysVarScanCnt;
            row.SysVarCycleCnt = SysVarCycleCnt;
            row.SysVarResMode = SysVarResMode;
            row.SysVarCCExec = SysVarCCExec;
            row.SysVarKVBPerr = SysVarKVBPerr;
            // Like every SysVar entry, this copies the int back with no range or null check in
            // this class.
            row.SysVarKVBCErr = SysVarKVBCErr;
            row.SysVarWNGNum = SysVarWNGNum;
            row.SysVarWNGarg = SysVarWNGarg;
            row.SysVarResName = SysVarResName;
            row.StrictAlignt = StrictAlignt;
            row.MaxParam = MaxParam;
            row.SysVarWNGCMD = SysVarWNGCMD;
            row.SysVarWNGCMPTNM = SysVarWNGCMPTNM;
            row.IsGaltabex = IsGaltabex;
            row.Features = Features;
            row.IsEnhancedTarget = IsEnhancedTarget;
            row.MaxPouSize = MaxPouSize;

            // Sub-elements get the library as well as the target, in the same order as Export:
            // code types first, IO devices last.
            CodeTypes.Import(library, target, options);
            Networks.Import(library, target, options);
            CustomFields.Import(library, target, options);
            ExtendedParameters.Import(library, target, options);
            TargetFeatures.Import(library, target, options);
            Languages.Import(library, target, options);
            DataTypes.Import(library, target, options);
            SystemVariables.Import(library, target, options);
            Interrupts.Import(library, target, options);
            StdPous.Import(library, target, options);
            Pous.Import(library, target, options);
            IODevices.Import(library, target, options);
        }

        /// <summary>
        /// Forwards to seven of the twelve sub-elements with the library and target. CodeTypes,
        /// TargetFeatures, Languages, DataTypes and StdPous get no Clean call, and no scalar
        /// attribute or row column is touched. It takes ImportOptions, the same options type as
        /// Import.
        /// </summary>
        public void Clean(Isa5Target target, ImportOptions options)
        {
            // This is the same cast as in Import, so a parent that is not a library throws before
            // any sub-element is cleaned.
            var library = (Isa5Library)target.Parent;

            // The order here is the Export/Import order with the five uncleaned sub-elements left
            // out.
            Networks.Clean(library, target, options);
            CustomFields.Clean(library, target, options);
            ExtendedParameters.Clean(library, target, options);
            SystemVariables.Clean(library, target, options);
            Interrupts.Clean(library, target, options);
            Pous.Clean(library, target, options);
            IODevices.Clean(library, target, options);
        }

        #endregion
    }
}
