/*
 * Exposes localized parser message strings as static read-only properties, each fetching one fixed
 * key from the embedded resources named after this class. All getters share one lazily created
 * ResourceManager and one static culture field. No call order is required: the first property read
 * builds the manager, and any later change to Culture affects every following read on every
 * thread. A key with no entry in any resource set makes its getter return null rather than throw.
 */
namespace ZalveLia.MLConverter.Globalization {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres choses, à la recherche des chaînes localisées.
    /// </summary>
// Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
// à l'aide d'un outil, tel que ResGen ou Visual Studio.
// Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
// avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ParserMessageResource {
        
        /// <summary>
        /// Cached manager shared by every property; it stays null until ResourceManager is first
        /// read.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture passed to each GetString call; it is null by default, in which case lookups use
        /// the calling thread's current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// All members are static, so an instance serves no purpose; the internal constructor keeps
        /// other assemblies from creating one, and the attribute silences the analyzer warning
        /// about a never-called constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ParserMessageResource() {
        }

        /// <summary>
        /// Every string property goes through this getter, so the manager is created once and then
        /// reused for all lookups.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resources' manifest name, namespace
                    // plus class name; if the .resx or namespace is renamed so they differ,
                    // lookups throw MissingManifestResourceException. Satellite assemblies are
                    // resolved relative to this class's assembly.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.MLConverter.Globalization.ParserMessageResource", typeof(ParserMessageResource).Assembly);
                    // The field is assigned only after the constructor has completed, so it never
                    // holds a partly built manager.
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // Setting null restores the thread UI culture behaviour; because the field is static,
            // the value applies to lookups on all threads, not only the one that set it.
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Each getter looks the string up again on every read instead of caching it, so the result
        /// depends on Culture at call time. For example, with Culture set to fr-FR and no French
        /// entry for this key, the ResourceManager falls back to the neutral resources in the main
        /// assembly.
        /// </summary>
        public static string IDENTIFIER_resx {
            get {
                return ResourceManager.GetString("IDENTIFIER_resx", resourceCulture);
            }
        }
        
        public static string LITERAL_BCD_resx {
            get {
                return ResourceManager.GetString("LITERAL_BCD_resx", resourceCulture);
            }
        }
        
        public static string LITERAL_BINARY_resx {
            get {
                return ResourceManager.GetString("LITERAL_BINARY_resx", resourceCulture);
            }
        }
        
        public static string LITERAL_FLOAT_resx {
            get {
                return ResourceManager.GetString("LITERAL_FLOAT_resx", resourceCulture);
            }
        }
        
        public static string LITERAL_HEXA_resx {
            get {
                return ResourceManager.GetString("LITERAL_HEXA_resx", resourceCulture);
            }
        }
        
        public static string LITERAL_INTEGER_resx {
            get {
                return ResourceManager.GetString("LITERAL_INTEGER_resx", resourceCulture);
            }
        }
        
        public static string LITERAL_OCTAL_resx {
            get {
                return ResourceManager.GetString("LITERAL_OCTAL_resx", resourceCulture);
            }
        }
        
        public static string LITERAL_PARAM_resx {
            get {
                return ResourceManager.GetString("LITERAL_PARAM_resx", resourceCulture);
            }
        }
        
        public static string MNEMONIC_resx {
            get {
                return ResourceManager.GetString("MNEMONIC_resx", resourceCulture);
            }
        }
        
        /// <summary>
        /// Here, as everywhere in the class, the lookup key is the property name itself; this one
        /// simply lacks the _resx suffix, and the string must match the .resx entry exactly.
        /// </summary>
        public static string MoreTokens {
            get {
                return ResourceManager.GetString("MoreTokens", resourceCulture);
            }
        }

        public static string PROGRAM_NAME_resx {
            get {
                return ResourceManager.GetString("PROGRAM_NAME_resx", resourceCulture);
            }
        }
        
        public static string RUNGorOUTPUT_resx {
            get {
                return ResourceManager.GetString("RUNGorOUTPUT_resx", resourceCulture);
            }
        }
        
        public static string STRING_VALUE_resx {
            get {
                return ResourceManager.GetString("STRING_VALUE_resx", resourceCulture);
            }
        }
        
        public static string UNSIGNED_INTEGER_resx {
            get {
                return ResourceManager.GetString("UNSIGNED_INTEGER_resx", resourceCulture);
            }
        }
        
        /// <summary>
        /// The VARIABLE_TOK_ getters that follow differ only in their key.
        /// </summary>
        public static string VARIABLE_TOK_A_resx {
            get {
                return ResourceManager.GetString("VARIABLE_TOK_A_resx", resourceCulture);
            }
        }
        
        public static string VARIABLE_TOK_B_resx {
            get {
                return ResourceManager.GetString("VARIABLE_TOK_B_resx", resourceCulture);
            }
        }
        
        public static string VARIABLE_TOK_C_resx {
            get {
                return ResourceManager.GetString("VARIABLE_TOK_C_resx", resourceCulture);
            }
        }
        
        public static string VARIABLE_TOK_F_resx {
            get {
                return ResourceManager.GetString("VARIABLE_TOK_F_resx", resourceCulture);
            }
        }
        
        public static string VARIABLE_TOK_I_resx {
            get {
                return ResourceManager.GetString("VARIABLE_TOK_I_resx", resourceCulture);
            }
        }
        
        public static string VARIABLE_TOK_IdirectAddr_resx {
            get {
                return ResourceManager.GetString("VARIABLE_TOK_IdirectAddr_resx", resourceCulture);
            }
        }
        
        public static string VARIABLE_TOK_L_resx {
            get {
                return ResourceManager.GetString("VARIABLE_TOK_L_resx", resourceCulture);
            }
        }
        
        public static string VARIABLE_TOK_MG_resx {
            get {
                return ResourceManager.GetString("VARIABLE_TOK_MG_resx", resourceCulture);
            }
        }
        
        public static string VARIABLE_TOK_MGPara_resx {
            get {
                return ResourceManager.GetString("VARIABLE_TOK_MGPara_resx", resourceCulture);
            }
        }
        
        public static string VARIABLE_TOK_N_resx {
            get {
                return ResourceManager.GetString("VARIABLE_TOK_N_resx", resourceCulture);
            }
        }
        
        public static string VARIABLE_TOK_O_resx {
            get {
                return ResourceManager.GetString("VARIABLE_TOK_O_resx", resourceCulture);
            }
        }
        
        public static string VARIABLE_TOK_PD_resx {
            get {
                return ResourceManager.GetString("VARIABLE_TOK_PD_resx", resourceCulture);
            }
        }
        
        public static string VARIABLE_TOK_PLS_resx {
            get {
                return ResourceManager.GetString("VARIABLE_TOK_PLS_resx", resourceCulture);
            }
        }
        
        public static string VARIABLE_TOK_R_resx {
            get {
                return ResourceManager.GetString("VARIABLE_TOK_R_resx", resourceCulture);
            }
        }
        
        public static string VARIABLE_TOK_RI_resx {
            get {
                return ResourceManager.GetString("VARIABLE_TOK_RI_resx", resourceCulture);
            }
        }
        
        public static string VARIABLE_TOK_RIX_resx {
            get {
                return ResourceManager.GetString("VARIABLE_TOK_RIX_resx", resourceCulture);
            }
        }
        
        public static string VARIABLE_TOK_S_resx {
            get {
                return ResourceManager.GetString("VARIABLE_TOK_S_resx", resourceCulture);
            }
        }
        
        public static string VARIABLE_TOK_SpecialPara_resx {
            get {
                return ResourceManager.GetString("VARIABLE_TOK_SpecialPara_resx", resourceCulture);
            }
        }
        
        public static string VARIABLE_TOK_ST_resx {
            get {
                return ResourceManager.GetString("VARIABLE_TOK_ST_resx", resourceCulture);
            }
        }
        
        public static string VARIABLE_TOK_T_resx {
            get {
                return ResourceManager.GetString("VARIABLE_TOK_T_resx", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every other getter, this returns null when the key is missing from the resources.
        /// </summary>
        public static string VARIABLE_TOK_UnsupportedFunctionFile_resx {
            get {
                return ResourceManager.GetString("VARIABLE_TOK_UnsupportedFunctionFile_resx", resourceCulture);
            }
        }
    }
}
