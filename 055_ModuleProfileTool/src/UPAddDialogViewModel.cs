/*
 * Backs the dialog that creates a new generic plug-in module profile or edits an existing one.
 * Given an existing model, it works on one DeepCopy and keeps a second DeepCopy as the pre-edit
 * baseline; given null, it builds a default model with an empty English description and help
 * entry. WPF bindings read and write that model through the properties, each setter raising change
 * notifications, and IsCreatedButtonEnable re-runs every validator on each read. Six language
 * expanders add localized description and help-file entries keyed by LCID string, each offering
 * only languages not yet used. CreateModuleProfile and EditModuleProfile copy images, help files
 * and the XML template into the profile folder, fill the template from the model, rewrite the
 * model's paths as absolute paths and update the main window's module list.
 */
using ModuleProfileTool.Globalization;
namespace ModuleProfileTool
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Xml.Serialization;
    using ModuleProfileToolBase;
    using NSNumSystemConverter;

    /// <summary>
    /// Relies on ObservableObject for RaisePropertyChanged and overrides its GetValidationError, so
    /// every property error shown in the view comes from the switch near the end of the class. Most
    /// setters also raise IsCreatedButtonEnable, because that getter is recomputed from scratch
    /// rather than cached.
    /// </summary>
    public class UPAddDialogViewModel : ObservableObject
    {
        /// <summary>
        /// These defaults are read only by InitializeModuleDataModel, and only in create mode when
        /// the constructor receives no model. In edit mode the loaded profile's values are kept and
        /// none of these are applied.
        /// </summary>
        private readonly ushort ProfileDefaultRevision = 1;
        private readonly ushort ProductCodeDefaultValue = 0;
        private readonly ushort VendorIDDefaultValue = 2;
        private readonly string VendorNameDefaultValue = string.Empty;
        private readonly string CatalogNameDefaultValue = string.Empty;
        private readonly ProductTypeDefinition ProductTypeDefaultValue = ProductTypeDefinition.AnalogModule;
        private readonly ushort NumofInputsDefaultValue = 0;
        private readonly ushort NumofOutputsDefaultValue = 0;
        private readonly string ModuleImageDefaultName = string.Empty;
        private readonly string ModuleIconDefaultName = string.Empty;
        private readonly ushort MaxNumOfConfigDataDefaultValue = 0;
        private readonly ushort ModuleRevisionDefaultValue = 0;
        /// <summary>
        /// MinimumFWOSVersion shows only the Major part of this value, and its setter always stores
        /// a minor of 0, so a new profile starts with 11 in the field.
        /// </summary>
        private readonly Version MinFWOSVersionDefaultValue = new Version(11, 0);
        private readonly string ModuleProfilePathDefaultValue = string.Empty;
        /// <summary>
        /// Each default-configuration value is stored in DefConfigData as two bytes, low byte
        /// first. For example 300 becomes 300 % 256 = 44 and 300 / 256 = 1, giving bytes 44, 1;
        /// reading them back gives 1 * 256 + 44 = 300.
        /// </summary>
        private const int ByteToIntUnit = 256;
        /// <summary>
        /// Index the language combo box is reset to when an expander opens with no language chosen
        /// yet; the matching item is the first entry GetExpanderLanguage returns.
        /// </summary>
        private readonly int DefaultSelectedIndex = 0;

        /// <summary>
        /// Combo index of the chosen radix. It stays -1 until the user picks one, and while it is
        /// -1 CurrentRadix returns the index of the Hex entry, so the default configuration is
        /// first shown in hex.
        /// </summary>
        private int currentSelection = -1;
        /// <summary>
        /// The working model every property reads and writes and that the save methods serialize.
        /// It is set once: either the caller's DeepCopy or the default model built in
        /// InitializeModuleDataModel.
        /// </summary>
        private UPModuleProfileDataModel createdModuleInfo;
        private ObservableCollection<ProductTypeItemDefinition> productTypeList;
        private ObservableCollection<RadixDefinition> radixList;
        /// <summary>
        /// Hold the last major and minor revision typed, even invalid ones, so the text box keeps
        /// showing them. Only values that pass the validator are packed into ModuleRevision.
        /// </summary>
        private ushort majorRevisionDefaultValue;
        private ushort minorRevisionDefaultValue;
        /// <summary>
        /// Filled by InitializeSeriesDefinition from the embedded SeriesDefinition XML resource
        /// during construction.
        /// </summary>
        private SeriesDefinition seriesDefinition;
        /// <summary>
        /// English is always present, so the extra languages live in six expander slots, second to
        /// seventh. Each slot has a shown flag, a combo index, the selected caption and the
        /// previously applied caption, and all six follow the same pattern.
        /// </summary>
        private bool isSecondExpanderShown = false;
        private bool isThirdExpanderShown = false;
        private bool isFourthExpanderShown = false;
        private bool isFifthExpanderShown = false;
        private bool isSixthExpanderShown = false;
        private bool isSeventhExpanderShown = false;
        private int secondExpanderSelectedIndex = 0;
        private string secondExpanderSelectedItem;
        /// <summary>
        /// The caption whose LCID currently has entries in the model. UpdateSecondExpanderSelection
        /// compares the new choice against it and removes this LCID before adding the new one, so
        /// it must always track what was last written to the model.
        /// </summary>
        private string oldSecondExpanderSelectedItem;
        private int thirdExpanderSelectedIndex = 0;
        private string thirdExpanderSelectedItem;
        private string oldThirdExpanderSelectedItem;
        private int fourthExpanderSelectedIndex = 0;
        private string fourthExpanderSelectedItem;
        private string oldFourthExpanderSelectedItem;
        private int fifthExpanderSelectedIndex = 0;
        private string fifthExpanderSelectedItem;
        private string oldFifthExpanderSelectedItem;
        private int sixthExpanderSelectedIndex = 0;
        private string sixthExpanderSelectedItem;
        private string oldSixthExpanderSelectedItem;
        private int seventhExpanderSelectedIndex = 0;
        private string seventhExpanderSelectedItem;
        private string oldSeventhExpanderSelectedItem;
        /// <summary>
        /// Optional link back to the main window. UpdateMainPageView, RefreshModuleList and
        /// IsSameModuleExit each return early when it is null.
        /// </summary>
        private MainWindowViewModel currentMainWindowViewModel = null;
        /// <summary>
        /// Null in create mode. In edit mode it is the unmodified baseline: the Is...Changed
        /// methods compare against it to decide which files need copying, EditModuleProfile takes
        /// the existing profile path from it, and RefreshModuleList passes it so the old list entry
        /// can be replaced.
        /// </summary>
        private UPModuleProfileDataModel preEditModuleProfileData = null;

        /// <summary>
        /// LCID strings are the keys used in ProductModuleDesciption and HelpFileCollections, and
        /// the values are the localized captions shown in the language combo boxes. Lookups run
        /// both ways, caption to LCID in GetCurrentLanguageInfo and LCID to caption elsewhere, so
        /// captions must be distinct. Its seven entries match the limit in IsAddLanguageBtnEnabled.
        /// </summary>
        private readonly Dictionary<string, string> LCIDLanguageMapDictionary = new Dictionary<string, string>()
        {
            { "1033", ModuleProfileTool.Globalization.ModuleProfileTool.LanguageEnglishCaption },
            { "1036", ModuleProfileTool.Globalization.ModuleProfileTool.LanguageFrenchCaption },
            { "1031", ModuleProfileTool.Globalization.ModuleProfileTool.LanguageGermanCaption },
            { "3082", ModuleProfileTool.Globalization.ModuleProfileTool.LanguageSpanishCaption },
            { "1040", ModuleProfileTool.Globalization.ModuleProfileTool.LanguageItalianCaption },
            { "2052", ModuleProfileTool.Globalization.ModuleProfileTool.LanguageChineseCaption },
            { "1046", ModuleProfileTool.Globalization.ModuleProfileTool.LanguagePortugueseCaption }
        };

        /// <summary>
        /// Validity flags written by the setters that validate as they store, and combined in
        /// IsCreatedButtonEnable. A false flag blocks the Create button even when the model still
        /// holds an older valid value.
        /// </summary>
        private bool isModuleSeriesValid = true;
        private bool isDefaultConfigValid = true;
        /// <summary>
        /// Last default-configuration text. When it fails validation it is kept here and returned
        /// by DefaultConfiguration as typed, instead of being re-rendered from the stored bytes.
        /// </summary>
        private string defaultConfigValue = string.Empty;
        private bool isMajorRevisionValid = true;
        private bool isMinorRevisionValid = true;
        /// <summary>
        /// Decided in InitializeModuleDataModel: true in create mode, false in edit mode.
        /// IsCreateBtnShown and IsEditBtnShown expose it and its inverse.
        /// </summary>
        private bool isCreateBtnShown = true;

        #region Constructor
        /// <summary>
        /// Passing null selects create mode. The call order matters: InitializeModuleDataModel must
        /// supply a model before InitializeVariables reads its revisions. Two separate DeepCopy
        /// results are taken so that the working copy and the baseline used for change detection
        /// are separate objects.
        /// </summary>
        public UPAddDialogViewModel(UPModuleProfileDataModel dataModel, MainWindowViewModel mainWindowVM)
        {
            if (dataModel != null)
            {
                this.createdModuleInfo = dataModel.DeepCopy();
                this.preEditModuleProfileData = dataModel.DeepCopy();
            }

            this.InitializeModuleDataModel();
            this.InitializeVariables();
            this.InitializeProductTypeList();
            this.InitRadixList();
            this.InitializeSeriesDefinition();
            this.currentMainWindowViewModel = mainWindowVM;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The getter reads straight from the model. The setter also raises IsCreatedButtonEnable
        /// because ValidatePhysicalID in that getter depends on this value.
        /// </summary>
        public ushort PhysicalId
        {
            get
            {
                return this.createdModuleInfo.PhysicalId;
            }

            set
            {
                this.createdModuleInfo.PhysicalId = value;
                this.RaisePropertyChanged("PhysicalId");

                this.RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        /// <summary>
        /// The setter does not raise its own name; it only asks the view to re-read
        /// IsCreatedButtonEnable, which runs ValidateProfileRevision.
        /// </summary>
        public ushort ProfileRevision
        {
            get
            {
                return this.createdModuleInfo.ProfileRevision;
            }

            set
            {
                this.createdModuleInfo.ProfileRevision = value;

                this.RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        /// <summary>
        /// Raising PhysicalId as well makes the view re-query its validation error, because
        /// ValidatePhysicalID takes the vendor ID as one of its inputs.
        /// </summary>
        public ushort VendorId
        {
            get
            {
                return this.createdModuleInfo.VendorID;
            }

            set
            {
                this.createdModuleInfo.VendorID = value;

                this.RaisePropertyChanged("PhysicalId");
                this.RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        public string VendorName
        {
            get
            {
                return this.createdModuleInfo.VendorName;
            }

            set
            {
                this.createdModuleInfo.VendorName = value;

                this.RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        /// <summary>
        /// True while fewer than 7 description entries exist. The language map has 7 languages, so
        /// the button disables once every language has an entry. AddNewLanguageInDataModel and
        /// RemoveNewLanguageInDataModel raise this property when the count changes.
        /// </summary>
        public bool IsAddLanguageBtnEnabled
        {
            get
            {
                return (this.createdModuleInfo.ProductModuleDesciption.Count < 7);
            }
        }

        public string CatalogName
        {
            get
            {
                return this.createdModuleInfo.CatalogName;
            }

            set
            {
                this.createdModuleInfo.CatalogName = value;

                this.RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        /// <summary>
        /// The setter raises no notifications, so a change here does not by itself refresh
        /// IsCreatedButtonEnable. The value still feeds the profile folder name in
        /// GetModuleFolderName.
        /// </summary>
        public ushort ProductCode
        {
            get
            {
                return this.createdModuleInfo.ProductCode;
            }

            set
            {
                this.createdModuleInfo.ProductCode = value;
            }
        }

        public ObservableCollection<ProductTypeItemDefinition> ProductTypes
        {
            get { return this.productTypeList; }
        }

        /// <summary>
        /// Converts between the combo box index and the stored ProductType value by scanning
        /// productTypeList. For example, choosing index 2 stores the ushort value of
        /// ProductTypeDefinition.DigitalModule, and reading it back finds that value and returns 2.
        /// </summary>
        public ushort SelectedProductType
        {
            get
            {
                ushort currentProductType = this.createdModuleInfo.ProductType;
                foreach (ProductTypeItemDefinition item in this.productTypeList)
                {
                    if ((ushort)item.ItemValue == currentProductType)
                    {
                        return item.ItemIndex;
                    }
                }

                // Reached when the stored ProductType matches no list item, for example a loaded
                // profile with a type the list does not offer. IsCreatedButtonEnable and
                // GetValidationError read this getter, so the exception reaches them too.
                throw new Exception("Cannot find the specific item.");
            }

            set
            {
                // If no item has the given index, 0 is stored as the product type.
                int selectValue = 0;
                foreach (ProductTypeItemDefinition item in this.productTypeList)
                {
                    if (item.ItemIndex == value)
                    {
                        selectValue = (ushort)item.ItemValue;
                        break;
                    }
                }

                this.createdModuleInfo.ProductType = (ushort)selectValue;
                // The module kind decides which channel validator and which channel fields the
                // view uses, and the physical ID validation takes the selected type, so all of
                // these must be re-read.
                this.RaisePropertyChanged("IsDigitalModule");
                this.RaisePropertyChanged("IsNotDigitalModule");
                this.RaisePropertyChanged("PhysicalId");
                this.RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        /// <summary>
        /// The major revision lives in the high byte of ModuleRevision and the minor revision in
        /// the low byte. For example, major 3 and minor 5 give 0x0305, shown by SeriesRevision as
        /// "0x0305". An invalid value is kept in the field but leaves ModuleRevision unchanged.
        /// </summary>
        public ushort MajorRevision
        {
            get
            {
                return this.majorRevisionDefaultValue;
            }

            set
            {
                this.majorRevisionDefaultValue = value;

                if (!string.IsNullOrWhiteSpace(Validator.ValidateUPMajorRevision(this.majorRevisionDefaultValue)))
                {
                    this.isMajorRevisionValid = false;
                }
                else
                {
                    this.isMajorRevisionValid = true;
                    // Keeps only the low 8 bits of the input and moves them into the high byte, so
                    // 0x12 becomes 0x1200. The next line clears the old high byte while keeping
                    // the minor revision before the new bits are OR-ed in.
                    int revisionValue = (value & 0xFF) << 8;
                    this.createdModuleInfo.ModuleRevision &= 0xFF;
                    this.createdModuleInfo.ModuleRevision |= (ushort)revisionValue;
                    this.RaisePropertyChanged("SeriesRevision");
                }

                this.RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        public ushort MinorRevision
        {
            get
            {
                return this.minorRevisionDefaultValue;
            }

            set
            {
                this.minorRevisionDefaultValue = value;

                if (!string.IsNullOrWhiteSpace(Validator.ValidateUPMinorRevision(this.minorRevisionDefaultValue)))
                {
                    this.isMinorRevisionValid = false;
                }
                else
                {
                    this.isMinorRevisionValid = true;
                    // The minor revision replaces only the low byte. Masking with 0xFF00 keeps the
                    // major part, so 0x0305 with a new minor of 9 becomes 0x0309.
                    int revisionValue = value & 0xFF;
                    this.createdModuleInfo.ModuleRevision &= 0xFF00;
                    this.createdModuleInfo.ModuleRevision |= (ushort)revisionValue;
                    this.RaisePropertyChanged("SeriesRevision");
                }

                this.RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        /// <summary>
        /// Formats ModuleRevision as four uppercase hex digits with a "0x" prefix. For example,
        /// 2565 converts to "a05", is padded to "0A05" and is shown as "0x0A05".
        /// </summary>
        public string SeriesRevision
        {
            get
            {
                return string.Format("0x{0}", Convert.ToString((int)this.createdModuleInfo.ModuleRevision, 16).PadLeft(4, '0').ToUpperInvariant());
            }
        }

        /// <summary>
        /// Exposes only the Major component of MinFWOSVersion. The setter always builds
        /// Version(value, 0), so entering 12 stores 12.0 and any minor part already in the loaded
        /// profile is dropped.
        /// </summary>
        public ushort MinimumFWOSVersion
        {
            get
            {
                return (ushort)this.createdModuleInfo.MinFWOSVersion.Major;
            }

            set
            {
                Version min = new Version(value, 0);
                this.createdModuleInfo.MinFWOSVersion = min;
                this.RaisePropertyChanged("MinimumFWOSVersion");
                this.RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        /// <summary>
        /// True when ProductType equals 7. This decides whether IsCreatedButtonEnable checks the
        /// channel counts with the digital validator or the analog one. IsNotDigitalModule is its
        /// exact inverse, so the view can switch between the bits and words fields.
        /// </summary>
        public bool IsDigitalModule
        {
            get { return (this.createdModuleInfo.ProductType == 7); }
        }

        public bool IsNotDigitalModule
        {
            get { return !(this.createdModuleInfo.ProductType == 7); }
        }

        /// <summary>
        /// Writes straight into ConfigDataInfo, and no validation depends on it.
        /// </summary>
        public bool IsSupportConfigTool
        {
            get
            {
                return this.createdModuleInfo.ConfigDataInfo.IsConfigToolSupported;
            }

            set
            {
                this.createdModuleInfo.ConfigDataInfo.IsConfigToolSupported = value;
                this.RaisePropertyChanged("IsSupportConfigTool");
            }
        }

        /// <summary>
        /// InputWords and InputBits are two views of the same NumOfInputs value for the analog and
        /// digital layouts. Each setter raises the other name so both bound fields stay in step.
        /// </summary>
        public ushort InputWords
        {
            get
            {
                return this.createdModuleInfo.ChannelInfo.NumOfInputs;
            }

            set
            {
                this.createdModuleInfo.ChannelInfo.NumOfInputs = value;
                this.RaisePropertyChanged("InputBits");
                this.RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        public ushort OutputWords
        {
            get
            {
                return this.createdModuleInfo.ChannelInfo.NumOfOutputs;
            }

            set
            {
                this.createdModuleInfo.ChannelInfo.NumOfOutputs = value;
                this.RaisePropertyChanged("OutputBits");
                this.RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        /// <summary>
        /// Shares NumOfInputs with InputWords. It is checked by the digital-channel rule only when
        /// IsDigitalModule is true.
        /// </summary>
        public ushort InputBits
        {
            get
            {
                return this.createdModuleInfo.ChannelInfo.NumOfInputs;
            }

            set
            {
                this.createdModuleInfo.ChannelInfo.NumOfInputs = value;
                this.RaisePropertyChanged("InputWords");
                this.RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        /// <summary>
        /// Mirrors OutputWords over NumOfOutputs and raises it so both output fields stay in step.
        /// </summary>
        public ushort OutputBits
        {
            get
            {
                return this.createdModuleInfo.ChannelInfo.NumOfOutputs;
            }

            set
            {
                this.createdModuleInfo.ChannelInfo.NumOfOutputs = value;
                this.RaisePropertyChanged("OutputWords");
                this.RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        /// <summary>
        /// Recomputed on every read and stops at the first failed check: first the channel counts
        /// with the validator for the current module kind, then the validity flags kept by the
        /// setters, then each field's Validator message. It reads SelectedProductType, so an
        /// unmatched product type raises that getter's exception here.
        /// </summary>
        public bool IsCreatedButtonEnable
        {
            get
            {
                if (this.IsDigitalModule)
                {
                    if (!Validator.ValidateDigitalModuleChannels(this.InputBits) ||
                        !Validator.ValidateDigitalModuleChannels(this.OutputBits))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!Validator.ValidateAnalogModuleChannels(this.InputWords) ||
                        !Validator.ValidateAnalogModuleChannels(this.OutputWords))
                    {
                        return false;
                    }
                }

                if (this.isModuleSeriesValid == false ||
                    this.isMajorRevisionValid == false ||
                    this.isMinorRevisionValid == false ||
                    this.isDefaultConfigValid == false)
                {
                    return false;
                }

                // Each Validator method returns an error message that is blank when the value is
                // valid. These are the same calls GetValidationError makes, so the button is
                // enabled only when no field shows an error.
                if (!string.IsNullOrWhiteSpace(Validator.ValidateVendorID(this.VendorId)) ||
                    !string.IsNullOrWhiteSpace(Validator.ValidateMaximumLength(this.MaximumLength)) ||
                    !string.IsNullOrWhiteSpace(Validator.ValidateCatalogName(this.CatalogName)) ||
                    !string.IsNullOrWhiteSpace(Validator.ValidateProfileRevision(this.ProfileRevision)) ||
                    !string.IsNullOrWhiteSpace(Validator.ValidateVendorName(this.VendorName)) ||
                    !string.IsNullOrWhiteSpace(Validator.ValidateImageFullPath(this.ImageFullPath, Validator.ModuleType.PluginModule)) ||
                    !string.IsNullOrWhiteSpace(Validator.ValidateIconFullPath(this.IconFullPath, Validator.ModuleType.PluginModule)) ||
                    !string.IsNullOrWhiteSpace(Validator.ValidateMinimumFwosVersionForUpm(this.MinimumFWOSVersion)) ||
                    !string.IsNullOrWhiteSpace(Validator.ValidatePhysicalID(this.PhysicalId, this.SelectedProductType, this.VendorId)))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Holds whatever path the user chose until saving. DealWithModuleImage then cuts it down
        /// to the bare file name, and ReDefineModuleProfilePathResource joins it back onto the new
        /// profile folder.
        /// </summary>
        public string ImageFullPath
        {
            get
            {
                return this.createdModuleInfo.ImageResourceInfo.ModuleImageName;
            }

            set
            {
                this.createdModuleInfo.ImageResourceInfo.ModuleImageName = value;
                this.RaisePropertyChanged("ImageFullPath");
                this.RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        /// <summary>
        /// Follows the same lifecycle as ImageFullPath. A blank icon name makes DealWithModuleImage
        /// copy the bundled default icon when saving.
        /// </summary>
        public string IconFullPath
        {
            get
            {
                return this.createdModuleInfo.ImageResourceInfo.ModuleIconName;
            }

            set
            {
                this.createdModuleInfo.ImageResourceInfo.ModuleIconName = value;
                this.RaisePropertyChanged("IconFullPath");
                this.RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        /// <summary>
        /// New models start with an English entry, and SetModuleDescription adds the key if it is
        /// missing, so English reads and writes never depend on an expander being open.
        /// </summary>
        public string ModuleEnglishDescription
        {
            get
            {
                return this.GetModuleDescription(ModuleProfileToolConstants.EnglishLCID);
            }

            set
            {
                this.SetModuleDescription(ModuleProfileToolConstants.EnglishLCID, value);
            }
        }

        /// <summary>
        /// English help file path. Like other help entries, it is copied into the profile folder
        /// when saving and then stored by file name.
        /// </summary>
        public string ModuleEnglishHelpFile
        {
            get
            {
                return this.GetModuleHelpFile(ModuleProfileToolConstants.EnglishLCID);
            }

            set
            {
                this.SetModuleHelpFile(ModuleProfileToolConstants.EnglishLCID, value);
            }
        }

        /// <summary>
        /// Order matters when showing: raising SecondExpanderLanguage first makes the view read
        /// that getter, which picks a default language when none is selected, so
        /// AddNewLanguageInDataModel then has a caption to add. When hiding, the language's entries
        /// are removed before the selection is cleared, because the removal looks up the LCID from
        /// the selection.
        /// </summary>
        public bool IsSecondExpanderShown
        {
            get
            {
                return this.isSecondExpanderShown;
            }

            set
            {
                this.isSecondExpanderShown = value;
                this.RaisePropertyChanged("IsSecondExpanderShown");

                if (this.isSecondExpanderShown)
                {
                    this.RaisePropertyChanged("SecondExpanderLanguage");
                    this.AddNewLanguageInDataModel(this.SecondExpanderSelectedItem);
                }
                else
                {
                    this.RemoveNewLanguageInDataModel(this.SecondExpanderSelectedItem);
                    this.SecondExpanderSelectedItem = null;
                }

                // Showing or hiding this expander changes which languages are free, so the other
                // visible expanders must rebuild their lists.
                this.UpdateLanguagesExpander();
            }
        }

        /// <summary>
        /// This getter has side effects: with no selection it selects the first free language and
        /// records it as the applied one. It returns an empty list while hidden, and it throws when
        /// no language is left, for example when all seven LCIDs already have entries and this
        /// expander has no language of its own.
        /// </summary>
        public ObservableCollection<string> SecondExpanderLanguage
        {
            get
            {
                if (!this.IsSecondExpanderShown)
                {
                    return new ObservableCollection<string>();
                }

                string selectedItem = string.Empty;
                if (this.SecondExpanderSelectedItem != null)
                {
                    selectedItem = this.SecondExpanderSelectedItem;
                }

                ObservableCollection<string> languageList = this.GetExpanderLanguage(selectedItem);
                if (languageList == null || languageList.Count <= 0)
                {
                    throw new Exception("There is no language for the current expander.");
                }

                // With a selection already made, the list is returned unchanged.
                // GetExpanderLanguage keeps the expander's own language in the list so the current
                // choice stays valid.
                if (this.SecondExpanderSelectedItem != null)
                {
                    return languageList;
                }

                this.SecondExpanderSelectedIndex = this.DefaultSelectedIndex;
                this.SecondExpanderSelectedItem = languageList[this.DefaultSelectedIndex];
                this.oldSecondExpanderSelectedItem = this.SecondExpanderSelectedItem;

                return languageList;
            }
        }

        /// <summary>
        /// Only stores and notifies. The model is changed by UpdateSecondExpanderSelection, which
        /// the view must call when the user picks a different language.
        /// </summary>
        public string SecondExpanderSelectedItem
        {
            get
            {
                return this.secondExpanderSelectedItem;
            }

            set
            {
                this.secondExpanderSelectedItem = value;
                this.RaisePropertyChanged("SecondExpanderSelectedItem");
            }
        }

        public int SecondExpanderSelectedIndex
        {
            get
            {
                return this.secondExpanderSelectedIndex;
            }

            set
            {
                this.secondExpanderSelectedIndex = value;
                this.RaisePropertyChanged("SecondExpanderSelectedIndex");
            }
        }

        /// <summary>
        /// Turns the selected caption into an LCID and reads or writes that key. With no selection
        /// the key is "", so the getter gets "" back from GetModuleDescription and the setter
        /// ignores the write rather than storing an entry under a blank key.
        /// </summary>
        public string ModuleSecondDescription
        {
            get
            {
                string currentItem = string.Empty;
                if (this.secondExpanderSelectedItem != null)
                {
                    currentItem = this.GetCurrentLanguageInfo(this.secondExpanderSelectedItem);
                }

                return this.GetModuleDescription(currentItem);
            }

            set
            {
                string currentItem = string.Empty;
                if (this.secondExpanderSelectedItem != null)
                {
                    currentItem = this.GetCurrentLanguageInfo(this.secondExpanderSelectedItem);
                }

                if (!string.IsNullOrWhiteSpace(currentItem))
                {
                    this.SetModuleDescription(currentItem, value);
                }
            }
        }

        /// <summary>
        /// Follows the same caption-to-LCID lookup as ModuleSecondDescription, but targets
        /// HelpFileCollections, which AddNewLanguageInDataModel keeps paired with the description
        /// entries.
        /// </summary>
        public string ModuleSecondHelpFile
        {
            get
            {
                string currentItem = string.Empty;
                if (this.secondExpanderSelectedItem != null)
                {
                    currentItem = this.GetCurrentLanguageInfo(this.secondExpanderSelectedItem);
                }

                return this.GetModuleHelpFile(currentItem);
            }

            set
            {
                string currentItem = string.Empty;
                if (this.secondExpanderSelectedItem != null)
                {
                    currentItem = this.GetCurrentLanguageInfo(this.secondExpanderSelectedItem);
                }

                if (!string.IsNullOrWhiteSpace(currentItem))
                {
                    this.SetModuleHelpFile(currentItem, value);
                }
            }
        }

        /// <summary>
        /// Third slot, filled after the second by ShowExpanderItem. Showing it notifies its
        /// language list before adding the language to the model, for the same reason as in
        /// IsSecondExpanderShown.
        /// </summary>
        public bool IsThirdExpanderShown
        {
            get
            {
                return this.isThirdExpanderShown;
            }

            set
            {
                this.isThirdExpanderShown = value;
                this.RaisePropertyChanged("IsThirdExpanderShown");

                if (this.isThirdExpanderShown)
                {
                    this.RaisePropertyChanged("ThirdExpanderLanguage");
                    this.AddNewLanguageInDataModel(this.ThirdExpanderSelectedItem);
                }
                else
                {
                    this.RemoveNewLanguageInDataModel(this.ThirdExpanderSelectedItem);
                    this.ThirdExpanderSelectedItem = null;
                }

                this.UpdateLanguagesExpander();
            }
        }

        /// <summary>
        /// Offers the free languages plus this slot's own current one, and auto-selects the first
        /// entry when nothing is chosen. It throws when no language is left.
        /// </summary>
        public ObservableCollection<string> ThirdExpanderLanguage
        {
            get
            {
                if (!this.IsThirdExpanderShown)
                {
                    return new ObservableCollection<string>();
                }

                string selectedItem = string.Empty;
                if (this.ThirdExpanderSelectedItem != null)
                {
                    selectedItem = this.ThirdExpanderSelectedItem;
                }

                ObservableCollection<string> languageList = this.GetExpanderLanguage(selectedItem);
                if (languageList == null || languageList.Count <= 0)
                {
                    throw new Exception("There is no language for the current expander.");
                }

                if (this.ThirdExpanderSelectedItem != null)
                {
                    return languageList;
                }

                this.ThirdExpanderSelectedIndex = this.DefaultSelectedIndex;
                this.ThirdExpanderSelectedItem = languageList[this.DefaultSelectedIndex];
                this.oldThirdExpanderSelectedItem = this.ThirdExpanderSelectedItem;

                return languageList;
            }
        }

        public string ThirdExpanderSelectedItem
        {
            get
            {
                return this.thirdExpanderSelectedItem;
            }

            set
            {
                this.thirdExpanderSelectedItem = value;
                this.RaisePropertyChanged("ThirdExpanderSelectedItem");
            }
        }

        public int ThirdExpanderSelectedIndex
        {
            get
            {
                return this.thirdExpanderSelectedIndex;
            }

            set
            {
                this.thirdExpanderSelectedIndex = value;
                this.RaisePropertyChanged("ThirdExpanderSelectedIndex");
            }
        }

        /// <summary>
        /// Writes are dropped unless the third slot's caption resolves to an LCID in the language
        /// map.
        /// </summary>
        public string ModuleThirdDescription
        {
            get
            {
                string currentItem = string.Empty;
                if (this.thirdExpanderSelectedItem != null)
                {
                    currentItem = this.GetCurrentLanguageInfo(this.thirdExpanderSelectedItem);
                }

                return this.GetModuleDescription(currentItem);
            }

            set
            {
                string currentItem = string.Empty;
                if (this.thirdExpanderSelectedItem != null)
                {
                    currentItem = this.GetCurrentLanguageInfo(this.thirdExpanderSelectedItem);
                }

                if (!string.IsNullOrWhiteSpace(currentItem))
                {
                    this.SetModuleDescription(currentItem, value);
                }
            }
        }

        public string ModuleThirdHelpFile
        {
            get
            {
                string currentItem = string.Empty;
                if (this.thirdExpanderSelectedItem != null)
                {
                    currentItem = this.GetCurrentLanguageInfo(this.thirdExpanderSelectedItem);
                }

                return this.GetModuleHelpFile(currentItem);
            }

            set
            {
                string currentItem = string.Empty;
                if (this.thirdExpanderSelectedItem != null)
                {
                    currentItem = this.GetCurrentLanguageInfo(this.thirdExpanderSelectedItem);
                }

                if (!string.IsNullOrWhiteSpace(currentItem))
                {
                    this.SetModuleHelpFile(currentItem, value);
                }
            }
        }

        /// <summary>
        /// Fourth slot. Hiding it deletes its LCID's description and help entries from the model,
        /// so any text entered for that language is lost.
        /// </summary>
        public bool IsFourthExpanderShown
        {
            get
            {
                return this.isFourthExpanderShown;
            }

            set
            {
                this.isFourthExpanderShown = value;
                this.RaisePropertyChanged("IsFourthExpanderShown");

                if (this.isFourthExpanderShown)
                {
                    this.RaisePropertyChanged("FourthExpanderLanguage");
                    this.AddNewLanguageInDataModel(this.FourthExpanderSelectedItem);
                }
                else
                {
                    this.RemoveNewLanguageInDataModel(this.FourthExpanderSelectedItem);
                    this.FourthExpanderSelectedItem = null;
                }

                this.UpdateLanguagesExpander();
            }
        }

        /// <summary>
        /// Rebuilt whenever UpdateLanguagesExpander runs while this slot is visible. Reading it can
        /// change FourthExpanderSelectedItem when nothing is selected.
        /// </summary>
        public ObservableCollection<string> FourthExpanderLanguage
        {
            get
            {
                if (!this.IsFourthExpanderShown)
                {
                    return new ObservableCollection<string>();
                }

                string selectedItem = string.Empty;
                if (this.FourthExpanderSelectedItem != null)
                {
                    selectedItem = this.FourthExpanderSelectedItem;
                }

                ObservableCollection<string> languageList = this.GetExpanderLanguage(selectedItem);
                if (languageList == null || languageList.Count <= 0)
                {
                    throw new Exception("There is no language for the current expander.");
                }

                if (this.FourthExpanderSelectedItem != null)
                {
                    return languageList;
                }

                this.FourthExpanderSelectedIndex = this.DefaultSelectedIndex;
                this.FourthExpanderSelectedItem = languageList[this.DefaultSelectedIndex];
                this.oldFourthExpanderSelectedItem = this.FourthExpanderSelectedItem;

                return languageList;
            }
        }

        public string FourthExpanderSelectedItem
        {
            get
            {
                return this.fourthExpanderSelectedItem;
            }

            set
            {
                this.fourthExpanderSelectedItem = value;
                this.RaisePropertyChanged("FourthExpanderSelectedItem");
            }
        }

        public int FourthExpanderSelectedIndex
        {
            get
            {
                return this.fourthExpanderSelectedIndex;
            }

            set
            {
                this.fourthExpanderSelectedIndex = value;
                this.RaisePropertyChanged("FourthExpanderSelectedIndex");
            }
        }

        /// <summary>
        /// The LCID is resolved from the fourth slot's caption on each access. Changing the
        /// selected language therefore redirects reads and writes to the new key right away.
        /// </summary>
        public string ModuleFourthDescription
        {
            get
            {
                string currentItem = string.Empty;
                if (this.fourthExpanderSelectedItem != null)
                {
                    currentItem = this.GetCurrentLanguageInfo(this.fourthExpanderSelectedItem);
                }

                return this.GetModuleDescription(currentItem);
            }

            set
            {
                string currentItem = string.Empty;
                if (this.fourthExpanderSelectedItem != null)
                {
                    currentItem = this.GetCurrentLanguageInfo(this.fourthExpanderSelectedItem);
                }

                if (!string.IsNullOrWhiteSpace(currentItem))
                {
                    this.SetModuleDescription(currentItem, value);
                }
            }
        }

        public string ModuleFourthHelpFile
        {
            get
            {
                string currentItem = string.Empty;
                if (this.fourthExpanderSelectedItem != null)
                {
                    currentItem = this.GetCurrentLanguageInfo(this.fourthExpanderSelectedItem);
                }

                return this.GetModuleHelpFile(currentItem);
            }

            set
            {
                string currentItem = string.Empty;
                if (this.fourthExpanderSelectedItem != null)
                {
                    currentItem = this.GetCurrentLanguageInfo(this.fourthExpanderSelectedItem);
                }

                if (!string.IsNullOrWhiteSpace(currentItem))
                {
                    this.SetModuleHelpFile(currentItem, value);
                }
            }
        }

        /// <summary>
        /// Fifth slot, following the same show and hide sequence as the other language expanders.
        /// </summary>
        public bool IsFifthExpanderShown
        {
            get
            {
                return this.isFifthExpanderShown;
            }

            set
            {
                this.isFifthExpanderShown = value;
                this.RaisePropertyChanged("IsFifthExpanderShown");

                if (this.isFifthExpanderShown)
                {
                    this.RaisePropertyChanged("FifthExpanderLanguage");
                    this.AddNewLanguageInDataModel(this.FifthExpanderSelectedItem);
                }
                else
                {
                    this.RemoveNewLanguageInDataModel(this.FifthExpanderSelectedItem);
                    this.FifthExpanderSelectedItem = null;
                }

                this.UpdateLanguagesExpander();
            }
        }

        /// <summary>
        /// Same free-language list and default selection as the other slots. The old-selection
        /// field is set together with the current selection so that a later
        /// UpdateFifthExpanderSelection removes the right LCID.
        /// </summary>
        public ObservableCollection<string> FifthExpanderLanguage
        {
            get
            {
                if (!this.IsFifthExpanderShown)
                {
                    return new ObservableCollection<string>();
                }

                string selectedItem = string.Empty;
                if (this.FifthExpanderSelectedItem != null)
                {
                    selectedItem = this.FifthExpanderSelectedItem;
                }

                ObservableCollection<string> languageList = this.GetExpanderLanguage(selectedItem);
                if (languageList == null || languageList.Count <= 0)
                {
                    throw new Exception("There is no language for the current expander.");
                }

                if (this.FifthExpanderSelectedItem != null)
                {
                    return languageList;
                }

                this.FifthExpanderSelectedIndex = this.DefaultSelectedIndex;
                this.FifthExpanderSelectedItem = languageList[this.DefaultSelectedIndex];
                this.oldFifthExpanderSelectedItem = this.FifthExpanderSelectedItem;

                return languageList;
            }
        }

        public string FifthExpanderSelectedItem
        {
            get
            {
                return this.fifthExpanderSelectedItem;
            }

            set
            {
                this.fifthExpanderSelectedItem = value;
                this.RaisePropertyChanged("FifthExpanderSelectedItem");
            }
        }

        public int FifthExpanderSelectedIndex
        {
            get
            {
                return this.fifthExpanderSelectedIndex;
            }

            set
            {
                this.fifthExpanderSelectedIndex = value;
                this.RaisePropertyChanged("FifthExpanderSelectedIndex");
            }
        }

        /// <summary>
        /// A blank or unknown caption makes reads return "" and writes do nothing.
        /// </summary>
        public string ModuleFifthDescription
        {
            get
            {
                string currentItem = string.Empty;
                if (this.fifthExpanderSelectedItem != null)
                {
                    currentItem = this.GetCurrentLanguageInfo(this.fifthExpanderSelectedItem);
                }

                return this.GetModuleDescription(currentItem);
            }

            set
            {
                string currentItem = string.Empty;
                if (this.fifthExpanderSelectedItem != null)
                {
                    currentItem = this.GetCurrentLanguageInfo(this.fifthExpanderSelectedItem);
                }

                if (!string.IsNullOrWhiteSpace(currentItem))
                {
                    this.SetModuleDescription(currentItem, value);
                }
            }
        }

        public string ModuleFifthHelpFile
        {
            get
            {
                string currentItem = string.Empty;
                if (this.fifthExpanderSelectedItem != null)
                {
                    currentItem = this.GetCurrentLanguageInfo(this.fifthExpanderSelectedItem);
                }

                return this.GetModuleHelpFile(currentItem);
            }

            set
            {
                string currentItem = string.Empty;
                if (this.fifthExpanderSelectedItem != null)
                {
                    currentItem = this.GetCurrentLanguageInfo(this.fifthExpanderSelectedItem);
                }

                if (!string.IsNullOrWhiteSpace(currentItem))
                {
                    this.SetModuleHelpFile(currentItem, value);
                }
            }
        }

        /// <summary>
        /// Sixth slot. Like the others, it calls UpdateLanguagesExpander at the end so the
        /// remaining visible expanders drop or regain this language.
        /// </summary>
        public bool IsSixthExpanderShown
        {
            get
            {
                return this.isSixthExpanderShown;
            }

            set
            {
                this.isSixthExpanderShown = value;
                this.RaisePropertyChanged("IsSixthExpanderShown");
                if (this.isSixthExpanderShown)
                {
                    this.RaisePropertyChanged("SixthExpanderLanguage");
                    this.AddNewLanguageInDataModel(this.SixthExpanderSelectedItem);
                }
                else
                {
                    this.RemoveNewLanguageInDataModel(this.SixthExpanderSelectedItem);
                    this.SixthExpanderSelectedItem = null;
                }

                this.UpdateLanguagesExpander();
            }
        }

        /// <summary>
        /// Throws when every language already has a model entry and this slot has none of its own,
        /// which can happen once the other slots have used up the map.
        /// </summary>
        public ObservableCollection<string> SixthExpanderLanguage
        {
            get
            {
                if (!this.IsSixthExpanderShown)
                {
                    return new ObservableCollection<string>();
                }

                string selectedItem = string.Empty;
                if (this.SixthExpanderSelectedItem != null)
                {
                    selectedItem = this.SixthExpanderSelectedItem;
                }

                ObservableCollection<string> languageList = this.GetExpanderLanguage(selectedItem);
                if (languageList == null || languageList.Count <= 0)
                {
                    throw new Exception("There is no language for the current expander.");
                }

                if (this.SixthExpanderSelectedItem != null)
                {
                    return languageList;
                }

                this.SixthExpanderSelectedIndex = this.DefaultSelectedIndex;
                this.SixthExpanderSelectedItem = languageList[this.DefaultSelectedIndex];
                this.oldSixthExpanderSelectedItem = this.SixthExpanderSelectedItem;

                return languageList;
            }
        }

        public string SixthExpanderSelectedItem
        {
            get
            {
                return this.sixthExpanderSelectedItem;
            }

            set
            {
                this.sixthExpanderSelectedItem = value;
                this.RaisePropertyChanged("SixthExpanderSelectedItem");
            }
        }

        /// <summary>
        /// Fixed at construction. In create mode the Create button is shown, in edit mode the Edit
        /// button, and never both.
        /// </summary>
        public bool IsCreateBtnShown
        {
            get
            {
                return this.isCreateBtnShown;
            }
        }

        public bool IsEditBtnShown
        {
            get
            {
                return !this.isCreateBtnShown;
            }
        }

        public int SixthExpanderSelectedIndex
        {
            get
            {
                return this.sixthExpanderSelectedIndex;
            }

            set
            {
                this.sixthExpanderSelectedIndex = value;
                this.RaisePropertyChanged("SixthExpanderSelectedIndex");
            }
        }

        /// <summary>
        /// Reads and writes the description under the sixth slot's LCID, or "" when nothing is
        /// selected.
        /// </summary>
        public string ModuleSixthDescription
        {
            get
            {
                string currentItem = string.Empty;
                if (this.sixthExpanderSelectedItem != null)
                {
                    currentItem = this.GetCurrentLanguageInfo(this.sixthExpanderSelectedItem);
                }

                return this.GetModuleDescription(currentItem);
            }

            set
            {
                string currentItem = string.Empty;
                if (this.sixthExpanderSelectedItem != null)
                {
                    currentItem = this.GetCurrentLanguageInfo(this.sixthExpanderSelectedItem);
                }

                if (!string.IsNullOrWhiteSpace(currentItem))
                {
                    this.SetModuleDescription(currentItem, value);
                }
            }
        }

        public string ModuleSixthHelpFile
        {
            get
            {
                string currentItem = string.Empty;
                if (this.sixthExpanderSelectedItem != null)
                {
                    currentItem = this.GetCurrentLanguageInfo(this.sixthExpanderSelectedItem);
                }

                return this.GetModuleHelpFile(currentItem);
            }

            set
            {
                string currentItem = string.Empty;
                if (this.sixthExpanderSelectedItem != null)
                {
                    currentItem = this.GetCurrentLanguageInfo(this.sixthExpanderSelectedItem);
                }

                if (!string.IsNullOrWhiteSpace(currentItem))
                {
                    this.SetModuleHelpFile(currentItem, value);
                }
            }
        }

        /// <summary>
        /// Seventh and last slot. ShowExpanderItem has no further slot, so at most six non-English
        /// languages can be shown at once.
        /// </summary>
        public bool IsSeventhExpanderShown
        {
            get
            {
                return this.isSeventhExpanderShown;
            }

            set
            {
                this.isSeventhExpanderShown = value;
                this.RaisePropertyChanged("IsSeventhExpanderShown");
                if (this.isSeventhExpanderShown)
                {
                    this.RaisePropertyChanged("SeventhExpanderLanguage");
                    this.AddNewLanguageInDataModel(this.SeventhExpanderSelectedItem);
                }
                else
                {
                    this.RemoveNewLanguageInDataModel(this.SeventhExpanderSelectedItem);
                    this.SeventhExpanderSelectedItem = null;
                }

                this.UpdateLanguagesExpander();
            }
        }

        /// <summary>
        /// Same behaviour as the other language lists: empty when hidden, free languages plus its
        /// own when shown, and the first entry auto-selected when nothing is chosen.
        /// </summary>
        public ObservableCollection<string> SeventhExpanderLanguage
        {
            get
            {
                if (!this.IsSeventhExpanderShown)
                {
                    return new ObservableCollection<string>();
                }

                string selectedItem = string.Empty;
                if (this.SeventhExpanderSelectedItem != null)
                {
                    selectedItem = this.SeventhExpanderSelectedItem;
                }

                ObservableCollection<string> languageList = this.GetExpanderLanguage(selectedItem);
                if (languageList == null || languageList.Count <= 0)
                {
                    throw new Exception("There is no language for the current expander.");
                }

                if (this.SeventhExpanderSelectedItem != null)
                {
                    return languageList;
                }

                this.SeventhExpanderSelectedIndex = this.DefaultSelectedIndex;
                this.SeventhExpanderSelectedItem = languageList[this.DefaultSelectedIndex];
                this.oldSeventhExpanderSelectedItem = this.SeventhExpanderSelectedItem;

                return languageList;
            }
        }

        public string SeventhExpanderSelectedItem
        {
            get
            {
                return this.seventhExpanderSelectedItem;
            }

            set
            {
                this.seventhExpanderSelectedItem = value;
                this.RaisePropertyChanged("SeventhExpanderSelectedItem");
            }
        }

        public int SeventhExpanderSelectedIndex
        {
            get
            {
                return this.seventhExpanderSelectedIndex;
            }

            set
            {
                this.seventhExpanderSelectedIndex = value;
                this.RaisePropertyChanged("SeventhExpanderSelectedIndex");
            }
        }

        /// <summary>
        /// Empty-key reads return "" through the exception handling in GetModuleDescription.
        /// </summary>
        public string ModuleSeventhDescription
        {
            get
            {
                string currentItem = string.Empty;
                if (this.seventhExpanderSelectedItem != null)
                {
                    currentItem = this.GetCurrentLanguageInfo(this.seventhExpanderSelectedItem);
                }

                return this.GetModuleDescription(currentItem);
            }

            set
            {
                string currentItem = string.Empty;
                if (this.seventhExpanderSelectedItem != null)
                {
                    currentItem = this.GetCurrentLanguageInfo(this.seventhExpanderSelectedItem);
                }

                if (!string.IsNullOrWhiteSpace(currentItem))
                {
                    this.SetModuleDescription(currentItem, value);
                }
            }
        }

        public string ModuleSeventhHelpFile
        {
            get
            {
                string currentItem = string.Empty;
                if (this.seventhExpanderSelectedItem != null)
                {
                    currentItem = this.GetCurrentLanguageInfo(this.seventhExpanderSelectedItem);
                }

                return this.GetModuleHelpFile(currentItem);
            }

            set
            {
                string currentItem = string.Empty;
                if (this.seventhExpanderSelectedItem != null)
                {
                    currentItem = this.GetCurrentLanguageInfo(this.seventhExpanderSelectedItem);
                }

                if (!string.IsNullOrWhiteSpace(currentItem))
                {
                    this.SetModuleHelpFile(currentItem, value);
                }
            }
        }

        /// <summary>
        /// Returns 0 before a model exists, which the DefaultConfiguration getter also guards
        /// against.
        /// </summary>
        public ushort MaximumLength
        {
            get
            {
                if (this.createdModuleInfo == null)
                {
                    return 0;
                }

                return this.createdModuleInfo.ConfigDataInfo.MaxNumOfConfigData;
            }

            set
            {
                // Re-checks the current configuration text against the new maximum before it is
                // stored, passing the new value explicitly. When the text is valid it is
                // re-encoded into bytes; when it is not, the flag blocks the Create button. The
                // new maximum is stored in both cases.
                if (string.IsNullOrWhiteSpace(Validator.ValidateConfigurationData(this.defaultConfigValue, value, this.GetCurrentRadix())))
                {
                    this.isDefaultConfigValid = true;
                    this.SetDefaultConfiguration(this.defaultConfigValue);
                }
                else
                {
                    this.isDefaultConfigValid = false;
                }

                this.createdModuleInfo.ConfigDataInfo.MaxNumOfConfigData = value;
                // Raising DefaultConfiguration makes the view re-read the text, which is
                // re-rendered from bytes when valid or returned as typed when not.
                this.RaisePropertyChanged("DefaultConfiguration");
                this.RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        public ObservableCollection<RadixDefinition> RadixList
        {
            get
            {
                return this.radixList;
            }
        }

        public bool IsConfigDataValid
        {
            get
            {
                return this.isDefaultConfigValid;
            }
        }

        /// <summary>
        /// The getter returns the user's choice, or the Hex entry's index (3) while no choice has
        /// been made. The setter changes only how the stored bytes are displayed: raising
        /// DefaultConfiguration re-renders the same bytes in the new radix.
        /// </summary>
        public int CurrentRadix
        {
            get
            {
                if (this.currentSelection != -1)
                {
                    return this.currentSelection;
                }

                foreach (RadixDefinition itemRadix in this.radixList)
                {
                    if (itemRadix.ItemValue == RadixEnumValue.Hex)
                    {
                        return itemRadix.ItemIndex;
                    }
                }

                // Reached only if radixList has no Hex entry, which InitRadixList always adds.
                throw new Exception("Cannot find the specific item.");
            }

            set
            {
                this.currentSelection = value;
                this.RaisePropertyChanged("DefaultConfiguration");
            }
        }

        /// <summary>
        /// When valid, the text is always produced from the stored bytes in the current radix and
        /// cached in defaultConfigValue. When invalid, the raw text is returned, so an incorrect
        /// entry stays visible for the user to fix.
        /// </summary>
        public string DefaultConfiguration
        {
            get
            {
                if (this.isDefaultConfigValid)
                {
                    string currentConfigurationData = (this.createdModuleInfo == null) ? string.Empty : this.GetCurrentDefaultConfiguration();
                    this.defaultConfigValue = currentConfigurationData;
                    return currentConfigurationData;
                }
                else
                {
                    return this.defaultConfigValue;
                }
            }

            // Only text that passes ValidateConfigurationData is encoded into DefConfigData, so
            // the stored bytes always come from the last valid entry. Validation runs against the
            // current MaximumLength and radix.
            set
            {
                this.defaultConfigValue = value;
                if (!string.IsNullOrWhiteSpace(Validator.ValidateConfigurationData(this.defaultConfigValue, this.MaximumLength, this.GetCurrentRadix())))
                {
                    this.isDefaultConfigValid = false;
                }
                else
                {
                    this.isDefaultConfigValid = true;
                    this.SetDefaultConfiguration(value);
                }

                this.RaisePropertyChanged("IsCreatedButtonEnable");
                this.RaisePropertyChanged("IsConfigDataValid");
            }
        }
        #endregion

        #region Method
        /// <summary>
        /// Does nothing when the new caption maps to the same LCID as the applied one. Otherwise
        /// the old LCID's description and help entries are replaced by empty ones under the new
        /// LCID, so any text entered for the old language is dropped. The applied and current
        /// selections are then updated and the other lists refreshed.
        /// </summary>
        public void UpdateSecondExpanderSelection(string newSelectedItem)
        {
            string oldLCIDInfo = this.GetCurrentLanguageInfo(this.oldSecondExpanderSelectedItem);
            string newLCIDInfo = this.GetCurrentLanguageInfo(newSelectedItem);
            if (string.Equals(oldLCIDInfo, newLCIDInfo, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            else
            {
                this.UpdateSelectionInExpander(oldLCIDInfo, newLCIDInfo);
            }

            this.oldSecondExpanderSelectedItem = newSelectedItem;
            this.SecondExpanderSelectedItem = newSelectedItem;
            this.UpdateLanguagesExpander();
        }

        /// <summary>
        /// Third-slot version of the language swap. The early return skips the refresh when the
        /// LCID has not changed.
        /// </summary>
        public void UpdateThirdExpanderSelection(string newSelectedItem)
        {
            string oldLCIDInfo = this.GetCurrentLanguageInfo(this.oldThirdExpanderSelectedItem);
            string newLCIDInfo = this.GetCurrentLanguageInfo(newSelectedItem);
            if (string.Equals(oldLCIDInfo, newLCIDInfo, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            else
            {
                this.UpdateSelectionInExpander(oldLCIDInfo, newLCIDInfo);
            }

            this.oldThirdExpanderSelectedItem = newSelectedItem;
            this.ThirdExpanderSelectedItem = newSelectedItem;
            this.UpdateLanguagesExpander();
        }

        /// <summary>
        /// Fourth-slot version. oldFourthExpanderSelectedItem is updated only after the model swap,
        /// so the swap removes the language that was previously applied.
        /// </summary>
        public void UpdateFourthExpanderSelection(string newSelectedItem)
        {
            string oldLCIDInfo = this.GetCurrentLanguageInfo(this.oldFourthExpanderSelectedItem);
            string newLCIDInfo = this.GetCurrentLanguageInfo(newSelectedItem);
            if (string.Equals(oldLCIDInfo, newLCIDInfo, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            else
            {
                this.UpdateSelectionInExpander(oldLCIDInfo, newLCIDInfo);
            }

            this.oldFourthExpanderSelectedItem = newSelectedItem;
            this.FourthExpanderSelectedItem = newSelectedItem;
            this.UpdateLanguagesExpander();
        }

        /// <summary>
        /// Fifth-slot version of the same swap logic.
        /// </summary>
        public void UpdateFifthExpanderSelection(string newSelectedItem)
        {
            string oldLCIDInfo = this.GetCurrentLanguageInfo(this.oldFifthExpanderSelectedItem);
            string newLCIDInfo = this.GetCurrentLanguageInfo(newSelectedItem);
            if (string.Equals(oldLCIDInfo, newLCIDInfo, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            else
            {
                this.UpdateSelectionInExpander(oldLCIDInfo, newLCIDInfo);
            }

            this.oldFifthExpanderSelectedItem = newSelectedItem;
            this.FifthExpanderSelectedItem = newSelectedItem;
            this.UpdateLanguagesExpander();
        }

        /// <summary>
        /// Sixth-slot version of the same swap logic.
        /// </summary>
        public void UpdateSixthExpanderSelection(string newSelectedItem)
        {
            string oldLCIDInfo = this.GetCurrentLanguageInfo(this.oldSixthExpanderSelectedItem);
            string newLCIDInfo = this.GetCurrentLanguageInfo(newSelectedItem);
            if (string.Equals(oldLCIDInfo, newLCIDInfo, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            else
            {
                this.UpdateSelectionInExpander(oldLCIDInfo, newLCIDInfo);
            }

            this.oldSixthExpanderSelectedItem = newSelectedItem;
            this.SixthExpanderSelectedItem = newSelectedItem;
            this.UpdateLanguagesExpander();
        }

        /// <summary>
        /// Seventh-slot version of the same swap logic.
        /// </summary>
        public void UpdateSeventhExpanderSelection(string newSelectedItem)
        {
            string oldLCIDInfo = this.GetCurrentLanguageInfo(this.oldSeventhExpanderSelectedItem);
            string newLCIDInfo = this.GetCurrentLanguageInfo(newSelectedItem);
            if (string.Equals(oldLCIDInfo, newLCIDInfo, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            else
            {
                this.UpdateSelectionInExpander(oldLCIDInfo, newLCIDInfo);
            }

            this.oldSeventhExpanderSelectedItem = newSelectedItem;
            this.SeventhExpanderSelectedItem = newSelectedItem;
            this.UpdateLanguagesExpander();
        }

        /// <summary>
        /// Encodes the text in the current radix into low/high byte pairs and replaces
        /// DefConfigData with a new list. A radix not matched by any case leaves the list empty, as
        /// does blank text.
        /// </summary>
        private void SetDefaultConfiguration(string currentConfiguration)
        {
            RadixEnumValue currentRadix = this.GetCurrentRadix();
            List<byte> resultConfigBytes = new List<byte>();

            switch (currentRadix)
            {
                case RadixEnumValue.Ascii:
                    resultConfigBytes.AddRange(this.GenerateDefaultConfigFormatStr(currentConfiguration, RadixEnumValue.Ascii));
                    break;
                case RadixEnumValue.Binary:
                    resultConfigBytes.AddRange(this.GenerateDefaultConfigFormatStr(currentConfiguration, RadixEnumValue.Binary));
                    break;
                case RadixEnumValue.Dec:
                    resultConfigBytes.AddRange(this.GenerateDefaultConfigFormatStr(currentConfiguration, RadixEnumValue.Dec));
                    break;
                case RadixEnumValue.Hex:
                    resultConfigBytes.AddRange(this.GenerateDefaultConfigFormatStr(currentConfiguration, RadixEnumValue.Hex));
                    break;
                default:
                    break;
            }

            this.createdModuleInfo.ConfigDataInfo.DefConfigData = new List<byte>(resultConfigBytes);
        }

        /// <summary>
        /// Remove existing LCIDInfo, and create the new one with the empty string description and help file.
        /// </summary>
        private void UpdateSelectionInExpander(string oldLCIDInfo, string newLCIDInfo)
        {
            // Removal comes first, so a language can be switched in one step. Any exception from
            // these steps is swallowed, and whichever steps already ran are kept.
            try
            {
                this.createdModuleInfo.ProductModuleDesciption.Remove(oldLCIDInfo);
                this.createdModuleInfo.HelpFileCollections.Remove(oldLCIDInfo);
                this.createdModuleInfo.ProductModuleDesciption.Add(new KeyValuePair<string, string>(newLCIDInfo, string.Empty));
                this.createdModuleInfo.HelpFileCollections.Add(new KeyValuePair<string, string>(newLCIDInfo, string.Empty));
            }
            catch (Exception)
            {
                /* if there is no specific LCID, it may throw the exception. Do nothing here. */
            }
        }

        /// <summary>
        /// Nothing happens for a blank caption or one missing from the language map. Description
        /// and help entries are added together, with empty values, and only when the description
        /// key is absent, so an entry set up by ShowExpanderItem in edit mode keeps its loaded
        /// text.
        /// </summary>
        private void AddNewLanguageInDataModel(string currentSelectedLanguage)
        {
            if (string.IsNullOrWhiteSpace(currentSelectedLanguage))
            {
                return;
            }

            string LCIDInfo = this.GetCurrentLanguageInfo(currentSelectedLanguage);
            if (string.IsNullOrWhiteSpace(LCIDInfo))
            {
                return;
            }

            if (!this.createdModuleInfo.ProductModuleDesciption.ContainsKey(LCIDInfo))
            {
                this.createdModuleInfo.ProductModuleDesciption.Add(new KeyValuePair<string, string>(LCIDInfo, string.Empty));
                this.createdModuleInfo.HelpFileCollections.Add(new KeyValuePair<string, string>(LCIDInfo, string.Empty));
            }

            this.RaisePropertyChanged("IsAddLanguageBtnEnabled");
        }

        /// <summary>
        /// Removes both of the language's entries. A blank or unknown caption leaves the model
        /// untouched. The add button state is refreshed because the entry count may have dropped
        /// below seven.
        /// </summary>
        private void RemoveNewLanguageInDataModel(string currentSelectedLanguage)
        {
            if (string.IsNullOrWhiteSpace(currentSelectedLanguage))
            {
                return;
            }

            string LCIDInfo = this.GetCurrentLanguageInfo(currentSelectedLanguage);
            if (string.IsNullOrWhiteSpace(LCIDInfo))
            {
                return;
            }

            this.createdModuleInfo.ProductModuleDesciption.Remove(LCIDInfo);
            this.createdModuleInfo.HelpFileCollections.Remove(LCIDInfo);

            this.RaisePropertyChanged("IsAddLanguageBtnEnabled");
        }

        /// <summary>
        /// Reverse lookup from a displayed caption to its LCID key, ignoring case. It returns ""
        /// for null or unknown captions, which callers treat as no language.
        /// </summary>
        private string GetCurrentLanguageInfo(string currentSelectedLanguage)
        {
            foreach (KeyValuePair<string, string> item in this.LCIDLanguageMapDictionary)
            {
                if (string.Equals(item.Value, currentSelectedLanguage, StringComparison.OrdinalIgnoreCase))
                {
                    return item.Key;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds the choices for one expander: every mapped language with no description entry
        /// yet, plus the expander's own current language. For example, with English and French in
        /// the model and this expander showing French, the list holds French and the five unused
        /// languages, while English is left out. Items appear in the order the map enumerates.
        /// </summary>
        private ObservableCollection<string> GetExpanderLanguage(string currentExpanderItem)
        {
            ObservableCollection<string> expanderLanguage = new ObservableCollection<string>();
            foreach (KeyValuePair<string, string> item in this.LCIDLanguageMapDictionary)
            {
                if (!this.createdModuleInfo.ProductModuleDesciption.ContainsKey(item.Key))
                {
                    expanderLanguage.Add(item.Value);
                }
                else if (!string.IsNullOrWhiteSpace(currentExpanderItem) && string.Equals(item.Value, currentExpanderItem))
                {
                    expanderLanguage.Add(currentExpanderItem);
                }
            }

            return expanderLanguage;
        }

        /// <summary>
        /// In edit mode the supplied model is kept and only the button mode is set. In create mode
        /// a fully populated default model is built, so no property getter meets a null sub-object.
        /// </summary>
        private void InitializeModuleDataModel()
        {
            if (this.createdModuleInfo != null)
            {
                this.isCreateBtnShown = false;
                return;
            }

            this.isCreateBtnShown = true;
            this.createdModuleInfo = new UPModuleProfileDataModel()
            {
                ProfileRevision = this.ProfileDefaultRevision,
                VendorID = this.VendorIDDefaultValue,
                VendorName = this.VendorNameDefaultValue,
                CatalogName = this.CatalogNameDefaultValue,
                ProductCode = this.ProductCodeDefaultValue,
                ProductType = (ushort)this.ProductTypeDefaultValue,
                ChannelInfo = new ModuleChannel()
                {
                    NumOfInputs = this.NumofInputsDefaultValue,
                    NumOfOutputs = this.NumofOutputsDefaultValue
                },
                ConfigDataInfo = new ModuleConfigData()
                {
                    DefConfigData = new List<byte>(),
                    MaxNumOfConfigData = this.MaxNumOfConfigDataDefaultValue
                },
                HelpFileCollections = new Dictionary<string, string>(),
                ImageResourceInfo = new ModuleImageResources()
                {
                    ModuleImageName = this.ModuleImageDefaultName,
                    ModuleIconName = this.ModuleIconDefaultName
                },
                ModuleRevision = this.ModuleRevisionDefaultValue,
                MinFWOSVersion = this.MinFWOSVersionDefaultValue,
                ModuleProfilePath = this.ModuleProfilePathDefaultValue,
                ProductModuleDesciption = new Dictionary<string, string>()
            };

            // The empty English entries ensure that the English description and help fields always
            // have a key, and that IsModuleProfileDescriptionValid reports English until it is
            // filled in.
            this.createdModuleInfo.ProductModuleDesciption.Add(new KeyValuePair<string, string>(ModuleProfileToolConstants.EnglishLCID, string.Empty));
            this.createdModuleInfo.HelpFileCollections.Add(new KeyValuePair<string, string>(ModuleProfileToolConstants.EnglishLCID, string.Empty));
        }

        /// <summary>
        /// Seeds the revision fields from the model's stored revision through Convert.ToUInt16. Any
        /// conversion failure is turned into a general exception, so a profile whose revision
        /// cannot be converted stops the dialog from being built.
        /// </summary>
        private void InitializeVariables()
        {
            try
            {
                this.majorRevisionDefaultValue = Convert.ToUInt16(this.createdModuleInfo.GetModuleMajorRevision());
                this.minorRevisionDefaultValue = Convert.ToUInt16(this.createdModuleInfo.GetModuleMinorRevision());
            }
            catch (Exception)
            {
                throw new Exception("There is fatal error in the module profile.");
            }
        }

        /// <summary>
        /// Each ItemIndex is the combo box position and each ItemValue is the stored product type.
        /// SelectedProductType translates between the two.
        /// </summary>
        private void InitializeProductTypeList()
        {
            this.productTypeList = new ObservableCollection<ProductTypeItemDefinition>()
            {
                new ProductTypeItemDefinition(0, ProductTypeDefinition.AnalogModule, ModuleProfileTool.Globalization.ModuleProfileTool.ProductTypeAnalogModuleCaption),
                new ProductTypeItemDefinition(1, ProductTypeDefinition.CommModule, ModuleProfileTool.Globalization.ModuleProfileTool.ProductTypeCommModuleCaption),
                new ProductTypeItemDefinition(2, ProductTypeDefinition.DigitalModule, ModuleProfileTool.Globalization.ModuleProfileTool.ProductTypeDigitalModuleCaption),
                new ProductTypeItemDefinition(3, ProductTypeDefinition.SpecialtyModule, ModuleProfileTool.Globalization.ModuleProfileTool.ProductTypeSpecialtyModuleCaption)
            };
        }

        /// <summary>
        /// Deserializes the SeriesDefinition resource string with XmlSerializer. Exceptions from
        /// deserialization propagate out of the constructor.
        /// </summary>
        private void InitializeSeriesDefinition()
        {
            XmlSerializer importModuleProfilexml = new XmlSerializer(typeof(SeriesDefinition));
            StringReader importXmlStringReader = new StringReader(ModuleProfileTool.Properties.Resources.SeriesDefinition);
            object readObj = importModuleProfilexml.Deserialize(importXmlStringReader);
            this.seriesDefinition = (SeriesDefinition)readObj;

            importXmlStringReader.Close();
        }

        /// <summary>
        /// The index is the combo position and the value selects the conversion. Hex, at index 3,
        /// is both the initial display radix and the fallback in GetCurrentRadix.
        /// </summary>
        private void InitRadixList()
        {
            this.radixList = new ObservableCollection<RadixDefinition>()
            {
                new RadixDefinition(0, RadixEnumValue.Ascii, ModuleProfileTool.Globalization.ModuleProfileTool.RadixASCIIValueCaption),
                new RadixDefinition(1, RadixEnumValue.Binary, ModuleProfileTool.Globalization.ModuleProfileTool.RadixBinaryValueCaption),
                new RadixDefinition(2, RadixEnumValue.Dec, ModuleProfileTool.Globalization.ModuleProfileTool.RadixDecValueCaption),
                new RadixDefinition(3, RadixEnumValue.Hex, ModuleProfileTool.Globalization.ModuleProfileTool.RadixHexValueCaption)
            };
        }

        /// <summary>
        /// Returns "" when the collection is null or empty, or when the key lookup throws, for
        /// example because the LCID is missing. Callers can therefore bind to any LCID without
        /// checking first.
        /// </summary>
        private string GetModuleDescription(string currentLCID)
        {
            if (this.createdModuleInfo.ProductModuleDesciption == null || this.createdModuleInfo.ProductModuleDesciption.Count == 0)
            {
                return string.Empty;
            }

            try
            {
                return this.createdModuleInfo.ProductModuleDesciption[currentLCID];
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Insert-or-update: an existing key is overwritten, and a missing key is added with the
        /// given text.
        /// </summary>
        private void SetModuleDescription(string currentLCID, string moduleDescription)
        {
            if (this.createdModuleInfo.ProductModuleDesciption.ContainsKey(currentLCID))
            {
                this.createdModuleInfo.ProductModuleDesciption[currentLCID] = moduleDescription;
            }
            else
            {
                this.createdModuleInfo.ProductModuleDesciption.Add(new KeyValuePair<string, string>(currentLCID, moduleDescription));
            }
        }

        /// <summary>
        /// Same lookup rules as GetModuleDescription, applied to HelpFileCollections.
        /// </summary>
        private string GetModuleHelpFile(string currentLCID)
        {
            if (this.createdModuleInfo.HelpFileCollections == null || this.createdModuleInfo.HelpFileCollections.Count == 0)
            {
                return string.Empty;
            }

            try
            {
                return this.createdModuleInfo.HelpFileCollections[currentLCID];
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Insert-or-update on HelpFileCollections, mirroring SetModuleDescription.
        /// </summary>
        private void SetModuleHelpFile(string currentLCID, string moduleHelpFile)
        {
            if (this.createdModuleInfo.HelpFileCollections.ContainsKey(currentLCID))
            {
                this.createdModuleInfo.HelpFileCollections[currentLCID] = moduleHelpFile;
            }
            else
            {
                this.createdModuleInfo.HelpFileCollections.Add(new KeyValuePair<string, string>(currentLCID, moduleHelpFile));
            }
        }

        /// <summary>
        /// Notifies the language lists of visible expanders only, since hidden ones return an empty
        /// list anyway. Each notification makes the view re-run that getter, which may also
        /// auto-select a default language.
        /// </summary>
        private void UpdateLanguagesExpander()
        {
            if (this.isSecondExpanderShown)
            {
                this.RaisePropertyChanged("SecondExpanderLanguage");
            }

            if (this.isThirdExpanderShown)
            {
                this.RaisePropertyChanged("ThirdExpanderLanguage");
            }

            if (this.isFourthExpanderShown)
            {
                this.RaisePropertyChanged("FourthExpanderLanguage");
            }

            if (this.isFifthExpanderShown)
            {
                this.RaisePropertyChanged("FifthExpanderLanguage");
            }

            if (this.isSixthExpanderShown)
            {
                this.RaisePropertyChanged("SixthExpanderLanguage");
            }

            if (this.isSeventhExpanderShown)
            {
                this.RaisePropertyChanged("SeventhExpanderLanguage");
            }
        }

        /// <summary>
        /// Dispatches on the current radix to one of the four renderers. A radix matched by no case
        /// yields "".
        /// </summary>
        private string GetCurrentDefaultConfiguration()
        {
            string defConfig = string.Empty;
            List<byte> totalByte = this.createdModuleInfo.ConfigDataInfo.DefConfigData;
            switch (this.GetCurrentRadix())
            {
                case RadixEnumValue.Ascii:
                    return this.GetDefaultConfigASCIIFormat(totalByte);
                case RadixEnumValue.Binary:
                    return this.GetDefaultConfigBinaryFormat(totalByte);
                case RadixEnumValue.Dec:
                    return this.GetDefaultConfigDecFormat(totalByte);
                case RadixEnumValue.Hex:
                    return this.GetDefaultConfigHexFormat(totalByte);
                default:
                    break;
            }

            return defConfig;
        }

        /// <summary>
        /// Maps the CurrentRadix index to its enum value and falls back to Hex when no item
        /// matches. For example, index 2 gives Dec.
        /// </summary>
        private RadixEnumValue GetCurrentRadix()
        {
            foreach (RadixDefinition radixItem in this.radixList)
            {
                if (radixItem.ItemIndex == this.CurrentRadix)
                {
                    return radixItem.ItemValue;
                }
            }

            return RadixEnumValue.Hex;
        }

        /// <summary>
        /// Walks the bytes two at a time and rebuilds each little-endian 16-bit value; a trailing
        /// odd byte is used on its own. Each value is converted from decimal to ASCII by
        /// NumSystemConverter, and the results are joined with no separator, unlike the other three
        /// formats.
        /// </summary>
        private string GetDefaultConfigASCIIFormat(List<byte> configData)
        {
            string returnString = string.Empty;
            for (int byteIndex = 0; byteIndex < configData.Count; byteIndex += 2)
            {
                int intValue = configData[byteIndex];
                if (byteIndex + 1 < configData.Count)
                {
                    // Combines high and low bytes; for example, bytes 44 and 1 give 1 * 256 + 44 =
                    // 300.
                    intValue = ((configData[byteIndex + 1]) * ByteToIntUnit) + configData[byteIndex];
                }

                string convertRes = NumSystemConverter.Convert(intValue.ToString(), RadixEnumValue.Dec, RadixEnumValue.Ascii);
                returnString += convertRes;
            }

            return returnString;
        }

        /// <summary>
        /// Turns display text back into bytes. Text in any radix other than Dec is first converted
        /// to a comma-separated decimal string, then each value is parsed as ushort and stored low
        /// byte first. For example, Dec text "300, 5" becomes 44, 1, 5, 0.
        /// </summary>
        private List<byte> GenerateDefaultConfigFormatStr(string configData, RadixEnumValue oldRadixEnumValue)
        {
            List<byte> result = new List<byte>();
            if (string.IsNullOrWhiteSpace(configData))
            {
                return result;
            }

            string configDataDecFormat = configData;
            if (oldRadixEnumValue != RadixEnumValue.Dec)
            {
                configDataDecFormat = NumSystemConverter.Convert(configData, oldRadixEnumValue, RadixEnumValue.Dec);
            }

            // The converter may return blank text, which then yields no bytes rather than a parse
            // attempt.
            if (string.IsNullOrWhiteSpace(configDataDecFormat))
            {
                return result;
            }

            string[] splitStr = configDataDecFormat.Split(new char[] { ',' });
            foreach (string str in splitStr)
            {
                // Values that are not numbers or fall outside 0 to 65535 make Convert.ToUInt16
                // throw. Both callers run ValidateConfigurationData before reaching this point.
                ushort currentIntValue = Convert.ToUInt16(str);
                byte lowerByet = (byte)(currentIntValue % ByteToIntUnit);
                result.Add(lowerByet);
                byte higherByte = (byte)(currentIntValue / ByteToIntUnit);
                result.Add(higherByte);
            }

            return result;
        }

        /// <summary>
        /// Same byte pairing as the ASCII renderer, but each value is converted to binary and the
        /// values are joined with ", ". Blank conversions are skipped so no empty items appear.
        /// </summary>
        private string GetDefaultConfigBinaryFormat(List<byte> configData)
        {
            string returnString = string.Empty;
            for (int byteIndex = 0; byteIndex < configData.Count; byteIndex += 2)
            {
                int intValue = configData[byteIndex];
                if (byteIndex + 1 < configData.Count)
                {
                    intValue = ((configData[byteIndex + 1]) * ByteToIntUnit) + configData[byteIndex];
                }

                string convertRes = NumSystemConverter.Convert(intValue.ToString(), RadixEnumValue.Dec, RadixEnumValue.Binary);

                if (!string.IsNullOrWhiteSpace(convertRes))
                {
                    if (string.IsNullOrWhiteSpace(returnString))
                    {
                        returnString += convertRes;
                    }
                    else
                    {
                        returnString += ", " + convertRes;
                    }
                }
            }

            return returnString;
        }

        /// <summary>
        /// Needs no converter: each byte pair is printed as a decimal number. For example, bytes
        /// 44, 1, 5 give "300, 5", with the odd last byte standing alone.
        /// </summary>
        private string GetDefaultConfigDecFormat(List<byte> configData)
        {
            string returnString = string.Empty;
            for (int byteIndex = 0; byteIndex < configData.Count; byteIndex += 2)
            {
                string convertRes = configData[byteIndex].ToString();
                if (byteIndex + 1 < configData.Count)
                {
                    convertRes = (((configData[byteIndex + 1]) * ByteToIntUnit) + configData[byteIndex]).ToString();
                }

                if (!string.IsNullOrWhiteSpace(convertRes))
                {
                    if (string.IsNullOrWhiteSpace(returnString))
                    {
                        returnString += convertRes;
                    }
                    else
                    {
                        returnString += ", " + convertRes;
                    }
                }
            }

            return returnString;
        }

        /// <summary>
        /// Same pairing and ", " joining as the other list renderers, with each value converted to
        /// hex text by NumSystemConverter.
        /// </summary>
        private string GetDefaultConfigHexFormat(List<byte> configData)
        {
            string returnString = string.Empty;
            for (int byteIndex = 0; byteIndex < configData.Count; byteIndex += 2)
            {
                int intValue = configData[byteIndex];
                if (byteIndex + 1 < configData.Count)
                {
                    intValue = ((configData[byteIndex + 1]) * ByteToIntUnit) + configData[byteIndex];
                }

                string convertRes = NumSystemConverter.Convert(intValue.ToString(), RadixEnumValue.Dec, RadixEnumValue.Hex);

                if (!string.IsNullOrWhiteSpace(convertRes))
                {
                    if (string.IsNullOrWhiteSpace(returnString))
                    {
                        returnString += convertRes;
                    }
                    else
                    {
                        returnString += ", " + convertRes;
                    }
                }
            }

            return returnString;
        }

        /// <summary>
        /// Returns the error text for one bound property name, blank when valid; names not listed
        /// have no rule. Channel fields are checked against their own range whatever the module
        /// kind. The DefaultConfiguration case reads that getter, which may re-render and cache the
        /// text.
        /// </summary>
        protected override string GetValidationError(string propertyName)
        {
            string error = string.Empty;
            switch (propertyName)
            {
                case "PhysicalId":
                    error = Validator.ValidatePhysicalID(this.PhysicalId, this.SelectedProductType, this.VendorId);
                    break;

                case "VendorId":
                    error = Validator.ValidateVendorID(this.VendorId);
                    break;

                case "ProfileRevision":
                    error = Validator.ValidateProfileRevision(this.ProfileRevision);
                    break;

                case "VendorName":
                    error = Validator.ValidateVendorName(this.VendorName);
                    break;

                case "CatalogName":
                    error = Validator.ValidateCatalogName(this.CatalogName);
                    break;

                case "MajorRevision":
                    error = Validator.ValidateUPMajorRevision(this.MajorRevision);
                    break;

                case "MinorRevision":
                    error = Validator.ValidateUPMinorRevision(this.MinorRevision);
                    break;

                case "MinimumFWOSVersion":
                    error = Validator.ValidateMinimumFwosVersionForUpm(this.MinimumFWOSVersion);
                    break;

                case "InputWords":
                    if (!Validator.ValidateAnalogModuleChannels(this.InputWords))
                    {
                        error = string.Format(ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorInputWordsErrorToolTip,
                        ModuleProfileToolConstants.MinAnalogModuleChannel, ModuleProfileToolConstants.MaxAnalogModuleChannel);
                    }

                    break;

                case "OutputWords":
                    if (!Validator.ValidateAnalogModuleChannels(this.OutputWords))
                    {
                        error = string.Format(ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorOutputWordsErrorToolTip,
                        ModuleProfileToolConstants.MinAnalogModuleChannel, ModuleProfileToolConstants.MaxAnalogModuleChannel);
                    }

                    break;

                case "InputBits":
                    if (!Validator.ValidateDigitalModuleChannels(this.InputBits))
                    {
                        error = string.Format(ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorInputBitsErrorToolTip,
                        ModuleProfileToolConstants.MinDigitalModuleChannel, ModuleProfileToolConstants.MaxDigitalModuleChannel);
                    }

                    break;

                case "OutputBits":
                    if (!Validator.ValidateDigitalModuleChannels(this.OutputBits))
                    {
                        error = string.Format(ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorOutputBitsErrorToolTip,
                        ModuleProfileToolConstants.MinDigitalModuleChannel, ModuleProfileToolConstants.MaxDigitalModuleChannel);
                    }

                    break;

                case "ImageFullPath":
                    error = Validator.ValidateImageFullPath(this.ImageFullPath, Validator.ModuleType.PluginModule);
                    break;

                case "IconFullPath":
                    error = Validator.ValidateIconFullPath(this.IconFullPath, Validator.ModuleType.PluginModule);
                    break;

                case "MaximumLength":
                    error = Validator.ValidateMaximumLength(this.MaximumLength);
                    break;

                case "DefaultConfiguration":
                    error = Validator.ValidateConfigurationData(this.DefaultConfiguration, this.MaximumLength, this.GetCurrentRadix());
                    break;

                default:
                    break;
            }

            return error;
        }

        /// <summary>
        /// Fills the first hidden expander with the given caption. The selection and the applied
        /// selection are set before the shown flag, so the language getter keeps this caption
        /// instead of choosing a default, and AddNewLanguageInDataModel finds the existing entry
        /// and leaves it alone. When all six slots are shown, the caption is ignored.
        /// </summary>
        private void ShowExpanderItem(string item)
        {
            if (!this.IsSecondExpanderShown)
            {
                this.SecondExpanderSelectedItem = item;
                this.oldSecondExpanderSelectedItem = item;
                this.IsSecondExpanderShown = true;
                return;
            }

            if (!this.IsThirdExpanderShown)
            {
                this.ThirdExpanderSelectedItem = item;
                this.oldThirdExpanderSelectedItem = item;
                this.IsThirdExpanderShown = true;
                return;
            }

            if (!this.IsFourthExpanderShown)
            {
                this.FourthExpanderSelectedItem = item;
                this.oldFourthExpanderSelectedItem = item;
                this.IsFourthExpanderShown = true;
                return;
            }

            if (!this.IsFifthExpanderShown)
            {
                this.FifthExpanderSelectedItem = item;
                this.oldFifthExpanderSelectedItem = item;
                this.IsFifthExpanderShown = true;
                return;
            }

            if (!this.IsSixthExpanderShown)
            {
                this.SixthExpanderSelectedItem = item;
                this.oldSixthExpanderSelectedItem = item;
                this.IsSixthExpanderShown = true;
                return;
            }

            if (!this.IsSeventhExpanderShown)
            {
                this.SeventhExpanderSelectedItem = item;
                this.oldSeventhExpanderSelectedItem = item;
                this.IsSeventhExpanderShown = true;
                return;
            }
        }

        /// <summary>
        /// Builds the profile folder name as "VendorName CatalogName_" followed by the product
        /// code, product type and major revision with no separators. For example, "Vend", "IO8",
        /// 12, 10 and major "1" give "Vend IO8_12101".
        /// </summary>
        private string GetModuleFolderName()
        {
            string majorRevision = this.createdModuleInfo.GetModuleMajorRevision();

            return string.Format("{0} {1}_{2}{3}{4}",
                this.createdModuleInfo.VendorName,
                this.createdModuleInfo.CatalogName,
                this.createdModuleInfo.ProductCode,
                this.createdModuleInfo.ProductType,
                majorRevision);
        }

        /// <summary>
        /// Resolves the module install folder through RegistryOperator and creates a new profile
        /// folder under it. moduleProfilePath is assigned before the existence check, so the caller
        /// knows the path even when ModuleExist or CanNotCreateFolder is returned.
        /// </summary>
        private CreateProfileResult GenerateModulePath(ref string moduleProfilePath)
        {
            string generalModuleInstallPath = RegistryOperator.GetGenericModuleInstalledPath();
            if (string.IsNullOrWhiteSpace(generalModuleInstallPath))
            {
                return CreateProfileResult.NoCCWPath;
            }

            string moduleFolderName = this.GetModuleFolderName();
            if (string.IsNullOrWhiteSpace(moduleFolderName))
            {
                return CreateProfileResult.ModuleInfoError;
            }

            moduleProfilePath = Path.Combine(generalModuleInstallPath, moduleFolderName);
            // An existing folder is reported as ModuleExist without being touched, and
            // CreateModuleProfile does not delete it in that case.
            if (Directory.Exists(moduleProfilePath))
            {
                return CreateProfileResult.ModuleExist;
            }

            try
            {
                Directory.CreateDirectory(moduleProfilePath);
            }
            catch (Exception)
            {
                return CreateProfileResult.CanNotCreateFolder;
            }

            return CreateProfileResult.Succeed;
        }

        /// <summary>
        /// Saves in a fixed order and stops at the first failure: images, then help files, then the
        /// template. The template comes last because it is written from the model after the earlier
        /// steps have cut the file paths down to bare names.
        /// </summary>
        private CreateProfileResult SaveModuleProfileInfo(string destinationPath, string fileName)
        {
            CreateProfileResult saveHelpFileResult = this.DealWithModuleImage(destinationPath);
            if (saveHelpFileResult != CreateProfileResult.Succeed)
            {
                return saveHelpFileResult;
            }

            saveHelpFileResult = this.DealWithModuleHelp(destinationPath);
            if (saveHelpFileResult != CreateProfileResult.Succeed)
            {
                return saveHelpFileResult;
            }

            return this.DealWithModuleTemplate(destinationPath, fileName);
        }

        /// <summary>
        /// A null collection is replaced with an empty one, and an empty one needs no work. The
        /// loop runs over a copy because it writes back into the same dictionary, which cannot be
        /// changed while it is being enumerated. Blank values are normalized to "".
        /// </summary>
        private CreateProfileResult DealWithModuleHelp(string destinationPath)
        {
            if (this.createdModuleInfo.HelpFileCollections == null)
            {
                this.createdModuleInfo.HelpFileCollections = new Dictionary<string, string>();
            }

            if (!this.createdModuleInfo.HelpFileCollections.Any())
            {
                return CreateProfileResult.Succeed;
            }

            foreach (KeyValuePair<string, string> helpFileItem in new Dictionary<string, string>(this.createdModuleInfo.HelpFileCollections))
            {
                if (string.IsNullOrWhiteSpace(helpFileItem.Value))
                {
                    this.createdModuleInfo.HelpFileCollections[helpFileItem.Key] = string.Empty;
                }
                else
                {
                    // Only new or changed help files are copied into the folder. In every case the
                    // stored value becomes the bare file name, so the saved XML refers to the file
                    // relative to the profile folder.
                    if (this.IsHelpFileChanged(helpFileItem))
                    {
                        var saveHelpFileResult = this.SaveCustomizedFile(destinationPath, helpFileItem.Value);
                        if (saveHelpFileResult != CreateProfileResult.Succeed)
                        {
                            return saveHelpFileResult;
                        }
                    }

                    this.createdModuleInfo.HelpFileCollections[helpFileItem.Key] = Path.GetFileName(helpFileItem.Value);
                }
            }

            return CreateProfileResult.Succeed;
        }

        /// <summary>
        /// Decides whether a help file must be copied again. In create mode every file is new; in
        /// edit mode a new LCID or a different path (ignoring case) counts as changed.
        /// </summary>
        private bool IsHelpFileChanged(KeyValuePair<string, string> helpFileItem)
        {
            if (this.preEditModuleProfileData == null)
            {
                return true;
            }

            if (!this.preEditModuleProfileData.HelpFileCollections.ContainsKey(helpFileItem.Key))
            {
                return true;
            }

            return !string.Equals(helpFileItem.Value, this.preEditModuleProfileData.HelpFileCollections[helpFileItem.Key], StringComparison.OrdinalIgnoreCase);
        }

        private CreateProfileResult DealWithModuleTemplate(string destinationPath, string fileName)
        {
            // In edit mode fileName is the existing profile file. Deleting it first means that
            // when the catalog name has changed, the old XML is not left beside the newly named
            // one.
            string destinationModuleFile = Path.Combine(destinationPath, fileName);

            /* delete module template which is the same with fileName */
            if (File.Exists(destinationModuleFile))
            {
                try
                {
                    File.Delete(destinationModuleFile);
                }
                catch (Exception)
                {
                    return CreateProfileResult.CopyFileFailed;
                }
            }

            /* use the catalog name as the template file name */
            fileName = this.createdModuleInfo.CatalogName + ".xml";
            destinationModuleFile = Path.Combine(destinationPath, fileName);

            // The bundled template is copied first, and the parser then writes the model's values
            // into that copy.
            CreateProfileResult saveResult = this.SaveModuleTemplateFile(destinationModuleFile);
            if (saveResult != CreateProfileResult.Succeed)
            {
                return saveResult;
            }

            // save the module information in module profile
            ModuleProfileXMLParser moduleProfileXmlInfo = new ModuleProfileXMLParser();
            return moduleProfileXmlInfo.SaveValueToXMLFile(this.createdModuleInfo, destinationModuleFile);
        }

        /// <summary>
        /// Always true in create mode. In edit mode the chosen image path is compared with the
        /// baseline, ignoring case, to decide whether the file must be copied again.
        /// </summary>
        private bool IsModuleImageChanged()
        {
            if (this.preEditModuleProfileData == null)
            {
                return true;
            }

            return !string.Equals(this.preEditModuleProfileData.ImageResourceInfo.ModuleImageName, this.createdModuleInfo.ImageResourceInfo.ModuleImageName, StringComparison.OrdinalIgnoreCase);
        }

        private bool IsModuleIconChanged()
        {
            if (this.preEditModuleProfileData == null)
            {
                return true;
            }

            return !string.Equals(this.preEditModuleProfileData.ImageResourceInfo.ModuleIconName, this.createdModuleInfo.ImageResourceInfo.ModuleIconName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The icon is handled before the image, and each fails fast. A blank name copies the
        /// bundled default and records its file name. Otherwise the user's file is copied only if
        /// it changed, and the stored value is cut down to the bare file name so the saved XML
        /// refers to it relative to the profile folder.
        /// </summary>
        private CreateProfileResult DealWithModuleImage(string destinationPath)
        {
            if (string.IsNullOrWhiteSpace(this.createdModuleInfo.ImageResourceInfo.ModuleIconName))
            {
                var saveResult = this.SaveDefaultIconImage(destinationPath);
                if (saveResult == CreateProfileResult.Succeed)
                {
                    this.createdModuleInfo.ImageResourceInfo.ModuleIconName = "DefaultPluginIcon.png";
                }
                else
                {
                    return saveResult;
                }
            }
            else
            {
                CreateProfileResult saveIconResult = CreateProfileResult.Succeed;
                if (this.IsModuleIconChanged())
                {
                    saveIconResult = this.SaveCustomizedFile(destinationPath, this.createdModuleInfo.ImageResourceInfo.ModuleIconName);
                }

                if (saveIconResult == CreateProfileResult.Succeed)
                {
                    this.createdModuleInfo.ImageResourceInfo.ModuleIconName = Path.GetFileName(this.createdModuleInfo.ImageResourceInfo.ModuleIconName);
                }
                else
                {
                    return saveIconResult;
                }
            }

            // The image follows the same rules as the icon, using the bundled default plug-in
            // image when no image was chosen.
            if (string.IsNullOrWhiteSpace(this.createdModuleInfo.ImageResourceInfo.ModuleImageName))
            {
                var saveResult = this.SaveDefaultModuleImage(destinationPath);
                if (saveResult == CreateProfileResult.Succeed)
                {
                    this.createdModuleInfo.ImageResourceInfo.ModuleImageName = "DefaultPluginImage.png";
                }
                else
                {
                    return saveResult;
                }
            }
            else
            {
                CreateProfileResult saveImageResult = CreateProfileResult.Succeed;
                if (this.IsModuleImageChanged())
                {
                    saveImageResult = this.SaveCustomizedFile(destinationPath, this.createdModuleInfo.ImageResourceInfo.ModuleImageName);
                }

                if (saveImageResult == CreateProfileResult.Succeed)
                {
                    this.createdModuleInfo.ImageResourceInfo.ModuleImageName = Path.GetFileName(this.createdModuleInfo.ImageResourceInfo.ModuleImageName);
                }
                else
                {
                    return saveImageResult;
                }
            }

            return CreateProfileResult.Succeed;
        }

        /// <summary>
        /// Copies the bundled default icon from the application's Resource folder, overwriting any
        /// earlier copy. Any exception becomes CopyFileFailed.
        /// </summary>
        private CreateProfileResult SaveDefaultIconImage(string destPath)
        {
            string destInfoIconFileName = Path.Combine(destPath, "DefaultPluginIcon.png");
            string defaultInfoIconFilename = System.AppDomain.CurrentDomain.BaseDirectory + "Resource\\DefaultPluginIcon.png";

            try
            {
                File.Copy(defaultInfoIconFilename, destInfoIconFileName, true);
            }
            catch (Exception)
            {
                return CreateProfileResult.CopyFileFailed;
            }

            return CreateProfileResult.Succeed;
        }

        /// <summary>
        /// Copies the bundled template to the target file name, overwriting, and reports any
        /// exception as CopyFileFailed.
        /// </summary>
        private CreateProfileResult SaveModuleTemplateFile(string destinationModuleFile)
        {
            string toolSrcFilePath = System.AppDomain.CurrentDomain.BaseDirectory + "\\Resource\\GenericProfileTemplate.xml";

            try
            {
                File.Copy(toolSrcFilePath, destinationModuleFile, true);
            }
            catch (Exception)
            {
                return CreateProfileResult.CopyFileFailed;
            }

            return CreateProfileResult.Succeed;
        }

        /// <summary>
        /// The copy keeps the source's file name and overwrites a file of the same name in the
        /// profile folder.
        /// </summary>
        private CreateProfileResult SaveCustomizedFile(string destPath, string sourcePath)
        {
            string destFilePath = Path.Combine(destPath, Path.GetFileName(sourcePath));

            try
            {
                File.Copy(sourcePath, destFilePath, true);
            }
            catch (Exception)
            {
                return CreateProfileResult.CopyFileFailed;
            }

            return CreateProfileResult.Succeed;
        }

        /// <summary>
        /// Copies the bundled default module image into the profile folder, overwriting.
        /// </summary>
        private CreateProfileResult SaveDefaultModuleImage(string destPath)
        {
            string destImageFilePath = Path.Combine(destPath, "DefaultPluginImage.png");
            string defaultImageFilePath = System.AppDomain.CurrentDomain.BaseDirectory + "\\Resource\\DefaultPluginImage.png";

            try
            {
                File.Copy(defaultImageFilePath, destImageFilePath, true);
            }
            catch (Exception)
            {
                return CreateProfileResult.CopyFileFailed;
            }

            return CreateProfileResult.Succeed;
        }

        /// <summary>
        /// A missing folder counts as deleted. Otherwise the folder is removed recursively, and
        /// false is returned only when deletion throws.
        /// </summary>
        private bool DeleteSpecificDirectory(string moduleProfileDirectory)
        {
            if (!Directory.Exists(moduleProfileDirectory))
            {
                return true;
            }
            else
            {
                try
                {
                    Directory.Delete(moduleProfileDirectory, true);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// In create mode, hands the saved model, with absolute paths, to the main window's module
        /// list.
        /// </summary>
        private void UpdateMainPageView()
        {
            if (this.currentMainWindowViewModel == null)
            {
                return;
            }

            this.currentMainWindowViewModel.AddModuleList(this.createdModuleInfo);
        }

        /// <summary>
        /// In edit mode, passes both the baseline and the saved model so the main window can
        /// replace the old entry.
        /// </summary>
        private void RefreshModuleList()
        {
            if (this.currentMainWindowViewModel == null)
            {
                return;
            }

            this.currentMainWindowViewModel.RefreshModuleList(this.preEditModuleProfileData, this.createdModuleInfo);
        }

        /// <summary>
        /// Runs only after a successful save. It turns the bare names stored during saving back
        /// into absolute paths under the profile folder, so the in-memory model matches the files
        /// on disk. The profile path uses CatalogName.xml, matching DealWithModuleTemplate, and
        /// blank help entries stay blank.
        /// </summary>
        private void ReDefineModuleProfilePathResource(string moduleProfilePath)
        {
            string moduleProfileName = this.createdModuleInfo.CatalogName + ".xml";
            this.createdModuleInfo.ModuleProfilePath = Path.Combine(moduleProfilePath, moduleProfileName);
            this.createdModuleInfo.ImageResourceInfo.ModuleImageName = Path.Combine(moduleProfilePath, this.createdModuleInfo.ImageResourceInfo.ModuleImageName);
            this.createdModuleInfo.ImageResourceInfo.ModuleIconName = Path.Combine(moduleProfilePath, this.createdModuleInfo.ImageResourceInfo.ModuleIconName);
            // The copy is needed because the collection is cleared and refilled from it.
            Dictionary<string, string> helpFilecopy = new Dictionary<string, string>(this.createdModuleInfo.HelpFileCollections);
            this.createdModuleInfo.HelpFileCollections.Clear();
            foreach (KeyValuePair<string, string> helpFileItem in helpFilecopy)
            {
                string helpFilePath = string.Empty;
                if (!string.IsNullOrWhiteSpace(helpFileItem.Value))
                {
                    helpFilePath = Path.Combine(moduleProfilePath, helpFileItem.Value);
                }

                this.createdModuleInfo.HelpFileCollections.Add(new KeyValuePair<string, string>(helpFileItem.Key, helpFilePath));
            }
        }

        /// <summary>
        /// After an edit, renames the profile folder when the fields behind GetModuleFolderName
        /// have changed, and updates the caller's path on success. The new folder sits beside the
        /// old one under the same parent. Any failure, including an existing target folder, returns
        /// false.
        /// </summary>
        private bool HandleModuleFolderName(ref string parentProfilePath)
        {
            try
            {
                string moduleFolderName = this.GetModuleFolderName();
                string newParentProfilePath = Path.Combine(Directory.GetParent(parentProfilePath).FullName, moduleFolderName);

                if (string.Equals(parentProfilePath, newParentProfilePath, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }

                Directory.Move(parentProfilePath, newParentProfilePath);
                parentProfilePath = newParentProfilePath;

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Returns the captions of languages whose description is blank, so an empty list means
        /// every description is filled in. Keys missing from the language map are ignored.
        /// </summary>
        public List<string> IsModuleProfileDescriptionValid()
        {
            List<string> listLanguage = new List<string>();
            if (this.createdModuleInfo == null || this.createdModuleInfo.ProductModuleDesciption.Count <= 0)
            {
                return listLanguage;
            }

            foreach (KeyValuePair<string, string> item in this.createdModuleInfo.ProductModuleDesciption)
            {
                if (string.IsNullOrWhiteSpace(item.Value) && this.LCIDLanguageMapDictionary.ContainsKey(item.Key))
                {
                    listLanguage.Add(this.LCIDLanguageMapDictionary[item.Key]);
                }
            }

            return listLanguage;
        }

        /// <summary>
        /// Used in edit mode to open an expander for each non-English language already present in
        /// the loaded model, in the order the map enumerates.
        /// </summary>
        public void InitializeLanguageCollections()
        {
            foreach (KeyValuePair<string, string> item in this.LCIDLanguageMapDictionary)
            {
                if (!string.Equals(item.Key, ModuleProfileToolConstants.EnglishLCID, StringComparison.OrdinalIgnoreCase))
                {
                    if (this.createdModuleInfo.ProductModuleDesciption.ContainsKey(item.Key))
                    {
                        this.ShowExpanderItem(item.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the folder, then saves files into it. On success the paths are made absolute and
        /// the main window is updated. A failure after the folder was created removes the folder; a
        /// folder that already existed is never deleted.
        /// </summary>
        public CreateProfileResult CreateModuleProfile()
        {
            string moduleProfilePath = string.Empty;
            CreateProfileResult createResult = this.GenerateModulePath(ref moduleProfilePath);
            switch (createResult)
            {
                case CreateProfileResult.ModuleExist:
                    return createResult;

                case CreateProfileResult.Succeed:
                    string moduleProfileInfoName = this.createdModuleInfo.CatalogName + ".xml";
                    createResult = this.SaveModuleProfileInfo(moduleProfilePath, moduleProfileInfoName);
                    if (createResult == CreateProfileResult.Succeed)
                    {
                        this.ReDefineModuleProfilePathResource(moduleProfilePath);
                        this.UpdateMainPageView();
                        return createResult;
                    }
                    else if (createResult != CreateProfileResult.ModuleExist)
                    {
                        this.DeleteSpecificDirectory(moduleProfilePath);
                    }

                    return createResult;

                default:
                    // Covers the other results from GenerateModulePath. When no path was produced,
                    // the blank path does not exist and deletion is a no-op.
                    this.DeleteSpecificDirectory(moduleProfilePath);
                    break;
            }

            return createResult;
        }

        /// <summary>
        /// Saves into the existing folder, reusing the old file name so that file is replaced. It
        /// then renames the folder if identity fields changed, makes the paths absolute and
        /// refreshes the main list. Nothing is rolled back when a later step fails.
        /// </summary>
        public CreateProfileResult EditModuleProfile()
        {
            if (this.preEditModuleProfileData == null)
            {
                return CreateProfileResult.ModuleInfoError;
            }

            if (string.IsNullOrWhiteSpace(this.preEditModuleProfileData.ModuleProfilePath))
            {
                return CreateProfileResult.ModuleInfoError;
            }

            string preModuleProfilePath = this.preEditModuleProfileData.ModuleProfilePath;
            string moduleProfilePath = Path.GetDirectoryName(preModuleProfilePath);
            string moduleProfileInfoName = Path.GetFileName(preModuleProfilePath);

            CreateProfileResult editResult = this.SaveModuleProfileInfo(moduleProfilePath, moduleProfileInfoName);
            if (editResult == CreateProfileResult.Succeed)
            {
                if (!this.HandleModuleFolderName(ref moduleProfilePath))
                {
                    return CreateProfileResult.ModuleInfoError;
                }

                this.ReDefineModuleProfilePathResource(moduleProfilePath);
                this.RefreshModuleList();
                return editResult;
            }

            return editResult;
        }

        /// <summary>
        /// Reports whether the main window already lists a module equal to the one being saved. In
        /// edit mode, a model still equal to its baseline is not treated as a duplicate, because
        /// the list contains that same module.
        /// </summary>
        public bool IsSameModuleExit()
        {
            if (this.currentMainWindowViewModel == null)
            {
                return false;
            }

            if (this.preEditModuleProfileData != null)
            {
                if (this.preEditModuleProfileData.Equals(this.createdModuleInfo))
                {
                    return false;
                }
            }

            foreach (IGenericIOModule temp in this.currentMainWindowViewModel.ModuleList)
            {
                if (this.createdModuleInfo.Equals(temp))
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
    }
}
