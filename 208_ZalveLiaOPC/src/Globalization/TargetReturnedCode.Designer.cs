#pragma warning disable 1591

namespace ZalveLia.OPC.Globalization {
    using System;
    
    
    /// <summary>
    ///   Classe de recurso fortemente tipada, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta, como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente,
    // ou recompile o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class TargetReturnedCode {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal TargetReturnedCode() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.OPC.Globalization.TargetReturnedCode", typeof(TargetReturnedCode).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso fortemente tipada.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Bad Kernel State.
        /// </summary>
        internal static string ISA_RC_BADKERSTATE {
            get {
                return ResourceManager.GetString("ISA_RC_BADKERSTATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Bad Module Name.
        /// </summary>
        internal static string ISA_RC_BADMODNAME {
            get {
                return ResourceManager.GetString("ISA_RC_BADMODNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Bad Rdb CRC.
        /// </summary>
        internal static string ISA_RC_BADRDBCRC {
            get {
                return ResourceManager.GetString("ISA_RC_BADRDBCRC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Bad Resource Name.
        /// </summary>
        internal static string ISA_RC_BADRESNAME {
            get {
                return ResourceManager.GetString("ISA_RC_BADRESNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Bad Target Name.
        /// </summary>
        internal static string ISA_RC_BADTGTNAME {
            get {
                return ResourceManager.GetString("ISA_RC_BADTGTNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Corrupt Module.
        /// </summary>
        internal static string ISA_RC_CORRUPTMODULE {
            get {
                return ResourceManager.GetString("ISA_RC_CORRUPTMODULE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Internal Error.
        /// </summary>
        internal static string ISA_RC_INTERNAL {
            get {
                return ResourceManager.GetString("ISA_RC_INTERNAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Bad POU Object.
        /// </summary>
        internal static string ISA_RC_MDFBADPOUOBJ {
            get {
                return ResourceManager.GetString("ISA_RC_MDFBADPOUOBJ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Memory Buffer is too Small.
        /// </summary>
        internal static string ISA_RC_MDFMEMTOOSHORT {
            get {
                return ResourceManager.GetString("ISA_RC_MDFMEMTOOSHORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a No Online Change.
        /// </summary>
        internal static string ISA_RC_MDFNOMODIF {
            get {
                return ResourceManager.GetString("ISA_RC_MDFNOMODIF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a On-line Change not Allowed.
        /// </summary>
        internal static string ISA_RC_MDFNOTALLOWED {
            get {
                return ResourceManager.GetString("ISA_RC_MDFNOTALLOWED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a On-line Change not Initialized.
        /// </summary>
        internal static string ISA_RC_MDFNOTINIT {
            get {
                return ResourceManager.GetString("ISA_RC_MDFNOTINIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Save Buffer is empty.
        /// </summary>
        internal static string ISA_RC_MDFSAVENOCODE {
            get {
                return ResourceManager.GetString("ISA_RC_MDFSAVENOCODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Restricted Access Denied.
        /// </summary>
        internal static string ISA_RC_RESTRICTED_ACCESS_DENIED {
            get {
                return ResourceManager.GetString("ISA_RC_RESTRICTED_ACCESS_DENIED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Request Failed.
        /// </summary>
        internal static string ISA_RC_RQFAILED {
            get {
                return ResourceManager.GetString("ISA_RC_RQFAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Unable to perform Save.
        /// </summary>
        internal static string ISA_RC_SPCSAVE {
            get {
                return ResourceManager.GetString("ISA_RC_SPCSAVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a No resource available.
        /// </summary>
        internal static string ISA_RC_SRV_BADRESNUM {
            get {
                return ResourceManager.GetString("ISA_RC_SRV_BADRESNUM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma cadeia de caracteres localizada semelhante a Successful.
        /// </summary>
        internal static string ISA_RC_SUCCESSFUL {
            get {
                return ResourceManager.GetString("ISA_RC_SUCCESSFUL", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
