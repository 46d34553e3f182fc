/*
 * Drives a signature device's simple-dialog display. It keeps named scenes, each holding a list of
 * components such as buttons, text fields, boxes and combo boxes, plus on-screen keyboards. It
 * renders a scene, keyboard or single component to an image, encodes it as PNG into the shared
 * updatePng buffer and asks the Driver to draw that buffer at an absolute screen position.
 * SetSimpleDialogMode must succeed before DisplayScene, EnableComponent, SwitchBuffer or the
 * signature calls do anything, though scenes, components and keyboards can be added earlier. Pen
 * input arrives through SetPenEvent, is queued and handled one event at a time, is hit-tested
 * first against the active keyboard and then against the active scene's components, and is
 * reported through FrameWorkEvents. Message boxes and combo/list pop-ups are built on demand as
 * reserved scenes, which remember the scene (and, for message boxes, the keyboard) that was
 * showing so it can be restored afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using SimpledialogFrameWork.Graphics.Skia;
using Sig.DeviceAPI;
using SkiaSharp;
using SkiaSharp.Views.Desktop;
using static LanguageExt.Prelude;
using static SimpledialogFrameWork.FontStyleConversions;
using static SimpledialogFrameWork.Graphics.Gdip.Conversions;
using static SimpledialogFrameWork.Graphics.Skia.Conversions;
using static SimpledialogFrameWork.Graphics.Skia.DrawSkia;

namespace SimpledialogFrameWork
{
    /// <summary>
    /// Scene, keyboard and buffer state is shared between calls made by the application and
    /// pen-event handling, which runs on a task thread; only the pen-event path takes a lock.
    /// </summary>
    public class SDFrameWork
    {
        /// <summary>
        /// Device driver through which every display update, display-size query and signature
        /// capture is issued.
        /// </summary>
        Driver Driver;
        private  static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// True between a successful StartSignatureInBox and a successful StopSignature;
        /// SetSimpleDialogMode, AddDefaultScenes and ClearComponentList also reset it to false.
        /// </summary>
        public bool IsSignatureCaptureActive { get; internal set; }
        /// <summary>
        /// Reserved scene name that ShowMessageBox rebuilds each time; UpdateComponentInScene
        /// compares the active scene's name with it to send button presses back to the previous
        /// scene.
        /// </summary>
        private const string MessageBoxSceneName = "MessageBoxScene";
        /// <summary>
        /// Scene names stay unique because both AddScene variants reject duplicates; list order
        /// decides which active scene GetCurrentActiveScene returns first.
        /// </summary>
        private readonly List<SimpleDialogFWScene> Scenes = new List<SimpleDialogFWScene>();
        /// <summary>
        /// Keyboard names stay unique through CheckifKeyBoardExists; DisplayKeyboard deactivates
        /// all others before activating one, and DisplayScene or SwitchBuffer deactivates all of
        /// them.
        /// </summary>
        private readonly List<SimpleDialogFWKeyBoard> KeyBoards = new List<SimpleDialogFWKeyBoard>();
        /// <summary>
        /// Set only by SetSimpleDialogMode after the driver accepts simple-dialog mode and cleared
        /// by DeInitialize; while it is false, DisplayScene, EnableComponent, SwitchBuffer and the
        /// signature methods return SimpledialogFrameWorkNotInitialized.
        /// </summary>
        private bool SimpleDialogInitialized;
        /// <summary>
        /// Name of the scene that was active when a message box or combo/list pop-up opened; it is
        /// used to redisplay that scene and, for pop-ups, to find the owning combo or list box.
        /// </summary>
        private string SceneNameBeforePopUp;
        /// <summary>
        /// Keyboard that was active when ShowMessageBox ran, or null; UpdateMessageBoxButton
        /// redisplays it after the message box closes.
        /// </summary>
        private string KeyBoardNameBeforePopUp;
        /// <summary>
        /// Absolute path of the CreatedImages folder under the system temp directory, ending with a
        /// separator; DeInitialize empties it.
        /// </summary>
        private string TempPath;
        /// <summary>
        /// Single shared slot for the most recently encoded image. Each drawing path must store its
        /// image here just before calling an upload method, because every upload sends whatever
        /// this field holds at that moment.
        /// </summary>
        private byte[] updatePng;
        /// <summary>
        /// Reserved scene name for the combo/list pop-up; ShowComboBox rebuilds it and
        /// PopulateComboBoxItem repaints it.
        /// </summary>
        private const string PopUpBoxScene = "PopUpBoxScene";
        /// <summary>
        /// Names of the pop-up's close, scroll-down and scroll-up buttons; UpdateComboboxButton
        /// compares a pressed button's name with these three.
        /// </summary>
        private const string ComboBoxCloseName = "ComboboxClose";
        private const string ComboBoxDownName = "ComboboxDown";
        private const string ComboBoxUpName = "ComboboxUp";
        /// <summary>
        /// Index of the first item shown in the pop-up; ShowComboBox resets it to 0 and
        /// UpdateComboboxButton keeps it between 0 and the item count minus visibleItemRows.
        /// </summary>
        private int ComboSceneScrollPosition;
        /// <summary>
        /// Number of item rows that fit below the pop-up header, as computed by ShowComboBox;
        /// together with ComboSceneScrollPosition it bounds downward scrolling.
        /// </summary>
        private int visibleItemRows;
        /// <summary>
        /// UpdateComponentStatus holds this for the whole dispatch of one pen event.
        /// </summary>
        private readonly object updateComponentStatusLock = new object();

        /// <summary>
        /// The last pen event queued; the next one runs after it, so a pen down is never handled
        /// after the pen up that followed it.
        /// </summary>
        private System.Threading.Tasks.Task penEvents = System.Threading.Tasks.Task.CompletedTask;
        /// <summary>
        /// Guards the read-and-replace of penEvents so that two concurrent SetPenEvent calls cannot
        /// both chain onto the same previous task.
        /// </summary>
        private readonly object penEventsLock = new object();

        /// <summary>
        /// Raised from the pen-event task, not from the thread that called SetPenEvent; the sender
        /// is the component involved, or null for keyboard keys and for pen-ups that completed
        /// nothing.
        /// </summary>
        public event EventHandler<SDFWargs> FrameWorkEvents;

        /// <summary>
        /// Construction already talks to the driver: LoadDefaults creates the temp folder and the
        /// two default scenes, whose sizes come from the driver's display-size queries.
        /// </summary>
        public SDFrameWork( Driver driver )
        {
            Driver = driver;
            LoadDefaults();
        }

        /// <summary>
        /// For any driver result other than SUCCESS, it logs the numeric error and returns false.
        /// </summary>
        private bool SetSimpleDialogModeDotNet()
        {
            var retval = Driver.SetSimpleDialogMode();
            if( retval != Sig.DeviceAPI.Error.SUCCESS )
            {
                logger.Error( $"{nameof( Driver.SetSimpleDialogMode )} failed {{return}}({{asInt}})", retval, ( int ) retval );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs three driver steps in a fixed order: copy current to shadow, upload updatePng at
        /// Location into the current buffer, then issue Copyimage. A failing step is only logged
        /// and the next step still runs; the method returns nothing, so callers get no result.
        /// </summary>
        private void CopyCurrentToShadowandUpdateDotnet( (int X, int Y) Location )
        {
            var retval = Driver.UpdateSimpleDialogDisplay( CopyBufOption.SetCurrentToShadow );
            if( retval != Sig.DeviceAPI.Error.SUCCESS )
            {
                logger.Info( $"{nameof( Driver.SetSimpleDialogMode )} failed {{return}}({{asInt}})", retval, ( int ) retval );
            }

            DrawtoCurrentBufferDotnet( Location );
            retval = Driver.UpdateSimpleDialogDisplay( CopyBufOption.Copyimage );
            if( retval != Sig.DeviceAPI.Error.SUCCESS )
            {
                logger.Info( $"{nameof( Driver.SetSimpleDialogMode )} failed {{return}}({{asInt}})", retval, ( int ) retval );
            }
        }

        /// <summary>
        /// Clears every buffer, uploads updatePng at Location, issues Copyimage and then clears
        /// every buffer again; as in the copy variant, each failure is logged and the sequence
        /// continues.
        /// </summary>
        private void ClearPreviousImageandUpdateDotnet( (int X, int Y) Location )
        {
            Sig.DeviceAPI.Error retval;

            retval = Driver.SetSimpleDialogClearDisplay( SelectBufClearOption.Bufferall );

            if( retval != Sig.DeviceAPI.Error.SUCCESS )
            {
                logger.Info( $"{nameof( Driver.SetSimpleDialogClearDisplay )} failed {{return}}({{asInt}})", retval, ( int ) retval );
            }

            DrawtoCurrentBufferDotnet( Location );
            retval = Driver.UpdateSimpleDialogDisplay( CopyBufOption.Copyimage );

            if( retval != Sig.DeviceAPI.Error.SUCCESS )
            {
                logger.Info( $"{nameof( Driver.UpdateSimpleDialogDisplay )} failed {{return}}({{asInt}})", retval, ( int ) retval );
            }

            retval = Driver.SetSimpleDialogClearDisplay( SelectBufClearOption.Bufferall );

            if( retval != Sig.DeviceAPI.Error.SUCCESS )
            {
                logger.Info( $"{nameof( Driver.SetSimpleDialogClearDisplay )} failed {{return}}({{asInt}})", retval, ( int ) retval );
            }
        }

        /// <summary>
        /// Sends the PNG bytes in updatePng to the driver at Location in the chosen buffer, which
        /// is current by default and shadow when DrawToDisplayBuffer asks for it. It returns the
        /// driver result and logs anything other than SUCCESS.
        /// </summary>
        private Sig.DeviceAPI.Error DrawtoCurrentBufferDotnet( (int X, int Y) Location, SelectBuf buffer = SelectBuf.Current )
        {
            var drawRet = Driver.SetSimpleDialogResourceImage( updatePng, Location.X, Location.Y, buffer );
            if( drawRet != Sig.DeviceAPI.Error.SUCCESS )
            {
                logger.Info( $"{nameof( Driver.SetSimpleDialogResourceImage )} failed {{return}}({{asInt}})", drawRet, ( int ) drawRet );
            }

            return drawRet;
        }

        /// <summary>
        /// Issues the driver's Copyimage update without uploading a new image; it is used when
        /// content has already been drawn into a buffer.
        /// </summary>
        private void SwitchBufferDotnet()
        {
            var retval = Driver.UpdateSimpleDialogDisplay( CopyBufOption.Copyimage );
            if( retval != Sig.DeviceAPI.Error.SUCCESS )
            {
                logger.Info( $"{nameof( Driver.UpdateSimpleDialogDisplay )} failed {{return}}({{asInt}})", retval, ( int ) retval );
            }
        }

        /// <summary>
        /// Full display size as reported by the driver helper; ComboSceneSize uses the variant
        /// without the bar.
        /// </summary>
        private (int, int) GetDisplaySizeDotNet()
        {
            return Sig.DeviceAPI.Helper.DisplayHelper.GetDisplaySize( Driver );
        }

        /// <summary>
        /// Sets the capture rectangle in absolute screen coordinates and starts capture in mode H;
        /// both driver results are ignored, and the method returns true in every case.
        /// </summary>
        private bool StartSignatureDotnet( (int X, int Y) Location, (int Width, int Height) size )
        {
            Driver.SetSignatureRectangle( Location.X, Location.Y, size.Width, size.Height );
            Driver.StartSignatureMode( SignMode.H );
            return true;
        }

        /// <summary>
        /// True only when the driver reports SUCCESS for stopping capture.
        /// </summary>
        private bool StopSignDotnet()
        {
            return Driver.StopSignatureCapture() == Sig.DeviceAPI.Error.SUCCESS;
        }

        /// <summary>
        /// Makes sure a CreatedImages folder exists under the system temp path, stores its path
        /// with a trailing separator in TempPath, and then creates the default scenes.
        /// </summary>
        private void LoadDefaults()
        {
            var seperator = Path.DirectorySeparatorChar;
            this.TempPath = Path.GetTempPath();
            if( !Directory.Exists( this.TempPath + seperator + "CreatedImages" ) )
            {
                Directory.CreateDirectory( this.TempPath + seperator + "CreatedImages" );
            }

            this.TempPath = this.TempPath + "CreatedImages" + seperator;
            AddDefaultScenes();
        }

        /// <summary>
        /// Creates the two reserved scenes, each centred on the display: the pop-up scene at
        /// ComboSceneSize in gray and the message-box scene in light gray. It stops at the first
        /// failure and returns false, and in that case IsSignatureCaptureActive is left untouched.
        /// </summary>
        private bool AddDefaultScenes()
        {
            (int Width, int Height) Displaysize = this.DisplaySize();
            (int X, int Y) ComboboxScene = ComboSceneSize();
            // Centring uses x = (display width - scene width) / 2 with integer division, so an
            // 800-wide display and a 400-wide scene give x = 200; y is derived the same way.
            var retval = AddScene( PopUpBoxScene, ( uint ) Color.Gray.ToArgb(), new ValueTuple<int, int>( ( Displaysize.Width - ComboboxScene.X ) / 2, ( Displaysize.Height - ComboboxScene.Y ) / 2 ), ComboboxScene );

            if( retval != Error.SUCCESS )
            {
                logger.Error( "Creating PopUpBoxScene Failed" );
                return false;
            }

            // Here the message-box size is Percentage(…, 50) of each display dimension;
            // ShowMessageBox later recreates this scene with its own width * 50 / 100 arithmetic.
            var height = FloorPercentage.Percentage( Displaysize.Height, 50 );
            var width = FloorPercentage.Percentage( Displaysize.Width, 50 );
            retval = this.AddScene( SDFrameWork.MessageBoxSceneName, ( uint ) Color.LightGray.ToArgb(), new ValueTuple<int, int>( ( Displaysize.Width - width ) / 2, ( Displaysize.Height - height ) / 2 ), new ValueTuple<int, int>( width, height ) );

            if( retval != Error.SUCCESS )
            {
                logger.Error( "Creating MessageBoxScene Failed" );
                return false;
            }

            IsSignatureCaptureActive = false;
            return true;
        }

        /// <summary>
        /// Idempotent: once initialised, it returns true without touching the driver. Otherwise it
        /// switches the driver into simple-dialog mode and marks the framework initialised only if
        /// that succeeds.
        /// </summary>
        public bool SetSimpleDialogMode()
        {
            if( SimpleDialogInitialized == true )
                return true;

            if( !SetSimpledialogDriver() )
            {
                return false;
            }

            SimpleDialogInitialized = true;
            IsSignatureCaptureActive = false;
            return true;
        }

        /// <summary>
        /// Converts the Color to a uint ARGB value and the Point and Size to tuples, then forwards
        /// to the uint overload.
        /// </summary>
        public Error AddScene( string Name, Color BGMColor, Point Location, Size size )
        {
            return this.AddScene( Name, BGMColor.ToUArgb(), Location.ToLocationTup(), size.ToSizeTup() );
        }

        /// <summary>
        /// The int is reinterpreted bit for bit, so Color.Gray.ToArgb() = -8355712 becomes
        /// 4286611584 (0xFF808080).
        /// </summary>
        public Error AddScene( string Name, int argb32Background, ( int X, int Y ) pos, ( int X, int Y ) size )
        {
            return this.AddScene( Name, ( uint ) argb32Background, pos, size );
        }

        /// <summary>
        /// Creates a colour-backed scene at an absolute display position; components added later
        /// are positioned as offsets from pos. A duplicate name is rejected with SceneAlreadyExists
        /// and the list is left as it was.
        /// </summary>
        [CLSCompliant( false )]
        public Error AddScene( string Name, uint argb32Background, ( int X, int Y ) pos, ( int X, int Y ) size )
        {
            if( CheckIfSceneExists( Name ) == true )
            {
                logger.Info( "Scene Already Exixts" );
                return Error.SceneAlreadyExists;
            }

            // A null image path marks the scene as colour-backed.
            var Scene = new SimpleDialogFWScene( Name, argb32Background, backgroundImagePath: null, pos, size );
            this.Scenes.Add( Scene );

            return Error.SUCCESS;
        }

        public Error AddScene( string Name, string BGMImageFile, Point Location )
        {
            return this.AddScene( Name, BGMImageFile, Location.ToLocationTup() );
        }

        /// <summary>
        /// Creates an image-backed scene whose size is the decoded image size, with the background
        /// colour left at its default. The file must exist; if SkiaSharp cannot decode it, the size
        /// falls back to (0, 0) and the call still succeeds.
        /// </summary>
        public Error AddScene( string Name, string BGMImageFile, ( int X, int Y ) Location )
        {
            if( CheckIfSceneExists( Name ) == true )
            {
                logger.Info( "Scene Already Exists" );
                return Error.SceneAlreadyExists;
            }

            var imageFileInfo = new FileInfo( BGMImageFile );

            if( !imageFileInfo.Exists )
            {
                logger.Error( "Scene Background Image File not found" );
                return Error.FileNotFound;
            }

            // The decoded image is needed only for its dimensions, so it is disposed inside the
            // Map before the size tuple is returned.
            var size = Optional( SKImage.FromEncodedData( BGMImageFile ) )
                .Map( x =>
                {
                    var imageSize = x.Info.Size.ToSizeTup();
                    x.Dispose();
                    return imageSize;
                } )
                .IfNone( () => default );

            var Scene = new SimpleDialogFWScene( Name, default, BGMImageFile, Location, size );

            this.Scenes.Add( Scene );
            return Error.SUCCESS;
        }

        /// <summary>
        /// Returns the first scene whose name matches exactly (case-sensitive), or null.
        /// </summary>
        public SimpleDialogFWScene GetScene( string Scenename )
        {
            return this.Scenes.Find( SimpleDialogFWScene => SimpleDialogFWScene.Name == Scenename );
        }

        /// <summary>
        /// Renders the whole scene first, then makes it the only active scene and deactivates every
        /// keyboard, so pen events no longer reach a keyboard until DisplayKeyboard is called
        /// again. ClearPreviousImage wipes the buffers around the upload; any other option copies
        /// the current buffer to the shadow buffer first and draws the scene on top.
        /// </summary>
        public Error DisplayScene( string SceneName, DispalyOPtion Option )
        {
            if( !SimpleDialogInitialized )
            {
                return Error.SimpledialogFrameWorkNotInitialized;
            }

            var Scene = this.GetScene( SceneName );

            if( Scene == null )
            {
                logger.Error( "Invalid DisplayScene" );
                return Error.InvalidSceneName;
            }

            // The rendered image must be in updatePng before either update method runs, because
            // both upload that buffer at the scene location.
            SaveUpdatePngAndDispose( DrawScene( Scene ) );
            DeActivateAllScenes();
            Scene.ISActive = true;
            DeActivateAllKeyBoards();
            if( Option == DispalyOPtion.ClearPreviousImage )
            {
                ClearPreviousImageandUpdate( Scene.LocationTup );
            }
            else
            {
                CopyCurrentToShadowandUpdate( Scene.LocationTup );
            }

            return Error.SUCCESS;
        }

        /// <summary>
        /// Encodes with SkiaSharp's default format, PNG, and disposes the image, so callers hand
        /// over ownership and must not use the image afterwards.
        /// </summary>
        private void SaveUpdatePngAndDispose( SKImage image )
        {
            updatePng = image.Encode().ToArray();
            image.Dispose();
        }

        /// <summary>
        /// GDI+ counterpart: the bitmap is encoded but not disposed, so it remains owned by the
        /// caller.
        /// </summary>
        private void SaveUpdatePng( Bitmap bmp )
        {
            updatePng = bmp.ToPng();
        }

        /// <summary>
        /// Scans in insertion order and returns the first scene with ISActive set; it logs and
        /// returns null when nothing has been displayed. AppendTextFieldchar, StartSignatureInBox,
        /// StopSignature and ShowMessageBox use the result directly, so they require a displayed
        /// scene.
        /// </summary>
        public SimpleDialogFWScene GetCurrentActiveScene()
        {
            foreach( var i in this.Scenes )
            {
                if( i.ISActive == true )
                {
                    return i;
                }
            }

            logger.Error( "No Active Scene Exists" );
            return null;
        }

        /// <summary>
        /// Returns the internal list itself, so adding or removing through it changes the
        /// framework's scenes directly, without the duplicate-name check.
        /// </summary>
        public List<SimpleDialogFWScene> GetAllAvailableScenes()
        {
            return this.Scenes;
        }

        /// <summary>
        /// Removes every scene, including the reserved ones, and re-creates the two reserved
        /// scenes; the components of removed scenes go with them.
        /// </summary>
        public Error ClearAllScenes()
        {
            this.Scenes.Clear();
            if( !AddDefaultScenes() )
            {
                return Error.GENERAL_FAILURE;
            }

            return Error.SUCCESS;
        }

        /// <summary>
        /// Removes the named scene and all its components from the list and redraws nothing; an
        /// unknown name returns InvalidSceneName.
        /// </summary>
        public Error DeleteScene( string SceneName )
        {
            if( GetScene( SceneName ) == null )
            {
                logger.Error( "Inavlid Scene Name {SceneName}", SceneName );
                return Error.InvalidSceneName;
            }

            var Comp = this.Scenes.IndexOf( this.GetScene( SceneName ) );
            if( Comp < 0 )
            {
                logger.Error( "Invalid Keyboard Name {Scene_KeyBoardName}", SceneName );
                return Error.ComponentDoesNotExists;
            }

            this.Scenes.RemoveAt( Comp );
            return Error.SUCCESS;
        }

        /// <summary>
        /// Removes every component of the requested class from the scene, matching with is, so
        /// instances of derived classes are removed too. KeyBoard and Scene types are rejected with
        /// InvalidComponentName, and nothing on the display is redrawn.
        /// </summary>
        public Error ClearComponentList( string SceneName, SDFWComponentType type )
        {
            if( type == SDFWComponentType.KeyBoard || type == SDFWComponentType.Scene )
            {
                return Error.InvalidComponentName;
            }
            var Scene = GetScene( SceneName );
            if( Scene == null )
            {
                logger.Error( "Inavlid Scene Name {SceneName}", SceneName );
                return Error.InvalidSceneName;
            }

            var CompList = Scene.Componentlist;

            switch( type )
            {
                case SDFWComponentType.Button:
                    // Iterates over a ToList snapshot, so removing entries from Componentlist
                    // inside the loop does not disturb the enumeration.
                    foreach( var comp in CompList.ToList() )
                    {
                        if( comp is SimpleDialogFWButton )
                        {
                            CompList.Remove( comp );
                        }
                    }
                    break;
                case SDFWComponentType.RadioButton:
                    foreach( var comp in CompList.ToList() )
                    {
                        if( comp is SimpleDialogFWRadioButton )
                        {
                            CompList.Remove( comp );
                        }
                    }
                    break;
                case SDFWComponentType.CheckBox:
                    foreach( var comp in CompList.ToList() )
                    {
                        if( comp is SimpleDialogFWCheckBox )
                        {
                            CompList.Remove( comp );
                        }
                    }
                    break;
                case SDFWComponentType.TextField:
                    foreach( var comp in CompList.ToList() )
                    {
                        if( comp is SimpleDialogFWTextField )
                        {
                            CompList.Remove( comp );
                        }
                    }
                    break;
                case SDFWComponentType.Label:
                    foreach( var comp in CompList.ToList() )
                    {
                        if( comp is SimpleDialogFWLabel )
                        {
                            CompList.Remove( comp );
                        }
                    }
                    break;
                case SDFWComponentType.Image:
                    foreach( var comp in CompList.ToList() )
                    {
                        if( comp is SimpleDialogFWImage )
                        {
                            CompList.Remove( comp );
                        }
                    }
                    break;
                case SDFWComponentType.Rectangle:
                    foreach( var comp in CompList.ToList() )
                    {
                        if( comp is SimpleDialogFWRectangle )
                        {
                            CompList.Remove( comp );
                        }
                    }
                    break;
                case SDFWComponentType.RichText:
                    foreach( var comp in CompList.ToList() )
                    {
                        if( comp is SimpleDialogFWRichText )
                        {
                            CompList.Remove( comp );
                        }
                    }
                    break;
                case SDFWComponentType.Box:
                    foreach( var comp in CompList.ToList() )
                    {
                        if( comp is SimpleDialogFWBox )
                        {
                            CompList.Remove( comp );
                        }
                    }
                    break;
                case SDFWComponentType.ComboBox:
                    foreach( var comp in CompList.ToList() )
                    {
                        if( comp is SimpleDialogFWComboBox )
                        {
                            CompList.Remove( comp );
                        }
                    }
                    break;
                case SDFWComponentType.LabelBox:
                    foreach( var comp in CompList.ToList() )
                    {
                        if( comp is SimpleDialogFWLabelBox )
                        {
                            CompList.Remove( comp );
                        }
                    }
                    break;
                default:
                    break;
            }

            IsSignatureCaptureActive = false;
            return Error.SUCCESS;
        }

        /// <summary>
        /// Converts the System.Drawing colours, size and font style to the values the uint overload
        /// takes.
        /// </summary>
        public Error AddKeyboard( string Name, Size size, string RowColSize, string KeyBoardChars, Color KeyBoardBgClr, Color KeyBoardBtnClr, Color KeyBoardBtnPrsdClr, string FontName, int FontSize, System.Drawing.FontStyle FontStyle, Color FontColor )
        {
            return this.AddKeyboard( Name, size.ToSizeTup(), RowColSize, KeyBoardChars, KeyBoardBgClr.ToUArgb(), KeyBoardBtnClr.ToUArgb(), KeyBoardBtnPrsdClr.ToUArgb(), FontName, FontSize, FontStyle.ToFontStyle(), FontColor.ToUArgb() );
        }

        /// <summary>
        /// Builds a keyboard from a layout string. Rows are separated by '|' and keys within a row
        /// by ','; each key is either a pixel width or "*N=W", meaning N keys of width W. All keys
        /// share the height round(total height / number of '|'-separated parts), and x advances by
        /// each key's width. Labels come from KeyBoardChars in the same row/column shape.
        /// </summary>
        [CLSCompliant( false )]
        public Error AddKeyboard( string Name, ( int Width, int Height ) size, string RowColSize, string KeyBoardChars, uint KeyBoardBgClr, uint KeyBoardBtnClr, uint KeyBoardBtnPrsdClr, string FontName, int FontSize, FontStyle FontStyle, uint FontColor )
        {
            if( this.CheckifKeyBoardExists( Name ) == true )
            {
                logger.Info( "Keyboard {Name} Already Exixts", Name );
                return Error.ComponentNameAlreadyExists;
            }

            // Font sizes below 8 are raised to 8.
            if( FontSize < 8 )
            {
                FontSize = 8;
            }

            var keyb = new SimpleDialogFWKeyBoard( Name, KeyBoardBgClr, KeyBoardBtnClr, KeyBoardBtnPrsdClr, size, FontName, FontSize, FontStyle, FontColor );

            var Rows = RowColSize.Split( '|' );
            // Empty parts still count in this divisor, so "40,40||40" with height 300 gives a key
            // height of 100, and the two non-empty rows sit at y 0 and 100.
            var key_height = ( int ) Math.Round( ( float ) size.Height / ( float ) Rows.Count() );
            var current_y = 0;

            foreach( var Row in Rows )
            {
                if( ( Row == null ) || ( Row == "" ) )
                {
                    continue;
                }

                var cols = Row.Split( ',' );
                var ListCol = new List<Key>();
                var key_x = 0;

                foreach( var col in cols )
                {
                    // Example: a row "60,*3=40" gives one key of width 60 at x 0, then three keys
                    // of width 40 at x 60, 100 and 140. Non-numeric widths make int.Parse throw,
                    // so a malformed layout raises an exception rather than returning an error.
                    if( col.Trim().Substring( 0, 1 ) == "*" )
                    {
                        var Wxh = col.Trim().Split( '=' );
                        var W = int.Parse( Wxh[0].Substring( 1 ) );
                        var h = int.Parse( Wxh[1] );
                        for( var i = 0; i < W; i++ )
                        {
                            var key = new Key();
                            key.Pressed = false;
                            key.Location = new Point( key_x, current_y );
                            key.size = new Size( h, key_height );
                            key.Text = "";
                            ListCol.Add( key );
                            key_x = key_x + key.size.Width;
                        }
                    }
                    else
                    {
                        var key = new Key();
                        key.Pressed = false;
                        key.Location = new Point( key_x, current_y );
                        key.size = new Size( int.Parse( col ), key_height );
                        key.Text = "";
                        ListCol.Add( key );
                        key_x = key_x + key.size.Width;
                    }
                }

                // Each non-empty layout row becomes one entry in RowColumnList, so its indices
                // skip empty layout parts.
                keyb.RowColumnList.Add( ListCol );
                current_y = current_y + key_height;
            }

            // Labels are assigned only where both a label and a key exist: with a layout of [2
            // keys, 3 keys], "a,b|c" labels a, b and c and leaves the last two keys of the second
            // row with empty text. Extra labels are ignored, and label row kr goes to the kr-th
            // non-empty layout row.
            var KeyValues = KeyBoardChars.Split( '|' );
            var kr = 0;

            for( var r = Math.Min( KeyValues.Count(), keyb.RowColumnList.Count() ); kr < r; kr++ )
            {
                var cols = KeyValues[kr].Split( ',' );
                for( int count = Math.Min( cols.Count(), keyb.RowColumnList[kr].Count() ), kc = 0; kc < count; kc++ )
                {
                    keyb.RowColumnList[kr][kc].Text = cols[kc];
                }
            }

            this.KeyBoards.Add( keyb );
            return Error.SUCCESS;
        }

        /// <summary>
        /// Returns the first keyboard whose name matches exactly, or null.
        /// </summary>
        public SimpleDialogFWKeyBoard GetKeyBoard( string KeyBoardname )
        {
            return this.KeyBoards.Find( SimpleDialogFWKeyBoard => SimpleDialogFWKeyBoard.Name == KeyBoardname );
        }

        public Error DisplayKeyboard( string KeyBoardname, Point Location )
        {
            return DisplayKeyboard( KeyBoardname, Location.ToLocationTup() );
        }

        /// <summary>
        /// Location is an absolute screen position, not relative to a scene, and it is stored on
        /// the keyboard because UpdateComponentStatus hit-tests against it. The keyboard becomes
        /// the only active one and its image is drawn over the current content after the current
        /// buffer is copied to shadow.
        /// </summary>
        public Error DisplayKeyboard( string KeyBoardname, (int X, int Y) Location )
        {
            var keyb = this.GetKeyBoard( KeyBoardname );
            if( keyb == null )
            {
                logger.Error( "Invalid keyboard Name" );
                return Error.InvalidComponentName;
            }

            DeActivateAllKeyBoards();
            keyb.ISActive = true;
            keyb.LocationTup = Location;
            SaveUpdatePngAndDispose( DrawKeyboard( keyb ) );
            CopyCurrentToShadowandUpdate( Location );
            return Error.SUCCESS;
        }

        /// <summary>
        /// Returns the first keyboard with ISActive set, or null when none is showing; unlike
        /// GetCurrentActiveScene, it logs nothing.
        /// </summary>
        public SimpleDialogFWKeyBoard GetCurrentActiveKeyBoard()
        {
            foreach( var i in this.KeyBoards )
            {
                if( i.ISActive == true )
                {
                    return i;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the internal list itself, not a copy.
        /// </summary>
        public List<SimpleDialogFWKeyBoard> GetAllAvailableKeyBoards()
        {
            return this.KeyBoards;
        }

        /// <summary>
        /// Removes all keyboards; there are no default keyboards to restore, and nothing on the
        /// display is redrawn.
        /// </summary>
        public Error ClearAllKeyBoards()
        {
            this.KeyBoards.Clear();
            return Error.SUCCESS;
        }

        /// <summary>
        /// Converts the Point and Size to tuples and forwards.
        /// </summary>
        public (Error, Componentbase) AddComponent( string SceneName, string ComponentName, Point Location, Size size, SDFWComponentType CompType, bool Checked = false, bool Enabled = true )
        {
            return this.AddComponent( SceneName, ComponentName, Location.ToLocationTup(), size.ToSizeTup(), CompType, Checked, Enabled );
        }

        /// <summary>
        /// Adds one component to a scene at a position relative to the scene's origin and returns
        /// it. Names only need to be unique within a component type; a duplicate returns
        /// ComponentNameAlreadyExists together with the existing component. Checked applies only to
        /// radio buttons and check boxes, and Enabled only to types whose constructors take it.
        /// Components are appended, and this order is the order in which CheckValidComponentClick
        /// hit-tests them.
        /// </summary>
        public (Error, Componentbase) AddComponent( string SceneName, string ComponentName, (int X, int Y) location, (int X, int Y) size, SDFWComponentType CompType, bool Checked = false, bool Enabled = true )
        {
            Componentbase comp = null;

            if( CompType == SDFWComponentType.NoComponent || SDFWComponentType.Scene == CompType || SDFWComponentType.KeyBoard == CompType )
            {
                logger.Error( "SDFWComponentType Cannot be Scene, keyboard or NoComponent" );
                return ( Error.InvalidComponentType, null );
            }

            var Scene = this.GetScene( SceneName );
            if( Scene == null )
            {
                logger.Error( "Component could not be Added => Invalid SceneName" );
                return ( Error.InvalidSceneName, null );
            }

            switch( CompType )
            {
                case SDFWComponentType.Button:

                    var Button = Scene.getButton( ComponentName );
                    if( Button != null )
                    {
                        return ( Error.ComponentNameAlreadyExists, Button );
                    }

                    comp = new SimpleDialogFWButton( ComponentName, location, size, Enabled );
                    break;

                case SDFWComponentType.RadioButton:

                    var RadioButton = Scene.getRadioButton( ComponentName );
                    if( RadioButton != null )
                    {
                        return ( Error.ComponentNameAlreadyExists, RadioButton );
                    }

                    comp = new SimpleDialogFWRadioButton( ComponentName, location, size, Checked, Enabled );
                    break;

                case SDFWComponentType.CheckBox:

                    var CheckBox = Scene.getCheckBox( ComponentName );
                    if( CheckBox != null )
                    {
                        return ( Error.ComponentNameAlreadyExists, CheckBox );
                    }

                    comp = new SimpleDialogFWCheckBox( ComponentName, location, size, Checked, Enabled );
                    break;

                case SDFWComponentType.TextField:

                    var Textbox = Scene.getTextField( ComponentName );
                    if( Textbox != null )
                    {
                        return ( Error.ComponentNameAlreadyExists, Textbox );
                    }

                    comp = new SimpleDialogFWTextField( ComponentName, location, size, Enabled );
                    break;

                case SDFWComponentType.Label:

                    var Label = Scene.getLabel( ComponentName );
                    if( Label != null )
                    {
                        return ( Error.ComponentNameAlreadyExists, Label );
                    }

                    comp = new SimpleDialogFWLabel( ComponentName, location, size );
                    break;

                case SDFWComponentType.Image:

                    var Image = Scene.getImage( ComponentName );
                    if( Image != null )
                    {
                        return ( Error.ComponentNameAlreadyExists, Image );
                    }

                    comp = new SimpleDialogFWImage( ComponentName, location, size );
                    break;

                case SDFWComponentType.Rectangle:

                    var Rect = Scene.getRectangle( ComponentName );
                    if( Rect != null )
                    {
                        return ( Error.ComponentNameAlreadyExists, Rect );
                    }

                    comp = new SimpleDialogFWRectangle( ComponentName, location, size );
                    break;

                case SDFWComponentType.RichText:

                    var RT = Scene.getRichText( ComponentName );
                    if( RT != null )
                    {
                        return ( Error.ComponentNameAlreadyExists, RT );
                    }

                    comp = new SimpleDialogFWRichText( ComponentName, location, size, Enabled );
                    break;

                case SDFWComponentType.Box:

                    var SBox = Scene.getBox( ComponentName );
                    if( SBox != null )
                    {
                        return ( Error.ComponentNameAlreadyExists, SBox );
                    }

                    comp = new SimpleDialogFWBox( ComponentName, location, size, Enabled );
                    break;

                case SDFWComponentType.ComboBox:

                    var Combo = Scene.getComboBox( ComponentName );
                    if( Combo != null )
                    {
                        return ( Error.ComponentNameAlreadyExists, Combo );
                    }

                    comp = new SimpleDialogFWComboBox( ComponentName, location, size );
                    break;

                case SDFWComponentType.LabelBox:

                    var LabelBox = Scene.getLabelBox( ComponentName );
                    if( LabelBox != null )
                    {
                        return ( Error.ComponentNameAlreadyExists, LabelBox );
                    }

                    comp = new SimpleDialogFWLabelBox( ComponentName, location, size );
                    break;

                case SDFWComponentType.ListBox:

                    var ListBox = Scene.getListBox( ComponentName );
                    if( ListBox != null )
                    {
                        return ( Error.ComponentNameAlreadyExists, ListBox );
                    }

                    comp = new SimpleDialogFWListBox( ComponentName, location, size, Enabled );
                    break;

                default:
                    break;
            }

            // comp stays null only when the type has no case in the switch, which is reported as
            // ComponentNotInitialized.
            if( comp != null )
            {
                Scene.Componentlist.Add( comp );
                return ( Error.SUCCESS, comp );
            }
            else
            {
                return ( Error.ComponentNotInitialized, comp );
            }
        }

        /// <summary>
        /// Removes either a keyboard or one component of the given type from a scene.
        /// Scene_KeyBoardName is a keyboard name when CompType is KeyBoard and a scene name
        /// otherwise; ComponentName is used only for scene components. Nothing is redrawn here.
        /// </summary>
        public Error DeleteElement( SDFWComponentType CompType, string Scene_KeyBoardName, string ComponentName = null )
        {
            if( CompType == SDFWComponentType.KeyBoard )
            {
                // An unknown name gives null from GetKeyBoard and then a negative index, which is
                // reported as ComponentDoesNotExists.
                var Comp = this.KeyBoards.IndexOf( this.GetKeyBoard( Scene_KeyBoardName ) );
                if( Comp < 0 )
                {
                    logger.Error( "Invalid Keyboard Name {Scene_KeyBoardName}", Scene_KeyBoardName );
                    return Error.ComponentDoesNotExists;
                }

                this.KeyBoards.RemoveAt( Comp );
            }
            else
            {
                var Comp = -1;

                if( GetScene( Scene_KeyBoardName ) == null )
                {
                    return Error.InvalidSceneName;
                }

                switch( CompType )
                {
                    case SDFWComponentType.Button:
                        Comp = GetScene( Scene_KeyBoardName ).Componentlist.IndexOf( GetScene( Scene_KeyBoardName ).getButton( ComponentName ) );
                        break;

                    case SDFWComponentType.CheckBox:
                        Comp = GetScene( Scene_KeyBoardName ).Componentlist.IndexOf( GetScene( Scene_KeyBoardName ).getCheckBox( ComponentName ) );
                        break;

                    case SDFWComponentType.RadioButton:
                        Comp = GetScene( Scene_KeyBoardName ).Componentlist.IndexOf( GetScene( Scene_KeyBoardName ).getRadioButton( ComponentName ) );
                        break;

                    case SDFWComponentType.TextField:
                        Comp = GetScene( Scene_KeyBoardName ).Componentlist.IndexOf( GetScene( Scene_KeyBoardName ).getTextField( ComponentName ) );
                        break;

                    case SDFWComponentType.Box:
                        // Deleting the box that is currently capturing a signature stops capture
                        // first, so the driver does not go on capturing for a box that is gone.
                        var comp = GetScene( Scene_KeyBoardName ).getBox( ComponentName );
                        if( ( comp != null ) && ( comp.IsSignActive == true ) )
                        {
                            StopSignature();
                        }

                        Comp = GetScene( Scene_KeyBoardName ).Componentlist.IndexOf( GetScene( Scene_KeyBoardName ).getBox( ComponentName ) );
                        break;

                    case SDFWComponentType.Image:
                        Comp = GetScene( Scene_KeyBoardName ).Componentlist.IndexOf( GetScene( Scene_KeyBoardName ).getImage( ComponentName ) );
                        break;

                    case SDFWComponentType.Label:
                        Comp = GetScene( Scene_KeyBoardName ).Componentlist.IndexOf( GetScene( Scene_KeyBoardName ).getLabel( ComponentName ) );
                        break;

                    case SDFWComponentType.Rectangle:
                        Comp = GetScene( Scene_KeyBoardName ).Componentlist.IndexOf( GetScene( Scene_KeyBoardName ).getRectangle( ComponentName ) );
                        break;

                    case SDFWComponentType.RichText:
                        Comp = GetScene( Scene_KeyBoardName ).Componentlist.IndexOf( GetScene( Scene_KeyBoardName ).getRichText( ComponentName ) );
                        break;

                    case SDFWComponentType.ComboBox:
                        Comp = GetScene( Scene_KeyBoardName ).Componentlist.IndexOf( GetScene( Scene_KeyBoardName ).getComboBox( ComponentName ) );
                        break;

                    case SDFWComponentType.LabelBox:
                        Comp = GetScene( Scene_KeyBoardName ).Componentlist.IndexOf( GetScene( Scene_KeyBoardName ).getLabelBox( ComponentName ) );
                        break;

                    case SDFWComponentType.ListBox:
                        Comp = GetScene( Scene_KeyBoardName ).Componentlist.IndexOf( GetScene( Scene_KeyBoardName ).getListBox( ComponentName ) );
                        break;

                    default:
                        break;
                }

                // An unknown component name gives a negative index and ComponentDoesNotExists.
                if( Comp < 0 )
                {
                    logger.Error( "Invalid Keyboard Name {Scene_KeyBoardName}", Scene_KeyBoardName );
                    return Error.ComponentDoesNotExists;
                }

                GetScene( Scene_KeyBoardName ).Componentlist.RemoveAt( Comp );
            }

            return Error.SUCCESS;
        }

        /// <summary>
        /// Sets Enabled on one component and repaints it in the current buffer at its absolute
        /// position, which is the scene origin plus the component offset. An unknown scene is
        /// reported as ComponentDoesNotExists. The pop-up uses this to disable its scroll buttons
        /// at either end of the list.
        /// </summary>
        public Error EnableComponent( string SceneName, string ComponentName, SDFWComponentType ComponentType, bool Enable )
        {
            if( !SimpleDialogInitialized )
            {
                return Error.SimpledialogFrameWorkNotInitialized;
            }

            var Scene = this.GetScene( SceneName );

            if( Scene == null )
            {
                logger.Error( "Invalid Scene Name" );
                return Error.ComponentDoesNotExists;
            }

            // None for component types whose case renders no new image.
            LanguageExt.Option<SKImage> compImage = None;
            (int X, int Y) compLocation = default;

            switch( ComponentType )
            {
                case SDFWComponentType.Button:

                    var Button = Scene.getButton( ComponentName );
                    if( Button == null )
                    {
                        logger.Error( "Invalid Component Name" );

                        return Error.ComponentDoesNotExists;
                    }

                    Button.Enabled = Enable;
                    // Buttons are always repainted in their released look here, whether they are
                    // being enabled or disabled.
                    compImage = Button.Image( pressed: false );
                    compLocation = Button.LocationTup;
                    break;

                case SDFWComponentType.CheckBox:
                    var checkBox = Scene.getCheckBox( ComponentName );
                    if( checkBox == null )
                    {
                        logger.Error( "Invalid Component Name" );

                        return Error.ComponentDoesNotExists;
                    }

                    checkBox.Enabled = Enable;
                    compImage = checkBox.Image();
                    compLocation = checkBox.LocationTup;
                    break;

                case SDFWComponentType.RadioButton:
                    var radioButton = Scene.getRadioButton( ComponentName );
                    if( radioButton == null )
                    {
                        logger.Error( "Invalid Component Name" );

                        return Error.ComponentDoesNotExists;
                    }

                    radioButton.Enabled = Enable;
                    compImage = radioButton.Image();
                    compLocation = radioButton.LocationTup;
                    break;

                case SDFWComponentType.TextField:
                    var TextField = Scene.getTextField( ComponentName );
                    if( TextField == null )
                    {
                        logger.Error( "Invalid Component Name" );

                        return Error.ComponentDoesNotExists;
                    }

                    TextField.Enabled = Enable;
                    compImage = TextField.Image();
                    compLocation = TextField.LocationTup;
                    break;

                case SDFWComponentType.Box:
                    var Box = Scene.getBox( ComponentName );
                    if( Box == null )
                    {
                        logger.Error( "Invalid Component Name" );
                        return Error.ComponentDoesNotExists;
                    }

                    Box.Enabled = Enable;
                    compImage = Box.Image();
                    compLocation = Box.LocationTup;
                    break;

                case SDFWComponentType.Image:
                    var image = Scene.getImage( ComponentName );
                    if( image == null )
                    {
                        logger.Error( "Invalid Component Name" );

                        return Error.ComponentDoesNotExists;
                    }

                    image.Enabled = Enable;
                    compLocation = image.LocationTup;
                    break;

                case SDFWComponentType.Label:
                    var Label = Scene.getLabel( ComponentName );
                    if( Label == null )
                    {
                        logger.Error( "Invalid Component Name" );

                        return Error.ComponentDoesNotExists;
                    }

                    Label.Enabled = Enable;
                    compLocation = Label.LocationTup;
                    break;

                case SDFWComponentType.Rectangle:
                    var Rect = Scene.getRectangle( ComponentName );
                    if( Rect == null )
                    {
                        logger.Error( "Invalid Component Name" );

                        return Error.ComponentDoesNotExists;
                    }

                    Rect.Enabled = Enable;
                    compLocation = Rect.LocationTup;
                    break;

                case SDFWComponentType.RichText:
                    var RichText = Scene.getRichText( ComponentName );
                    if( RichText == null )
                    {
                        logger.Error( "Invalid Component Name" );

                        return Error.ComponentDoesNotExists;
                    }

                    RichText.Enabled = Enable;
                    compImage = Some( DrawRichTextImage( RichText ) );
                    compLocation = RichText.LocationTup;
                    break;

                case SDFWComponentType.ComboBox:
                    var ComboBox = Scene.getComboBox( ComponentName );
                    if( ComboBox == null )
                    {
                        logger.Error( "Invalid Component Name" );

                        return Error.ComponentDoesNotExists;
                    }

                    ComboBox.Enabled = Enable;
                    compImage = Some( DrawComboBoxImage( ComboBox ) );
                    compLocation = ComboBox.LocationTup;
                    break;

                case SDFWComponentType.LabelBox:
                    var LabelBox = Scene.getLabelBox( ComponentName );
                    if( LabelBox == null )
                    {
                        logger.Error( "Invalid Component Name" );

                        return Error.ComponentDoesNotExists;
                    }

                    LabelBox.Enabled = Enable;
                    compLocation = LabelBox.LocationTup;
                    break;

                case SDFWComponentType.ListBox:
                    var ListBox = Scene.getListBox( ComponentName );
                    if( ListBox == null )
                    {
                        logger.Error( "Invalid Component Name" );

                        return Error.ComponentDoesNotExists;
                    }

                    ListBox.Enabled = Enable;
                    compImage = Some( DrawListBoxImage( ListBox ) );
                    compLocation = ListBox.LocationTup;
                    break;

                default:
                    break;
            }

            // Do runs the action only for Some, and SaveUpdatePngAndDispose disposes the rendered
            // image after encoding it.
            compImage.Do( SaveUpdatePngAndDispose );

            // Example: with a scene at (200, 120) and a button at (10, 40), the button is drawn at
            // (210, 160).
            this.DrawToDisplayBuffer( (Scene.Location.X + compLocation.X, Scene.Location.Y + compLocation.Y) );

            return Error.SUCCESS;
        }

        /// <summary>
        /// Stores the bitmap on the box, which keeps a reference to the caller's Bitmap object, and
        /// marks it captured. When IsdrawtoShadowBuffer is true, it also composes the bitmap onto a
        /// white canvas of the box's size and uploads it to the shadow buffer at the box's
        /// LocationTup; SwitchBuffer can then issue the driver's Copyimage update.
        /// </summary>
        public Error SetBitmapBox( string SceneName, string ComponentName, Bitmap bmp, bool IsdrawtoShadowBuffer )
        {
            Action<SimpleDialogFWBox> action = ( box ) =>
            {
                box.bmp = bmp;
                box.Bitmapcaptured = true;
                if( IsdrawtoShadowBuffer == true )
                {
                    // The bitmap is drawn at the canvas origin, so any part larger than the box is
                    // cropped, and a smaller bitmap leaves white margins on the right and bottom.
                    var updatedbmp = new Bitmap( box.size.Width, box.size.Height );
                    using( var g = System.Drawing.Graphics.FromImage( updatedbmp ) )
                    {
                        g.FillRectangle( new SolidBrush( Color.White ), new Rectangle( new Point( 0, 0 ), box.size ) );
                        g.DrawImage( bmp, new Point( 0, 0 ) );
                    }

                    SaveUpdatePng( updatedbmp );
                    DrawToDisplayBuffer( box.LocationTup, DispalyBuffer.Shadow );
                }
            };

            return this.UseComponent<SimpleDialogFWBox>( SceneName, ComponentName, action );
        }

        /// <summary>
        /// Same as the Bitmap overload, but takes encoded image bytes and renders with SkiaSharp;
        /// if the bytes cannot be decoded, the box is uploaded as plain white.
        /// </summary>
        public Error SetBitmapBox( string SceneName, string ComponentName, byte[] bmp, bool IsdrawtoShadowBuffer )
        {
            Action<SimpleDialogFWBox> action = ( box ) =>
            {
                box.EncodedImage = bmp;
                box.Bitmapcaptured = true;
                if( IsdrawtoShadowBuffer == true )
                {
                    using( var surface = SKSurface.Create( new SKImageInfo( box.SizeTup.Item1, box.SizeTup.Item2 ) ) )
                    {
                        var c = surface.Canvas;
                        c.DrawRect( box.SizeRect(), new SKPaint { Color = SKColors.White, Style = SKPaintStyle.Fill } );
                        Optional( SKImage.FromEncodedData( bmp ) ).IfSome( image =>
                        {
                            c.DrawImage( image, 0, 0 );
                            image.Dispose();
                        });
                        SaveUpdatePngAndDispose( surface.Snapshot() );
                    }

                    DrawToDisplayBuffer( box.LocationTup, DispalyBuffer.Shadow );
                }
            };

            return this.UseComponent<SimpleDialogFWBox>( SceneName, ComponentName, action );
        }

        /// <summary>
        /// Looks up the scene by name, takes the first component of type C with a matching name and
        /// runs the action on it; an unknown component name returns ComponentDoesNotExists without
        /// running the action.
        /// </summary>
        private Error UseComponent<C>( string scene, string name, Action<C> a ) where C : Componentbase
        {
            var comp = this.GetScene( scene ).GetComponents<C>().Find( x => name == x.Name );
            if (comp is null) { logger.Error( "Invalid Scene or Component name" ); return Error.ComponentDoesNotExists; }
            a(comp);
            return Error.SUCCESS;
        }

        /// <summary>
        /// Like DisplayScene, it makes the named scene the only active one and deactivates
        /// keyboards, but it uploads nothing: it only issues the driver's Copyimage update for
        /// content already drawn into a buffer.
        /// </summary>
        public Error SwitchBuffer( string SceneName )
        {
            if( !SimpleDialogInitialized )
            {
                return Error.SimpledialogFrameWorkNotInitialized;
            }

            var Scene = this.GetScene( SceneName );
            if( Scene == null )
            {
                logger.Error( "Invalid DisplayScene" );
                return Error.InvalidSceneName;
            }

            DeActivateAllScenes();
            Scene.ISActive = true;
            DeActivateAllKeyBoards();
            SwitchBuffer();
            return Error.SUCCESS;
        }

        /// <summary>
        /// Looks up the text field in the currently active scene, appends the text unless
        /// IsMaxCharTextField reports the field full, and repaints only the field. Returns false
        /// when the field is missing or full.
        /// </summary>
        public bool AppendTextFieldchar( string ScenenName, string TextFieldName, string updatestring )
        {
            var Scene = this.GetCurrentActiveScene();

            var TextField = Scene.getTextField( TextFieldName );
            if( TextField == null )
            {
                logger.Error( "Inavlid TextField Name {TextFieldName}", TextFieldName );
                return false;
            }

            if( !IsMaxCharTextField( TextField, updatestring ) )
            {
                TextField.Text += updatestring;
                this.Update( TextField, (Scene.Location.X + TextField.Location.X, Scene.Location.Y + TextField.Location.Y) );
                return true;
            }

            return false;
        }

        /// <summary>
        /// Renders the rich text, stores it in updatePng and uploads it at loc in the current
        /// buffer.
        /// </summary>
        private void Update( SimpleDialogFWRichText richText, (int X, int Y) loc )
        {
            var img = DrawRichTextImage( richText );
            SaveUpdatePngAndDispose( img );
            this.DrawToDisplayBuffer( loc );
        }

        /// <summary>
        /// Same as the rich-text version for a text field, which renders itself through its own
        /// Image method.
        /// </summary>
        private void Update( SimpleDialogFWTextField textField, (int X, int Y) loc )
        {
            SaveUpdatePngAndDispose( textField.Image() );
            this.DrawToDisplayBuffer( loc );
        }

        /// <summary>
        /// Removes the last character and repaints the field; an empty field is left alone and true
        /// is still returned. It returns false only when the field is not found in the active
        /// scene.
        /// </summary>
        public bool DeleteTextFieldchar( string ScenenName, string TextFieldName )
        {
            var Scene = this.GetCurrentActiveScene();

            var TextField = Scene.getTextField( TextFieldName );
            if( TextField == null )
            {
                logger.Error( "Inavlid TextField Name {TextFieldName}", TextFieldName );
                return false;
            }

            if( TextField.Text.Count() > 0 )
            {
                TextField.Text = TextField.Text.Substring( 0, TextField.Text.Length - 1 ); //Remove the last charecter
                this.Update( TextField, (Scene.Location.X + TextField.Location.X, Scene.Location.Y + TextField.Location.Y) );
            }

            return true;
        }

        /// <summary>
        /// Appends to a rich text in the active scene unless IsMaxCharRichText says the last line
        /// that fits has no room; after each append, the whole rich text is repainted.
        /// </summary>
        public bool AppendRichTextchar( string ScenenName, string RichTextName, string updatestring )
        {
            var Scene = this.GetCurrentActiveScene();

            var RichText = Scene.getRichText( RichTextName );
            if( RichText == null )
            {
                logger.Error( "Inavlid TextField Name {RichTextName}", RichTextName );
                return false;
            }

            if( IsMaxCharRichText( RichText, updatestring ) == true )
            {
                logger.Error( "Reached Max no of characters}", RichTextName );
                return false;
            }

            RichText.Text += updatestring;

            this.Update( RichText, (Scene.Location.X + RichText.Location.X, Scene.Location.Y + RichText.Location.Y) );

            return true;
        }

        /// <summary>
        /// Rich-text counterpart of DeleteTextFieldchar; a trailing "\n" is removed like any other
        /// character.
        /// </summary>
        public bool DeleteRichTextchar( string ScenenName, string RichTextName )
        {
            var Scene = this.GetCurrentActiveScene();

            var RichText = Scene.getRichText( RichTextName );

            if( RichText == null )
            {
                logger.Error( "Inavlid TextField Name {RichTextName}", RichTextName );
                return false;
            }

            if( RichText.Text.Count() > 0 )
            {
                RichText.Text = RichText.Text.Substring( 0, RichText.Text.Length - 1 ); //Remove the last charecter
                this.Update( RichText, (Scene.Location.X + RichText.Location.X, Scene.Location.Y + RichText.Location.Y));
            }

            return true;
        }

        /// <summary>
        /// The named scene must be the active one. Every box's IsSignActive is cleared before the
        /// box name is checked, so an unknown box name returns InvalidComponentName with no box
        /// marked active. Capture runs over the box's absolute rectangle (scene origin plus box
        /// offset), and the driver result is not checked.
        /// </summary>
        public Error StartSignatureInBox( string SceneName, string BoxName )
        {
            if( !SimpleDialogInitialized )
            {
                return Error.SimpledialogFrameWorkNotInitialized;
            }

            var Scene = this.GetCurrentActiveScene();

            if( Scene.Name != SceneName )
            {
                return Error.InvalidSceneName;
            }

            foreach( var Sbox in Scene.getBoxList() )
            {
                Sbox.IsSignActive = false;
            }

            var Box = Scene.getBox( BoxName );
            if( Box == null )
            {
                return Error.InvalidComponentName;
            }

            Box.IsSignActive = true;
            IsSignatureCaptureActive = true;
            this.StartSignature( (Scene.Location.X + Box.Location.X, Scene.Location.Y + Box.Location.Y), Box.SizeTup );
            return Error.SUCCESS;
        }

        /// <summary>
        /// Clears IsSignActive on every box of the active scene before asking the driver to stop.
        /// If the driver fails, GENERAL_FAILURE is returned and IsSignatureCaptureActive keeps its
        /// previous value.
        /// </summary>
        public Error StopSignature()
        {
            if( !SimpleDialogInitialized )
            {
                return Error.SimpledialogFrameWorkNotInitialized;
            }

            var Scene = this.GetCurrentActiveScene();
            foreach( var Sbox in Scene.getBoxList() )
            {
                Sbox.IsSignActive = false;
            }

            if( !StopSign() )
            {
                return Error.GENERAL_FAILURE;
            }

            IsSignatureCaptureActive = false;
            return Error.SUCCESS;
        }

        /// <summary>
        /// Records the active scene and keyboard, then recreates the reserved scene with a header
        /// label box, a disabled rich-text message and one to three buttons, and displays it over
        /// the current content. Button names are their captions, so the FrameWorkEvents raised when
        /// one is pressed carry the caption as the component name; missing captions default to
        /// Button1, Button2 and Button3. It returns SUCCESS even when some parts could not be
        /// added.
        /// </summary>
        public Error ShowMessageBox( string Heading, string Message, NumberOfMessageBoxButtons Option, string CommaSeperatedButtonstrings )
        {
            this.SceneNameBeforePopUp = this.GetCurrentActiveScene().Name;
            var Keyboard = this.GetCurrentActiveKeyBoard();
            if( Keyboard != null )
            {
                this.KeyBoardNameBeforePopUp = Keyboard.Name;
            }
            else
            {
                this.KeyBoardNameBeforePopUp = null;
            }

            // Deleting and re-adding the scene discards the components of any previous message
            // box.
            this.DeleteScene( MessageBoxSceneName );

            var Displaysize = this.DisplaySize();

            var retval = Error.SUCCESS;
            // Example for an 800×480 display: the box is 400 wide and 240 high, its header is 36
            // px high, and it is centred at (200, 120).
            var height = Displaysize.Height * 50 / 100;
            var width = Displaysize.Width * 50 / 100;
            var HeaderHeight = height * 15 / 100;

            retval = AddScene( MessageBoxSceneName, Color.LightGray, new Point( ( Displaysize.Width - width ) / 2, ( Displaysize.Height - height ) / 2 ), new Size( width, height ) );
            if( retval != Error.SUCCESS )
            {
                logger.Error( "Creating MessageBoxScene Failed" );
            }

            (retval, var component) = AddComponent( MessageBoxSceneName, "Header", new Point( 0, 0 ), new Size( width, HeaderHeight ), SDFWComponentType.LabelBox, Checked: false, Enabled: true );
            if( retval == Error.SUCCESS )
            {
                var Hlb = (SimpleDialogFWLabelBox) component;
                Hlb.Text = Heading;
                Hlb.Font.color = Color.White;
                // Header text is 70% of the header height, which is 25 px in the 800×480 example.
                Hlb.Font.Size = HeaderHeight * 70 / 100;
                Hlb.color = ( uint ) Color.DarkBlue.ToArgb();
            }

            // Buttons get 20% of the height minus 10 px, and the message gets the rest minus a 5
            // px bottom margin: 38 px and 161 px in the example, with the buttons at y = 240 - 38
            // - 5 = 197.
            var ButtonHeight = height * 20 / 100 - 10;
            var TextHeight = height - HeaderHeight - ButtonHeight - 5;
            (retval, component) = AddComponent( MessageBoxSceneName, "Message", new Point( 0, HeaderHeight ), new Size( width, TextHeight ), SDFWComponentType.RichText, Checked: false, Enabled: true );
            if( retval == Error.SUCCESS )
            {
                var Mrt = (SimpleDialogFWRichText) component;
                Mrt.Text = Message;
                Mrt.Font.Size = HeaderHeight * 60 / 100;
                Mrt.Enabled = false;
                Mrt.BackGroundColor = Color.LightGray;
                Mrt.BoxColor = Color.LightGray;
            }

            // Only as many defaults are replaced as there are captions; the Option value, not the
            // number of captions, decides how many buttons appear.
            var Buttons = new string[] { "Button1", "Button2", "Button3" };
            var ButtonArrIn = CommaSeperatedButtonstrings.Split( ',' );
            for( var i = 0; i < ButtonArrIn.Length; i++ )
            {
                Buttons[i] = ButtonArrIn[i];
            }

            // One button is half the box width and centred, so it is 200 px wide at x 100 in the
            // example.
            if( Option == NumberOfMessageBoxButtons.One )
            {
                var Width = width / 2;

                (retval, component) = AddComponent( MessageBoxSceneName, Buttons[0], new Point( ( width - Width ) / 2, height - ButtonHeight - 5 ), new Size( Width, ButtonHeight ), SDFWComponentType.Button, Checked: false, Enabled: true );
                if( retval == Error.SUCCESS )
                {
                    var Mb1 = (SimpleDialogFWButton) component;
                    Mb1.Text = Buttons[0];
                    Mb1.Font.color = Color.White;
                    Mb1.Color = Color.Blue;
                    Mb1.PressedColor = Color.DarkBlue;
                }
            }
            else if( Option == NumberOfMessageBoxButtons.Two )
            {
                // Two buttons with 5 px margins and a 5 px gap are (400 - 15) / 2 = 192 px each,
                // at x 5 and 202.
                var Width = ( width - 15 ) / 2;

                (retval, component) = AddComponent( MessageBoxSceneName, Buttons[0], new Point( 5, height - ButtonHeight - 5 ), new Size( Width, ButtonHeight ), SDFWComponentType.Button, Checked: false, Enabled: true );
                if( retval == Error.SUCCESS )
                {
                    var Mb1 = (SimpleDialogFWButton) component;
                    Mb1.Text = Buttons[0];
                    Mb1.Font.color = Color.White;
                    Mb1.Color = Color.Blue;
                    Mb1.PressedColor = Color.DarkBlue;
                }

                (retval, component) = AddComponent( MessageBoxSceneName, Buttons[1], new Point( 5 + Width + 5, height - ButtonHeight - 5 ), new Size( Width, ButtonHeight ), SDFWComponentType.Button, Checked: false, Enabled: true );
                if( retval == Error.SUCCESS )
                {
                    var Mb2 = (SimpleDialogFWButton) component;
                    Mb2.Text = Buttons[1];
                    Mb2.Font.color = Color.White;
                    Mb2.Color = Color.Blue;
                    Mb2.PressedColor = Color.DarkBlue;
                }
            }
            else
            {
                // Any other option gives three buttons of (400 - 20) / 3 = 126 px each, at x 5,
                // 136 and 267.
                var Width = ( width - 20 ) / 3;
                (retval, component) = AddComponent( MessageBoxSceneName, Buttons[0], new Point( 5, height - ButtonHeight - 5 ), new Size( Width, ButtonHeight ), SDFWComponentType.Button, Checked: false, Enabled: true );
                if( retval == Error.SUCCESS )
                {
                    var Mb1 = (SimpleDialogFWButton) component;
                    Mb1.Text = Buttons[0];
                    Mb1.Font.color = Color.White;
                    Mb1.Color = Color.Blue;
                    Mb1.PressedColor = Color.DarkBlue;
                }

                (retval, component) = AddComponent( MessageBoxSceneName, Buttons[1], new Point( 5 + Width + 5, height - ButtonHeight - 5 ), new Size( Width, ButtonHeight ), SDFWComponentType.Button, Checked: false, Enabled: true );
                if( retval == Error.SUCCESS )
                {
                    var Mb2 = (SimpleDialogFWButton) component;
                    Mb2.Text = Buttons[1];
                    Mb2.Font.color = Color.White;
                    Mb2.Color = Color.Blue;
                    Mb2.PressedColor = Color.DarkBlue;
                }

                (retval, component) = AddComponent( MessageBoxSceneName, Buttons[2], new Point( 5 + ( Width + 5 ) * 2, height - ButtonHeight - 5 ), new Size( Width, ButtonHeight ), SDFWComponentType.Button, Checked: false, Enabled: true );
                if( retval == Error.SUCCESS )
                {
                    var Mb3 = (SimpleDialogFWButton) component;
                    Mb3.Text = Buttons[2];
                    Mb3.Font.color = Color.White;
                    Mb3.Color = Color.Blue;
                    Mb3.PressedColor = Color.DarkBlue;
                }
            }

            // Retaining the previous image leaves the underlying scene visible around the centred
            // box; DisplayScene also makes this the active scene, so pen events now go to its
            // buttons.
            DisplayScene( MessageBoxSceneName, DispalyOPtion.RetainPreviousImage );
            return Error.SUCCESS;
        }

        /// <summary>
        /// Splits one line of rich text into the part that fits the box width and the remainder. If
        /// the first word alone is at least as wide as the box, it is broken by characters.
        /// Otherwise words are taken greedily, and once one word does not fit, it and every later
        /// word go to the remainder, even if a later word would fit. The remainder ends with a
        /// space, and a single-word line is always broken by characters.
        /// </summary>
        internal static string[] SplitRichTextBoxLine( SimpleDialogFWRichText RichText, string Line )
        {
            var outString = new string[2];
            outString[0] = "";
            outString[1] = "";
            Line = Line.Trim();
            var Words = Line.Split( new string[] { " " }, StringSplitOptions.None );
            if( Words.Count() > 1 )
            {
                if( MeasureString( Words[0], RichText.Font.Name, RichText.Font.Size, RichText.Font.Style ).Width >= RichText.size.Width )
                {
                    outString = SplitRichTextBoxLineWithoutSpaces( RichText, Words[0] );
                    for( var i = 1; i < Words.Count(); i++ )
                    {
                        outString[1] += Words[i] + " ";
                    }
                }
                else
                {
                    for( var i = 0; i < Words.Count(); i++ )
                    {
                        if( outString[1].Length == 0 && MeasureString( outString[0] + Words[i] + " ", RichText.Font.Name, RichText.Font.Size, RichText.Font.Style ).Width <= RichText.size.Width )
                        {
                            outString[0] += Words[i] + " ";
                        }
                        else
                        {
                            outString[1] += Words[i] + " ";
                        }
                    }

                    outString[0] = outString[0].Trim();
                }
            }
            else
            {
                outString = SplitRichTextBoxLineWithoutSpaces( RichText, Line );
            }

            return outString;
        }

        /// <summary>
        /// Grows a prefix one character at a time and stops after the first prefix wider than the
        /// box, which is the prefix that is kept. If each character measured 10 px in a 50 px box,
        /// "abcdefgh" would split into "abcdef" (60 px) and "gh ". An empty line gives two empty
        /// strings.
        /// </summary>
        private static string[] SplitRichTextBoxLineWithoutSpaces( SimpleDialogFWRichText richText, string line )
        {
            var outString = new string[2];
            outString[0] = "";
            outString[1] = "";
            line = line.Trim();
            var index = 0;
            (float width, float height) size = default;
            var Str = "";
            while( index < line.Length && size.width <= richText.size.Width )
            {
                index++;
                Str = line.Substring( 0, index );
                size = MeasureStringTup( richText.Font, Str );
            }

            outString[0] = Str;
            outString[1] = index < line.Length ? line.Substring( index, line.Length - index ) + " " : "";

            return outString;
        }

        /// <summary>
        /// Measures with GDI+ in pixel units; null or empty text yields 0×0 before any scratch
        /// bitmap is created.
        /// </summary>
        internal static SizeF MeasureStringF( string text, string fontName, int fontSize, System.Drawing.FontStyle fontStyle )
        {
            if( text == null )
            {
                return new Size( 0, 0 );
            }

            var font = new Font( fontName, fontSize, fontStyle, GraphicsUnit.Pixel );
            var size = new SizeF();
            if( text.Count() == 0 )
            {
                return new Size( 0, 0 );
            }

            // The scratch bitmap is (characters × fontSize) wide and fontSize high, and it serves
            // only as the surface that provides a Graphics to measure with.
            using( var graphics = System.Drawing.Graphics.FromImage( new Bitmap( fontSize * text.Count(), fontSize ) ) )
            {
                size = graphics.MeasureString( text, font );
            }

            return size;
        }
        /// <summary>
        /// Skia-based measurement used by the character splitter; it returns the second element of
        /// DrawSkia.MeasureText as (width, height).
        /// </summary>
        internal static (float, float) MeasureStringTup( CFont font, string text )
        {
            var size = DrawSkia.MeasureText( font.ToSKPaint(), text ).Item2;
            return (size.Width, size.Height);
        }

        /// <summary>
        /// Rounds the GDI+ measurement with Math.Round's default round-half-to-even rule, so 12.5
        /// becomes 12 and 13.5 becomes 14.
        /// </summary>
        internal static Size MeasureString( string Str, string fontName, int fontSize, System.Drawing.FontStyle fontstyle )
        {
            var size = MeasureStringF( Str, fontName, fontSize, fontstyle );
            return new Size( ( int ) Math.Round( size.Width ), ( int ) Math.Round( size.Height ) );
        }

        /// <summary>
        /// Edges are excluded: for a component at (10, 20) with size (100, 50), only x 11 to 109
        /// and y 21 to 69 count as hits.
        /// </summary>
        private bool InRange( (int X, int Y) Location, (int Width, int Height) size, int X, int Y )
        {
            return ( ( X > Location.X ) && ( X < ( Location.X + size.Width ) ) && ( Y > Location.Y ) && ( Y < ( Location.Y + size.Height ) ) );
        }

        /// <summary>
        /// The field counts as full only when two things are both true: the character limit is
        /// reached (or no positive limit is set), and the current text, measured with Skia in the
        /// field's font, is already at least as wide as the field. So with a limit of 5, a
        /// five-character text 40 px wide in a 100 px field still accepts input.
        /// </summary>
        internal static bool IsMaxCharTextField(SimpleDialogFWTextField textField, string updateString)
        {
            if( ( textField.MaxNoOfChars <= 0 ) || ( textField.Text.Count() >= textField.MaxNoOfChars ) )
            {
                CFont f = textField.Font;
                using( var font = new SKFont( SKTypeface.FromFamilyName( textField.Font.Name, f.Style2.ToSKFontStyle() ), f.Size, 1, 0 ) )
                using( var paint = new SKPaint( font ) )
                {
                    var width =
                        DrawSkia.MeasureText( paint, textField.Text ).Item1;
                    return textField.size.Width <= width;
                }
            }

            return false;
        }

        /// <summary>
        /// Estimates the line height from the first line, or from a space if that line is empty,
        /// and derives how many lines fit. Once that many lines exist, it reports full when the
        /// last line that fits plus the new text would reach the box width. Example: a 100 px box
        /// with 24 px lines fits 4 lines, so with four or more lines Lines[3] is tested. Null text
        /// is never full.
        /// </summary>
        private bool IsMaxCharRichText( SimpleDialogFWRichText RichText, string updatestring )
        {
            if( RichText.Text != null )
            {
                var Lines = RichText.Text.Split( new string[] { "\n" }, StringSplitOptions.None );
                var size = MeasureString( Lines[0].Length > 0 ? Lines[0] : " ", RichText.Font.Name, RichText.Font.Size, RichText.Font.Style );
                var MaxLines = Math.Max( 1, ( int ) Math.Floor( (( double ) RichText.size.Height) / ( ( double ) size.Height )  ) );
                if( Lines.Count() >= MaxLines )
                {
                    if( MeasureString( Lines[MaxLines - 1] + updatestring, RichText.Font.Name, RichText.Font.Size, RichText.Font.Style ).Width >= RichText.size.Width )
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Opens the pop-up scene that lists a combo or list box's items. Each item row's height is
        /// the larger of the computed label-box height and Percentage(font size, 120), and the
        /// scene is shrunk so it holds exactly visibleItemRows rows under a header row. The column
        /// starting at Percentage(width, 90) holds the scroll bar, a close button at the top and,
        /// only when the items overflow, up and down buttons. The geometry is stored on the
        /// component so PopulateComboBoxItem can lay out the rows again after scrolling.
        /// </summary>
        private void ShowComboBox( Componentbase Comp )
        {
            this.ComboSceneScrollPosition = 0;
            this.visibleItemRows = 0;
            SceneNameBeforePopUp = GetCurrentActiveScene().Name;
            var ComboSceneSize = this.ComboSceneSize();
            var ComboSceneWidth = ComboSceneSize.X;
            var height = ComboSceneSize.Y;
            // SmallHeight, the smaller of Tenth(height) and Tenth(width), serves as the header
            // height, the height of each side button and the top of the first item row.
            var SmallHeight = Math.Min( FloorPercentage.Tenth( height ), FloorPercentage.Tenth( ComboSceneWidth ) );
            var Items = new List<string>();
            var LabelBoxSize = new Size( FloorPercentage.Percentage( ComboSceneWidth, 90 ), FloorPercentage.Percentage( SmallHeight, 50 ) );
            string CompName = null;
            if( Comp is SimpleDialogFWComboBox cb )
            {
                LabelBoxSize.Height = Math.Max( LabelBoxSize.Height, FloorPercentage.Percentage( cb.Font.Size, 120 ) );
                cb.LabelBoxSize = LabelBoxSize;
                cb.StartLabelPosition = SmallHeight;
                Items = cb.TextArray;
                CompName = cb.Name;
            }
            else if( Comp is SimpleDialogFWListBox lb )
            {
                LabelBoxSize.Height = Math.Max( LabelBoxSize.Height, FloorPercentage.Percentage( lb.Font.Size, 120 ) );
                lb.LabelBoxSize = LabelBoxSize;
                lb.StartLabelPosition = SmallHeight;
                Items = lb.TextArray;
                CompName = lb.Name;
            }
            // Example: a 384 px tall pop-up with SmallHeight 40 and 30 px rows fits (384 - 40) /
            // 30 = 11 rows and is shrunk to 11 × 30 + 40 = 370 px; 15 items would then need scroll
            // buttons.
            this.visibleItemRows = ( height - SmallHeight ) / LabelBoxSize.Height;
            var showScrollButtons = this.visibleItemRows < Items.Count();
            height = visibleItemRows * LabelBoxSize.Height + SmallHeight;

            // The scene is deleted and re-added so that the components of any earlier pop-up are
            // dropped.
            DeleteScene( PopUpBoxScene );

            // Centred with the shrunk height, using the same (display - size) / 2 rule as the
            // default scenes.
            var Loc = new Point( ( DisplaySize().Width - ComboSceneWidth ) / 2, ( DisplaySize().Height - height ) / 2 );
            var retval = AddScene( PopUpBoxScene, Color.Gray, Loc, new Size( ComboSceneWidth, height ) );
            if( retval != Error.SUCCESS )
            {
                logger.Error( "Unable to create combo box." );
                return;
            }

            // The header is added before any item label box; UpdateComboboxButton and
            // UpdateComponentInScene take getLabelBoxList()[0] of this scene as the header.
            AddPopUpBoxLabel( CompName, FloorPercentage.Percentage( ComboSceneWidth, 90 ), SmallHeight );
            AddPopUpBoxScrollBar( FloorPercentage.Percentage( ComboSceneWidth, 90 ), FloorPercentage.Tenth( ComboSceneWidth ), height );
            var Close = AddPopUpBoxScrollButton( FloorPercentage.Percentage( ComboSceneWidth, 90 ), 0, FloorPercentage.Tenth( ComboSceneWidth ), SmallHeight, ComboBoxCloseName );
            // The redraw delegate picks the colour from the button state: red when enabled, dark
            // red while pressed and gray when disabled, behind the Cancelpng resource image.
            Close.redraw = ( b, pressed ) => DrawButtonSkia( Close.size.Width, Close.size.Height, Properties.Resources.Cancelpng, b.Enabled ? pressed ? Color.DarkRed : Color.Red : Color.Gray );

            if( showScrollButtons == true )
            {
                // Scroll buttons are green, dark green while pressed and gray when disabled.
                Func<bool, bool, Color> scrollButtonColor = ( enabled, pressed ) =>                 
                    enabled ? pressed ? Color.DarkGreen : Color.Green:
                        Color.Gray;
                Func<int, string, SimpleDialogFWButton> addupdown =
                    (row, name) => AddPopUpBoxScrollButton(FloorPercentage.Percentage(ComboSceneWidth,90), row, FloorPercentage.Tenth(ComboSceneWidth), SmallHeight, name);
                // The up button sits directly under the header row and the down button at the
                // bottom, both in the right-hand column.
                addupdown(SmallHeight, ComboBoxUpName).redraw = (b, pressed) => DrawButtonSkia(b.size.Width, b.size.Height, Properties.Resources.ScrollUp, scrollButtonColor(b.Enabled, pressed));
                addupdown(height - SmallHeight, ComboBoxDownName).redraw = ( b, pressed ) => DrawButtonSkia( b.size.Width, b.size.Height, Properties.Resources.ScrollDown, scrollButtonColor( b.Enabled, pressed ) );
        }

            this.PopulateComboBoxItem( Comp );
        }

        /// <summary>
        /// The label's name is the owner name, then "__Cb__", then "Header"; splitting on "__Cb__"
        /// later recovers the owner name, provided that name does not itself contain the separator.
        /// </summary>
        private void AddPopUpBoxLabel( string boxName, int width, int height )
        {
            (var retval, Componentbase component) = AddComponent( PopUpBoxScene, boxName + "__Cb__" + "Header", default, new Size( width, height ), SDFWComponentType.LabelBox );
            if( retval == Error.SUCCESS )
            {
                var HeaderLabelBox = (SimpleDialogFWLabelBox) component;
                HeaderLabelBox.Font.Size = height * 60 / 100;
                HeaderLabelBox.Font.color = Color.White;
                HeaderLabelBox.Text = boxName;
                HeaderLabelBox.color = ( uint ) Color.DarkBlue.ToArgb();
            }
        }

        /// <summary>
        /// A dark gray rectangle spanning the full pop-up height in the right-hand column.
        /// </summary>
        private void AddPopUpBoxScrollBar( int col, int width, int height )
        {
            (var retval, _) = AddComponent( PopUpBoxScene, "Scrollbar", new Point( col, 0 ), new Size( width, height ), SDFWComponentType.Rectangle );
            if( retval == Error.SUCCESS )
            {
                var ScrollBar = GetScene( PopUpBoxScene ).getRectangle( "Scrollbar" );
                ScrollBar.color = Color.DarkGray;
            }
        }

        /// <summary>
        /// Returns the new button, or null if it could not be added.
        /// </summary>
        private SimpleDialogFWButton AddPopUpBoxScrollButton( int col, int row, int width, int height, string name )
        {
            (var retval, Componentbase component) = AddComponent( PopUpBoxScene, name, new Point( col, row ), new Size( width, height ), SDFWComponentType.Button );
            if( retval == Error.SUCCESS )
            {
                return (SimpleDialogFWButton) component;
            }

            return null;
        }

        /// <summary>
        /// Handles the pop-up's close and scroll buttons. The owner name is recovered from the
        /// header label, and the owner is looked up in the scene that was showing before the
        /// pop-up, first as a combo box and otherwise as a list box. Scrolling moves by one row and
        /// disables the button that would pass an end. Close restores that scene and raises
        /// FrameWorkEvents with the owner as sender and its selection joined by commas.
        /// </summary>
        private void UpdateComboboxButton( SimpleDialogFWButton button, SimpleDialogFWScene scene )
        {
            var Parts = scene.getLabelBoxList()[0].Name.Split( new string[] { "__Cb__" }, StringSplitOptions.None );
            List<string> Items = null;
            string selectedStrings = null;
            var Type = SDFWComponentType.NoComponent;
            Componentbase Comp = GetScene( SceneNameBeforePopUp ).getComboBox( Parts[0] );
            if( Comp == null )
            {
                Comp = GetScene( SceneNameBeforePopUp ).getListBox( Parts[0] );
                Items = ( ( SimpleDialogFWListBox ) Comp ).TextArray;
                Type = SDFWComponentType.ListBox;
                // The joined selection keeps a trailing comma ("A,B," when A and B are selected)
                // and stays null when nothing is selected.
                foreach( var item in ( ( SimpleDialogFWListBox ) Comp ).SelectedText )
                {
                    selectedStrings += item + ",";
                }
            }
            else
            {
                Items = ( ( SimpleDialogFWComboBox ) Comp ).TextArray;
                Type = SDFWComponentType.ComboBox;
                foreach( var item in ( ( SimpleDialogFWComboBox ) Comp ).SelectedText )
                {
                    selectedStrings += item + ",";
                }
            }

            // At position 0, a further Up press clamps back to 0, disables Up and skips the
            // repaint; otherwise Down is re-enabled and the rows are laid out again.
            if( button.Name == ComboBoxUpName )
            {
                this.ComboSceneScrollPosition--;
                if( this.ComboSceneScrollPosition < 0 )
                {
                    this.ComboSceneScrollPosition = 0;
                    EnableComponent( scene.Name, ComboBoxUpName, SDFWComponentType.Button, false );
                    return;
                }

                EnableComponent( scene.Name, ComboBoxDownName, SDFWComponentType.Button, true );
                PopulateComboBoxItem( Comp );
                return;
            }

            // With 15 items and 11 visible rows, positions 0 to 4 are reachable; a press that
            // would reach 5 (5 + 11 > 15) is undone and Down is disabled.
            if( button.Name == ComboBoxDownName )
            {
                this.ComboSceneScrollPosition++;
                if( this.ComboSceneScrollPosition + this.visibleItemRows > Items.Count() )
                {
                    this.ComboSceneScrollPosition--;
                    EnableComponent( scene.Name, ComboBoxDownName, SDFWComponentType.Button, false );
                    return;
                }

                EnableComponent( scene.Name, ComboBoxUpName, SDFWComponentType.Button, true );
                PopulateComboBoxItem( Comp );
                return;
            }

            if( button.Name == ComboBoxCloseName )
            {
                // ClearPreviousImage redraws the underlying scene from scratch, so the pop-up is
                // not kept on screen; the event's scene name is the pop-up scene's name.
                DisplayScene( SceneNameBeforePopUp, DispalyOPtion.ClearPreviousImage );
                var Args = new SDFWargs( scene.Name, Type, Parts[0], false, 0, selectedStrings, false);
                FrameWorkEvents?.Invoke( Comp, Args );
            }
        }

        /// <summary>
        /// Rebuilds the pop-up's item rows from ComboSceneScrollPosition. It deletes the label box
        /// of every item by name, then adds one label box per item from that position to the end of
        /// the list, stacking them one row height apart downward from StartLabelPosition. Selected
        /// items are coloured orange and the others white, and the whole pop-up scene is then
        /// redisplayed over the current content.
        /// </summary>
        private void PopulateComboBoxItem( Componentbase Comp )
        {
            List<string> Items = null;
            string CompName = null;
            var StartPosition = 0;
            var LabelBoxSize = new Size();
            List<string> SelectedStrings = null;
            if( Comp is SimpleDialogFWComboBox cb )
            {
                Items = cb.TextArray;
                CompName = cb.Name;
                StartPosition = cb.StartLabelPosition;
                LabelBoxSize = cb.LabelBoxSize;
                SelectedStrings = cb.SelectedText;
            }

            if( Comp is SimpleDialogFWListBox lb )
            {
                Items = lb.TextArray;
                CompName = lb.Name;
                StartPosition = lb.StartLabelPosition;
                LabelBoxSize = lb.LabelBoxSize;
                SelectedStrings = lb.SelectedText;
            }

            for( var i = 0; i < Items.Count(); i++ )
            {
                // Deleting every item, not only the visible ones, removes rows added at any
                // earlier scroll position; names that are not present just return an error, which
                // is ignored.
                DeleteElement( SDFWComponentType.LabelBox, PopUpBoxScene, CompName + "__Cb__" + Items[i] );
            }

            for( var i = this.ComboSceneScrollPosition; i < Items.Count(); i++ )
            {
                var SlabelBox = new SimpleDialogFWLabelBox( CompName + "__Cb__" + Items[i], new ValueTuple<int, int>( 0, StartPosition ), LabelBoxSize.ToSizeTup() );
                SlabelBox.Text = Items[i];
                // The font size equals the row height in pixels.
                SlabelBox.Font.Size = LabelBoxSize.Height;
                SlabelBox.color = ( uint ) Color.White.ToArgb();
                foreach( var itms in SelectedStrings )
                {
                    if( itms == Items[i] )
                    {
                        SlabelBox.color = ( uint ) Color.Orange.ToArgb();
                    }
                }

                StartPosition = StartPosition + LabelBoxSize.Height;
                GetScene( PopUpBoxScene ).Componentlist.Add( SlabelBox );
            }
            DisplayScene(PopUpBoxScene, DispalyOPtion.RetainPreviousImage);
        }

        /// <summary>
        /// Applies a tap on an item row. For multi-select owners, the row colour is the toggle
        /// state: an orange row is removed from SelectedText and turned white, and a white row is
        /// added and turned orange. Single-select owners replace the selection with the tapped
        /// item. PopulateComboBoxItem then rebuilds every row from SelectedText, so the repainted
        /// colours follow the selection list.
        /// </summary>
        private void UpdateComboboxSelection( SimpleDialogFWLabelBox LabelBox )
        {
            var Parts = LabelBox.Name.Split( new string[] { "__Cb__" }, StringSplitOptions.None );
            Componentbase Comp = GetScene( SceneNameBeforePopUp ).getComboBox( Parts[0] );
            if( Comp == null )
            {
                Comp = GetScene( SceneNameBeforePopUp ).getListBox( Parts[0] );
                var lb = ( SimpleDialogFWListBox ) Comp;
                if( lb.IsMultiSelect == true )
                {
                    if( LabelBox.color == ( uint ) Color.Orange.ToArgb() )
                    {
                        var Index = lb.SelectedText.IndexOf( Parts[1] );
                        lb.SelectedText.RemoveAt( Index );
                        LabelBox.color = ( uint ) Color.White.ToArgb();
                    }
                    else if( LabelBox.color == ( uint ) Color.White.ToArgb() )
                    {
                        lb.SelectedText.Add( Parts[1] );
                        LabelBox.color = ( uint ) Color.Orange.ToArgb();
                    }
                }
                else
                {
                    // The row colour is not changed here; the rebuilt rows show the new single
                    // selection.
                    lb.SelectedText.Clear();
                    lb.SelectedText.Add( Parts[1] );
                }
            }
            else
            {
                var cb = ( SimpleDialogFWComboBox ) Comp;
                if( cb.IsMultiSelect == true )
                {
                    if( LabelBox.color == ( uint ) Color.Orange.ToArgb() )
                    {
                        var Index = cb.SelectedText.IndexOf( Parts[1] );
                        cb.SelectedText.RemoveAt( Index );
                        LabelBox.color = ( uint ) Color.White.ToArgb();
                    }
                    else if( LabelBox.color == ( uint ) Color.White.ToArgb() )
                    {
                        cb.SelectedText.Add( Parts[1] );
                        LabelBox.color = ( uint ) Color.Orange.ToArgb();
                    }
                }
                else
                {
                    cb.SelectedText.Clear();
                    cb.SelectedText.Add( Parts[1] );
                }
            }

            this.PopulateComboBoxItem( Comp );
        }

        /// <summary>
        /// Deletes every file and, recursively, every subdirectory inside Path but keeps Path
        /// itself; a null path does nothing, and a missing directory makes DirectoryInfo.GetFiles
        /// throw.
        /// </summary>
        public void Empty( string Path )
        {
            if( Path == null )
            {
                return;
            }

            var directory = new DirectoryInfo( Path );
            foreach( var file in directory.GetFiles() )
            {
                file.Delete();
            }

            foreach( var subDirectory in directory.GetDirectories() )
            {
                subDirectory.Delete( true );
            }
        }

        /// <summary>
        /// Drops all scenes, including the reserved ones, and all keyboards, empties the temp
        /// folder and marks the framework uninitialised, without making any driver call. Any
        /// exception is logged and swallowed, and because the flag is reset last, a failure while
        /// emptying the folder leaves SimpleDialogInitialized true. A later SetSimpleDialogMode
        /// re-enters simple-dialog mode but does not restore the reserved scenes; ClearAllScenes
        /// does.
        /// </summary>
        public void DeInitialize()
        {
            try
            {
                //Empty the Tempo paths
                this.Scenes.Clear();
                this.KeyBoards.Clear();
                this.Empty( this.TempPath );

                this.SimpleDialogInitialized = false;
            }
            catch( Exception ex )
            {
                logger.Error( "Exception caught = " + ex.Message );
            }
        }

        private bool SetSimpledialogDriver()
        {
           return SetSimpleDialogModeDotNet();
        }

        private void CopyCurrentToShadowandUpdate( (int X, int Y) Location )
        {
            CopyCurrentToShadowandUpdateDotnet(Location);
        }

        private void ClearPreviousImageandUpdate((int X, int Y) Location)
        {
            ClearPreviousImageandUpdateDotnet(Location);
        }

        private void DrawToDisplayBuffer(Point Loc, DispalyBuffer buffer = DispalyBuffer.Current, bool isSwitchBuffer = false )
        {
            DrawToDisplayBuffer(new ValueTuple<int, int>(Loc.X, Loc.Y), buffer, isSwitchBuffer);
        }

        /// <summary>
        /// Maps the public buffer choice to the driver's SelectBuf, uploads updatePng there, and
        /// issues Copyimage afterwards only when isSwitchBuffer is true.
        /// </summary>
        private void DrawToDisplayBuffer((int X, int Y) loc, DispalyBuffer buffer = DispalyBuffer.Current, bool isSwitchBuffer = false)
        {
            var SelBuff = SelectBuf.Current;
            if( DispalyBuffer.Shadow == buffer )
            {
                SelBuff = SelectBuf.Shadow;
            }

            DrawtoCurrentBufferDotnet(loc, SelBuff);
            if( isSwitchBuffer == true )
            {
                SwitchBuffer();
            }
        }

        private void SwitchBuffer()
        {
            SwitchBufferDotnet();
        }

        private (int Width, int Height) DisplaySize()
        {
            return GetDisplaySizeDotNet();
        }

        /// <summary>
        /// Pop-up size taken from the display size without the bar, as Percentage(width, 50) by
        /// Percentage(height, 80); it is returned as (X, Y) but used as width and height.
        /// </summary>
        private (int X, int Y) ComboSceneSize()
        {
            (var Width, var Height) = Sig.DeviceAPI.Helper.DisplayHelper.GetDisplaySizeSansBar( Driver );
            return ( FloorPercentage.Percentage(Width, 50), FloorPercentage.Percentage(Height, 80) );
        }

        private bool StartSignature( (int X, int Y) Location, (int X, int Y) size )
        {
            return StartSignatureDotnet(Location, size);
        }

        private bool StopSign()
        {
            return StopSignDotnet();
        }

        //Thread Synchronization 
        public void SetPenEvent( int PenState, int XPos, int YPos )
        {
            // Returns at once. The events are handled one after the other in the order they came,
            // off the caller's thread, so FrameWorkEvents fire there too.
            var args = new DialogPenEventArgs( XPos, YPos, ( PenEventType ) PenState );
            // Reading and replacing penEvents under one lock keeps two callers from continuing the
            // same task, which would let their events run concurrently. With the default
            // continuation options, the next handler runs even if the previous one threw, and any
            // exception stays in the task instead of reaching the caller.
            lock( this.penEventsLock )
            {
                this.penEvents = this.penEvents.ContinueWith( _ => UpdateComponentStatus( args ) );
            }
        }

        /// <summary>
        /// True when a scene with exactly this name exists.
        /// </summary>
        private bool CheckIfSceneExists( string SceneName )
        {
            if( this.Scenes.Find( SimpleDialogFWScene => SimpleDialogFWScene.Name == SceneName ) == null )
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Clears ISActive on every scene; callers set the new active scene immediately afterwards.
        /// </summary>
        private void DeActivateAllScenes()
        {
            foreach( var box in this.Scenes )
            {
                box.ISActive = false;
            }
        }

        /// <summary>
        /// Exact, case-sensitive name match.
        /// </summary>
        private bool CheckifKeyBoardExists( string KeyBoardName )
        {
            return this.KeyBoards.Any( kb => KeyBoardName == kb.Name );
        }

        /// <summary>
        /// Clears ISActive on every keyboard, which stops UpdateComponentStatus from routing pen
        /// events to any keyboard.
        /// </summary>
        private void DeActivateAllKeyBoards()
        {
            foreach( var box in this.KeyBoards )
            {
                box.ISActive = false;
            }
        }

        /// <summary>
        /// Repaints a single key in the given fill colour, with a 2 px border in the keyboard's
        /// background colour and the key text in the default typeface at the keyboard's font size.
        /// The key is drawn in the current buffer at the keyboard's position plus the key's offset.
        /// </summary>
        internal void UpdateKeyBoardKeySkia( SimpleDialogFWKeyBoard keyboard, Key key, uint buttonColorArgb32)
        {
            using( var keyFillPaint = new SKPaint() { Color = buttonColorArgb32, Style = SKPaintStyle.Fill } )
                using( var borderPaint = new SKPaint() { Color = keyboard.BackgroundColorArgb32, Style = SKPaintStyle.Stroke, StrokeWidth = 2 } )
                using( var typeface = SKTypeface.Default )
                using( var font = new SKFont( typeface, keyboard.FontSize, 1, 0 ) )
                using( var textPaint = new SKPaint( font ) { Color = keyboard.FontColorArgb32 } )
            {
                var img = DrawKey( keyFillPaint, borderPaint, textPaint, new SKRect( 0, 0, key.SizeTup.Item1, key.SizeTup.Item2 ), key.Text );
                SaveUpdatePngAndDispose( img );
                this.DrawToDisplayBuffer( new ValueTuple<int, int>( keyboard.Location.X + key.Location.X, keyboard.Location.Y + key.Location.Y ) );
            }
        }

        /// <summary>
        /// Called by UpdateKeyBoardstatus; forwards to the SkiaSharp renderer.
        /// </summary>
        internal void UpdateKeyBoardKey( SimpleDialogFWKeyBoard keyboard, Key key, uint buttonColorArgb32 )
        {
            UpdateKeyBoardKeySkia( keyboard, key, buttonColorArgb32 );
        }

        /// <summary>
        /// Hit-tests the active scene's components in list order, skipping labels, images and
        /// rectangles. A pen-down inside a component presses it only if no component is already
        /// pressed; a pen-up inside the pressed component completes it as Valid, and a pen-up
        /// elsewhere releases it as Released. At most one component changes per event, and other
        /// pen event types change nothing.
        /// </summary>
        private void CheckValidComponentClick( SimpleDialogFWScene Scene, DialogPenEventArgs args )
        {
            var anyPressed = false;
            var touchState = ComponentTouchState.None;

            foreach( var Comp in Scene.Componentlist )
            {
                // Computed before the loop so that a second pen-down cannot press another
                // component while one is still held.
                anyPressed = anyPressed || Comp.Pressedstate;
            }

            foreach( var Comp in Scene.Componentlist )
            {
                if( ( Comp is SimpleDialogFWLabel ) || ( Comp is SimpleDialogFWImage ) || ( Comp is SimpleDialogFWRectangle ) )
                {
                    continue;
                }

                var LocTup = new ValueTuple<int, int>( Scene.Location.X + Comp.Location.X, Scene.Location.Y + Comp.Location.Y );
                if( InRange( LocTup, Comp.SizeTup, args.X, args.Y ) )
                {
                    // Example: after a pen-down on button A and a pen-up on button B, B is not
                    // pressed and is passed over; A, being outside the pen position, ends as
                    // Released, and B receives nothing.
                    if( ( anyPressed == false ) && ( args.PenEventType == PenEventType.PenDown ) )
                    {
                        Comp.Pressedstate = true;
                        touchState = ComponentTouchState.Pressed;
                        UpdateComponentInScene( Scene, Comp, LocTup, touchState );
                        break;
                    }
                    else if( Comp.Pressedstate == true )
                    {
                        if( args.PenEventType == PenEventType.PenUp )
                        {
                            Comp.Pressedstate = false;
                            touchState = ComponentTouchState.Valid;
                            UpdateComponentInScene( Scene, Comp, LocTup, touchState );
                            break;
                        }
                    }
                }
                else if( Comp.Pressedstate == true )
                {
                    if( args.PenEventType == PenEventType.PenUp )
                    {
                        Comp.Pressedstate = false;
                        touchState = ComponentTouchState.Released;
                        UpdateComponentInScene( Scene, Comp, LocTup, touchState );

                        break;
                    }
                }
            }

            // A pen-up that neither completed nor released a component raises FrameWorkEvents with
            // NoComponent and a null sender, so the application still sees taps that hit nothing
            // pressed.
            if( ( touchState == ComponentTouchState.None ) && ( args.PenEventType == PenEventType.PenUp ) )
            {
                var Args = new SDFWargs( null, SDFWComponentType.NoComponent, null, false, 0, null, false );
                this.FrameWorkEvents?.Invoke( null, Args );
            }
        }

        /// <summary>
        /// Buttons are repainted for every touch state, with the pressed look only for Pressed;
        /// everything else happens only for Valid, a completed tap. Pop-up buttons go to
        /// UpdateComboboxButton without an application event, while message-box buttons first
        /// restore the previous scene and then still raise the normal button event.
        /// </summary>
        private void UpdateComponentInScene( SimpleDialogFWScene Scene, Componentbase comp, (int X, int Y) Loc, ComponentTouchState compTstate )
        {
            // Name of the scene that is active at dispatch time; the pop-up and message-box
            // routing below compares it with the reserved names.
            var CurrentScene = this.GetCurrentActiveScene().Name;
            var button = comp as SimpleDialogFWButton;
            if( button != null )
            {
                this.DrawAndSaveButtonImage( button, Loc, compTstate );
            }

            if( compTstate == ComponentTouchState.Valid )
            {
                if( button != null )
                {
                    if( CurrentScene == PopUpBoxScene )
                    {
                        this.UpdateComboboxButton( button, Scene );
                        return;
                    }
                    else if( CurrentScene == MessageBoxSceneName )
                    {
                        this.UpdateMessageBoxButton( button, Scene );
                    }

                    var Args = new SDFWargs( Scene.Name, SDFWComponentType.Button, comp.Name, true );
                    FrameWorkEvents?.Invoke( button, Args );
                    return;
                }

                var Radiobutton = comp as SimpleDialogFWRadioButton;
                if( Radiobutton != null )
                {
                    // The first checked radio button of the same group is unchecked and repainted;
                    // if that is the tapped button itself, it is checked again just below.
                    foreach( var comps in Scene.Componentlist )
                    {
                        if( comps is SimpleDialogFWRadioButton Rd && Rd.RadioButtonGroupNo == Radiobutton.RadioButtonGroupNo && Rd.checkedstate )
                        {
                            Rd.checkedstate = false;
                            this.DrawUpdatePng( Rd );
                            this.DrawToDisplayBuffer( new ValueTuple<int, int>( Scene.Location.X + Rd.Location.X, Scene.Location.Y + Rd.Location.Y ), DispalyBuffer.Current );
                            break;
                        }
                    }


                    Radiobutton.checkedstate = true;
                    this.DrawUpdatePng( Radiobutton );
                    var Args = new SDFWargs( Scene.Name, SDFWComponentType.RadioButton, Radiobutton.Name, Radiobutton.checkedstate, Radiobutton.RadioButtonGroupNo );
                    this.DrawToDisplayBuffer( Loc, DispalyBuffer.Current );
                    FrameWorkEvents?.Invoke( Radiobutton, Args );
                    return;
                }

                var CheckBox = comp as SimpleDialogFWCheckBox;
                if( CheckBox != null )
                {
                    // A check box toggles on each completed tap and reports its new state.
                    CheckBox.checkedstate = !CheckBox.checkedstate;
                    this.DrawUpdatePng( CheckBox );
                    this.DrawToDisplayBuffer( new ValueTuple<int, int>( Scene.Location.X + CheckBox.Location.X, Scene.Location.Y + CheckBox.Location.Y ), DispalyBuffer.Current );
                    var Args = new SDFWargs( Scene.Name, SDFWComponentType.CheckBox, CheckBox.Name, CheckBox.checkedstate );
                    FrameWorkEvents?.Invoke( CheckBox, Args );
                    return;
                }

                var Textbox = comp as SimpleDialogFWTextField;
                if( Textbox != null )
                {
                    var tbArgs = new SDFWargs( Scene.Name, SDFWComponentType.TextField, Textbox.Name, true );
                    FrameWorkEvents?.Invoke( Textbox, tbArgs );
                    return;
                }

                var RT = comp as SimpleDialogFWRichText;
                if( RT != null )
                {
                    var tbArgs = new SDFWargs( Scene.Name, SDFWComponentType.RichText, RT.Name, true );
                    FrameWorkEvents?.Invoke( RT, tbArgs );
                    return;
                }

                var Sbox = comp as SimpleDialogFWBox;
                if( Sbox != null )
                {
                    var tbArgs = new SDFWargs( Scene.Name, SDFWComponentType.Box, Sbox.Name, true );
                    FrameWorkEvents?.Invoke( Sbox, tbArgs );
                    return;
                }

                var CompBox = comp as SimpleDialogFWComboBox;
                var List = comp as SimpleDialogFWListBox;
                // Tapping a combo or list box opens the pop-up instead of raising an event; the
                // event comes later from the pop-up's close button.
                if( ( CompBox != null ) || ( List != null ) )
                {
                    this.ShowComboBox( comp );
                    return;
                }

                // Item labels are hit-tested only in the pop-up scene; its first label box is the
                // title, not an item.
                var LabelBox = comp as SimpleDialogFWLabelBox;
                if( ( LabelBox != null ) && ( CurrentScene == PopUpBoxScene ) && ( LabelBox != Scene.getLabelBoxList()[0] ) )
                {
                    this.UpdateComboboxSelection( LabelBox );
                }
            }
        }

        /// <summary>
        /// Renders the button pressed only for the Pressed state and draws it in the current buffer
        /// at Loc, which is an absolute position.
        /// </summary>
        private void DrawAndSaveButtonImage( SimpleDialogFWButton button, (int X, int Y) Loc, ComponentTouchState compTstate )
        {
            var Pressed = ComponentTouchState.Pressed == compTstate;
            button.Image( Pressed ).IfSome( SaveUpdatePngAndDispose );
            this.DrawToDisplayBuffer( Loc );
        }

        /// <summary>
        /// Only stores the rendered image in updatePng; the caller draws it at the right position.
        /// </summary>
        private void DrawUpdatePng(SimpleDialogFWRadioButton radio)
        {
            radio.Image().IfSome( SaveUpdatePngAndDispose );
        }

        private void DrawUpdatePng(SimpleDialogFWCheckBox checkBox)
        {
            checkBox.Image().IfSome( SaveUpdatePngAndDispose );
        }

        /// <summary>
        /// Composes the button with GDI+ and converts the result to an SKImage for the Skia drawing
        /// path.
        /// </summary>
        internal static SKImage DrawButtonSkia( int width, int height, byte[] templateOctets, Color background )
        {
            return DrawButton( width, height, templateOctets, background ).ToSKImage();
        }

        /// <summary>
        /// Fills a width × height bitmap with the background colour and centres the template image
        /// decoded from templateOctets, rounding the offset up: a 60 px wide button with a 25 px
        /// icon gives x = Ceiling(17.5) = 18.
        /// </summary>
        private static Bitmap DrawButton( int width, int height, byte[] templateOctets, Color background )
        {
            var bmp = new Bitmap( new MemoryStream( templateOctets ) );

            Bitmap bitmap = new Bitmap( width, height );
            using( var g = System.Drawing.Graphics.FromImage( bitmap ) )
            {
                g.FillRectangle( new SolidBrush( background ), 0, 0, width, height );
                g.DrawImage( bmp, (int)Math.Ceiling((width - bmp.Width) / 2.0), (int)Math.Ceiling((height - bmp.Height) / 2.0) );
            }

            return bitmap;
        }

        /// <summary>
        /// DisplayScene deactivates every keyboard, so after the previous scene is restored, the
        /// keyboard that was showing before the message box is displayed again at its stored
        /// location.
        /// </summary>
        private void UpdateMessageBoxButton( SimpleDialogFWButton button, SimpleDialogFWScene scene )
        {
            this.DisplayScene( this.SceneNameBeforePopUp, DispalyOPtion.RetainPreviousImage );
            if( this.KeyBoardNameBeforePopUp != null )
            {
                var Keyboard = this.GetKeyBoard( this.KeyBoardNameBeforePopUp );
                this.DisplayKeyboard( this.KeyBoardNameBeforePopUp, Keyboard.Location );
            }
        }

        /// <summary>
        /// Dispatches one pen event. If a keyboard is active and the pen is inside its rectangle,
        /// the keyboard handles the event and the scene is not checked; otherwise the active
        /// scene's components are hit-tested. The lock covers the whole dispatch, including any
        /// FrameWorkEvents handlers it calls.
        /// </summary>
        private void UpdateComponentStatus( DialogPenEventArgs args )
        {
            if( args == null )
            {
                return;
            }

            lock( this.updateComponentStatusLock )
            {
                var ActiveKeyBoard = this.GetCurrentActiveKeyBoard();
                if( ActiveKeyBoard != null )
                {
                    if( this.InRange( ActiveKeyBoard.LocationTup, ActiveKeyBoard.SizeTup, args.X, args.Y ) == true )
                    {
                        this.UpdateKeyBoardstatus( ActiveKeyBoard, args );
                        return;
                    }
                }

                var CurrentScene = this.GetCurrentActiveScene();
                if( CurrentScene != null )
                {
                    this.CheckValidComponentClick( CurrentScene, args );
                }
            }
        }

        /// <summary>
        /// Works like the component logic, but for keys. A pen-down presses the key under the pen
        /// only when no key is held. A pen-up on the held key restores its colour and raises
        /// FrameWorkEvents with the key text, while a pen-up elsewhere only restores the held key's
        /// colour, with no event. The loops go on over all keys after a match.
        /// </summary>
        private void UpdateKeyBoardstatus( SimpleDialogFWKeyBoard keyboard, DialogPenEventArgs args )
        {
            var IsKeyPressed = false;
            foreach( var Row in keyboard.RowColumnList )
            {
                foreach( var key in Row )
                {
                    IsKeyPressed = IsKeyPressed || key.Pressed;
                }
            }

            foreach( var Row in keyboard.RowColumnList )
            {
                foreach( var key in Row )
                {
                    if( this.InRange( new ValueTuple<int, int>( keyboard.Location.X + key.Location.X, keyboard.Location.Y + key.Location.Y ), key.SizeTup, args.X, args.Y ) )
                    {
                        if( ( IsKeyPressed == false ) && ( args.PenEventType == PenEventType.PenDown ) )
                        {
                            key.Pressed = true;
                            this.UpdateKeyBoardKey( keyboard, key, keyboard.ButtonPressedColorArgb32 );
                        }

                        if( ( key.Pressed == true ) && ( args.PenEventType == PenEventType.PenUp ) )
                        {
                            key.Pressed = false;
                            this.UpdateKeyBoardKey( keyboard, key, keyboard.ButtonColorArgb32 );
                            // A "SPACE" key sends a space; its stored text stays as it is.
                            key.Text = key.Text.Trim();

                            var Scene = this.GetCurrentActiveScene();
                            string Scenename = null;
                            if( Scene != null )
                            {
                                Scenename = Scene.Name;
                            }

                            // The comparison ignores case, so a key labelled "space" or "Space"
                            // also sends " "; the event carries the active scene's name (null when
                            // no scene is active) and a null sender.
                            var Args = new SDFWargs( Scenename, SDFWComponentType.KeyBoard, keyboard.Name, true, 0, key.Text.ToUpper() == "SPACE" ? " " : key.Text );
                            this.FrameWorkEvents?.Invoke( null, Args );
                            continue;
                        }
                    }
                    else
                    {
                        if( ( key.Pressed == true ) && ( args.PenEventType == PenEventType.PenUp ) )
                        {
                            key.Pressed = false;
                            this.UpdateKeyBoardKey( keyboard, key, keyboard.ButtonColorArgb32 );
                        }
                    }
                }
            }
        }
    }
}
