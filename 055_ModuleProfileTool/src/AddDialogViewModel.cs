/*
 * Backs the dialog that creates a new expansion-module profile or edits an existing one. All
 * fields are kept in a working ModuleProfileDataModel and checked as the user types. The
 * constructor picks the mode: given a model, it works on a DeepCopy and keeps a second copy as the
 * pre-edit baseline; given none, it builds defaults with an English entry. Baud rate, minor
 * revision, major revision and series are packed into the single ushort ModuleRevision.
 * Descriptions and help files sit in two dictionaries keyed by locale ID, filled through English
 * plus six optional language expanders. CreateModuleProfile or EditModuleProfile copies images,
 * help files and an XML template into the module folder, writes the profile, rewrites stored names
 * to full paths and notifies the main window view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using CustomControls;
using ModuleProfilePackageOperator;
using ModuleProfileTool.Globalization;
using ModuleProfileToolBase;
using NSNumSystemConverter;

namespace ModuleProfileTool
{
    public class AddDialogViewModel : ObservableObject
    {
        /// <summary>
        /// Fields here without an initializer stay 0, so a new profile starts with product code,
        /// channel counts, maximum configuration length and module revision all at 0.
        /// </summary>
        private readonly ushort ProductCodeDefaultValue;

        /// <summary>
        /// These defaults are used only by InitializeModuleDataModel in create mode; an edited
        /// profile keeps the values of the model it was given.
        /// </summary>
        private readonly ushort ProfileDefaultRevision = 1;

        private readonly ushort VendorIDDefaultValue = 2;

        private readonly string VendorNameDefaultValue = string.Empty;

        private readonly string CatalogNameDefaultValue = string.Empty;

        private readonly ProductTypeDefinition ProductTypeDefaultValue = ProductTypeDefinition.AnalogModule;

        private readonly ushort NumofInputsDefaultValue;

        private readonly ushort NumofOutputsDefaultValue;

        private readonly ushort MaxNumOfConfigDataDefaultValue;

        private readonly string ModuleImageDefaultName = string.Empty;

        private readonly string ModuleIconDefaultName = string.Empty;

        private readonly ushort ModuleRevisionDefaultValue;

        /// <summary>
        /// Only the major part is used: MinimumFWOSVersion exposes Major and rebuilds the version
        /// with a minor of 0.
        /// </summary>
        private readonly Version MinFWOSVersionDefaultValue = new Version(9, 0);

        private readonly string ModuleProfilePathDefaultValue = string.Empty;

        /// <summary>
        /// Nothing assigns this, so it stays 0 and a freshly shown expander selects the first
        /// language its list offers.
        /// </summary>
        private readonly int DefaultSelectedIndex;

        /// <summary>
        /// This is 256, the factor that splits each 16-bit configuration word into a low and a high
        /// byte and joins them back; for 258, the low byte is 258 % 256 = 2 and the high byte is
        /// 258 / 256 = 1.
        /// </summary>
        private const int ByteToIntUnit = 0x100;

        /// <summary>
        /// A value of -1 means the user has not picked a radix yet, in which case CurrentRadix
        /// falls back to the hexadecimal entry.
        /// </summary>
        private int currentSelection = -1;

        /// <summary>
        /// The working model that every bound property reads and writes. In edit mode it is a
        /// DeepCopy of the model passed to the constructor; in create mode
        /// InitializeModuleDataModel builds it from the default fields.
        /// </summary>
        private ModuleProfileDataModel createdModuleInfo;

        /// <summary>
        /// Maps locale ID strings, which are the keys of the description and help-file
        /// dictionaries, to the captions shown in the language combo boxes. GetCurrentLanguageInfo
        /// looks up in one direction and IsModuleProfileDescriptionValid in the other. Its seven
        /// entries match the limit tested by IsAddLanguageBtnEnabled.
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
        /// Combo-box sources built once by the constructor. Each item pairs a display index with an
        /// enum value, and the selection properties convert between the two by scanning these
        /// lists.
        /// </summary>
        private ObservableCollection<ProductTypeItemDefinition> productTypeList;

        private ObservableCollection<BaudRateItemDefinition> baudRateList;

        private ObservableCollection<RadixDefinition> radixList;

        /// <summary>
        /// Holds the last typed major revision even when it fails validation, so the box keeps
        /// showing it; only a valid value is packed into ModuleRevision.
        /// </summary>
        private ushort majorRevisionDefaultValue;

        /// <summary>
        /// Minor-revision counterpart of the field above; a valid value is packed into bits 13-10
        /// of ModuleRevision.
        /// </summary>
        private ushort minorRevisionDefaultValue;

        /// <summary>
        /// Series text as typed; GetSeriesValue maps a valid entry to the number stored in the low
        /// five bits of ModuleRevision.
        /// </summary>
        private string moduleSeriesValue = string.Empty;

        /// <summary>
        /// Series table deserialized by InitializeSeriesDefinition; GetSeriesValue searches it to
        /// turn series text into a number.
        /// </summary>
        private SeriesDefinition seriesDefinition;

        /// <summary>
        /// Validity flags for inputs whose raw text is kept apart from the model;
        /// IsCreatedButtonEnable ANDs them with the direct validator checks.
        /// </summary>
        private bool isModuleSeriesValid = true;

        private bool isDefaultConfigValid = true;

        /// <summary>
        /// Configuration text as last typed or last rendered. While it is invalid,
        /// DefaultConfiguration returns it unchanged, so the stored bytes do not overwrite what the
        /// user is still correcting.
        /// </summary>
        private string defaultConfigValue = string.Empty;

        private bool isMajorRevisionValid = true;

        private bool isMinorRevisionValid = true;

        /// <summary>
        /// Visibility of the six optional language expanders. Each shown expander owns one locale
        /// ID in both the description and help-file dictionaries.
        /// </summary>
        private bool isSecondExpanderShown;

        private bool isThirdExpanderShown;

        private bool isFourthExpanderShown;

        private bool isFifthExpanderShown;

        private bool isSixthExpanderShown;

        private bool isSeventhExpanderShown;

        /// <summary>
        /// Each expander keeps three pieces of combo state: the selected index, the selected
        /// caption, and the "old" caption whose locale ID is currently in the dictionaries. The
        /// Update...ExpanderSelection methods swap that old ID out when another language is picked.
        /// </summary>
        private int secondExpanderSelectedIndex;

        private string secondExpanderSelectedItem;

        private string oldSecondExpanderSelectedItem;

        private int thirdExpanderSelectedIndex;

        private string thirdExpanderSelectedItem;

        private string oldThirdExpanderSelectedItem;

        private int fourthExpanderSelectedIndex;

        private string fourthExpanderSelectedItem;

        private string oldFourthExpanderSelectedItem;

        private int fifthExpanderSelectedIndex;

        private string fifthExpanderSelectedItem;

        private string oldFifthExpanderSelectedItem;

        private int sixthExpanderSelectedIndex;

        private string sixthExpanderSelectedItem;

        private string oldSixthExpanderSelectedItem;

        private int seventhExpanderSelectedIndex;

        private string seventhExpanderSelectedItem;

        private string oldSeventhExpanderSelectedItem;

        /// <summary>
        /// Main window view model that is told about a created or edited profile. When it is null,
        /// UpdateMainPageView, RefreshModuleList and IsSameModuleExit do nothing or return false.
        /// </summary>
        private MainWindowViewModel currentMainWindowViewModel;

        /// <summary>
        /// Baseline copy of the profile as it was before editing; it is null in create mode. It
        /// decides which image, icon and help files must be copied again and where the existing
        /// profile file lives.
        /// </summary>
        private ModuleProfileDataModel preEditModuleProfileData;

        /// <summary>
        /// InitializeModuleDataModel sets this to true in create mode and false in edit mode; it
        /// chooses which of the Create and Edit buttons is visible.
        /// </summary>
        private bool isCreateBtnShown = true;

        /// <summary>
        /// Both copies are taken before InitializeModuleDataModel, which treats a non-null
        /// createdModuleInfo as the sign of edit mode. InitializeVariables must run after it
        /// because it reads series and revisions from whichever model results. The three lists must
        /// exist before a binding reads SelectedProductType, SelectedMaximumBandRate or
        /// CurrentRadix, which scan them.
        /// </summary>
        public AddDialogViewModel(ModuleProfileDataModel dataModel, MainWindowViewModel mainWindowVM)
        {
            if (dataModel != null)
            {
                createdModuleInfo = dataModel.DeepCopy();
                preEditModuleProfileData = dataModel.DeepCopy();
            }

            InitializeModuleDataModel();

            InitializeVariables();

            InitializeProductTypeList();

            InitializebandRateList();

            InitRadixList();

            // Loads the series table from an embedded resource; ModuleSeries needs it before a
            // valid series can be packed.
            InitializeSeriesDefinition();

            currentMainWindowViewModel = mainWindowVM;
        }

        #region 基本信息区
        /// <summary>
        /// Validated fields write straight to the model and raise IsCreatedButtonEnable so the
        /// button state is re-read after every change.
        /// </summary>
        public ushort ProfileRevision
        {
            get
            {
                return createdModuleInfo.ProfileRevision;
            }
            set
            {
                createdModuleInfo.ProfileRevision = value;
                RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        public ushort VendorId
        {
            get
            {
                return createdModuleInfo.VendorID;
            }
            set
            {
                createdModuleInfo.VendorID = value;
                RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        public string VendorName
        {
            get
            {
                return createdModuleInfo.VendorName;
            }
            set
            {
                createdModuleInfo.VendorName = value;
                RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        /// <summary>
        /// Adding a language stays possible while fewer than seven locale IDs sit in the
        /// description dictionary, which matches the seven entries of the language table.
        /// </summary>
        public bool IsAddLanguageBtnEnabled
        {
            get
            {
                return createdModuleInfo.ProductModuleDesciption.Count < 7;
            }
        }

        public string CatalogName
        {
            get
            {
                return createdModuleInfo.CatalogName;
            }
            set
            {
                createdModuleInfo.CatalogName = value;
                RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        /// <summary>
        /// Unlike its neighbours, ProductCode is not validated here and raises no notification; it
        /// still feeds the folder name built by GetModuleFolderName.
        /// </summary>
        public ushort ProductCode
        {
            get
            {
                return createdModuleInfo.ProductCode;
            }
            set
            {
                createdModuleInfo.ProductCode = value;
            }
        }

        public ObservableCollection<ProductTypeItemDefinition> ProductTypes
        {
            get
            {
                return productTypeList;
            }
        }

        public ObservableCollection<BaudRateItemDefinition> MaximumBandRates
        {
            get
            {
                return baudRateList;
            }
        }

        /// <summary>
        /// Converts between the combo index and the stored product type code by scanning
        /// productTypeList.
        /// </summary>
        public ushort SelectedProductType
        {
            get
            {
                // The getter throws when the stored code matches none of the three items, for
                // example a loaded profile with an unknown type code.
                ushort productTypeValue = createdModuleInfo.ProductType;
                foreach (var item in productTypeList)
                {
                    if ((ushort)item.ItemValue == productTypeValue)
                    {
                        return item.ItemIndex;
                    }
                }

                throw new Exception("Cannot find the specific item.");
            }
            set
            {
                // An index that matches no item stores 0 as the product type.
                ushort productType = 0;
                foreach (var item in productTypeList)
                {
                    if (item.ItemIndex == value)
                    {
                        productType = (ushort)item.ItemValue;
                        break;
                    }
                }

                createdModuleInfo.ProductType = productType;
                // Digital and non-digital modules show different channel fields (bits versus
                // words), so both flags are refreshed.
                RaisePropertyChanged("IsDigitalModule");
                RaisePropertyChanged("IsNotDigitalModule");
            }
        }

        /// <summary>
        /// The maximum baud rate has no field of its own; it lives in the top two bits of
        /// ModuleRevision.
        /// </summary>
        public ushort SelectedMaximumBandRate
        {
            get
            {
                // Shifts bits 15-14 down. For ModuleRevision 0x8861 this gives (0x8861 >> 14) & 3
                // = 2, and the item whose value is 2 supplies the index. The getter throws if no
                // item carries that value.
                int bandRateValue = (createdModuleInfo.ModuleRevision >> 14) & 0x03;
                foreach (var item in baudRateList)
                {
                    if ((ushort)item.ItemValue == bandRateValue)
                    {
                        return item.ItemIndex;
                    }
                }

                throw new Exception("Cannot find the specific item");
            }
            set
            {
                int bandRateValue = 0;
                foreach (var item in baudRateList)
                {
                    if (item.ItemIndex == value)
                    {
                        bandRateValue = (ushort)item.ItemValue;
                        break;
                    }
                }

                // The mask 0x3FFF clears the old baud bits before the new ones are ORed in. For
                // example, value 2 gives 2 << 14 = 0x8000, which turns 0x0861 into 0x8861. Only
                // the low two bits of the item value are kept.
                int tempValue = (bandRateValue & 0x03) << 14;
                createdModuleInfo.ModuleRevision &= 0x3FFF;
                createdModuleInfo.ModuleRevision |= (ushort)tempValue;
                RaisePropertyChanged("SeriesRevision");
            }
        }

        public ushort MajorRevision
        {
            get
            {
                return majorRevisionDefaultValue;
            }
            set
            {
                majorRevisionDefaultValue = value;
                // Any non-blank validator message counts as a failure. The raw value is still
                // stored above, but ModuleRevision keeps its last valid major revision.
                if (!string.IsNullOrWhiteSpace(Validator.ValidateMajorRevision(majorRevisionDefaultValue)))
                {
                    isMajorRevisionValid = false;
                }
                else
                {
                    isMajorRevisionValid = true;
                    // Major revision is a 5-bit field at bits 9-5: 3 gives (3 & 0x1F) << 5 =
                    // 0x0060. The mask 0xFC1F clears just those bits, so baud, minor and series
                    // survive. Higher bits are dropped, so 33 would be packed as 1.
                    int temValue = (value & 0x1F) << 5;
                    createdModuleInfo.ModuleRevision &= 0xFC1F;
                    createdModuleInfo.ModuleRevision |= (ushort)temValue;
                    RaisePropertyChanged("SeriesRevision");
                }

                // Raised in both branches because the validity flag changed either way.
                RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        public ushort MinorRevision
        {
            get
            {
                return minorRevisionDefaultValue;
            }
            set
            {
                minorRevisionDefaultValue = value;
                if (!string.IsNullOrWhiteSpace(Validator.ValidateMinorRevision(minorRevisionDefaultValue)))
                {
                    isMinorRevisionValid = false;
                }
                else
                {
                    isMinorRevisionValid = true;
                    // Minor revision is a 4-bit field at bits 13-10: 2 gives 2 << 10 = 0x0800. The
                    // mask 0xC3FF clears only bits 13-10. Higher bits are dropped, so 17 would be
                    // packed as 1.
                    int temValue = (value & 0x0F) << 10;
                    createdModuleInfo.ModuleRevision &= 0xC3FF;
                    createdModuleInfo.ModuleRevision |= (ushort)temValue;
                    RaisePropertyChanged("SeriesRevision");
                }

                RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        public string ModuleSeries
        {
            get
            {
                return moduleSeriesValue;
            }
            set
            {
                moduleSeriesValue = value;
                if (!string.IsNullOrWhiteSpace(Validator.ValidateModuleSeries(moduleSeriesValue)))
                {
                    isModuleSeriesValid = false;
                }
                else
                {
                    isModuleSeriesValid = true;
                    // The series number from the table is masked to 5 bits and written to bits 4-0
                    // after 0xFFE0 clears them. GetSeriesValue throws if validated text is missing
                    // from the table or its value cannot be parsed.
                    uint series = (uint)GetSeriesValue(value) & 0x1F;
                    createdModuleInfo.ModuleRevision &= 0xFFE0;
                    createdModuleInfo.ModuleRevision |= (ushort)series;
                    RaisePropertyChanged("SeriesRevision");
                }

                RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        /// <summary>
        /// Read-only hex view of the packed word, padded to four upper-case digits: 0x8861 shows as
        /// "0x8861" and 0x60 as "0x0060".
        /// </summary>
        public string SeriesRevision
        {
            get
            {
                return string.Format(
                    "0x{0}",
                    Convert.ToString(createdModuleInfo.ModuleRevision, 16).PadLeft(4, '0').ToUpperInvariant());
            }
        }

        /// <summary>
        /// Only the major part is exposed: setting 10 stores version 10.0, and any minor part of a
        /// loaded version is replaced by 0 on the next set.
        /// </summary>
        public ushort MinimumFWOSVersion
        {
            get
            {
                return (ushort)createdModuleInfo.MinFWOSVersion.Major;
            }

            set
            {
                var minimumFWOSVersion = new Version(value, 0);
                createdModuleInfo.MinFWOSVersion = minimumFWOSVersion;
                RaisePropertyChanged("MinimumFWOSVersion");
                RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        public bool IsDigitalModule
        {
            get
            {
                return createdModuleInfo.ProductType == (ushort)ProductTypeDefinition.DigitalModule;
            }
        }

        public bool IsNotDigitalModule
        {
            get
            {
                return createdModuleInfo.ProductType != (ushort)ProductTypeDefinition.DigitalModule;
            }
        }

        /// <summary>
        /// Words and bits are two views of the same input count. One is shown for digital modules
        /// and the other for the remaining types, and each setter raises the other view so both
        /// bindings stay in step.
        /// </summary>
        public ushort InputWords
        {
            get
            {
                return createdModuleInfo.ChannelInfo.NumOfInputs;
            }
            set
            {
                createdModuleInfo.ChannelInfo.NumOfInputs = value;
                RaisePropertyChanged("InputBits");
                RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        /// <summary>
        /// Output counterpart of InputWords; it shares NumOfOutputs with OutputBits.
        /// </summary>
        public ushort OutputWords
        {
            get
            {
                return createdModuleInfo.ChannelInfo.NumOfOutputs;
            }
            set
            {
                createdModuleInfo.ChannelInfo.NumOfOutputs = value;
                RaisePropertyChanged("OutputBits");
                RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        /// <summary>
        /// Same storage as InputWords; only the validator that applies to it differs, in
        /// IsCreatedButtonEnable and GetValidationError.
        /// </summary>
        public ushort InputBits
        {
            get
            {
                return createdModuleInfo.ChannelInfo.NumOfInputs;
            }
            set
            {
                createdModuleInfo.ChannelInfo.NumOfInputs = value;
                RaisePropertyChanged("InputWords");
                RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        public ushort OutputBits
        {
            get
            {
                return createdModuleInfo.ChannelInfo.NumOfOutputs;
            }
            set
            {
                createdModuleInfo.ChannelInfo.NumOfOutputs = value;
                RaisePropertyChanged("OutputWords");
                RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        /// <summary>
        /// Enables the create/edit button only when every field passes. Channel counts are checked
        /// against the digital or the analog range depending on IsDigitalModule; then come the
        /// cached flags for text-backed fields, then every remaining validator message must be
        /// blank.
        /// </summary>
        public bool IsCreatedButtonEnable
        {
            get
            {
                if (IsDigitalModule)
                {
                    if (!Validator.ValidateDigitalModuleChannels(InputBits) ||
                        !Validator.ValidateDigitalModuleChannels(OutputBits))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!Validator.ValidateAnalogModuleChannels(InputWords) ||
                        !Validator.ValidateAnalogModuleChannels(OutputWords))
                    {
                        return false;
                    }
                }

                // A validator result that is null, empty or whitespace counts as valid, here and
                // in the setters above.
                return (isModuleSeriesValid &&
                       isMajorRevisionValid &&
                       isMinorRevisionValid &&
                       isDefaultConfigValid &&
                       string.IsNullOrWhiteSpace(Validator.ValidateVendorID(VendorId)) &&
                       string.IsNullOrWhiteSpace(Validator.ValidateMaximumLength(MaximumLength)) &&
                       string.IsNullOrWhiteSpace(Validator.ValidateCatalogName(CatalogName)) &&
                       string.IsNullOrWhiteSpace(Validator.ValidateProfileRevision(ProfileRevision)) &&
                       string.IsNullOrWhiteSpace(Validator.ValidateVendorName(VendorName)) &&
                       string.IsNullOrWhiteSpace(
                           Validator.ValidateImageFullPath(ImageFullPath, Validator.ModuleType.ExpansionModule)) &&
                       string.IsNullOrWhiteSpace(
                           Validator.ValidateIconFullPath(IconFullPath, Validator.ModuleType.ExpansionModule)) &&
                       string.IsNullOrWhiteSpace(Validator.ValidateMinimumFwosVersion(MinimumFWOSVersion)));
            }
        }

        /// <summary>
        /// While the dialog is open this holds the source path picked by the user.
        /// DealWithModuleImage later cuts it to a file name inside the profile folder, and
        /// ReDefineModuleProfilePathResource turns that back into a full path there.
        /// </summary>
        public string ImageFullPath
        {
            get
            {
                return createdModuleInfo.ImageResourceInfo.ModuleImageName;
            }

            set
            {
                createdModuleInfo.ImageResourceInfo.ModuleImageName = value;
                RaisePropertyChanged("ImageFullPath");
                RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        /// <summary>
        /// Icon counterpart of ImageFullPath, following the same path-to-name-to-path cycle during
        /// a save.
        /// </summary>
        public string IconFullPath
        {
            get
            {
                return createdModuleInfo.ImageResourceInfo.ModuleIconName;
            }

            set
            {
                createdModuleInfo.ImageResourceInfo.ModuleIconName = value;
                RaisePropertyChanged("IconFullPath");
                RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        /// <summary>
        /// English is the fixed language seeded into every new profile. It goes through the same
        /// dictionary helpers as the expanders, but with the constant English locale ID.
        /// </summary>
        public string ModuleEnglishDescription
        {
            get
            {
                return GetModuleDescription(ModuleProfileToolConstants.EnglishLCID);
            }
            set
            {
                SetModuleDescription(ModuleProfileToolConstants.EnglishLCID, value);
            }
        }

        public string ModuleEnglishHelpFile
        {
            get
            {
                return GetModuleHelpFile(ModuleProfileToolConstants.EnglishLCID);
            }
            set
            {
                SetModuleHelpFile(ModuleProfileToolConstants.EnglishLCID, value);
            }
        }

        /// <summary>
        /// Showing an expander claims a language for it. Hiding releases that language's entries
        /// from both dictionaries and clears the selection. In both cases the other visible
        /// expanders refresh, because the set of free languages has changed.
        /// </summary>
        public bool IsSecondExpanderShown
        {
            get
            {
                return isSecondExpanderShown;
            }

            set
            {
                isSecondExpanderShown = value;
                RaisePropertyChanged("IsSecondExpanderShown");
                if (isSecondExpanderShown)
                {
                    // The list change is raised before adding so that any binding re-reads
                    // SecondExpanderLanguage first; that getter picks a default language when none
                    // is set. AddNewLanguageInDataModel then registers the selection, or does
                    // nothing while it is still blank.
                    RaisePropertyChanged("SecondExpanderLanguage");
                    AddNewLanguageInDataModel(SecondExpanderSelectedItem);
                }
                else
                {
                    RemoveNewLanguageInDataModel(SecondExpanderSelectedItem);
                    SecondExpanderSelectedItem = null;
                }

                UpdateLanguagesExpander();
            }
        }

        /// <summary>
        /// Offers the languages not yet in use plus this expander's own current language, and an
        /// empty collection while hidden. The getter has side effects: on a read with no selection
        /// it selects the first entry and records it as the old item. It throws when no language is
        /// left to offer.
        /// </summary>
        public ObservableCollection<string> SecondExpanderLanguage
        {
            get
            {
                if (!IsSecondExpanderShown)
                {
                    return new ObservableCollection<string>();
                }

                var currentExpanderItem = string.Empty;
                if (SecondExpanderSelectedItem != null)
                {
                    currentExpanderItem = SecondExpanderSelectedItem;
                }

                var languageList = GetExpanderLanguage(currentExpanderItem);
                if (languageList == null || languageList.Count <= 0)
                {
                    throw new Exception("There is no language for the current expander.");
                }

                if (SecondExpanderSelectedItem != null)
                {
                    return languageList;
                }

                SecondExpanderSelectedIndex = DefaultSelectedIndex;
                SecondExpanderSelectedItem = languageList[DefaultSelectedIndex];
                oldSecondExpanderSelectedItem = SecondExpanderSelectedItem;
                return languageList;
            }
        }

        /// <summary>
        /// Plain notifying setter; the dictionaries change only through the show setter and
        /// UpdateSecondExpanderSelection, never here.
        /// </summary>
        public string SecondExpanderSelectedItem
        {
            get
            {
                return secondExpanderSelectedItem;
            }

            set
            {
                secondExpanderSelectedItem = value;
                RaisePropertyChanged("SecondExpanderSelectedItem");
            }
        }

        /// <summary>
        /// The list getter sets this to DefaultSelectedIndex when it picks a default language.
        /// </summary>
        public int SecondExpanderSelectedIndex
        {
            get
            {
                return secondExpanderSelectedIndex;
            }

            set
            {
                secondExpanderSelectedIndex = value;
                RaisePropertyChanged("SecondExpanderSelectedIndex");
            }
        }

        /// <summary>
        /// Resolves the selected caption to its locale ID on every access. With no selection or an
        /// unknown one, the getter yields an empty string and the setter drops the value.
        /// </summary>
        public string ModuleSecondDescription
        {
            get
            {
                var currentLcid = string.Empty;
                if (secondExpanderSelectedItem != null)
                {
                    currentLcid = GetCurrentLanguageInfo(secondExpanderSelectedItem);
                }

                return GetModuleDescription(currentLcid);
            }
            set
            {
                var currentLcid = string.Empty;
                if (secondExpanderSelectedItem != null)
                {
                    currentLcid = GetCurrentLanguageInfo(secondExpanderSelectedItem);
                }

                if (!string.IsNullOrWhiteSpace(currentLcid))
                {
                    SetModuleDescription(currentLcid, value);
                }
            }
        }

        /// <summary>
        /// Same locale lookup as ModuleSecondDescription, but against the help-file dictionary.
        /// </summary>
        public string ModuleSecondHelpFile
        {
            get
            {
                var currentLcid = string.Empty;
                if (secondExpanderSelectedItem != null)
                {
                    currentLcid = GetCurrentLanguageInfo(secondExpanderSelectedItem);
                }

                return GetModuleHelpFile(currentLcid);
            }
            set
            {
                var currentLcid = string.Empty;
                if (secondExpanderSelectedItem != null)
                {
                    currentLcid = GetCurrentLanguageInfo(secondExpanderSelectedItem);
                }

                if (!string.IsNullOrWhiteSpace(currentLcid))
                {
                    SetModuleHelpFile(currentLcid, value);
                }
            }
        }

        /// <summary>
        /// Third of the six slots, with the same show/hide contract as the second.
        /// ThirdExpanderLanguage is raised before AddNewLanguageInDataModel so a default selection
        /// exists when it is registered.
        /// </summary>
        public bool IsThirdExpanderShown
        {
            get
            {
                return isThirdExpanderShown;
            }

            set
            {
                isThirdExpanderShown = value;
                RaisePropertyChanged("IsThirdExpanderShown");
                if (isThirdExpanderShown)
                {
                    RaisePropertyChanged("ThirdExpanderLanguage");
                    AddNewLanguageInDataModel(ThirdExpanderSelectedItem);
                }
                else
                {
                    RemoveNewLanguageInDataModel(ThirdExpanderSelectedItem);
                    ThirdExpanderSelectedItem = null;
                }

                UpdateLanguagesExpander();
            }
        }

        /// <summary>
        /// Mirrors SecondExpanderLanguage for the third slot: free languages plus its own, a
        /// default pick on the first read without a selection, and an exception when nothing is
        /// left.
        /// </summary>
        public ObservableCollection<string> ThirdExpanderLanguage
        {
            get
            {
                if (!IsThirdExpanderShown)
                {
                    return new ObservableCollection<string>();
                }

                var currentExpanderItem = string.Empty;
                if (ThirdExpanderSelectedItem != null)
                {
                    currentExpanderItem = ThirdExpanderSelectedItem;
                }

                var languageList = GetExpanderLanguage(currentExpanderItem);
                if (languageList == null || languageList.Count <= 0)
                {
                    throw new Exception("There is no language for the current expander.");
                }

                if (ThirdExpanderSelectedItem != null)
                {
                    return languageList;
                }

                ThirdExpanderSelectedIndex = DefaultSelectedIndex;
                ThirdExpanderSelectedItem = languageList[DefaultSelectedIndex];
                oldThirdExpanderSelectedItem = ThirdExpanderSelectedItem;
                return languageList;
            }
        }

        /// <summary>
        /// Setting this alone does not move dictionary entries; UpdateThirdExpanderSelection does
        /// that.
        /// </summary>
        public string ThirdExpanderSelectedItem
        {
            get
            {
                return thirdExpanderSelectedItem;
            }

            set
            {
                thirdExpanderSelectedItem = value;
                RaisePropertyChanged("ThirdExpanderSelectedItem");
            }
        }

        public int ThirdExpanderSelectedIndex
        {
            get
            {
                return thirdExpanderSelectedIndex;
            }

            set
            {
                thirdExpanderSelectedIndex = value;
                RaisePropertyChanged("ThirdExpanderSelectedIndex");
            }
        }

        /// <summary>
        /// Reads and writes the description of the language chosen in the third expander; nothing
        /// is stored until that expander has a selection that maps to a locale ID.
        /// </summary>
        public string ModuleThirdDescription
        {
            get
            {
                var currentLcid = string.Empty;
                if (thirdExpanderSelectedItem != null)
                {
                    currentLcid = GetCurrentLanguageInfo(thirdExpanderSelectedItem);
                }

                return GetModuleDescription(currentLcid);
            }
            set
            {
                var currentLcid = string.Empty;
                if (thirdExpanderSelectedItem != null)
                {
                    currentLcid = GetCurrentLanguageInfo(thirdExpanderSelectedItem);
                }

                if (!string.IsNullOrWhiteSpace(currentLcid))
                {
                    SetModuleDescription(currentLcid, value);
                }
            }
        }

        /// <summary>
        /// Help-file path for the third expander's language; like the description, it is keyed by
        /// the locale ID resolved from the selected caption.
        /// </summary>
        public string ModuleThirdHelpFile
        {
            get
            {
                var currentLcid = string.Empty;
                if (thirdExpanderSelectedItem != null)
                {
                    currentLcid = GetCurrentLanguageInfo(thirdExpanderSelectedItem);
                }

                return GetModuleHelpFile(currentLcid);
            }
            set
            {
                var currentLcid = string.Empty;
                if (thirdExpanderSelectedItem != null)
                {
                    currentLcid = GetCurrentLanguageInfo(thirdExpanderSelectedItem);
                }

                if (!string.IsNullOrWhiteSpace(currentLcid))
                {
                    SetModuleHelpFile(currentLcid, value);
                }
            }
        }

        /// <summary>
        /// Fourth slot. Hiding it removes the locale ID of its current selection before the
        /// selection is cleared, so the order of those two steps matters.
        /// </summary>
        public bool IsFourthExpanderShown
        {
            get
            {
                return isFourthExpanderShown;
            }

            set
            {
                isFourthExpanderShown = value;
                RaisePropertyChanged("IsFourthExpanderShown");
                if (isFourthExpanderShown)
                {
                    RaisePropertyChanged("FourthExpanderLanguage");
                    AddNewLanguageInDataModel(FourthExpanderSelectedItem);
                }
                else
                {
                    RemoveNewLanguageInDataModel(FourthExpanderSelectedItem);
                    FourthExpanderSelectedItem = null;
                }

                UpdateLanguagesExpander();
            }
        }

        /// <summary>
        /// Fourth-slot language list; while another expander holds a language, that language is
        /// left out here.
        /// </summary>
        public ObservableCollection<string> FourthExpanderLanguage
        {
            get
            {
                if (!IsFourthExpanderShown)
                {
                    return new ObservableCollection<string>();
                }

                var currentExpanderItem = string.Empty;
                if (FourthExpanderSelectedItem != null)
                {
                    currentExpanderItem = FourthExpanderSelectedItem;
                }

                var languageList = GetExpanderLanguage(currentExpanderItem);
                if (languageList == null || languageList.Count <= 0)
                {
                    throw new Exception("There is no language for the current expander.");
                }

                if (FourthExpanderSelectedItem != null)
                {
                    return languageList;
                }

                FourthExpanderSelectedIndex = DefaultSelectedIndex;
                FourthExpanderSelectedItem = languageList[DefaultSelectedIndex];
                oldFourthExpanderSelectedItem = FourthExpanderSelectedItem;
                return languageList;
            }
        }

        public string FourthExpanderSelectedItem
        {
            get
            {
                return fourthExpanderSelectedItem;
            }

            set
            {
                fourthExpanderSelectedItem = value;
                RaisePropertyChanged("FourthExpanderSelectedItem");
            }
        }

        public int FourthExpanderSelectedIndex
        {
            get
            {
                return fourthExpanderSelectedIndex;
            }

            set
            {
                fourthExpanderSelectedIndex = value;
                RaisePropertyChanged("FourthExpanderSelectedIndex");
            }
        }

        /// <summary>
        /// Description for the fourth expander's language. Before a language is chosen, reads
        /// return an empty string and writes are ignored.
        /// </summary>
        public string ModuleFourthDescription
        {
            get
            {
                var currentLcid = string.Empty;
                if (fourthExpanderSelectedItem != null)
                {
                    currentLcid = GetCurrentLanguageInfo(fourthExpanderSelectedItem);
                }

                return GetModuleDescription(currentLcid);
            }

            set
            {
                var currentLcid = string.Empty;
                if (fourthExpanderSelectedItem != null)
                {
                    currentLcid = GetCurrentLanguageInfo(fourthExpanderSelectedItem);
                }

                if (!string.IsNullOrWhiteSpace(currentLcid))
                {
                    SetModuleDescription(currentLcid, value);
                }
            }
        }

        /// <summary>
        /// Help file for the fourth expander's language, stored under the same locale ID as its
        /// description.
        /// </summary>
        public string ModuleFourthHelpFile
        {
            get
            {
                var currentLcid = string.Empty;
                if (fourthExpanderSelectedItem != null)
                {
                    currentLcid = GetCurrentLanguageInfo(fourthExpanderSelectedItem);
                }

                return GetModuleHelpFile(currentLcid);
            }

            set
            {
                var currentLcid = string.Empty;
                if (fourthExpanderSelectedItem != null)
                {
                    currentLcid = GetCurrentLanguageInfo(fourthExpanderSelectedItem);
                }

                if (!string.IsNullOrWhiteSpace(currentLcid))
                {
                    SetModuleHelpFile(currentLcid, value);
                }
            }
        }

        /// <summary>
        /// Fifth slot, same contract as the others; UpdateLanguagesExpander at the end refreshes
        /// every visible list, this one included.
        /// </summary>
        public bool IsFifthExpanderShown
        {
            get
            {
                return isFifthExpanderShown;
            }

            set
            {
                isFifthExpanderShown = value;
                RaisePropertyChanged("IsFifthExpanderShown");
                if (isFifthExpanderShown)
                {
                    RaisePropertyChanged("FifthExpanderLanguage");
                    AddNewLanguageInDataModel(FifthExpanderSelectedItem);
                }
                else
                {
                    RemoveNewLanguageInDataModel(FifthExpanderSelectedItem);
                    FifthExpanderSelectedItem = null;
                }

                UpdateLanguagesExpander();
            }
        }

        /// <summary>
        /// Fifth-slot language list. With English and four other languages registered, it offers
        /// its own language plus the two that are still free.
        /// </summary>
        public ObservableCollection<string> FifthExpanderLanguage
        {
            get
            {
                if (!IsFifthExpanderShown)
                {
                    return new ObservableCollection<string>();
                }

                var currentExpanderItem = string.Empty;
                if (FifthExpanderSelectedItem != null)
                {
                    currentExpanderItem = FifthExpanderSelectedItem;
                }

                var languageList = GetExpanderLanguage(currentExpanderItem);
                if (languageList == null || languageList.Count <= 0)
                {
                    throw new Exception("There is no language for the current expander.");
                }

                if (FifthExpanderSelectedItem != null)
                {
                    return languageList;
                }

                FifthExpanderSelectedIndex = DefaultSelectedIndex;
                FifthExpanderSelectedItem = languageList[DefaultSelectedIndex];
                oldFifthExpanderSelectedItem = FifthExpanderSelectedItem;
                return languageList;
            }
        }

        public string FifthExpanderSelectedItem
        {
            get
            {
                return fifthExpanderSelectedItem;
            }

            set
            {
                fifthExpanderSelectedItem = value;
                RaisePropertyChanged("FifthExpanderSelectedItem");
            }
        }

        public int FifthExpanderSelectedIndex
        {
            get
            {
                return fifthExpanderSelectedIndex;
            }

            set
            {
                fifthExpanderSelectedIndex = value;
                RaisePropertyChanged("FifthExpanderSelectedIndex");
            }
        }

        /// <summary>
        /// Description for the fifth expander's language, resolved through GetCurrentLanguageInfo
        /// on each access.
        /// </summary>
        public string ModuleFifthDescription
        {
            get
            {
                var currentLcid = string.Empty;
                if (fifthExpanderSelectedItem != null)
                {
                    currentLcid = GetCurrentLanguageInfo(fifthExpanderSelectedItem);
                }

                return GetModuleDescription(currentLcid);
            }

            set
            {
                var currentLcid = string.Empty;
                if (fifthExpanderSelectedItem != null)
                {
                    currentLcid = GetCurrentLanguageInfo(fifthExpanderSelectedItem);
                }

                if (!string.IsNullOrWhiteSpace(currentLcid))
                {
                    SetModuleDescription(currentLcid, value);
                }
            }
        }

        /// <summary>
        /// Help file for the fifth expander's language; an unmapped selection yields an empty
        /// string.
        /// </summary>
        public string ModuleFifthHelpFile
        {
            get
            {
                var currentLcid = string.Empty;
                if (fifthExpanderSelectedItem != null)
                {
                    currentLcid = GetCurrentLanguageInfo(fifthExpanderSelectedItem);
                }

                return GetModuleHelpFile(currentLcid);
            }

            set
            {
                var currentLcid = string.Empty;
                if (fifthExpanderSelectedItem != null)
                {
                    currentLcid = GetCurrentLanguageInfo(fifthExpanderSelectedItem);
                }

                if (!string.IsNullOrWhiteSpace(currentLcid))
                {
                    SetModuleHelpFile(currentLcid, value);
                }
            }
        }

        /// <summary>
        /// Sixth slot, with the same show/hide behaviour as the earlier expanders.
        /// </summary>
        public bool IsSixthExpanderShown
        {
            get
            {
                return isSixthExpanderShown;
            }

            set
            {
                isSixthExpanderShown = value;
                RaisePropertyChanged("IsSixthExpanderShown");
                if (isSixthExpanderShown)
                {
                    RaisePropertyChanged("SixthExpanderLanguage");
                    AddNewLanguageInDataModel(SixthExpanderSelectedItem);
                }
                else
                {
                    RemoveNewLanguageInDataModel(SixthExpanderSelectedItem);
                    SixthExpanderSelectedItem = null;
                }

                UpdateLanguagesExpander();
            }
        }

        /// <summary>
        /// Sixth-slot language list; with six languages taken, only its own language and one free
        /// language remain.
        /// </summary>
        public ObservableCollection<string> SixthExpanderLanguage
        {
            get
            {
                if (!IsSixthExpanderShown)
                {
                    return new ObservableCollection<string>();
                }

                var currentExpanderItem = string.Empty;
                if (SixthExpanderSelectedItem != null)
                {
                    currentExpanderItem = SixthExpanderSelectedItem;
                }

                var languageList = GetExpanderLanguage(currentExpanderItem);
                if (languageList == null || languageList.Count <= 0)
                {
                    throw new Exception("There is no language for the current expander.");
                }

                if (SixthExpanderSelectedItem != null)
                {
                    return languageList;
                }

                SixthExpanderSelectedIndex = DefaultSelectedIndex;
                SixthExpanderSelectedItem = languageList[DefaultSelectedIndex];
                oldSixthExpanderSelectedItem = SixthExpanderSelectedItem;
                return languageList;
            }
        }

        public string SixthExpanderSelectedItem
        {
            get
            {
                return sixthExpanderSelectedItem;
            }

            set
            {
                sixthExpanderSelectedItem = value;
                RaisePropertyChanged("SixthExpanderSelectedItem");
            }
        }

        /// <summary>
        /// True for a new profile; the view shows Create for it and Edit otherwise.
        /// </summary>
        public bool IsCreateBtnShown
        {
            get
            {
                return isCreateBtnShown;
            }
        }

        /// <summary>
        /// The inverse of IsCreateBtnShown, so exactly one of the two buttons is visible.
        /// </summary>
        public bool IsEditBtnShown
        {
            get
            {
                return !isCreateBtnShown;
            }
        }

        public int SixthExpanderSelectedIndex
        {
            get
            {
                return sixthExpanderSelectedIndex;
            }

            set
            {
                sixthExpanderSelectedIndex = value;
                RaisePropertyChanged("SixthExpanderSelectedIndex");
            }
        }

        /// <summary>
        /// Description for the sixth expander's language; writes go nowhere until a language maps
        /// to a locale ID.
        /// </summary>
        public string ModuleSixthDescription
        {
            get
            {
                var currentLcid = string.Empty;
                if (sixthExpanderSelectedItem != null)
                {
                    currentLcid = GetCurrentLanguageInfo(sixthExpanderSelectedItem);
                }

                return GetModuleDescription(currentLcid);
            }

            set
            {
                var currentLcid = string.Empty;
                if (sixthExpanderSelectedItem != null)
                {
                    currentLcid = GetCurrentLanguageInfo(sixthExpanderSelectedItem);
                }

                if (!string.IsNullOrWhiteSpace(currentLcid))
                {
                    SetModuleDescription(currentLcid, value);
                }
            }
        }

        /// <summary>
        /// Help file for the sixth expander's language.
        /// </summary>
        public string ModuleSixthHelpFile
        {
            get
            {
                var currentLcid = string.Empty;
                if (sixthExpanderSelectedItem != null)
                {
                    currentLcid = GetCurrentLanguageInfo(sixthExpanderSelectedItem);
                }

                return GetModuleHelpFile(currentLcid);
            }

            set
            {
                var currentLcid = string.Empty;
                if (sixthExpanderSelectedItem != null)
                {
                    currentLcid = GetCurrentLanguageInfo(sixthExpanderSelectedItem);
                }

                if (!string.IsNullOrWhiteSpace(currentLcid))
                {
                    SetModuleHelpFile(currentLcid, value);
                }
            }
        }

        /// <summary>
        /// Seventh and last slot. ShowExpanderItem fills it only when all earlier slots are
        /// visible, and once it is shown all seven table languages can be in use.
        /// </summary>
        public bool IsSeventhExpanderShown
        {
            get
            {
                return isSeventhExpanderShown;
            }

            set
            {
                isSeventhExpanderShown = value;
                RaisePropertyChanged("IsSeventhExpanderShown");
                if (isSeventhExpanderShown)
                {
                    RaisePropertyChanged("SeventhExpanderLanguage");
                    AddNewLanguageInDataModel(SeventhExpanderSelectedItem);
                }
                else
                {
                    RemoveNewLanguageInDataModel(SeventhExpanderSelectedItem);
                    SeventhExpanderSelectedItem = null;
                }

                UpdateLanguagesExpander();
            }
        }

        /// <summary>
        /// Seventh-slot language list. Once every other language is taken it offers only its own;
        /// with none free and none selected, the getter throws.
        /// </summary>
        public ObservableCollection<string> SeventhExpanderLanguage
        {
            get
            {
                if (!IsSeventhExpanderShown)
                {
                    return new ObservableCollection<string>();
                }

                var currentExpanderItem = string.Empty;
                if (SeventhExpanderSelectedItem != null)
                {
                    currentExpanderItem = SeventhExpanderSelectedItem;
                }

                var languageList = GetExpanderLanguage(currentExpanderItem);
                if (languageList == null || languageList.Count <= 0)
                {
                    throw new Exception("There is no language for the current expander.");
                }

                if (SeventhExpanderSelectedItem != null)
                {
                    return languageList;
                }

                SeventhExpanderSelectedIndex = DefaultSelectedIndex;
                SeventhExpanderSelectedItem = languageList[DefaultSelectedIndex];
                oldSeventhExpanderSelectedItem = SeventhExpanderSelectedItem;
                return languageList;
            }
        }

        public string SeventhExpanderSelectedItem
        {
            get
            {
                return seventhExpanderSelectedItem;
            }

            set
            {
                seventhExpanderSelectedItem = value;
                RaisePropertyChanged("SeventhExpanderSelectedItem");
            }
        }

        public int SeventhExpanderSelectedIndex
        {
            get
            {
                return seventhExpanderSelectedIndex;
            }

            set
            {
                seventhExpanderSelectedIndex = value;
                RaisePropertyChanged("SeventhExpanderSelectedIndex");
            }
        }

        /// <summary>
        /// Description for the seventh expander's language.
        /// </summary>
        public string ModuleSeventhDescription
        {
            get
            {
                var currentLcid = string.Empty;
                if (seventhExpanderSelectedItem != null)
                {
                    currentLcid = GetCurrentLanguageInfo(seventhExpanderSelectedItem);
                }

                return GetModuleDescription(currentLcid);
            }

            set
            {
                var currentLcid = string.Empty;
                if (seventhExpanderSelectedItem != null)
                {
                    currentLcid = GetCurrentLanguageInfo(seventhExpanderSelectedItem);
                }

                if (!string.IsNullOrWhiteSpace(currentLcid))
                {
                    SetModuleDescription(currentLcid, value);
                }
            }
        }

        /// <summary>
        /// Help file for the seventh expander's language.
        /// </summary>
        public string ModuleSeventhHelpFile
        {
            get
            {
                var currentLcid = string.Empty;
                if (seventhExpanderSelectedItem != null)
                {
                    currentLcid = GetCurrentLanguageInfo(seventhExpanderSelectedItem);
                }

                return GetModuleHelpFile(currentLcid);
            }

            set
            {
                var currentLcid = string.Empty;
                if (seventhExpanderSelectedItem != null)
                {
                    currentLcid = GetCurrentLanguageInfo(seventhExpanderSelectedItem);
                }

                if (!string.IsNullOrWhiteSpace(currentLcid))
                {
                    SetModuleHelpFile(currentLcid, value);
                }
            }
        }

        #endregion

        #region 更多详情区
        /// <summary>
        /// The getter returns 0 before a model exists.
        /// </summary>
        public ushort MaximumLength
        {
            get
            {
                if (createdModuleInfo == null)
                {
                    return 0;
                }

                return createdModuleInfo.ConfigDataInfo.MaxNumOfConfigData;
            }

            // The current text is rechecked against the new limit before the limit is stored. If
            // it still fits, it is re-encoded into bytes; otherwise the flag marks it invalid and
            // the bytes stay as they were. The limit itself is stored in both cases.
            set
            {
                if (string.IsNullOrWhiteSpace(Validator.ValidateConfigurationData(defaultConfigValue, value, GetCurrentRadix())))
                {
                    isDefaultConfigValid = true;
                    SetDefaultConfiguration(defaultConfigValue);
                }
                else
                {
                    isDefaultConfigValid = false;
                }

                createdModuleInfo.ConfigDataInfo.MaxNumOfConfigData = value;
                // DefaultConfiguration is raised so the view shows either the re-rendered bytes or
                // the kept invalid text, depending on the flag.
                RaisePropertyChanged("DefaultConfiguration");
                RaisePropertyChanged("IsCreatedButtonEnable");
            }
        }

        public ObservableCollection<RadixDefinition> RadixList
        {
            get
            {
                return radixList;
            }
        }

        public bool IsConfigDataValid
        {
            get
            {
                return isDefaultConfigValid;
            }
        }

        /// <summary>
        /// Returns the user's choice or, before any choice, the index of the hexadecimal entry,
        /// which InitRadixList places at 3. It throws only if that entry were missing.
        /// </summary>
        public int CurrentRadix
        {
            get
            {
                if (currentSelection != -1)
                {
                    return currentSelection;
                }

                foreach (var item in radixList)
                {
                    if (item.ItemValue == RadixEnumValue.Hexdecimal)
                    {
                        return item.ItemIndex;
                    }
                }

                throw new Exception("Cannot find the specific item.");
            }

            // Changing the radix only re-renders: the stored bytes stay, and the
            // DefaultConfiguration getter formats them again. For example, bytes [2, 1] show as
            // 258 in decimal.
            set
            {
                currentSelection = value;
                RaisePropertyChanged("DefaultConfiguration");
            }
        }

        public bool IsSupportConfigTool
        {
            get
            {
                return createdModuleInfo.ConfigDataInfo.IsConfigToolSupported;
            }

            set
            {
                createdModuleInfo.ConfigDataInfo.IsConfigToolSupported = value;
                RaisePropertyChanged("IsSupportConfigTool");
            }
        }

        /// <summary>
        /// While the text is valid, it is rendered from the stored bytes in the current radix and
        /// cached in defaultConfigValue. While it is invalid, the raw user text is returned so the
        /// error can be fixed in place.
        /// </summary>
        public string DefaultConfiguration
        {
            get
            {
                if (isDefaultConfigValid)
                {
                    var currentConfigData = createdModuleInfo == null ? string.Empty : GetCurrentDefaultConfiguration();
                    defaultConfigValue = currentConfigData;
                    return currentConfigData;
                }

                return defaultConfigValue;
            }

            // Only valid text reaches DefConfigData. Invalid text stays in defaultConfigValue and
            // blocks the button through isDefaultConfigValid.
            set
            {
                defaultConfigValue = value;
                if (string.IsNullOrWhiteSpace(Validator.ValidateConfigurationData(defaultConfigValue, MaximumLength, GetCurrentRadix())))
                {
                    isDefaultConfigValid = true;
                    SetDefaultConfiguration(value);
                }
                else
                {
                    isDefaultConfigValid = false;
                }

                RaisePropertyChanged("IsCreatedButtonEnable");
                RaisePropertyChanged("IsConfigDataValid");
            }
        }

        /// <summary>
        /// Called when the user picks another language in the second expander. It compares the
        /// locale IDs of the old and new captions, case-insensitively. If they differ, the old ID
        /// is swapped for the new one in both dictionaries and the new caption becomes the old
        /// item. Other expanders then refresh so the released language is offered again. Text
        /// entered under the old ID is not carried over.
        /// </summary>
        public void UpdateSecondExpanderSelection(string newSelectedItem)
        {
            var currentLcidInfo = GetCurrentLanguageInfo(oldSecondExpanderSelectedItem);
            var newLcidInfo = GetCurrentLanguageInfo(newSelectedItem);
            if (string.Equals(currentLcidInfo, newLcidInfo, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            UpdateSelectionInExpander(currentLcidInfo, newLcidInfo);
            oldSecondExpanderSelectedItem = newSelectedItem;
            SecondExpanderSelectedItem = newSelectedItem;
            UpdateLanguagesExpander();
        }

        /// <summary>
        /// Third-slot version of UpdateSecondExpanderSelection; oldThirdExpanderSelectedItem names
        /// the entry to replace.
        /// </summary>
        public void UpdateThirdExpanderSelection(string newSelectedItem)
        {
            var currentLcidInfo = GetCurrentLanguageInfo(oldThirdExpanderSelectedItem);
            var newLcidInfo = GetCurrentLanguageInfo(newSelectedItem);
            if (string.Equals(currentLcidInfo, newLcidInfo, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            UpdateSelectionInExpander(currentLcidInfo, newLcidInfo);
            oldThirdExpanderSelectedItem = newSelectedItem;
            ThirdExpanderSelectedItem = newSelectedItem;
            UpdateLanguagesExpander();
        }

        /// <summary>
        /// Fourth-slot version; picking the language already held returns before anything changes.
        /// </summary>
        public void UpdateFourthExpanderSelection(string newSelectedItem)
        {
            var currentLcidInfo = GetCurrentLanguageInfo(oldFourthExpanderSelectedItem);
            var newLcidInfo = GetCurrentLanguageInfo(newSelectedItem);
            if (string.Equals(currentLcidInfo, newLcidInfo, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            UpdateSelectionInExpander(currentLcidInfo, newLcidInfo);
            oldFourthExpanderSelectedItem = newSelectedItem;
            FourthExpanderSelectedItem = newSelectedItem;
            UpdateLanguagesExpander();
        }

        /// <summary>
        /// Fifth-slot version. After the swap, the fifth slot's old item is the new caption, so a
        /// later pick replaces this one.
        /// </summary>
        public void UpdateFifthExpanderSelection(string newSelectedItem)
        {
            var currentLcidInfo = GetCurrentLanguageInfo(oldFifthExpanderSelectedItem);
            var newLcidInfo = GetCurrentLanguageInfo(newSelectedItem);
            if (string.Equals(currentLcidInfo, newLcidInfo, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            UpdateSelectionInExpander(currentLcidInfo, newLcidInfo);
            oldFifthExpanderSelectedItem = newSelectedItem;
            FifthExpanderSelectedItem = newSelectedItem;
            UpdateLanguagesExpander();
        }

        /// <summary>
        /// Sixth-slot version of the same swap-and-refresh sequence.
        /// </summary>
        public void UpdateSixthExpanderSelection(string newSelectedItem)
        {
            var currentLcidInfo = GetCurrentLanguageInfo(oldSixthExpanderSelectedItem);
            var newLcidInfo = GetCurrentLanguageInfo(newSelectedItem);
            if (string.Equals(currentLcidInfo, newLcidInfo, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            UpdateSelectionInExpander(currentLcidInfo, newLcidInfo);
            oldSixthExpanderSelectedItem = newSelectedItem;
            SixthExpanderSelectedItem = newSelectedItem;
            UpdateLanguagesExpander();
        }

        /// <summary>
        /// Seventh-slot version of the same swap-and-refresh sequence.
        /// </summary>
        public void UpdateSeventhExpanderSelection(string newSelectedItem)
        {
            var currentLcidInfo = GetCurrentLanguageInfo(oldSeventhExpanderSelectedItem);
            var newLcidInfo = GetCurrentLanguageInfo(newSelectedItem);
            if (string.Equals(currentLcidInfo, newLcidInfo, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            UpdateSelectionInExpander(currentLcidInfo, newLcidInfo);
            oldSeventhExpanderSelectedItem = newSelectedItem;
            SeventhExpanderSelectedItem = newSelectedItem;
            UpdateLanguagesExpander();
        }

        /// <summary>
        /// Encodes text in the current radix into little-endian 16-bit words and replaces
        /// DefConfigData with a new list. An unmatched radix leaves the list empty, which clears
        /// the stored bytes.
        /// </summary>
        private void SetDefaultConfiguration(string currentConfiguration)
        {
            var currentRadix = GetCurrentRadix();
            var defaultConfiguration = new List<byte>();
            switch (currentRadix)
            {
                case RadixEnumValue.ASCII:
                    defaultConfiguration.AddRange(
                        GenerateDefaultConfigFormatStr(currentConfiguration, RadixEnumValue.ASCII));
                    break;
                case RadixEnumValue.Binary:
                    defaultConfiguration.AddRange(
                        GenerateDefaultConfigFormatStr(currentConfiguration, RadixEnumValue.Binary));
                    break;
                case RadixEnumValue.Decimal:
                    defaultConfiguration.AddRange(
                        GenerateDefaultConfigFormatStr(currentConfiguration, RadixEnumValue.Decimal));
                    break;
                case RadixEnumValue.Hexdecimal:
                    defaultConfiguration.AddRange(
                        GenerateDefaultConfigFormatStr(currentConfiguration, RadixEnumValue.Hexdecimal));
                    break;
                default:
                    break;
            }

            createdModuleInfo.ConfigDataInfo.DefConfigData = new List<byte>(defaultConfiguration);
        }

        /// <summary>
        /// Removes the old locale ID from both dictionaries, then adds the new one with empty
        /// strings. Any exception, such as the new ID already being a key, is swallowed, and steps
        /// completed before it stay done.
        /// </summary>
        private void UpdateSelectionInExpander(string oldLcidInfo, string newLcidInfo)
        {
            try
            {
                createdModuleInfo.ProductModuleDesciption.Remove(oldLcidInfo);
                createdModuleInfo.HelpFileCollections.Remove(oldLcidInfo);
                createdModuleInfo.ProductModuleDesciption.Add(newLcidInfo, string.Empty);
                createdModuleInfo.HelpFileCollections.Add(newLcidInfo, string.Empty);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Registers a caption's locale ID with empty description and help entries unless the
        /// caption is blank, unmapped or already present. Presence is tested on the description
        /// dictionary, and both dictionaries are added to together.
        /// </summary>
        private void AddNewLanguageInDataModel(string currentSelectedLanguage)
        {
            if (string.IsNullOrWhiteSpace(currentSelectedLanguage))
            {
                return;
            }

            var currentLanguageInfo = GetCurrentLanguageInfo(currentSelectedLanguage);
            if (string.IsNullOrWhiteSpace(currentLanguageInfo))
            {
                return;
            }

            if (!createdModuleInfo.ProductModuleDesciption.ContainsKey(currentLanguageInfo))
            {
                createdModuleInfo.ProductModuleDesciption.Add(currentLanguageInfo, string.Empty);
                createdModuleInfo.HelpFileCollections.Add(currentLanguageInfo, string.Empty);
            }

            // Raised even when nothing was added, so the add-language button state is re-read.
            RaisePropertyChanged("IsAddLanguageBtnEnabled");
        }

        /// <summary>
        /// Drops the locale ID from both dictionaries. Dictionary.Remove returns false for a
        /// missing key, so hiding an expander whose language was never registered changes nothing.
        /// </summary>
        private void RemoveNewLanguageInDataModel(string currentSelectedLanguage)
        {
            if (string.IsNullOrWhiteSpace(currentSelectedLanguage))
            {
                return;
            }

            var currentLanguageInfo = GetCurrentLanguageInfo(currentSelectedLanguage);
            if (string.IsNullOrWhiteSpace(currentLanguageInfo))
            {
                return;
            }

            createdModuleInfo.ProductModuleDesciption.Remove(currentLanguageInfo);
            createdModuleInfo.HelpFileCollections.Remove(currentLanguageInfo);
            RaisePropertyChanged("IsAddLanguageBtnEnabled");
        }

        /// <summary>
        /// Reverse lookup from caption to locale ID, ignoring case. It returns an empty string for
        /// a null or unknown caption, which callers treat as no language.
        /// </summary>
        private string GetCurrentLanguageInfo(string currentSelectedLanguage)
        {
            foreach (var item in LCIDLanguageMapDictionary)
            {
                if (string.Equals(item.Value, currentSelectedLanguage, StringComparison.OrdinalIgnoreCase))
                {
                    return item.Key;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds an expander's choices from the language table: every language whose ID is absent
        /// from the description dictionary, plus the expander's own caption when its ID is present.
        /// The own caption is matched with case-sensitive equality. English, seeded at creation, is
        /// therefore not offered.
        /// </summary>
        private ObservableCollection<string> GetExpanderLanguage(string currentExpanderItem)
        {
            var result = new ObservableCollection<string>();
            foreach (var item in LCIDLanguageMapDictionary)
            {
                if (!createdModuleInfo.ProductModuleDesciption.ContainsKey(item.Key))
                {
                    result.Add(item.Value);
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(currentExpanderItem) && string.Equals(item.Value, currentExpanderItem))
                    {
                        result.Add(currentExpanderItem);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Edit mode is detected by createdModuleInfo already being set by the constructor. Create
        /// mode builds a model with PhysicalId 0, profile revision 1, vendor ID 2, analog type,
        /// minimum firmware 9.0 and empty image, icon and profile paths.
        /// </summary>
        private void InitializeModuleDataModel()
        {
            if (createdModuleInfo != null)
            {
                isCreateBtnShown = false;
                return;
            }

            isCreateBtnShown = true;
            createdModuleInfo = new ModuleProfileDataModel()
            {
                PhysicalId = 0,
                ProfileRevision = ProfileDefaultRevision,
                VendorID = VendorIDDefaultValue,
                VendorName = VendorNameDefaultValue,
                CatalogName = CatalogNameDefaultValue,
                ProductCode = ProductCodeDefaultValue,
                ProductType = (ushort)ProductTypeDefaultValue,
                ChannelInfo = new ModuleChannel()
                {
                    NumOfInputs = NumofInputsDefaultValue,
                    NumOfOutputs = NumofOutputsDefaultValue,
                },
                ConfigDataInfo = new ModuleConfigData()
                {
                    DefConfigData = new List<byte>(),
                    MaxNumOfConfigData = MaxNumOfConfigDataDefaultValue,
                },
                HelpFileCollections = new Dictionary<string, string>(),
                ImageResourceInfo = new ModuleImageResources()
                {
                    ModuleImageName = ModuleImageDefaultName,
                    ModuleIconName = ModuleIconDefaultName,
                },
                ModuleRevision = ModuleRevisionDefaultValue,
                MinFWOSVersion = MinFWOSVersionDefaultValue,
                ModuleProfilePath = ModuleProfilePathDefaultValue,
                ProductModuleDesciption = new Dictionary<string, string>(),
            };

            // English is seeded into both dictionaries so a new profile starts with one
            // description slot; the expanders never offer it.
            createdModuleInfo.ProductModuleDesciption.Add(ModuleProfileToolConstants.EnglishLCID, string.Empty);
            createdModuleInfo.HelpFileCollections.Add(ModuleProfileToolConstants.EnglishLCID, string.Empty);
        }

        /// <summary>
        /// Copies series and major/minor revision from the model into the text-backed fields;
        /// ModuleRevision itself is not repacked here. Any conversion failure becomes a generic
        /// fatal-error exception, which escapes the constructor.
        /// </summary>
        private void InitializeVariables()
        {
            moduleSeriesValue = createdModuleInfo.ModuleSeries;
            try
            {
                majorRevisionDefaultValue = Convert.ToUInt16(createdModuleInfo.GetModuleMajorRevision());
                minorRevisionDefaultValue = Convert.ToUInt16(createdModuleInfo.GetModuleMinorRevision());
            }
            catch (Exception)
            {
                throw new Exception("There is fatal error in the module profile.");
            }
        }

        /// <summary>
        /// Index 0 is analog, 1 digital and 2 specialty; the combo binds to ItemIndex.
        /// </summary>
        private void InitializeProductTypeList()
        {
            productTypeList = new ObservableCollection<ProductTypeItemDefinition>()
            {
                new ProductTypeItemDefinition(
                    0, ProductTypeDefinition.AnalogModule, ModuleProfileTool.Globalization.ModuleProfileTool.ProductTypeAnalogModuleCaption),
                new ProductTypeItemDefinition(
                    1, ProductTypeDefinition.DigitalModule, ModuleProfileTool.Globalization.ModuleProfileTool.ProductTypeDigitalModuleCaption),
                new ProductTypeItemDefinition(
                    2, ProductTypeDefinition.SpecialtyModule, ModuleProfileTool.Globalization.ModuleProfileTool.ProductTypeSpecialtyModuleCaption)
            };
        }

        /// <summary>
        /// The serializer reads the SeriesDefinition resource string; a malformed resource makes
        /// Deserialize throw out of the constructor.
        /// </summary>
        private void InitializeSeriesDefinition()
        {
            var modulelXmlSerializer = new XmlSerializer(typeof(SeriesDefinition));
            StringReader moduleStringReader =
                new StringReader(ModuleProfileTool.Properties.Resources.SeriesDefinition);
            object seriesObj = modulelXmlSerializer.Deserialize(moduleStringReader);
            seriesDefinition = (SeriesDefinition)seriesObj;
            moduleStringReader.Close();
        }

        /// <summary>
        /// Four rates with indexes 0-3. Only the low two bits of each enum value are packed into
        /// bits 15-14 of ModuleRevision.
        /// </summary>
        private void InitializebandRateList()
        {
            baudRateList = new ObservableCollection<BaudRateItemDefinition>()
            {
               new BaudRateItemDefinition(
                    0, BaudRateDenfinition.BandRate2MBPs, "2 Mbps"),
               new BaudRateItemDefinition(
                    1, BaudRateDenfinition.BandRate4MBPs, "4 Mbps"),
               new BaudRateItemDefinition(
                    2, BaudRateDenfinition.BandRate8MBPs, "8 Mbps"),
               new BaudRateItemDefinition(
                    3, BaudRateDenfinition.BandRate16MBPs, "16 Mbps"),
            };
        }

        /// <summary>
        /// Index 3 is hexadecimal, the fallback radix used by CurrentRadix and GetCurrentRadix.
        /// </summary>
        private void InitRadixList()
        {
            radixList = new ObservableCollection<RadixDefinition>()
            {
                new RadixDefinition(0, RadixEnumValue.ASCII, ModuleProfileTool.Globalization.ModuleProfileTool.RadixASCIIValueCaption),
                new RadixDefinition(1, RadixEnumValue.Binary, ModuleProfileTool.Globalization.ModuleProfileTool.RadixBinaryValueCaption),
                new RadixDefinition(2, RadixEnumValue.Decimal, ModuleProfileTool.Globalization.ModuleProfileTool.RadixDecValueCaption),
                new RadixDefinition(3, RadixEnumValue.Hexdecimal, ModuleProfileTool.Globalization.ModuleProfileTool.RadixHexValueCaption)
            };
        }

        /// <summary>
        /// Finds the series text case-insensitively in the table and parses its SeriesValue as a
        /// decimal ushort. It throws the same generic exception when there is no match, when the
        /// value is blank, or when it is not a number in 0-65535.
        /// </summary>
        private ushort GetSeriesValue(string moduleSeries)
        {
            var currentSeriesValue = string.Empty;
            foreach (var item in seriesDefinition.SeriesCollection)
            {
                if (string.Equals(item.SeriesIndex, moduleSeries, StringComparison.OrdinalIgnoreCase))
                {
                    currentSeriesValue = item.SeriesValue;
                    break;
                }
            }

            if (string.IsNullOrWhiteSpace(currentSeriesValue))
            {
                throw new Exception("Cannot parse the series value.");
            }
            else
            {
                try
                {
                    return Convert.ToUInt16(currentSeriesValue);
                }
                catch (Exception)
                {
                    throw new Exception("Cannot parse the series value.");
                }
            }
        }

        /// <summary>
        /// Returns the text for a locale ID, or an empty string when the dictionary is null or
        /// empty. It also returns empty for an ID that is not a key, including an empty ID, because
        /// the indexer's exception is caught.
        /// </summary>
        private string GetModuleDescription(string currentLcid)
        {
            if (createdModuleInfo.ProductModuleDesciption == null ||
               createdModuleInfo.ProductModuleDesciption.Count == 0)
            {
                return string.Empty;
            }

            try
            {
                return createdModuleInfo.ProductModuleDesciption[currentLcid];
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Updates or adds. The expander setters call it only with a non-blank ID, while the
        /// English property passes the fixed English ID.
        /// </summary>
        private void SetModuleDescription(string currentLcid, string moduleDescription)
        {
            if (createdModuleInfo.ProductModuleDesciption.ContainsKey(currentLcid))
            {
                createdModuleInfo.ProductModuleDesciption[currentLcid] = moduleDescription;
            }
            else
            {
                createdModuleInfo.ProductModuleDesciption.Add(currentLcid, moduleDescription);
            }
        }

        /// <summary>
        /// Help-file counterpart of GetModuleDescription, with the same empty-string fallbacks.
        /// </summary>
        private string GetModuleHelpFile(string currentLcid)
        {
            if (createdModuleInfo.HelpFileCollections == null ||
                createdModuleInfo.HelpFileCollections.Count == 0)
            {
                return string.Empty;
            }

            try
            {
                return createdModuleInfo.HelpFileCollections[currentLcid];
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Help-file counterpart of SetModuleDescription.
        /// </summary>
        private void SetModuleHelpFile(string currentLcid, string moduleHelpFile)
        {
            if (createdModuleInfo.HelpFileCollections.ContainsKey(currentLcid))
            {
                createdModuleInfo.HelpFileCollections[currentLcid] = moduleHelpFile;
            }
            else
            {
                createdModuleInfo.HelpFileCollections.Add(currentLcid, moduleHelpFile);
            }
        }

        /// <summary>
        /// Re-raises the language list of each visible expander so each re-reads
        /// GetExpanderLanguage. Hidden ones are skipped, since their getter returns an empty list
        /// anyway.
        /// </summary>
        private void UpdateLanguagesExpander()
        {
            if (isSecondExpanderShown)
            {
                RaisePropertyChanged("SecondExpanderLanguage");
            }

            if (isThirdExpanderShown)
            {
                RaisePropertyChanged("ThirdExpanderLanguage");
            }

            if (isFourthExpanderShown)
            {
                RaisePropertyChanged("FourthExpanderLanguage");
            }

            if (isFifthExpanderShown)
            {
                RaisePropertyChanged("FifthExpanderLanguage");
            }

            if (isSixthExpanderShown)
            {
                RaisePropertyChanged("SixthExpanderLanguage");
            }

            if (isSeventhExpanderShown)
            {
                RaisePropertyChanged("SeventhExpanderLanguage");
            }
        }

        /// <summary>
        /// Formats DefConfigData for display in the current radix; an unmatched radix yields an
        /// empty string.
        /// </summary>
        private string GetCurrentDefaultConfiguration()
        {
            var result = string.Empty;
            var configData = createdModuleInfo.ConfigDataInfo.DefConfigData;
            var currentRadix = GetCurrentRadix();
            switch (currentRadix)
            {
                case RadixEnumValue.ASCII:
                    return GetDefaultConfigASCIIFormat(configData);
                case RadixEnumValue.Binary:
                    return GetDefaultConfigBinaryFormat(configData);
                case RadixEnumValue.Decimal:
                    return GetDefaultConfigDecFormat(configData);
                case RadixEnumValue.Hexdecimal:
                    return GetDefaultConfigHexFormat(configData);
                default:
                    return result;
            }
        }

        /// <summary>
        /// Maps the selected index back to a radix value; an index matching no item falls back to
        /// hexadecimal.
        /// </summary>
        private RadixEnumValue GetCurrentRadix()
        {
            foreach (var item in radixList)
            {
                if (item.ItemIndex == CurrentRadix)
                {
                    return item.ItemValue;
                }
            }

            return RadixEnumValue.Hexdecimal;
        }

        /// <summary>
        /// Reads the bytes in pairs as little-endian words, low byte first, and concatenates each
        /// word's ASCII form with no separator. A lone trailing byte is converted on its own. For
        /// [0x41, 0x42] the word is 0x42 * 256 + 0x41 = 16961, which is passed to the converter as
        /// "16961".
        /// </summary>
        private string GetDefaultConfigASCIIFormat(List<byte> configData)
        {
            var result = string.Empty;
            // The i++, i++ step advances by two, one 16-bit word per pass.
            for (int i = 0; i < configData.Count; i++, i++)
            {
                int dataToBeConverted = configData[i];
                if (i + 1 < configData.Count)
                {
                    dataToBeConverted = configData[i + 1] * ByteToIntUnit + configData[i];
                }

                var covertedDataInASCII = NumSystemConverter.Convert(dataToBeConverted.ToString(), RadixEnumValue.Decimal, RadixEnumValue.ASCII);
                result = result + covertedDataInASCII;
            }

            return result;
        }

        /// <summary>
        /// Turns text in the given radix into bytes. Non-decimal text is first converted to a
        /// comma-separated decimal string; each item is then parsed as a ushort and emitted low
        /// byte first, then high byte. Decimal "258, 1" gives [2, 1, 1, 0]. Blank input, or a blank
        /// conversion result, gives an empty list.
        /// </summary>
        private List<byte> GenerateDefaultConfigFormatStr(string configData, RadixEnumValue oldRadixEnumValue)
        {
            List<byte> configDataList = new List<byte>();
            if (string.IsNullOrWhiteSpace(configData))
            {
                return configDataList;
            }

            string decimalNum = configData;
            if (oldRadixEnumValue != RadixEnumValue.Decimal)
            {
                decimalNum = NumSystemConverter.Convert(
                    configData, oldRadixEnumValue, RadixEnumValue.Decimal);
            }

            if (string.IsNullOrWhiteSpace(decimalNum))
            {
                return configDataList;
            }

            var strCollection = decimalNum.Split(',');
            foreach (var item in strCollection)
            {
                // Convert.ToUInt16 throws on a non-number or a value above 65535, which is why
                // both callers run ValidateConfigurationData first.
                var currentValue = Convert.ToUInt16(item);
                var lowerByte = (byte)(currentValue % ByteToIntUnit);
                configDataList.Add(lowerByte);
                var higherByte = (byte)(currentValue / ByteToIntUnit);
                configDataList.Add(higherByte);
            }

            return configDataList;
        }

        /// <summary>
        /// Uses the same word pairing as the ASCII form, but joins each word's binary text with ",
        /// " and skips words whose conversion comes back blank.
        /// </summary>
        private string GetDefaultConfigBinaryFormat(List<byte> configData)
        {
            var result = string.Empty;
            for (int i = 0; i < configData.Count; i++, i++)
            {
                int dataToBeConverted = configData[i];
                if (i + 1 < configData.Count)
                {
                    dataToBeConverted = configData[i + 1] * ByteToIntUnit + configData[i];
                }

                var covertedDataInBinary = NumSystemConverter.Convert(dataToBeConverted.ToString(), RadixEnumValue.Decimal, RadixEnumValue.Binary);
                if (string.IsNullOrWhiteSpace(covertedDataInBinary))
                {
                    continue;
                }

                if (string.IsNullOrWhiteSpace(result))
                {
                    result = result + covertedDataInBinary;
                }
                else
                {
                    result = result + ", " + covertedDataInBinary;
                }
            }

            return result;
        }

        /// <summary>
        /// Decimal needs no converter: [2, 1, 1, 0] becomes "258, 1", and a single byte [5] becomes
        /// "5".
        /// </summary>
        private string GetDefaultConfigDecFormat(List<byte> configData)
        {
            var result = string.Empty;
            for (int i = 0; i < configData.Count; i++, i++)
            {
                string dataToBeConverted = configData[i].ToString();
                if (i + 1 < configData.Count)
                {
                    dataToBeConverted = (configData[i + 1] * ByteToIntUnit + configData[i]).ToString();
                }

                if (string.IsNullOrWhiteSpace(dataToBeConverted))
                {
                    continue;
                }

                if (string.IsNullOrWhiteSpace(result))
                {
                    result = String.Concat(result, dataToBeConverted);
                }
                else
                {
                    result = string.Concat(result, ", ", dataToBeConverted);
                }
            }

            return result;
        }

        /// <summary>
        /// Hex counterpart of GetDefaultConfigBinaryFormat, with the same pairing, blank skipping
        /// and ", " separator.
        /// </summary>
        private string GetDefaultConfigHexFormat(List<byte> configData)
        {
            var result = string.Empty;
            for (int i = 0; i < configData.Count; i++, i++)
            {
                int dataToBeConverted = configData[i];
                if (i + 1 < configData.Count)
                {
                    dataToBeConverted = configData[i + 1] * ByteToIntUnit + configData[i];
                }

                var covertedDataInHex = NumSystemConverter.Convert(dataToBeConverted.ToString(), RadixEnumValue.Decimal, RadixEnumValue.Hexdecimal);
                if (string.IsNullOrWhiteSpace(covertedDataInHex))
                {
                    continue;
                }

                if (string.IsNullOrWhiteSpace(result))
                {
                    result = result + covertedDataInHex;
                }
                else
                {
                    result = result + ", " + covertedDataInHex;
                }
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Returns the error text for a bound property name; an empty string means the property is
        /// valid. Channel errors are built from resource templates filled with the allowed minimum
        /// and maximum, while the other cases return the validator's message as is.
        /// </summary>
        protected override string GetValidationError(string propertyName)
        {
            string error = string.Empty;
            switch (propertyName)
            {
                case "VendorId":
                    error = Validator.ValidateVendorID(VendorId);
                    break;
                case "ProfileRevision":
                    error = Validator.ValidateProfileRevision(ProfileRevision);
                    break;
                case "VendorName":
                    error = Validator.ValidateVendorName(VendorName);
                    break;
                case "CatalogName":
                    error = Validator.ValidateCatalogName(CatalogName);
                    break;
                case "MajorRevision":
                    error = Validator.ValidateMajorRevision(MajorRevision);
                    break;
                case "MinorRevision":
                    error = Validator.ValidateMinorRevision(MinorRevision);
                    break;
                case "ModuleSeries":
                    error = Validator.ValidateModuleSeries(ModuleSeries);
                    break;
                case "MinimumFWOSVersion":
                    error = Validator.ValidateMinimumFwosVersion(MinimumFWOSVersion);
                    break;
                // Words and bits share storage, so both pairs are checked here; the view shows
                // only the pair that matches the product type.
                case "InputWords":
                    if (!Validator.ValidateAnalogModuleChannels(InputWords))
                    {
                        error = string.Format(
                            ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorInputWordsErrorToolTip,
                            ModuleProfileToolConstants.MinAnalogModuleChannel,
                            ModuleProfileToolConstants.MaxAnalogModuleChannel);
                    }

                    break;
                case "OutputWords":
                    if (!Validator.ValidateAnalogModuleChannels(OutputWords))
                    {
                        error = string.Format(
                            ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorOutputWordsErrorToolTip,
                            ModuleProfileToolConstants.MinAnalogModuleChannel,
                            ModuleProfileToolConstants.MaxAnalogModuleChannel);
                    }

                    break;
                case "InputBits":
                    if (!Validator.ValidateDigitalModuleChannels(InputBits))
                    {
                        error = string.Format(
                            ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorInputBitsErrorToolTip,
                            ModuleProfileToolConstants.MinDigitalModuleChannel,
                            ModuleProfileToolConstants.MaxDigitalModuleChannel);
                    }

                    break;
                case "OutputBits":
                    if (!Validator.ValidateDigitalModuleChannels(OutputBits))
                    {
                        error = string.Format(
                            ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorOutputBitsErrorToolTip,
                            ModuleProfileToolConstants.MinDigitalModuleChannel,
                            ModuleProfileToolConstants.MaxDigitalModuleChannel);
                    }

                    break;
                case "ImageFullPath":
                    error = Validator.ValidateImageFullPath(ImageFullPath, Validator.ModuleType.ExpansionModule);
                    break;
                case "IconFullPath":
                    error = Validator.ValidateIconFullPath(IconFullPath, Validator.ModuleType.ExpansionModule);
                    break;
                case "MaximumLength":
                    error = Validator.ValidateMaximumLength(MaximumLength);
                    break;
                case "DefaultConfiguration":
                    // Reading DefaultConfiguration here may re-render it from the stored bytes and
                    // refresh defaultConfigValue.
                    error = Validator.ValidateConfigurationData(DefaultConfiguration, MaximumLength, GetCurrentRadix());
                    break;
                default:
                    break;
            }

            return error;
        }

        /// <summary>
        /// Places a language in the first hidden expander, second through seventh. The selected and
        /// old items are set before the expander is shown, so its list getter keeps this language
        /// instead of choosing a default. The show setter then registers it. When all six are
        /// visible, the item is ignored.
        /// </summary>
        private void ShowExpanderItem(string item)
        {
            if (!IsSecondExpanderShown)
            {
                SecondExpanderSelectedItem = item;
                oldSecondExpanderSelectedItem = item;
                IsSecondExpanderShown = true;
                return;
            }

            if (!IsThirdExpanderShown)
            {
                ThirdExpanderSelectedItem = item;
                oldThirdExpanderSelectedItem = item;
                IsThirdExpanderShown = true;
                return;
            }

            if (!IsFourthExpanderShown)
            {
                FourthExpanderSelectedItem = item;
                oldFourthExpanderSelectedItem = item;
                IsFourthExpanderShown = true;
                return;
            }

            if (!IsFifthExpanderShown)
            {
                FifthExpanderSelectedItem = item;
                oldFifthExpanderSelectedItem = item;
                IsFifthExpanderShown = true;
                return;
            }

            if (!IsSixthExpanderShown)
            {
                SixthExpanderSelectedItem = item;
                oldSixthExpanderSelectedItem = item;
                IsSixthExpanderShown = true;
                return;
            }

            if (!IsSeventhExpanderShown)
            {
                SeventhExpanderSelectedItem = item;
                oldSeventhExpanderSelectedItem = item;
                IsSeventhExpanderShown = true;
            }
        }

        /// <summary>
        /// Builds "VendorName CatalogName_ProductCodeProductTypeMajor". Vendor V, catalog C, code
        /// 12, type 1 and major revision 3 give "V C_1213". Changing any of these in edit mode
        /// renames the folder through HandleModuleFolderName.
        /// </summary>
        private string GetModuleFolderName()
        {
            string moduleRevision = createdModuleInfo.GetModuleMajorRevision();
            return string.Format(
                "{0} {1}_{2}{3}{4}",
                createdModuleInfo.VendorName,
                createdModuleInfo.CatalogName,
                createdModuleInfo.ProductCode,
                createdModuleInfo.ProductType,
                moduleRevision);
        }

        /// <summary>
        /// Creates the new module folder under the path from
        /// RegistryOperator.GetGenericModuleInstalledPath. The ref path is set before the existence
        /// check, so on ModuleExist it names the existing folder, which CreateModuleProfile leaves
        /// alone. On CanNotCreateFolder it names the folder that could not be created.
        /// </summary>
        private CreateProfileResult GenerateModulePath(ref string moduleProfilePath)
        {
            string ccwInstalledPath = RegistryOperator.GetGenericModuleInstalledPath();
            if (string.IsNullOrWhiteSpace(ccwInstalledPath))
            {
                return CreateProfileResult.NoCCWPath;
            }

            string moduleFolderName = GetModuleFolderName();
            if (string.IsNullOrWhiteSpace(moduleFolderName))
            {
                return CreateProfileResult.ModuleInfoError;
            }

            moduleProfilePath = Path.Combine(ccwInstalledPath, moduleFolderName);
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
        /// Writes files in a fixed order (images, help files, then the profile XML) and stops at
        /// the first failure, returning its result. The XML comes last because it is written from
        /// the model after the first two steps have replaced source paths with file names.
        /// </summary>
        private CreateProfileResult SaveModuleProfileInfo(string destinationPath, string fileName)
        {
            CreateProfileResult saveResult = DealWithModuleImage(destinationPath);
            if (saveResult != CreateProfileResult.Succeed)
            {
                return saveResult;
            }

            saveResult = DealWithModuleHelp(destinationPath);
            if (saveResult != CreateProfileResult.Succeed)
            {
                return saveResult;
            }

            saveResult = DealWithModuleTemplate(destinationPath, fileName);

            return saveResult;
        }

        /// <summary>
        /// A null collection is replaced by an empty one, and an empty collection needs no work.
        /// </summary>
        private CreateProfileResult DealWithModuleHelp(string destinationPath)
        {
            if (createdModuleInfo.HelpFileCollections == null)
            {
                createdModuleInfo.HelpFileCollections = new Dictionary<string, string>();
            }

            if (!createdModuleInfo.HelpFileCollections.Any())
            {
                return CreateProfileResult.Succeed;
            }

            // The loop runs over a copy because its body writes back into the live dictionary.
            var helpFileCollectionList = new Dictionary<string, string>(createdModuleInfo.HelpFileCollections);
            foreach (var helpFileItem in helpFileCollectionList)
            {
                // Blank entries are normalised to an empty string so the profile keeps the
                // language key with no file.
                if (string.IsNullOrWhiteSpace(helpFileItem.Value))
                {
                    createdModuleInfo.HelpFileCollections[helpFileItem.Key] = string.Empty;
                }
                else
                {
                    // Only new or changed help files are copied; an unchanged one is already in
                    // the folder.
                    if (this.IsHelpFileChanged(helpFileItem))
                    {
                        CreateProfileResult saveResult = SaveCustomizedFile(destinationPath, helpFileItem.Value);
                        if (saveResult != CreateProfileResult.Succeed)
                        {
                            return saveResult;
                        }
                    }

                    // Keeps just the file name; after a successful save,
                    // ReDefineModuleProfilePathResource prefixes the folder again.
                    createdModuleInfo.HelpFileCollections[helpFileItem.Key] = Path.GetFileName(helpFileItem.Value);
                }
            }

            return CreateProfileResult.Succeed;
        }

        /// <summary>
        /// Returns true in create mode, for a language absent from the baseline, or when the path
        /// differs from the baseline ignoring case.
        /// </summary>
        private bool IsHelpFileChanged(KeyValuePair<string, string> helpFileItem)
        {
            if (preEditModuleProfileData == null)
            {
                return true;
            }

            if (!preEditModuleProfileData.HelpFileCollections.ContainsKey(helpFileItem.Key))
            {
                return true;
            }

            // Case insensitive comparison
            if (!string.Equals(helpFileItem.Value, preEditModuleProfileData.HelpFileCollections[helpFileItem.Key], StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Deletes the profile file under its current name first: in edit mode fileName is the old
        /// file name, and the catalog name may have changed since. The new file is always
        /// CatalogName.xml. The template is copied there and the parser fills it with the model's
        /// values.
        /// </summary>
        private CreateProfileResult DealWithModuleTemplate(string destinationPath, string fileName)
        {
            string temModuleFile = Path.Combine(destinationPath, fileName);
            if (File.Exists(temModuleFile))
            {
                try
                {
                    File.Delete(temModuleFile);
                }
                catch (Exception)
                {
                    return CreateProfileResult.CopyFileFailed;
                }
            }

            fileName = createdModuleInfo.CatalogName + ".xml";
            temModuleFile = Path.Combine(destinationPath, fileName);
            CreateProfileResult saveResult = SaveModuleTemplateFile(temModuleFile);
            if (saveResult != CreateProfileResult.Succeed)
            {
                return saveResult;
            }

            var profileParser = new ModuleProfileXMLParser();
            return profileParser.SaveValueToXMLFile(createdModuleInfo, temModuleFile);
        }

        /// <summary>
        /// Returns true in create mode or when the image path differs from the baseline ignoring
        /// case; only then is the image copied again.
        /// </summary>
        private bool IsModuleImageChanged()
        {
            if (preEditModuleProfileData == null)
            {
                return true;
            }

            // Case insensitive comparison
            if (!string.Equals(preEditModuleProfileData.ImageResourceInfo.ModuleImageName, createdModuleInfo.ImageResourceInfo.ModuleImageName, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Icon counterpart of IsModuleImageChanged.
        /// </summary>
        private bool IsModuleIconChanged()
        {
            if (preEditModuleProfileData == null)
            {
                return true;
            }

            // Case insensitive comparison
            if (!string.Equals(preEditModuleProfileData.ImageResourceInfo.ModuleIconName, createdModuleInfo.ImageResourceInfo.ModuleIconName, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles the icon first, then the image. A blank entry gets the bundled default file
        /// copied and its fixed name stored. A set entry is copied only if it changed against the
        /// baseline, then cut to its file name.
        /// </summary>
        private CreateProfileResult DealWithModuleImage(string destinationPath)
        {
            if (string.IsNullOrWhiteSpace(createdModuleInfo.ImageResourceInfo.ModuleIconName))
            {
                CreateProfileResult saveResult = SaveDefaultIconImage(destinationPath);
                if (saveResult != CreateProfileResult.Succeed)
                {
                    return saveResult;
                }
                else
                {
                    createdModuleInfo.ImageResourceInfo.ModuleIconName = "DefaultExpansionIcon.png";
                }
            }
            else
            {
                CreateProfileResult saveResult = CreateProfileResult.Succeed;
                if (this.IsModuleIconChanged())
                {
                    saveResult = SaveCustomizedFile(destinationPath, createdModuleInfo.ImageResourceInfo.ModuleIconName);
                }

                if (saveResult != CreateProfileResult.Succeed)
                {
                    return saveResult;
                }

                createdModuleInfo.ImageResourceInfo.ModuleIconName = Path.GetFileName(createdModuleInfo.ImageResourceInfo.ModuleIconName);
            }

            if (string.IsNullOrWhiteSpace(createdModuleInfo.ImageResourceInfo.ModuleImageName))
            {
                CreateProfileResult saveResult = SaveDefaultModuleImage(destinationPath);
                if (saveResult != CreateProfileResult.Succeed)
                {
                    return saveResult;
                }
                else
                {
                    createdModuleInfo.ImageResourceInfo.ModuleImageName = "DefaultExpansionImage.png";
                }
            }
            else
            {
                CreateProfileResult saveResult = CreateProfileResult.Succeed;
                if (this.IsModuleImageChanged())
                {
                    saveResult = SaveCustomizedFile(destinationPath, createdModuleInfo.ImageResourceInfo.ModuleImageName);
                }

                if (saveResult != CreateProfileResult.Succeed)
                {
                    return saveResult;
                }

                createdModuleInfo.ImageResourceInfo.ModuleImageName = Path.GetFileName(createdModuleInfo.ImageResourceInfo.ModuleImageName);
            }

            return CreateProfileResult.Succeed;
        }

        /// <summary>
        /// Copies the default icon from the application's Resource folder, overwriting any file of
        /// that name; any copy error becomes CopyFileFailed.
        /// </summary>
        private CreateProfileResult SaveDefaultIconImage(string destPath)
        {
            var destIconPath = Path.Combine(destPath, "DefaultExpansionIcon.png");
            string defaultIconPath = AppDomain.CurrentDomain.BaseDirectory + "\\Resource\\DefaultExpansionIcon.png";
            try
            {
                File.Copy(defaultIconPath, destIconPath, true);
            }
            catch (Exception)
            {
                return CreateProfileResult.CopyFileFailed;
            }

            return CreateProfileResult.Succeed;
        }

        /// <summary>
        /// Copies the blank XML template from the Resource folder to the target file, overwriting
        /// it. The parser writes the model's values into that copy afterwards.
        /// </summary>
        private CreateProfileResult SaveModuleTemplateFile(string destinationModuleFile)
        {
            string srcModuleFile = AppDomain.CurrentDomain.BaseDirectory + "\\Resource\\GenericProfileTemplate.xml";
            try
            {
                File.Copy(srcModuleFile, destinationModuleFile, true);
            }
            catch (Exception)
            {
                return CreateProfileResult.CopyFileFailed;
            }

            return CreateProfileResult.Succeed;
        }

        /// <summary>
        /// Copies a user-picked file into the folder under its own file name, overwriting any file
        /// of that name; any copy error becomes CopyFileFailed.
        /// </summary>
        private CreateProfileResult SaveCustomizedFile(string destPath, string sourcePath)
        {
            var destIconPath = Path.Combine(destPath, Path.GetFileName(sourcePath));
            try
            {
                File.Copy(sourcePath, destIconPath, true);
            }
            catch (Exception)
            {
                return CreateProfileResult.CopyFileFailed;
            }

            return CreateProfileResult.Succeed;
        }

        /// <summary>
        /// Image counterpart of SaveDefaultIconImage, copying DefaultExpansionImage.png.
        /// </summary>
        private CreateProfileResult SaveDefaultModuleImage(string destPath)
        {
            var destIconPath = Path.Combine(destPath, "DefaultExpansionImage.png");
            string defaultIconPath = AppDomain.CurrentDomain.BaseDirectory + "\\Resource\\DefaultExpansionImage.png";
            try
            {
                File.Copy(defaultIconPath, destIconPath, true);
            }
            catch (Exception)
            {
                return CreateProfileResult.CopyFileFailed;
            }

            return CreateProfileResult.Succeed;
        }

        /// <summary>
        /// Recursively removes a folder left by a failed create. It returns true when the folder is
        /// gone or never existed, including for an empty path, and false if deletion throws.
        /// </summary>
        private bool DeleteSpecificDirectory(string moduleProfileDirectory)
        {
            if (!Directory.Exists(moduleProfileDirectory))
            {
                return true;
            }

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

        /// <summary>
        /// Adds the saved model to the main window's list; does nothing without a main view model.
        /// </summary>
        private void UpdateMainPageView()
        {
            if (currentMainWindowViewModel == null)
            {
                return;
            }

            currentMainWindowViewModel.AddModuleList(createdModuleInfo);
        }

        /// <summary>
        /// Passes both the baseline and the updated model so the main window can replace the old
        /// entry.
        /// </summary>
        private void RefreshModuleList()
        {
            if (currentMainWindowViewModel == null)
            {
                return;
            }

            currentMainWindowViewModel.RefreshModuleList(preEditModuleProfileData, createdModuleInfo);
        }

        /// <summary>
        /// Turns the file names left by the save steps into full paths in moduleProfilePath, so the
        /// in-memory model points at the saved files. Folder F and icon "a.png" give F\a.png. Help
        /// entries with no file stay empty instead of becoming the folder path.
        /// </summary>
        private void ReDefineModuleProfilePathResource(string moduleProfilePath)
        {
            string moduleProfileName = createdModuleInfo.CatalogName + ".xml";
            createdModuleInfo.ModuleProfilePath = Path.Combine(moduleProfilePath, moduleProfileName);

            createdModuleInfo.ImageResourceInfo.ModuleImageName = Path.Combine(moduleProfilePath, createdModuleInfo.ImageResourceInfo.ModuleImageName);
            createdModuleInfo.ImageResourceInfo.ModuleIconName = Path.Combine(moduleProfilePath, createdModuleInfo.ImageResourceInfo.ModuleIconName);

            var helpFileCollections = new Dictionary<string, string>(createdModuleInfo.HelpFileCollections);
            // The dictionary is rebuilt from a copy because entries are re-added after Clear.
            createdModuleInfo.HelpFileCollections.Clear();
            foreach (var item in helpFileCollections)
            {
                string helpFilePath = string.Empty;
                if (!string.IsNullOrWhiteSpace(item.Value))
                {
                    helpFilePath = Path.Combine(moduleProfilePath, item.Value);
                }

                createdModuleInfo.HelpFileCollections.Add(item.Key, helpFilePath);
            }
        }

        /// <summary>
        /// In edit mode, renames the folder to match GetModuleFolderName when the identifying
        /// fields changed; the target is a sibling in the same parent. A name that is equal
        /// ignoring case means no move. Any failure, such as an existing target, returns false, and
        /// the ref path is updated only after a successful move.
        /// </summary>
        private bool HandleModuleFolderName(ref string parentProfilePath)
        {
            try
            {
                var moduleFolderName = GetModuleFolderName();
                var currentModuleFolder = Directory.GetParent(parentProfilePath).FullName;
                var desModuleFolder = Path.Combine(currentModuleFolder, moduleFolderName);

                if (string.Equals(parentProfilePath, desModuleFolder, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }

                Directory.Move(parentProfilePath, desModuleFolder);
                parentProfilePath = desModuleFolder;

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the captions of mapped languages whose description is blank; an empty list means
        /// every description is filled. IDs missing from the language table are ignored.
        /// </summary>
        public List<string> IsModuleProfileDescriptionValid()
        {
            var result = new List<string>();
            if (createdModuleInfo == null ||
                createdModuleInfo.ProductModuleDesciption.Count <= 0)
            {
                return result;
            }

            foreach (var item in createdModuleInfo.ProductModuleDesciption)
            {
                if (string.IsNullOrWhiteSpace(item.Value) && LCIDLanguageMapDictionary.ContainsKey(item.Key))
                {
                    result.Add(LCIDLanguageMapDictionary[item.Key]);
                }
            }

            return result;
        }

        /// <summary>
        /// Opens an expander for each non-English language already in the model, so an edited
        /// profile shows its languages. Those keys are already present, so the show setter adds
        /// nothing new.
        /// </summary>
        public void InitializeLanguageCollections()
        {
            foreach (var languageItem in LCIDLanguageMapDictionary)
            {
                if (string.Equals(languageItem.Key, ModuleProfileToolConstants.EnglishLCID, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                if (createdModuleInfo.ProductModuleDesciption.ContainsKey(languageItem.Key))
                {
                    ShowExpanderItem(languageItem.Value);
                }
            }
        }

        /// <summary>
        /// Create flow: make the folder, save all files, then rewrite paths and add the module to
        /// the main list.
        /// </summary>
        public CreateProfileResult CreateModuleProfile()
        {
            var moduleProfilePath = string.Empty;
            var result = GenerateModulePath(ref moduleProfilePath);
            switch (result)
            {
                // The existing folder belongs to another profile, so nothing is deleted and
                // ModuleExist is returned.
                case CreateProfileResult.ModuleExist:
                    break;
                case CreateProfileResult.Succeed:
                    string moduleProfileName = createdModuleInfo.CatalogName + ".xml";
                    result = SaveModuleProfileInfo(moduleProfilePath, moduleProfileName);
                    if (result == CreateProfileResult.Succeed)
                    {
                        ReDefineModuleProfilePathResource(moduleProfilePath);
                        UpdateMainPageView();
                    }
                    else if (result != CreateProfileResult.ModuleExist)
                    {
                        // A failed save removes the newly created folder so the partly written
                        // files do not remain.
                        DeleteSpecificDirectory(moduleProfilePath);
                    }

                    break;
                default:
                    {
                        // Covers NoCCWPath, ModuleInfoError and CanNotCreateFolder; when no path
                        // was set, DeleteSpecificDirectory just returns.
                        DeleteSpecificDirectory(moduleProfilePath);
                        break;
                    }
            }

            return result;
        }

        /// <summary>
        /// Edit flow: save into the existing profile's folder, replacing the old file name, then
        /// rename the folder if identifying fields changed. Paths are then rewritten against the
        /// final folder, and the main list is refreshed with the baseline and the new model.
        /// </summary>
        public CreateProfileResult EditModuleProfile()
        {
            if (preEditModuleProfileData == null)
            {
                return CreateProfileResult.ModuleInfoError;
            }

            if (string.IsNullOrWhiteSpace(preEditModuleProfileData.ModuleProfilePath))
            {
                return CreateProfileResult.ModuleInfoError;
            }

            string oldFilePath = preEditModuleProfileData.ModuleProfilePath;
            string moduleProfilePath = Path.GetDirectoryName(oldFilePath);
            string originalFileName = Path.GetFileName(oldFilePath);
            var result = SaveModuleProfileInfo(moduleProfilePath, originalFileName);
            if (result == CreateProfileResult.Succeed)
            {
                // The files are already saved at this point, so a failed rename returns
                // ModuleInfoError with them left in the old folder.
                if (!HandleModuleFolderName(ref moduleProfilePath))
                {
                    return CreateProfileResult.ModuleInfoError;
                }

                ReDefineModuleProfilePathResource(moduleProfilePath);
                RefreshModuleList();
            }

            return result;
        }

        /// <summary>
        /// Duplicate check against the main list using the model's Equals. An edited profile that
        /// still equals its baseline is not reported, and without a main view model the answer is
        /// false.
        /// </summary>
        public bool IsSameModuleExit()
        {
            if (currentMainWindowViewModel == null)
            {
                return false;
            }

            if (preEditModuleProfileData != null && preEditModuleProfileData.Equals(createdModuleInfo))
            {
                return false;
            }

            foreach (var item in currentMainWindowViewModel.ModuleList)
            {
                if (createdModuleInfo.Equals(item))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
