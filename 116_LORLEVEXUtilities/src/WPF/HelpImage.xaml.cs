/*
 * Shows a help icon that opens a compiled help file through Windows Forms Help when clicked.
 * Setting HelpFilePath checks whether the file exists once per distinct path, caching the answer
 * in a static dictionary shared by every instance, and keeps the control visible only for existing
 * files. On click, a numeric topic id takes precedence over a topic name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

using WinFormHelp = System.Windows.Forms.Help;
using WinFormHelpNavigator = System.Windows.Forms.HelpNavigator;

namespace LORLEVEX.Utilities.WPF
{
public partial class HelpImage : UserControl
   {
   /// <summary>
   /// Loaded once and shared by every instance.
   /// </summary>
   private static readonly BitmapSource s_EnabledImage = Properties.Resources.Help_16x
                                                                            .GetImageSource();
   /// <summary>
   /// Entries are never removed, so a file that appears after its first check keeps being reported
   /// missing for the life of the process.
   /// </summary>
   private static Dictionary<string, bool> s_helpFilePathDictionary = new Dictionary<string, bool>();

   /// <summary>
   /// The String.Empty default raises no change callback, so until a path is set the control keeps
   /// the visibility from its markup.
   /// </summary>
   public static readonly DependencyProperty HelpFilePathProperty = 
      DependencyProperty.Register( "HelpFilePath", 
                                   typeof(string), 
                                   typeof(HelpImage),
                                   new PropertyMetadata( String.Empty, 
                                                         OnHelpFilePathChanged ) );

   public static readonly DependencyProperty HelpTopicIDProperty =
      DependencyProperty.Register( "HelpTopicID",
                                   typeof( Int32? ),
                                   typeof( HelpImage ),
                                   new PropertyMetadata( null ) );

   public static readonly DependencyProperty HelpTopicProperty =
      DependencyProperty.Register( "HelpTopic",
                                   typeof( String ),
                                   typeof( HelpImage ),
                                   new PropertyMetadata( String.Empty ) );

   public HelpImage()
      {
      InitializeComponent();
      }

   public HelpImage( String helpFilePath,
                     Int32 helpTopicID )
      {
      InitializeComponent();
      // Assigning the path runs the existence check through OnHelpFilePathChanged.
      HelpFilePath = helpFilePath;
      HelpTopicID = helpTopicID;
      }

   public HelpImage( String helpFilePath,
                     String helpTopic )
      {
      InitializeComponent();
      HelpFilePath = helpFilePath;
      HelpTopic = helpTopic;
      }

   private void Button_Click( object sender, 
                              RoutedEventArgs e )
      {
      if ( HelpFilePath.IsNull() )
         return;
      
      // With neither an id nor a non-empty topic, the click does nothing.
      if ( HelpTopicID.HasValue )
         {
         // With no parent control passed, the help window is not tied to this window. The id is
         // sent as its decimal string.
         WinFormHelp.ShowHelp( null,
                               HelpFilePath,
                               WinFormHelpNavigator.TopicId,
                               HelpTopicID.ToString() );
         }
      else if ( !String.IsNullOrEmpty( HelpTopic ) )
         {
         WinFormHelp.ShowHelp( null,
                               HelpFilePath,
                               WinFormHelpNavigator.Topic,
                               HelpTopic );
         }
      }

   private void SetHelpFileExists( string helpFilePath )
      {
      bool exists = false;

      // A null or empty path counts as missing and is not cached.
      if ( !String.IsNullOrEmpty( helpFilePath ) )
         {
         if ( s_helpFilePathDictionary.ContainsKey( helpFilePath ) )
            {
            exists = s_helpFilePathDictionary[ helpFilePath ];
            }
         else
            {
            exists = File.Exists( helpFilePath );
            s_helpFilePathDictionary.Add( helpFilePath, exists );
            }
         }

      // The enabled state, image and tooltip are only ever set here, so a later missing path just
      // hides the control. Hidden keeps its layout space, unlike Collapsed.
      if ( exists )
         {
         IsEnabled = true;
         image.Source = s_EnabledImage;
         this.ToolTip = Properties.Resources.HasHelpInstalled;
         this.Visibility = Visibility.Visible;
         }
      else
         {
         this.Visibility = Visibility.Hidden;
         }
      }

   private static void OnHelpFilePathChanged( DependencyObject obj, 
                                              DependencyPropertyChangedEventArgs e )
      {
      HelpImage helpImage = (HelpImage)obj;
      helpImage.SetHelpFileExists( (string)e.NewValue );
      }

   public string HelpFilePath
      {
      get { return (string)GetValue( HelpFilePathProperty ); }
      set { SetValue( HelpFilePathProperty, value ); }
      }
   public Int32? HelpTopicID
      {
      get { return (Int32?)GetValue( HelpTopicIDProperty ); }
      set { SetValue( HelpTopicIDProperty, value ); }
      }
   public string HelpTopic
      {
      get { return (string)GetValue( HelpTopicProperty ); }
      set { SetValue( HelpTopicProperty, value ); }
      }
   }
}
