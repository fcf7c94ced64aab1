#pragma warning disable 1591

namespace ZalveLia.ObviFen {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ProjectStructure : global::System.Data.DataSet {
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class Reserved_wordsRow : global::System.Data.DataRow {
            
            private Reserved_wordsDataTable tableReserved_words;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Reserved_wordsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableReserved_words = ((Reserved_wordsDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefReservedwords {
                get {
                    return ((int)(this[this.tableReserved_words.RefReservedwordsColumn]));
                }
                set {
                    this[this.tableReserved_words.RefReservedwordsColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableReserved_words.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Reserved words\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableReserved_words.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableReserved_words.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableReserved_words.NameColumn] = global::System.Convert.DBNull;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class TargetRow : global::System.Data.DataRow, IIsa5PersistIdProvider, System.IDisposable {
            
            private TargetDataTable tableTarget;

	        private ZalveLia.ObviFen.DeviceManagement.Isa5Target _wrapper;
	        private Isa5RowPersistId _persistId;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal TargetRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableTarget = ((TargetDataTable)(this.Table));
            }
			
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int RefTarget {
		        get {
		            return ((int)(this[this.tableTarget.RefTargetColumn]));
		        }
		        set {
		            this[this.tableTarget.RefTargetColumn] = value;
		        }
		    }

		  
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public string Name {
		        get {
		            try {
		                return ((string)(this[this.tableTarget.NameColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.NameColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public string TargetDescription {
		        get {
		            try {
		                return ((string)(this[this.tableTarget.TargetDescriptionColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'TargetDescription\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.TargetDescriptionColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public string CodeType {
		        get {
		            try {
		                return ((string)(this[this.tableTarget.CodeTypeColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'CodeType\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.CodeTypeColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int Model {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.ModelColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'Model\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.ModelColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int ByteOrder {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.ByteOrderColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'ByteOrder\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.ByteOrderColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int AlignNumber {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.AlignNumberColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'AlignNumber\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.AlignNumberColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int MaxBlockSize {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.MaxBlockSizeColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'MaxBlockSize\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.MaxBlockSizeColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int UINT16Size {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.UINT16SizeColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'UINT16Size\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.UINT16SizeColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int UINT32Size {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.UINT32SizeColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'UINT32Size\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.UINT32SizeColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int UCHARSize {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.UCHARSizeColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'UCHARSize\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.UCHARSizeColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int PointerSize {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.PointerSizeColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'PointerSize\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.PointerSizeColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int FirstVa {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.FirstVaColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'FirstVa\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.FirstVaColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int Quantum {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.QuantumColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'Quantum\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.QuantumColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public string EolChar {
		        get {
		            try {
		                return ((string)(this[this.tableTarget.EolCharColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'EolChar\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.EolCharColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public bool OKReal {
		        get {
		            try {
		                return ((bool)(this[this.tableTarget.OKRealColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'OKReal\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.OKRealColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public bool OKString {
		        get {
		            try {
		                return ((bool)(this[this.tableTarget.OKStringColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'OKString\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.OKStringColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int SM {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.SMColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'SM\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.SMColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int T1 {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.T1Column]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'T1\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.T1Column] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int T2 {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.T2Column]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'T2\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.T2Column] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int T3 {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.T3Column]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'T3\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.T3Column] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int T4 {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.T4Column]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'T4\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.T4Column] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int T5 {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.T5Column]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'T5\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.T5Column] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int G1 {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.G1Column]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'G1\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.G1Column] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int G2 {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.G2Column]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'G2\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.G2Column] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int G3 {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.G3Column]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'G3\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.G3Column] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int G4 {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.G4Column]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'G4\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.G4Column] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public bool UserData {
		        get {
		            try {
		                return ((bool)(this[this.tableTarget.UserDataColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'UserData\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.UserDataColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public string SingleTextLine {
		        get {
		            try {
		                return ((string)(this[this.tableTarget.SingleTextLineColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.SingleTextLineColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public string Help {
		        get {
		            try {
		                return ((string)(this[this.tableTarget.HelpColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'Help\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.HelpColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public string Keyword {
		        get {
		            try {
		                return ((string)(this[this.tableTarget.KeywordColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'Keyword\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.KeywordColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int SysVarCycleDate {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.SysVarCycleDateColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'SysVarCycleDate\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.SysVarCycleDateColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int SysVarCycycTime {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.SysVarCycycTimeColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'SysVarCycycTime\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.SysVarCycycTimeColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int SysVarCyCurrent {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.SysVarCyCurrentColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'SysVarCyCurrent\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.SysVarCyCurrentColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int SysVarCyMaximum {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.SysVarCyMaximumColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'SysVarCyMaximum\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.SysVarCyMaximumColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int SysVarCyOverFlow {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.SysVarCyOverFlowColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'SysVarCyOverFlow\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.SysVarCyOverFlowColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int SysVarScanCnt {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.SysVarScanCntColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'SysVarScanCnt\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.SysVarScanCntColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int SysVarCycleCnt {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.SysVarCycleCntColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'SysVarCycleCnt\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.SysVarCycleCntColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int SysVarResMode {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.SysVarResModeColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'SysVarResMode\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.SysVarResModeColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int SysVarCCExec {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.SysVarCCExecColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'SysVarCCExec\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.SysVarCCExecColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int SysVarKVBPerr {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.SysVarKVBPerrColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'SysVarKVBPerr\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.SysVarKVBPerrColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int SysVarKVBCErr {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.SysVarKVBCErrColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'SysVarKVBCErr\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.SysVarKVBCErrColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int SysVarWNGNum {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.SysVarWNGNumColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'SysVarWNGNum\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.SysVarWNGNumColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int SysVarWNGarg {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.SysVarWNGargColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'SysVarWNGarg\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.SysVarWNGargColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int SysVarResName {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.SysVarResNameColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'SysVarResName\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.SysVarResNameColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public bool StrictAlignt {
		        get {
		            try {
		                return ((bool)(this[this.tableTarget.StrictAligntColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'StrictAlignt\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.StrictAligntColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int MaxParam {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.MaxParamColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'MaxParam\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.MaxParamColumn] = value;
		        }
		    }
		    
				    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int SysVarWNGCMD {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.SysVarWNGCMDColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'SysVarWNGCMD\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.SysVarWNGCMDColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public int SysVarWNGCMPTNM {
		        get {
		            try {
		                return ((int)(this[this.tableTarget.SysVarWNGCMPTNMColumn]));
		            }
		            catch (global::System.InvalidCastException e) {
		                throw new global::System.Data.StrongTypingException("The value for column \'SysVarWNGCMPTNM\' in table \'Target\' is DBNull.", e);
		            }
		        }
		        set {
		            this[this.tableTarget.SysVarWNGCMPTNMColumn] = value;
		        }
		    }
		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public bool IsGaltabex {
		        get {
		            return ((bool)(this[this.tableTarget.IsGaltabexColumn]));
		        }
		        set {
		            this[this.tableTarget.IsGaltabexColumn] = value;
		        }
		    }

		    
		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		    public string Features
			{
				get
				{
					try
					{
						return ((string)(this[this.tableTarget.FeaturesColumn]));
					}
					catch (global::System.InvalidCastException e)
					{
						throw new global::System.Data.StrongTypingException("The value for column \'Features\' in table \'Target\' is DBNull.", e);
					}
				}
				set
				{
					this[this.tableTarget.FeaturesColumn] = value;
				}
			}
			
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public bool IsEnhancedTarget
			{
				get
				{
					try
					{
						return ((bool)(this[this.tableTarget.IsEnhancedTargetColumn]));
					}
					catch (global::System.InvalidCastException e)
					{
						throw new global::System.Data.StrongTypingException("The value for column \'IsEnhancedTarget\' in table \'Target\' is DBNull.", e);
					}
				}
				set
				{
					this[this.tableTarget.IsEnhancedTargetColumn] = value;
				}
			}

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public byte[] Image
            {
                get
                {
                    try
                    {
                        return ((byte[])(this[this.tableTarget.ImageColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Image\' in table \'Target\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableTarget.ImageColumn] = value;
                }
            }

		    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableTarget.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableTarget.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTargetDescriptionNull() {
                return this.IsNull(this.tableTarget.TargetDescriptionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTargetDescriptionNull() {
                this[this.tableTarget.TargetDescriptionColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCodeTypeNull() {
                return this.IsNull(this.tableTarget.CodeTypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCodeTypeNull() {
                this[this.tableTarget.CodeTypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsModelNull() {
                return this.IsNull(this.tableTarget.ModelColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetModelNull() {
                this[this.tableTarget.ModelColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsByteOrderNull() {
                return this.IsNull(this.tableTarget.ByteOrderColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetByteOrderNull() {
                this[this.tableTarget.ByteOrderColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAlignNumberNull() {
                return this.IsNull(this.tableTarget.AlignNumberColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAlignNumberNull() {
                this[this.tableTarget.AlignNumberColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaxBlockSizeNull() {
                return this.IsNull(this.tableTarget.MaxBlockSizeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaxBlockSizeNull() {
                this[this.tableTarget.MaxBlockSizeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUINT16SizeNull() {
                return this.IsNull(this.tableTarget.UINT16SizeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUINT16SizeNull() {
                this[this.tableTarget.UINT16SizeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUINT32SizeNull() {
                return this.IsNull(this.tableTarget.UINT32SizeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUINT32SizeNull() {
                this[this.tableTarget.UINT32SizeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUCHARSizeNull() {
                return this.IsNull(this.tableTarget.UCHARSizeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUCHARSizeNull() {
                this[this.tableTarget.UCHARSizeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPointerSizeNull() {
                return this.IsNull(this.tableTarget.PointerSizeColumn);
            }
		}		
    }
}

#pragma warning restore 1591
