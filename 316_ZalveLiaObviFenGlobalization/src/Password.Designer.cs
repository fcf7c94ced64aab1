namespace ZalveLia.ObviFen.Globalization {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres choses, à rechercher des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Password {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Password() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.ObviFen.Globalization.Password", typeof(Password).Assembly);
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
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Password change dialog - {0}.
        /// </summary>
        public static string ChangePasswordTitleFormat {
            get {
                return ResourceManager.GetString("ChangePasswordTitleFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Modify target password.
        /// </summary>
        public static string ChangeTargetPasswordTitleFormat {
            get {
                return ResourceManager.GetString("ChangeTargetPasswordTitleFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error executing: {0}.
        /// </summary>
        public static string CheckOutError {
            get {
                return ResourceManager.GetString("CheckOutError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Password clear dialog - {0}.
        /// </summary>
        public static string ClearPasswordTitleFormat {
            get {
                return ResourceManager.GetString("ClearPasswordTitleFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Password must be composed of alphanumeric characters or one of _ - $..
        /// </summary>
        public static string PasswordCharacterError {
            get {
                return ResourceManager.GetString("PasswordCharacterError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Password set dialog - {0}.
        /// </summary>
        public static string SetPasswordTitleFormat {
            get {
                return ResourceManager.GetString("SetPasswordTitleFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Set target password.
        /// </summary>
        public static string SetTargetPasswordTitleFormat {
            get {
                return ResourceManager.GetString("SetTargetPasswordTitleFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Target password changed.
        /// </summary>
        public static string TargetPasswordChanged {
            get {
                return ResourceManager.GetString("TargetPasswordChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Password are not identical.
        /// </summary>
        public static string TargetPasswordError {
            get {
                return ResourceManager.GetString("TargetPasswordError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Target password cleared.
        /// </summary>
        public static string TargetPasswordRemoved {
            get {
                return ResourceManager.GetString("TargetPasswordRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Target password set.
        /// </summary>
        public static string TargetPasswordSet {
            get {
                return ResourceManager.GetString("TargetPasswordSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Password validation dialog - {0}.
        /// </summary>
        public static string ValidatePasswordTitleFormat {
            get {
                return ResourceManager.GetString("ValidatePasswordTitleFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Wrong password.
        /// </summary>
        public static string WrongPassword {
            get {
                return ResourceManager.GetString("WrongPassword", resourceCulture);
            }
        }
    }
}
