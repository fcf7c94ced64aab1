namespace ZalveLia.Workbench.DeviceView.Properties {
    /// <summary>
    ///   Une classe de ressource fortement typ?e de recherche des cha?nes localis?es, etc.
    /// </summary>
    // Cette classe a ?t? g?n?r?e automatiquement avec la classe StronglyTypedResourceBuilder
    // via un outil tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis r?exicutez ResGen
    // avec l'option /str ou recr?ez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilis?e par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.Workbench.DeviceView.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propri?t? CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources utilisant cette classe de ressource fortement typ?e.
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
		///   Recherche une ressource localis?e de type System.Drawing.Bitmap.
		/// </summary>
		public static System.Drawing.Bitmap BS_ICON {
			get {
				object obj = ResourceManager.GetObject("BS_ICON", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		///   Recherche une ressource localis?e de type System.Drawing.Bitmap.
		/// </summary>
		public static System.Drawing.Bitmap DeploymentView {
			get {
				object obj = ResourceManager.GetObject("DeploymentView", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		///   Recherche une ressource localis?e de type System.Drawing.Bitmap.
		/// </summary>
		public static System.Drawing.Bitmap DictionaryIcon {
			get {
				object obj = ResourceManager.GetObject("DictionaryIcon", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		///   Recherche une ressource localis?e de type System.Drawing.Bitmap.
		/// </summary>
		public static System.Drawing.Bitmap PouDetails {
			get {
				object obj = ResourceManager.GetObject("PouDetails", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		///   Recherche une ressource localis?e de type System.Drawing.Bitmap.
		/// </summary>
		public static System.Drawing.Bitmap ResourcesView {
			get {
				object obj = ResourceManager.GetObject("ResourcesView", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
	}
}
