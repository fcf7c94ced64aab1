namespace TORLELIX.SLE.Model
{
   using Interfaces;
   using System;
   using System.Collections.Generic;
   using System.Diagnostics;
   using System.Linq;
   using System.Xml.Linq;

   using TORLELIX.Logger;
   using TORLELIX.Utility;
   using TORLELIX.ServicesProvider;

   public class SafetyFunctionDefinitionParser : ISafetyFunctionDefinition
   {
      private const string RootSFDElement = "SafetyFunctionsDefinition";

      private const string GroupsElement = "Groups";
      private const string GroupElement = "Group";
      private const string CategoryElement = "Category";
      private const string ItemManifestElement = "ItemManifest";

      private const string NameAttribute = "Name";
      private const string FWTypeAttribute = "FWType";
      private const string AlternativeFWTypeAttribute = "AlternativeFWType";
      private const string UniqueIdAttribute = "UniqueId";
      private const string GuidAttribute = "Guid";
      private const string GroupTagAttribute = "GroupTag";
      private const string ResourceIdAttribute = "ResourceID";
      private const string ShortNameResourceIdAttribute = "ShortNameResourceID";
      private const string CategoryResourceIdAttribute = "CategoryResourceID";
      private const string ShowInToolboxAttribute = "ShowInToolbox";
      private const string DefaultAliasPrefixAttribute = "DefaultAliasPrefix";
      private const string AllowManualConnectAttribute = "AllowManualConnect";
      private const string BindingFunctionBlocksAttribute = "BindingFunctionBlocks";
      private const string FunctionBlockAttribute = "FunctionBlock";
      private const string IdAttribute = "Id";
      private const string FunctionBlockCategoryAttribute = "FunctionBlockCategory";

      /// <summary>
      /// 20260206 Function block target count
      /// </summary>
      private const string FunctionTargetCountAttribute = "FunctionTargetCount";

      private const string InputsTypeAttribute = "InputsType";
      private const string CategoryItemAttribute = "Item";
      private const string ItemTypeAttribute = "Type";

      private const string InputCountAttribute = "InputPoints";
      private const string InputTerminalTypesAttribute = "InputTerminalTypes";

      /// <summary>
      /// 20260206 Pulse testing types
      /// </summary>
      private const string PulseTestingTypesAttribute = "PulseTestingTypes";
      private const string DefaultPulseTestingTypeAttribute = "DefaultPulseTestingType";

      //10262 add to support Alias
      //alias              PointOrder="InputPinLabels"
      //IoXRef             PointOrder="OutputPinLabels"
      private const string InputPinLabelsAttribute = "InputPinLabels";
      private const string OutputPinLabelsAttribute = "OutputPinLabels";

      private const string OutputCountAttribute = "OutputPoints";
      private const string PropertiesUIAttribute = "PropertiesUIDesc";
      private const string VmDescAttribute = "VmDesc";
      private const string VmArgsDescAttribute = "VmArgsDesc";

      private const string MuteTypeAttribute = "MuteType";
      private const string OverrideOptionAttribute = "OverrideOption";

      private const string ThumbnailsIconAttribute = "ThumbnailsIcon";
      private const string FunctionIconAttribute = "FunctionIcon";
      private const string F1StringAttribute = "F1String";
      private const string FunctionalityAttribute = "Functionality";

      private const string SMFGroupTag = "SMF";
      private const string LLAGroupTag = "LLA";
      private const string LLBGroupTag = "LLB";
      private const string SOFGroupTag = "SOF";

      private const string UniqueIdMapElement = "UniqueIdMap";
      private const string UniqueIdMapItemElement = "Item";

      /// <summary>
      /// 20260219 Add multiple TargetUniqueId
      /// </summary>
      private const string UniqueIdMapSourceElement = "SourceUniqueId";

      private const string UniqueIdMapIsNestedElement = "IsNested";
      private const string UniqueIdMapIsInputInvertedElement = "IsInputInverted";
      private const string UniqueIdMapIsOutputInvertedElement = "IsOutputInverted";
      private const string UniqueIdMapTargetElement = "TargetUniqueId";

      private static GSRLogger logger_ = null;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      protected static GSRLogger Logger{
         get
         {
            if (logger_ == null) {
               logger_ = GSRLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            }
            return logger_;
         }
      }

      private string DefinitionFileName 
      { 
         get; 
         set; 
      }

      private List<ISafetyGroup> groups_ = new List<ISafetyGroup>();
      private XElement rootElement_ = null;
      private Dictionary<Guid, IFunctionBlock> itemsContents = new Dictionary<Guid,IFunctionBlock>();
      private Dictionary<byte, IFunctionBlock> smfBlocksDictionary_ = new Dictionary<byte, IFunctionBlock>();

      //29812
      private Dictionary<byte, IFunctionBlock> llaBlockDic_ = new Dictionary<byte, IFunctionBlock>();
      private Dictionary<byte, IFunctionBlock> llbBlockDic_ = new Dictionary<byte, IFunctionBlock>();
      private Dictionary<byte, IFunctionBlock> sofBlockDic_ = new Dictionary<byte, IFunctionBlock>();

      /// <summary>
      /// Initialize an instance of SafetyFunctionDefinitionParser class
      /// </summary>
      public SafetyFunctionDefinitionParser()
      {
      }

      public SafetyFunctionDefinitionParser(string fileName)
      {
         DefinitionFileName = fileName;
         Parse();
      }

      #region ISafetyFunctionDefinition Members
      /// <summary>
      /// returns a list of groups - SMF, LLA, LLB, SOF
      /// </summary>
      public List<ISafetyGroup> Groups
      {
         get { return groups_; }
      }

      /// <summary>
      /// Root element 
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private XElement RootElement
      {
         get
         {
            // The resource is read and parsed once, then cached. DefinitionFileName must be set
            // first; the parameterless constructor leaves it null.
            if (rootElement_ == null)
            {
               // Get from Resources.
               string resourceContent = Resource.ResourceManager.GetString(DefinitionFileName, Resource.Culture);
               rootElement_ = XElement.Parse(resourceContent);
            }
			return rootElement_;
         }
      }

      private Dictionary<Guid, IFunctionBlock> ItemsManifest
      {
         get { return itemsContents; }
      }

      private Dictionary<byte, IFunctionBlock> SmfBlocksDictionary
      {
         get { return smfBlocksDictionary_; }
      }

      /// <summary>
      /// 29812
      /// </summary>
      public IFunctionBlock GetLLADefinition(byte uniqueId)
      {
         if (llaBlockDic_.ContainsKey(uniqueId))
         {
            return llaBlockDic_[uniqueId];
         }
         else
         {
            //if can't get definition, return null
            return null;
         }
      }

      /// <summary>
      /// 29812
      /// </summary>
      public IFunctionBlock GetLLBDefinition(byte uniqueId)
      {
         if (llbBlockDic_.ContainsKey(uniqueId))
         {
            return llbBlockDic_[uniqueId];
         }
         else
         {
            //if can't get definition, return null
            return null;
         }
      }

      public IFunctionBlock GetSOFDefinition(byte typeId)
      {
         if (sofBlockDic_.ContainsKey(typeId))
         {
            return sofBlockDic_[typeId];
         }
         else
         {
            //if can't get definition, return null
            return null;
         }
      }

      //29418 - use Dictionary instead of matching the FB type, since non-unique FB definitions cause problems
      //with data recovery.  
      public IFunctionBlock GetSMFDefinition(byte uniqueId)
      {
         if (SmfBlocksDictionary.ContainsKey(uniqueId))
         {
            return SmfBlocksDictionary[uniqueId];
         }
         
         return null;
      }

      public IFunctionBlock GetSMFDefinition(FunctionBlockCategory fbCategory, InputsType type)
      {
         // Returns the first match in dictionary order; if several SMF blocks share a category and
         // inputs type, which one is returned is not fixed by this code.
         foreach (IFunctionBlock fb in SmfBlocksDictionary.Values)
         {
            if (fb.Category == fbCategory && fb.InputsType == type)
            {
               return fb;
            }
         }

         return null;
      }

      /// <summary>
      /// there should be always one definition is return or the data in the host file is bad
      /// </summary>
      public IFunctionBlock GetMutingDefinition(MuteType muteType,
                                    OverrideOptions overrideStatus, InputsType overrideInputType)
      {
         // Only SMF blocks are searched, so muting blocks filed under other lanes are never found.
         // No match returns null.
         foreach (IFunctionBlock fb in SmfBlocksDictionary.Values)
         {
            if (fb.Category == FunctionBlockCategory.Muting
                                    && fb.MutingType == muteType && fb.OverrideStatus == overrideStatus
                                    && fb.InputsType == overrideInputType)
            {
               return fb;
            }
         }

         return null;
      }

      public List<InputsType> GetInputsTypes(FunctionBlockCategory fbCategory)
      {
         List<InputsType> retVal = new List<InputsType>();

         // Each inputs type is listed once, in the order first met among the SMF blocks of that
         // category.
         foreach (IFunctionBlock fb in SmfBlocksDictionary.Values)
         {
            if (fb.Category == fbCategory && !retVal.Contains(fb.InputsType))
            {
               retVal.Add(fb.InputsType);
            }
         }

         return retVal;
      }

      /// <summary>
      /// Parse
      /// </summary>
      public List<ISafetyGroup> Parse()
      {
         //Parse group manifest.
         ParseItemsManifest(RootElement.Element(ItemManifestElement));

         // Parse the whole document first time to create structural map.
         XElement groupsElement = RootElement.Element(GroupsElement);

         SafetyGroup sGroup;
         // Parse group element first time.
         foreach (XElement groupElement in groupsElement.Elements()) {
            // Groups is appended to, not replaced, so calling Parse twice on one instance adds
            // every group again and the dictionary Adds throw on the repeated ids.
            sGroup = ParseGroup(groupElement);
            this.Groups.Add(sGroup);
         }
         return Groups;
      }

      /// <summary>
      /// Parse Safety group
      /// </summary>
      /// <param name="groupElement">group element</param>
      /// <returns>safety group</returns>
      private SafetyGroup ParseGroup(XElement groupElement)
      {
         SafetyGroup sGroup = null;

         string groupTagString = groupElement.Attribute(GroupTagAttribute).Value;
         SafetyFunctionLane groupTag = GetSafetyFunctionLane(groupTagString);

         string groupName = groupElement.Attribute(NameAttribute).Value;

         sGroup = new SafetyGroup(groupTag);
         sGroup.Name = groupName;

         
         foreach (XElement catElement in groupElement.Elements(CategoryElement))
         {
            ISafetyCategory category = ParseCategory(catElement, groupTag);
            sGroup.AddCategory(category);            
         }

         return sGroup;
      }

      private SafetyFunctionLane GetSafetyFunctionLane(string groupTagString)
      {
         // The SMF default is never returned for an unknown tag, since the default branch throws;
         // an unrecognised group stops the parse.
         SafetyFunctionLane groupTag = SafetyFunctionLane.SMF;

         switch (groupTagString)
         {
            case SMFGroupTag:
               groupTag = SafetyFunctionLane.SMF;
               break;

            case LLAGroupTag:
               groupTag = SafetyFunctionLane.LLA;
               break;

            case LLBGroupTag:
               groupTag = SafetyFunctionLane.LLB;
               break;

            //new vitual FB sed to provide more characters for FB text
            case SOFGroupTag:
               groupTag = SafetyFunctionLane.SOF;
               break;

            default:
               string errorMsg = string.Format("Unknown safety function group '{0}'", groupTagString);
               throw new Exception(errorMsg);

         }
         return groupTag;
      }

      /// <summary>
      /// Parse category
      /// </summary>
      /// <param name="category">category element</param>
      /// <param name="groupTag">group tag</param>
      /// <returns>safety category</returns>
      private ISafetyCategory ParseCategory(XElement category, SafetyFunctionLane groupTag)
      {
         ISafetyCategory safetyCategory = null;

         string catName = category.Attribute(NameAttribute).Value;
         string catRid = category.Attribute(ResourceIdAttribute).Value;
         bool showInToolbox = GetBoolValue(category, ShowInToolboxAttribute, false);

         safetyCategory = new SafetyCategory(catName, catRid, groupTag, showInToolbox);

         foreach (XElement element in category.Elements(CategoryItemAttribute))
         {
            //fix the issue that when add one new item to the end of category, it will assign the new item to the first 
            //one in the itemsManifest list even if the GUID is different
            IFunctionBlock fb = ParseCategoryItem(element);
            // The lane is set on the parsed block before it is filed, since the lookup
            // dictionaries and the category child both rely on it.
            fb.GroupTag = groupTag;

            switch (groupTag)
            {
               case SafetyFunctionLane.SMF:
                  //virtual FB number is 255, the virtual SOF is treat as SMF Function block, <=255
                  if (fb.UniqueId > 0)
                  {
                     SmfBlocksDictionary.Add(fb.UniqueId, fb);
                  }
                  break;

               case SafetyFunctionLane.LLA:
                  //29812
                  if (fb.UniqueId > 0)
                  {
                     llaBlockDic_.Add(fb.UniqueId, fb);
                  }
                  break;

               case SafetyFunctionLane.LLB:
                  //29812
                  if (fb.UniqueId > 0)
                  {
                     llbBlockDic_.Add(fb.UniqueId, fb);
                  }
                  break;

               //new logic layer for SOF
               case SafetyFunctionLane.SOF:
                  //29812
                  if (fb.FirmwareType > 0)
                  {
                     //If multiple FB has the same FW type, use first one as SOF Fb =>SOF Fb
                     if (!sofBlockDic_.ContainsKey(fb.FirmwareType))
                        sofBlockDic_.Add(fb.FirmwareType, fb);

                     if (fb.AlternativeFirmwareTypes != null)
                     {
                        //AlternativeFirmwareTypes=>SOF FB( for show FB note and V3 Export )
                        //In V3.50 and later, it need to check FWType and AlternativeFWType when import UK SFB
                        foreach (byte firmwareType in fb.AlternativeFirmwareTypes)
                           if (!sofBlockDic_.ContainsKey(firmwareType))
                              sofBlockDic_.Add(firmwareType, fb);
                     }
                  }
                  break;
            }

            safetyCategory.AddChild(fb);

         }

         var mapData = ParseUniqueIdMapData(category);
         safetyCategory.UniqueIdMap.AddRange(mapData);

         return safetyCategory;
      }
      private List<UniqueIdMapData> ParseUniqueIdMapData(XElement category)
      {
         // Create a list to hold all the mappings
         List<UniqueIdMapData> allMappings = new List<UniqueIdMapData>();
         XElement uniqueIdMapElement = category.Element(XName.Get(UniqueIdMapElement));

         // If no UniqueIdMap or no items, return empty list
         if (uniqueIdMapElement == null || uniqueIdMapElement.Elements().Any() == false)
         {
            return allMappings;
         }

         // Process each Item element
         foreach (var itemElement in uniqueIdMapElement.Elements())
         {
            // Get SourceUniqueId (which might be string with separators)
            var sourceUniqueIdString = XMLUtil.GetAttrValue<string>(itemElement, UniqueIdMapSourceElement);

            // Split by separators
            string[] parts = sourceUniqueIdString.Split(new char[] { '|' });

            var sourceUniqueId = new byte();

            // Create a mapping for each part
            foreach (var uniqueId in parts)
            {
               // A part that does not convert throws from ConvertUtil.
               ConvertUtil.StringToNumber(uniqueId, out sourceUniqueId);

               // Create mapping data
               UniqueIdMapData mapping = new UniqueIdMapData
               {
                  SourceUniqueId = sourceUniqueId,
                  IsNested = XMLUtil.GetAttrValue<bool>(itemElement, UniqueIdMapIsNestedElement),
                  IsInputInverted = XMLUtil.GetAttrValue<bool>(itemElement, UniqueIdMapIsInputInvertedElement),
                  IsOutputInverted = XMLUtil.GetAttrValue<bool>(itemElement, UniqueIdMapIsOutputInvertedElement),
                  TargetUniqueId = XMLUtil.GetAttrValue<byte>(itemElement, UniqueIdMapTargetElement)
               };

               // Add to list
               allMappings.Add(mapping);
            }
         }

         return allMappings;
      }

      /// <summary>
      /// Parse category item
      /// </summary>
      /// <param name="element">the element that defines category item</param>
      /// <returns>function block</returns>
      private IFunctionBlock ParseCategoryItem(XElement element)
      {
         string guid = element.Attribute(GuidAttribute).Value;
         string type = element.Attribute(ItemTypeAttribute).Value;
         string resourceId = element.Attribute(ResourceIdAttribute).Value;

         //this information can be defined by customer project
         string shortNameRId = GetAttributeValue(element, ShortNameResourceIdAttribute);
         string categoryRId = GetAttributeValue(element, CategoryResourceIdAttribute);
         bool showInToolbox = GetBoolValue(element, ShowInToolboxAttribute, false);
         bool isInputAllowedManualConnect = GetBoolValue(element, AllowManualConnectAttribute, true);

         byte firmwareType = StringToNumber(element, FWTypeAttribute);

         byte uniqueId = StringToNumber(element, UniqueIdAttribute);

         //20260206
         byte functionTargetCount = StringToNumber(element, FunctionTargetCountAttribute);
         //target count can't be 0.
         if (functionTargetCount < 1)
         {
            functionTargetCount = 1;
         }

         string fbCategoryStr = GetAttributeValue(element, FunctionBlockCategoryAttribute);
         string inputsTypeStr = GetAttributeValue(element, InputsTypeAttribute);
         string thumbnailsIconFileName = GetAttributeValue(element, ThumbnailsIconAttribute);
         string functionIconFileName = GetAttributeValue(element, FunctionIconAttribute);

         //alternative fw type can be undefined or defined, stat-23906
         byte[] alternativeFWType = GetAlternativeFWType(element);

         string muteTypeStr = GetAttributeValue(element, MuteTypeAttribute);
         string overrideOptionStr = GetAttributeValue(element, OverrideOptionAttribute);

         //20141121 new attribute - to make terminal for group wit 5 inputs - show 5
         string f1String = GetAttributeValue(element, F1StringAttribute);

         //Alias element may or may not exist
         string defaultAliasPrefix = GetAttributeValue(element, DefaultAliasPrefixAttribute);

         string functionality = GetAttributeValue(element, FunctionalityAttribute);

         Guid guidId = Guid.Parse(guid);
         // The manifest entry is cloned so each category item gets its own copy; one manifest
         // block can back several items with different ids, icons and types.
         IFunctionBlock fbFromManifest = itemsContents[guidId];
         IFunctionBlock fb = fbFromManifest.Clone();

         fb.ResourceId = resourceId;
         fb.ShortNameResourceId = shortNameRId;
         fb.CategoryResourceId = categoryRId;

         fb.ThumbnailsIconFileName = thumbnailsIconFileName;
         fb.FunctionIconFileName = functionIconFileName;

         fb.FirmwareType = firmwareType;
         fb.UniqueId = uniqueId;
         fb.AlternativeFirmwareTypes = alternativeFWType;
         fb.FunctionTargetCount = functionTargetCount;
         fb.F1String = f1String;

         FunctionBlockCategory fbCategory;
         if (!Enum.TryParse(fbCategoryStr, out fbCategory))
         {
            string errMsg = string.Format("Wrong FunctionBlockCategory definition:{0}", fbCategoryStr);
            Logger.Debug(errMsg);
            throw new Exception(errMsg);
         }

         fb.Category = fbCategory;

         InputsType inputsType = InputsType.None;
         // An absent or blank InputsType keeps None; only a present but unknown name throws.
         if (!string.IsNullOrWhiteSpace(inputsTypeStr) && !Enum.TryParse(inputsTypeStr, out inputsType))
         {
            //stat-22815 remove FB type is not part of nominal DB, need to give error message and don't try to change
            //the input value
            string errMsg = string.Format("Wrong InputsType definition:{0}", inputsTypeStr);
            Logger.Debug(errMsg);
            throw new Exception(errMsg);
         }
         if (string.IsNullOrWhiteSpace(functionality))
         {
            fb.Functionality = FBFunctionality.None;
         }
         else
         {
            // Functionality is a "|"-separated list whose values are OR-ed as byte flags, e.g.
            // "A|B" sets both bits. A blank entry is skipped, but an undefined name throws from
            // TryParseEnum.
            var functionalityArray = functionality.Split('|');
            FBFunctionality fbFunctionalityTmp;
            foreach (var str in functionalityArray)
            {
               if (TryParseEnum<FBFunctionality>(str, out fbFunctionalityTmp))
               {
                  // The cast through byte means any flag value above 255 would be cut off.
                  fb.Functionality = (FBFunctionality)((byte)((byte)fb.Functionality | (byte)fbFunctionalityTmp));
               }

            }
         }

         MuteType mTypeEnum;
         // A blank MuteType leaves the cloned block's muting type as it came from the manifest; an
         // unknown name throws.
         if (TryParseEnum<MuteType>(muteTypeStr, out mTypeEnum))
         {
            fb.MutingType = mTypeEnum;
         }

         OverrideOptions ovrdOptionEnum;
         if (TryParseEnum(overrideOptionStr, out ovrdOptionEnum))
         {
            fb.OverrideStatus = ovrdOptionEnum;
         }

         fb.InputsType = inputsType;

         fb.ShowInToolbox = showInToolbox;

         //add in case there is no alias is defined
         fb.DefaultAliasPrefix = defaultAliasPrefix;

         fb.AllowManualConnect = isInputAllowedManualConnect;

         // ADDED for SMF Cross Reference - Start

         PulseTestingType pulseTestingTypes = PulseTestingType.None;
         // When no value is provided, Pulse Testing Types is set to 'None'.
         XAttribute pulseTestingTypesAttrib = element.Attribute(PulseTestingTypesAttribute);
         if (pulseTestingTypesAttrib != null)
         {
            // An unparsable value leaves the default None, since the failed TryParse result is
            // ignored here.
            Enum.TryParse(pulseTestingTypesAttrib.Value, out pulseTestingTypes);
         }
         fb.PulseTestingTypes = pulseTestingTypes;

         PulseTestingType defaultPulseTestingType = PulseTestingType.None;
         // When no value is provided, Default Pulse Testing Type is set to 'None'.
         XAttribute defaultPulseTestingTypeAttrib = element.Attribute(DefaultPulseTestingTypeAttribute);
         if (defaultPulseTestingTypeAttrib != null)
         {
            Enum.TryParse(defaultPulseTestingTypeAttrib.Value, out defaultPulseTestingType);
         }
         fb.DefaultPulseTestingType = defaultPulseTestingType;


         fb = this.ParseBindingFunctionBlocks(fb, element);

         // ADDED for SMF Cross Reference - End

         return fb;
      }

      private IFunctionBlock ParseBindingFunctionBlocks(IFunctionBlock fb, XElement elem)
      {
         XElement xFb = elem.Element(BindingFunctionBlocksAttribute);
         if (xFb != null)
         {
            foreach (XElement xBindingFuncBlk in xFb.Elements(FunctionBlockAttribute))
            {
               // An unknown group tag on a binding throws through GetSafetyFunctionLane, the same
               // as for a group.
               var groupTag = this.GetSafetyFunctionLane(xBindingFuncBlk.Attribute(GroupTagAttribute).Value.ToString());

               var id = StringToNumber(xBindingFuncBlk, IdAttribute);
               (fb as FunctionBlock).BindingFunctionBlockItems.Add(new BindingFunctionBlockItem { GroupTag = groupTag, Id = id });
            }
         }

         return fb;
      }

      /// <summary>
      /// generic function used to get any function block referenced by unique ID
      /// </summary>
      /// <param name="lane"></param>
      /// <param name="id">unique id - use uniqueId for all lane logic block </param>
      /// <returns></returns>
      public IFunctionBlock GetFunctionBlockDefinition(SafetyFunctionLane lane, byte id)
      {
         // Any lane other than the four known ones returns null instead of throwing.
         switch (lane)
         {
            case SafetyFunctionLane.SMF:
               return GetSMFDefinition(id);

            case SafetyFunctionLane.LLA:
               return GetLLADefinition(id);

            case SafetyFunctionLane.LLB:
               return GetLLBDefinition(id);

            case SafetyFunctionLane.SOF:
               return GetSOFDefinition(id);


            default:
               return null;
         }
      }

      /// <summary>
      /// Parse function block
      /// </summary>
      /// <param name="fb">function block element</param>
      /// <returns>IFunctionBlock</returns>
      private IFunctionBlock ParseFunctionBlock(XElement fb)
      {
         string name = fb.Attribute(NameAttribute).Value;
         string guid = fb.Attribute(GuidAttribute).Value;
         string propsUIDesc = GetAttributeValue(fb, PropertiesUIAttribute);
         string vmDesc = GetAttributeValue(fb, VmDescAttribute);
         string vmArgsDesc = GetAttributeValue(fb, VmArgsDescAttribute);

         string minINos = fb.Attribute(InputCountAttribute).Value;
         string minONos = fb.Attribute(OutputCountAttribute).Value;

         Guid guidObj = Guid.Parse(guid);

         // InputPoints and OutputPoints are required; a missing one throws a
         // NullReferenceException through Attribute(...).Value.
         int inputAttr = ConvertUtil.IntParse(minINos);
         int outputAttr = ConvertUtil.IntParse(minONos);

         string inputTerminalTypes = null;
         XAttribute inputTerminalTypesAttr = fb.Attribute(InputTerminalTypesAttribute);
         if (inputTerminalTypesAttr != null)
         {
            inputTerminalTypes = inputTerminalTypesAttr.Value;
         }

         //alias and IOXRef
         string inputPinLabels = GetAttributeValue(fb, InputPinLabelsAttribute);
         var outputPinLabels = GetAttributeValue(fb, OutputPinLabelsAttribute);

         FunctionBlock functionblock = new FunctionBlock(
            guidObj, name, inputAttr, inputTerminalTypes, inputPinLabels, outputAttr, outputPinLabels, propsUIDesc, vmDesc, vmArgsDesc);

         return functionblock;
      }

      /// <summary>
      /// Parse items manifest element
      /// </summary>
      /// <param name="contentsElement">items manifest element</param>
      private void ParseItemsManifest(XElement contentsElement)
      {
         // Parse every item and store to items content object.
         foreach (XElement item in contentsElement.Elements()) {

            // Get item name
            string itemType = item.Name.LocalName;
            string name = item.Attribute(NameAttribute).Value;
            string guid = item.Attribute(GuidAttribute).Value;

            Guid guidObj = Guid.Parse(guid);

            IFunctionBlock newItem = ParseFunctionBlock(item);

            // Duplicate manifest Guids throw from Add, so each manifest entry must have its own
            // Guid.
            if (newItem != null)
            {
               ItemsManifest.Add(guidObj, newItem);
            }
         }
      }

      #endregion

      #region helpers
      private static byte StringToNumber(XElement element, string attributeName)
      {
         // A missing attribute gives 0, which callers treat as "not set"; a value that does not
         // convert throws from ConvertUtil.
         byte defVal = 0;
         XAttribute attr = element.Attribute(attributeName);
         if (attr != null)
         {
            Utility.ConvertUtil.StringToNumber(attr.Value, out defVal);
         }

         return defVal;
      }


      private static string GetAttributeValue(XElement element, string attributeName)
      {
         string attributeValue = null;
         XAttribute attr = element.Attribute(attributeName);
         if (attr != null)
         {
            attributeValue = attr.Value;
         }

         return attributeValue;
      }

      /// <summary>
      /// returns value of attribute as a bool.  if attribute doesn't exist or isn't a proper bool then return defaultValue
      /// </summary>
      private static bool GetBoolValue(XElement element, string attributeName, bool defaultValue)
      {
         string attributeValue = GetAttributeValue(element, attributeName);
         bool parseResult = defaultValue;
         // Missing text or anything other than "true"/"false" (any case) falls back to
         // defaultValue.
         if (!Boolean.TryParse(attributeValue, out parseResult))
         {
            parseResult = defaultValue;
         }

         return parseResult;

      }

      private static byte[] GetAlternativeFWType(XElement element)
      {
         XAttribute attr = element.Attribute(AlternativeFWTypeAttribute);
         if (attr == null)
         {
            return null;
         }

         string typeIdsString = attr.Value;
         return GetAlternativeFWType(typeIdsString);
      }

      private static byte[] GetAlternativeFWType(string typeIdsString)
      {
         if (String.IsNullOrWhiteSpace(typeIdsString))
         {
            return null;
         }

         //1,2
         string[] typeIdStrings = typeIdsString.Split(new Char[] { ',' });

         // One entry per comma-separated part, e.g. "1,2" gives {1, 2}; a part that does not
         // convert throws from ConvertUtil.
         byte[] typeIds = new byte[typeIdStrings.Count()];
         for (int doit = 0; doit < typeIdStrings.Count(); doit++)
         {
            ConvertUtil.StringToNumber(typeIdStrings[doit], out typeIds[doit]);
         }

         return typeIds;

      }

      /// <summary>
      /// just send in the BlockMuteTypes or OverrideOptions
      /// don't have custom FB text, so "undefined" is not possible!
      /// </summary>
      private static bool TryParseEnum<TEnum>(string value, out TEnum result)
          where TEnum : struct
      {
         result = default(TEnum);

         bool success = false;
         // Blank input returns false with the default value rather than throwing, so absent
         // optional attributes are allowed.
         if (String.IsNullOrWhiteSpace(value))
         {
            return success;
         }

         // IsDefined matches only the exact, case-sensitive name, so numeric strings and flag
         // combinations like "A, B" are rejected and throw instead of being parsed.
         if (Enum.IsDefined(typeof(TEnum), value))
         {
            success = Enum.TryParse(value, out result);
         }
         else
         {
            string errMsg = String.Format("Undefined Enum value '{0}' for Enum type {1}", value, typeof(TEnum));
            Logger.Debug(errMsg);
            throw new Exception(errMsg);
         }

         return success;
      }


      #endregion

      /// <summary>
      /// API, store the uniqueId from V3 project. 
      /// Get the UniqueId which will be used when import the project from V3
      /// When import V3, the uniqueId in the file is going to Nested, Inverted and FBTooltype, need to get the Unique Id 
      /// which matches the logic FB
      /// </summary>
      public byte GetLLAUniqueId(byte uniqueId, bool isNested, bool isInputInverted, bool isOutputInverted)
      {
         var lane = SafetyFunctionLane.LLA;            
         return FindUniqueId(lane, uniqueId, isNested, isInputInverted, isOutputInverted);
      }

      public byte GetLLBUniqueId(byte uniqueId, bool isNested, bool isInputInverted, bool isOutputInverted)
      {
         var lane = SafetyFunctionLane.LLB;
         return FindUniqueId(lane, uniqueId, isNested, isInputInverted, isOutputInverted);
      }

      /// <summary>
      /// when export LL to V3, need to get the lane, Nested, Inverted and FBTooltype for the logic
      /// Need to find the FB style from the LL
      /// </summary>
      public LogicFBStyleStruct GetLogicLLAStyleStruct(byte uniqueId)
      {
         var lane = SafetyFunctionLane.LLA;
         return this.GetLogicFBStyleStruct(lane, uniqueId);
         
      }

      public LogicFBStyleStruct GetLogicLLBStyleStruct(byte uniqueId)
      {
         var lane = SafetyFunctionLane.LLB;
         return this.GetLogicFBStyleStruct(lane, uniqueId);
        
      }

      private byte FindUniqueId(SafetyFunctionLane lane, byte uniqueId, bool isNested, bool isInputInverted, bool isOutputInverted)
      {
         // Find matching mapping directly
         UniqueIdMapData matchingDef = this.Groups.First(i => i.GroupTag == lane).Categories.First().UniqueIdMap.FirstOrDefault(
                                    i => i.SourceUniqueId == uniqueId &&
                                    i.IsNested == isNested &&
                                    i.IsInputInverted == isInputInverted &&
                                    i.IsOutputInverted == isOutputInverted);

         // When no mapping matches, the incoming id is returned unchanged, so ids without an entry
         // pass through as-is.
         return matchingDef == null ?
                                 uniqueId : matchingDef.TargetUniqueId;
      }

      private LogicFBStyleStruct GetLogicFBStyleStruct(SafetyFunctionLane lane, byte uniqueId)
      {
         // Lookup is by target id, and the first match wins; when several source ids share one
         // target (see the "|" split), the style comes from the first mapping in document order.
         var matchingItem = this.Groups.First(i => i.GroupTag == lane).Categories.First().UniqueIdMap.FirstOrDefault(i => i.TargetUniqueId == uniqueId);
         LogicFBStyleStruct logicFBStyle;
         // An id with no mapping is reported as a plain block: not nested and neither input nor
         // output inverted.
         if (matchingItem == null)
         {
            logicFBStyle = new LogicFBStyleStruct()
            {
               UniqueId = uniqueId,
               IsNested = false,
               IsInputInverted = false,
               IsOutputInverted = false
            };
         }
         else
         {
            logicFBStyle = new LogicFBStyleStruct()
            {
               UniqueId = matchingItem.SourceUniqueId,
               IsNested = matchingItem.IsNested,
               IsInputInverted = matchingItem.IsInputInverted,
               IsOutputInverted = matchingItem.IsOutputInverted
            };
         }
         return logicFBStyle;
      }
   }
}
