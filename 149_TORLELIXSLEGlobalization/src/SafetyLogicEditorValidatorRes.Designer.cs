namespace TORLELIX.SLE.Globalization {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class SafetyLogicEditorValidatorRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SafetyLogicEditorValidatorRes() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TORLELIX.SLE.Globalization.SafetyLogicEditorValidatorRes", typeof(SafetyLogicEditorValidatorRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentCulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string FeedbackNotDefinedCaption {
            get {
                return ResourceManager.GetString("FeedbackNotDefinedCaption", resourceCulture);
            }
        }
        
        public static string FeedbackNotUsedCaption {
            get {
                return ResourceManager.GetString("FeedbackNotUsedCaption", resourceCulture);
            }
        }
        
        public static string LLAInputNotDefinedCaption {
            get {
                return ResourceManager.GetString("LLAInputNotDefinedCaption", resourceCulture);
            }
        }
        
        public static string LLAInputsNotDefinedCaption {
            get {
                return ResourceManager.GetString("LLAInputsNotDefinedCaption", resourceCulture);
            }
        }
        
        public static string LLAPassThroughInputsNotDefinedCaption {
            get {
                return ResourceManager.GetString("LLAPassThroughInputsNotDefinedCaption", resourceCulture);
            }
        }
        
        public static string LLAPassThroughUnconnectedOutputCaption {
            get {
                return ResourceManager.GetString("LLAPassThroughUnconnectedOutputCaption", resourceCulture);
            }
        }
        
        public static string LLARestartNotDefinedCaption {
            get {
                return ResourceManager.GetString("LLARestartNotDefinedCaption", resourceCulture);
            }
        }
        
        public static string LLASpecificInputNotDefinedCaption {
            get {
                return ResourceManager.GetString("LLASpecificInputNotDefinedCaption", resourceCulture);
            }
        }
        
        public static string LLAUnconnectedOutputCaption {
            get {
                return ResourceManager.GetString("LLAUnconnectedOutputCaption", resourceCulture);
            }
        }
        
        public static string LLBInputNotDefinedCaption {
            get {
                return ResourceManager.GetString("LLBInputNotDefinedCaption", resourceCulture);
            }
        }
        
        public static string LLBInputsNotDefinedCaption {
            get {
                return ResourceManager.GetString("LLBInputsNotDefinedCaption", resourceCulture);
            }
        }
        
        public static string LLBRestartNotDefinedCaption {
            get {
                return ResourceManager.GetString("LLBRestartNotDefinedCaption", resourceCulture);
            }
        }
        
        public static string LLBSpecificInputNotDefinedCaption {
            get {
                return ResourceManager.GetString("LLBSpecificInputNotDefinedCaption", resourceCulture);
            }
        }
        
        public static string LLBUnconnectedOutputCaption {
            get {
                return ResourceManager.GetString("LLBUnconnectedOutputCaption", resourceCulture);
            }
        }
        
        public static string LockRequestUsedByFeedbackCaption {
            get {
                return ResourceManager.GetString("LockRequestUsedByFeedbackCaption", resourceCulture);
            }
        }
        
        public static string MuteSMFNotDefinedOnMuteLampCaption {
            get {
                return ResourceManager.GetString("MuteSMFNotDefinedOnMuteLampCaption", resourceCulture);
            }
        }
        
        public static string ResetNotUsedCaption {
            get {
                return ResourceManager.GetString("ResetNotUsedCaption", resourceCulture);
            }
        }
        
        public static string ResetSMFNotDefinedOnSOFCaption {
            get {
                return ResourceManager.GetString("ResetSMFNotDefinedOnSOFCaption", resourceCulture);
            }
        }
        
        public static string RestartNotUsedCaption {
            get {
                return ResourceManager.GetString("RestartNotUsedCaption", resourceCulture);
            }
        }
        
        public static string SafetyEditorDocumentCaption {
            get {
                return ResourceManager.GetString("SafetyEditorDocumentCaption", resourceCulture);
            }
        }
        
        public static string SMFInfiniteLoopCaption {
            get {
                return ResourceManager.GetString("SMFInfiniteLoopCaption", resourceCulture);
            }
        }
        
        public static string SMFInputNotDefinedCaption {
            get {
                return ResourceManager.GetString("SMFInputNotDefinedCaption", resourceCulture);
            }
        }
        
        public static string SMFInputsNotDefinedCaption {
            get {
                return ResourceManager.GetString("SMFInputsNotDefinedCaption", resourceCulture);
            }
        }
        
        public static string SMFInvalidNameCaption {
            get {
                return ResourceManager.GetString("SMFInvalidNameCaption", resourceCulture);
            }
        }
        
        public static string SMFMultipleOutputUnconnectedOutputCaption {
            get {
                return ResourceManager.GetString("SMFMultipleOutputUnconnectedOutputCaption", resourceCulture);
            }
        }
        
        public static string SMFMuteEnableInputNotDefinedCaption {
            get {
                return ResourceManager.GetString("SMFMuteEnableInputNotDefinedCaption", resourceCulture);
            }
        }
        
        public static string SMFMuteFaultResetInputNotDefinedCaption {
            get {
                return ResourceManager.GetString("SMFMuteFaultResetInputNotDefinedCaption", resourceCulture);
            }
        }
        
        public static string SMFNoInputDefinedCaption {
            get {
                return ResourceManager.GetString("SMFNoInputDefinedCaption", resourceCulture);
            }
        }
        
        public static string SMFUnconnectedOutputCaption {
            get {
                return ResourceManager.GetString("SMFUnconnectedOutputCaption", resourceCulture);
            }
        }
        
        public static string SOFInputNotDefinedCaption {
            get {
                return ResourceManager.GetString("SOFInputNotDefinedCaption", resourceCulture);
            }
        }
        
        public static string SOFInvalidNameCaption {
            get {
                return ResourceManager.GetString("SOFInvalidNameCaption", resourceCulture);
            }
        }
        
        public static string SOFUnconnectedOutputCaption {
            get {
                return ResourceManager.GetString("SOFUnconnectedOutputCaption", resourceCulture);
            }
        }
        
        public static string TestSourceANotDefinedCaption {
            get {
                return ResourceManager.GetString("TestSourceANotDefinedCaption", resourceCulture);
            }
        }
        
        public static string TestSourceBNotDefinedCaption {
            get {
                return ResourceManager.GetString("TestSourceBNotDefinedCaption", resourceCulture);
            }
        }
        
        public static string TestSourceCNotDefinedCaption {
            get {
                return ResourceManager.GetString("TestSourceCNotDefinedCaption", resourceCulture);
            }
        }
    }
}
