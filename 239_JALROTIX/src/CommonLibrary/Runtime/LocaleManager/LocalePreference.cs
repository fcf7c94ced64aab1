/*
 * Holds the locale preferences, covering language, time, date and number formatting choices, as
 * plain enum and string fields. Each field is exposed through a property whose RuntimeProperty
 * name matches the property name. Getters and setters do no validation or conversion, so any value
 * is stored as given, including a cast integer that matches no declared enum member. The language,
 * long and short date formats, thousands separator, negative order, grouping and sample string
 * have explicit defaults. The remaining fields start at their enum's zero value.
 */
using System;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.CommonLibrary.Designtime.Utility;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;


namespace JALROTIX.CommonLibrary.Runtime.LocaleManager
{
        public class LocalePreference
        {

             #region Locale

              [RuntimeProperty(Name="LCID")]
              public EnumLanguage LCID 
              {
                  get {return m_LCID;}
                  set {m_LCID = value;}
              }

              /// <summary>
              /// Defaults to United States English until a value is assigned.
              /// </summary>
              private EnumLanguage m_LCID = EnumLanguage.ENGLISH_UNITED_STATES;  

             //
             // TIME
             //

             private EnumTimeFormat m_TimeFormat;
             /// <summary>
             /// m_TimeFormat and m_TimeSeparator have no initializer, so each starts at its enum's
             /// underlying value 0.
             /// </summary>
             private EnumTimeSeparator m_TimeSeparator;

             [RuntimeProperty(Name="TimeFormat")]
             public EnumTimeFormat TimeFormat
             {
                 get {return m_TimeFormat;}
                 set {m_TimeFormat = value;}
             }


             [RuntimeProperty(Name="TimeSeparator")]
             public EnumTimeSeparator TimeSeparator
             {
                 get {return m_TimeSeparator;}
                 set {m_TimeSeparator = value;}
             }


              //
              // DATE
              //

              private EnumLongDateFormat m_LongDateFormat = EnumLongDateFormat.LDF_LANGUAGEDEFAULT;
              /// <summary>
              /// The short date starts at SDF_MDYYYY, and the long date starts at the language's
              /// default format.
              /// </summary>
              private EnumShortDateFormat m_ShortDateFormat = EnumShortDateFormat.SDF_MDYYYY;
              /// <summary>
              /// Has no initializer, so the date separator starts at its enum's value 0.
              /// </summary>
              private EnumDateSeparator m_DateSeparator;

              [RuntimeProperty(Name="LongDateFormat")]
              public EnumLongDateFormat LongDateFormat
              {
                  get {return m_LongDateFormat;}
                  set {m_LongDateFormat = value;}
              }


               [RuntimeProperty(Name="ShortDateFormat")]
               public EnumShortDateFormat ShortDateFormat
               {
                   get {return m_ShortDateFormat;}
                   set {m_ShortDateFormat = value;}
               }


               [RuntimeProperty(Name="DateSeparator")]
               public EnumDateSeparator DateSeparator
               {
                    get {return m_DateSeparator;}
                    set {m_DateSeparator = value;}

               }

               //
               // NUMBER
               //

             #region Number

               private EnumDecimalSeparator  m_NumDecimalSeparator;
               /// <summary>
               /// Numbers start with a comma thousands separator, a leading sign with no space, and
               /// grouping by TG_3.
               /// </summary>
               private EnumThousandsSeparator m_NumThousandSeparator = EnumThousandsSeparator.THOUSANDS_SEPARATOR_COMMA;
               private EnumNegOrder m_NumNegativeOrder = EnumNegOrder.NEG_FRONT_NOSPACE;
               private EnumThousandsGrouping m_NumGrouping = EnumThousandsGrouping.TG_3;
               /// <summary>
               /// Starts empty rather than null. It becomes null only if null is assigned.
               /// </summary>
               private string m_NumSample = string.Empty;


               [RuntimeProperty(Name = "NumDecimalSeparator")]
               public EnumDecimalSeparator NumDecimalSeparator 
               {
                   get {return m_NumDecimalSeparator;}
                    set {m_NumDecimalSeparator =value ;}

               }


               [RuntimeProperty(Name="NumThousandSeparator")]
               public EnumThousandsSeparator NumThousandSeparator 
               {
                   get {return m_NumThousandSeparator;}
                   set {m_NumThousandSeparator = value;}
               }

                [RuntimeProperty(Name="NumNegativeOrder")]
                 public EnumNegOrder NumNegativeOrder 
                {
                    get {return m_NumNegativeOrder;}
                    set {m_NumNegativeOrder = value;}
                }


                [RuntimeProperty(Name="NumGrouping")]
                 public EnumThousandsGrouping NumGrouping 
                {
                     get {return m_NumGrouping;}
                    set {m_NumGrouping = value;}
                }

               //
               // Sample Number String
               //


                [RuntimeProperty(Name="NumSample")]
                public String NumSample 
               {
                   // Returns the stored string as is. No member of this class rebuilds it when the
                   // separators, grouping or negative order change.
                   get {return m_NumSample;}
                   set {m_NumSample = value;}
               }

                #endregion
                #endregion
        }
}
