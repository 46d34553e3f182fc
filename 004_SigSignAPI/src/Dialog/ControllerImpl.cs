/*
 * Runs a form-filling and signing dialog on a signature pad. It reads a PDF's form fields from the
 * client, scales them to the device display and shows them as framework components over a rendered
 * image of the current page. Create builds the editing dialog. StartSignature writes the entries
 * back, makes the ordinary fields read-only and rebuilds the scenes so that only signature boxes
 * respond. Every framework event comes back through one handler, which updates the Pages model,
 * scrolls, opens text or signature capture popups and raises DialogEvents for the rest. The Pages
 * list, page number, scroll position and rendered page image are shared state, so
 * GetPageFormFields, CreateBlankScene, WaitForGetPageImage and AddPageandComponents run in that
 * order, and button and page images pass through PNG files in a temp folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using LanguageExt;
using NLog;
using Sig.DeviceAPI;
using Sig.DeviceAPI.Helper;
using Sig.PdfClient;
using Sig.SignAPI.Helper;
using Sig.SignAPI.Properties;
using SimpledialogFrameWork;
using SkiaSharp;
using static LanguageExt.Prelude;
using Driver = Sig.DeviceAPI.Driver;
using RadioButton = Sig.SignAPI.Dialog.RadioButton;
using TextField = Sig.SignAPI.Dialog.TextField;
using Error = SimpledialogFrameWork.Error;

namespace Sig.SignAPI.Dialog;

/// <summary>
/// Keeps one dialog model per PDF page in step with the framework's scenes. The model is built from
/// the AcroForm, drawn into the Pdf scene, updated from framework events and written back to the
/// client on save. Most methods log the reason and return false or null rather than throwing.
/// </summary>
internal class ControllerImpl : Controller, IDisposable
{
	private static readonly NLog.Logger logger = LogManager.GetCurrentClassLogger();
	/// <summary>
	/// Scene holding the cropped page image, the form components and the toolbar buttons; the
	/// popups return to it.
	/// </summary>
	private const string PdfSceneName = "Pdf";

	/// <summary>
	/// Starts as the system temp path. The constructor turns it into the CreatedImages subfolder
	/// with a trailing separator, so file names are appended to it directly.
	/// </summary>
	private string TempPath = Path.GetTempPath();
	
	//DeviceFunctions
	private Driver? driver;
	/// <summary>
	/// Source of the AcroForm, the page renderings and the downloaded document; entries are written
	/// back into it before saving.
	/// </summary>
	private IClient? client;
	/// <summary>
	/// Set only by the overload of Of that builds and loads the client itself, so Dispose never
	/// disposes a client passed in by the caller.
	/// </summary>
	private bool hasOwnClient;

	private PropertiesImpl _dialogProperties = new();

	//Controller variables
	private List<Page> Pages;
	/// <summary>
	/// Pixel offset, in the display-width page image, of the top of the visible slice;
	/// AddPageandComponents subtracts it from every component's y.
	/// </summary>
	private int ScrollPosition;
	/// <summary>
	/// Zero-based index into Pages and into the client's pages; the page label shows it plus one.
	/// </summary>
	private int DisPlayedPageNo;
	private int MaxNoOfPages;
	/// <summary>
	/// Current page rendered and scaled to the display width; None until WaitForGetPageImage
	/// succeeds, and the scroll code does nothing while it is None.
	/// </summary>
	private Option<SKImage> displayedPage;
	private SDFrameWork? fw;
	/// <summary>
	/// Scene to show again when a capture popup closes; set just before the popup is built.
	/// </summary>
	private string SceneNameBeforePopUp;
	/// <summary>
	/// Name of the text field being edited. The popup gives its copy of the field the same name, so
	/// both scenes can be looked up with it.
	/// </summary>
	private string captureTextFieldName;
	private string SignatureBoxName;
	/// <summary>
	/// Type and size copied from the pressed text component, so the keyboard popup recreates a
	/// component of the same kind and size.
	/// </summary>
	private SDFWComponentType ComponentType;
	private (int width, int Height) TextCaptureSize;
	/// <summary>
	/// Holds the pad's sign-finished setting while a handwriting capture has it switched off; the
	/// capture handlers put it back.
	/// </summary>
	private bool PreviouslySetIsSignFinishedEnabled = true;
	/// <summary>
	/// A running counter while GetPageFormFields numbers the signature fields; afterwards the index
	/// of the signature field scrolled to.
	/// </summary>
	private int SignatureFieldArrayNo;
	private int MaxNoOfSignatureFields;
	/// <summary>
	/// Four slots, indexed by the numeric value of CustomButtonNo; CreateBlankScene reads indices 0
	/// to 3.
	/// </summary>
	private List<CustomButton> CustomButtons = new();
	/// <summary>
	/// When true, the Up and Down buttons step between signature fields instead of scrolling by
	/// ScrollValue.
	/// </summary>
	private bool ScrollToSignature;
	/// <summary>
	/// Set by StartDialogsignature and cleared by Create; Save then skips writing form fields
	/// because they were written when signing began.
	/// </summary>
	private bool IsSignatureMode;
	/// <summary>
	/// Kept so Dispose can remove the same delegate instance that the constructor added.
	/// </summary>
	private EventHandler<PenEventArgs>? penHandler;

	/// <summary>
	/// Raised with a null sender for checkbox changes and for buttons on the Pdf scene other than
	/// Up and Down.
	/// </summary>
	public override event EventHandler<DialogArgs> DialogEvents;

	public override Properties Properties => _dialogProperties;

	/// <summary>
	/// On a null or non-Driver argument the constructor returns early, leaving fw, driver and
	/// client null; every public method then checks these and returns false.
	/// </summary>
	internal ControllerImpl(IDriver? dvr, IClient? clt)
	{
		if (clt == null || dvr == null || _dialogProperties == null || dvr is not Driver)
		{
			logger.Error("PdfClient or Driver is null");
			return;
		}

		driver = (Driver)dvr;
		client = clt;
		fw = new SDFrameWork(driver);
		if (fw == null)
		{
			logger.Error("Simpledialog Framework Instantiation failed");
			return;
		}

		ScrollPosition = 0;
		DisPlayedPageNo = 0;
		MaxNoOfPages = 0;
		displayedPage = None;
		// One entry per slot; a slot counts as in use only while its IsEnabled is true.
		CustomButtons = new List<CustomButton> { new(), new(), new(), new() };
		TempPath = Path.GetTempPath();
		// The folder must exist before CreateButton and the page rendering write their PNG files
		// into it.
		if (!Directory.Exists(Path.Combine(TempPath, "CreatedImages")))
			Directory.CreateDirectory(Path.Combine(TempPath, "CreatedImages"));
		TempPath = Path.Combine(TempPath, "CreatedImages") + Path.DirectorySeparatorChar;
		// Every raised dialog event is also written to the debug log.
		DialogEvents += LogDialogEvent;
		// Pen input from the device is forwarded to the framework so its components receive
		// touches. Dispose unhooks it.
		driver.PenEvent += penHandler = (_, e) => fw.SetPenEvent((int)e.PenEventType, e.X, e.Y);
	}

	/// <summary>
	/// Any exception from the constructor is logged and turned into null. An early return inside
	/// the constructor still yields an instance, whose methods then return false.
	/// </summary>
	[SuppressMessage("Design", "GCop120:Catch Exceptions That Cannot Be Thrown", Justification = "LanguageExt Unit covariancy")]
	internal static ControllerImpl? Of(IDriver driver, IClient client)
	{
		try
		{
			return new ControllerImpl(driver, client);
		}
		catch (Exception ex)
		{
			logger.Error(ex);
			return null;
		}
	}

	[SuppressMessage("Design", "GCop106:Flow Exceptions To Caller", Justification = "Decided not to")]
	internal static ControllerImpl? Of(ISigning signing)
	{
		// Reuses the driver and client of an existing signing session; that client is not disposed
		// by this controller.
		return Of(signing.Driver, signing.Client);
	}

	/// <summary>
	/// Connects a default client and loads the given document into it before building the
	/// controller. Either failure is logged and gives null.
	/// </summary>
	internal static async Task<ControllerImpl?> Of(IDriver driver, byte[] document)
	{
		var client = await ClientFactory.BuildDefaultAsync().NoSync();
		if (client == null)
		{
			logger.Error("Could not connect");
			return null;
		}

		if (!await client.LoadPdfAsync(document).NoSync())
		{
			logger.Error("Could not load the document.");
			return null;
		}

		var controller = Of(driver, client);
		if (controller != null)
			controller.hasOwnClient = true;
		return controller;
	}

	//Dialog System
	public override bool MessageBox(string Heading, string Message,
		NumberOfMessageBoxButtons NoOfButtons, string ButtonStrings)
	{
		logger.Info("Showing a Message Box");
		return ShowMessageBox(Heading, Message, NoOfButtons, ButtonStrings);
	}

	/// <summary>
	/// Fails when any of the three image files is missing, when the slot is None, or when the slot
	/// is already in use. The button shows up only when CreateBlankScene next runs, in Create or
	/// StartSignature.
	/// </summary>
	public override bool AddCustomButton(string ButtonName, string ImageFile, string ImagePressedFile,
		string DisabledImage, CustomButtonNo ButtonNo)
	{
		if (!File.Exists(ImageFile) || !File.Exists(ImagePressedFile) || !File.Exists(DisabledImage))
		{
			logger.Error("one or more file does not exists");
			return false;
		}

		// None, the wrapper's answer to an unknown number, has no slot.
		if (ButtonNo == CustomButtonNo.None)
		{
			logger.Error("No such custom button");
			return false;
		}

		// A slot stays taken until DeleteCustomButton clears IsEnabled, so adding twice to one
		// number fails.
		if (CustomButtons[(int)ButtonNo].IsEnabled)
		{
			logger.Error("Button Already Exists");
			return false;
		}

		CustomButtons[(int)ButtonNo].Name = ButtonName;
		CustomButtons[(int)ButtonNo].ImageFile = ImageFile;
		CustomButtons[(int)ButtonNo].PressedFile = ImagePressedFile;
		CustomButtons[(int)ButtonNo].DisabledFile = DisabledImage;
		CustomButtons[(int)ButtonNo].IsEnabled = true;
		return true;
	}

	/// <summary>
	/// Builds the editing dialog: fields in the order of the AcroForm, default keyboards, scenes,
	/// the page image, then the components. Any failing step returns false, and the dialog is shown
	/// only when all succeed.
	/// </summary>
	public override bool Create(int StartPageNo = 1)
	{
		if (fw == null || client == null) return false;
		IsSignatureMode = false;
		ScrollToSignature = false;
		ScrollPosition = 0;
		// With the default argument true, ordinary fields are enabled unless read-only in the PDF
		// and signature fields are disabled.
		if (!GetPageFormFields()) return false;
		// Once only, however often the dialog is created: each handler would act on every event.
		fw.FrameWorkEvents -= SDialogFrameWorkEventsHandler;
		fw.FrameWorkEvents += SDialogFrameWorkEventsHandler;
		// Mode is set after the handler subscription, before keyboards and scenes are added.
		fw.SetSimpleDialogMode();
		if (!CreateDefaultKeyboards())
			return false;

		// A page count of 0 cannot get here, because GetPageFormFields has already failed when the
		// client reports no pages.
		if ((MaxNoOfPages = client.GetNumberOfPages()) < 0)
		{
			logger.Error("No of pages retuned 0");
			return false;
		}

		// StartPageNo is one-based and clamped. With 5 pages, 9 gives index 4, 0 gives index 0 and
		// 3 gives index 2.
		if (StartPageNo > MaxNoOfPages - 1)
			DisPlayedPageNo = MaxNoOfPages - 1;
		else if (StartPageNo < 1)
			DisPlayedPageNo = 0;
		else
			DisPlayedPageNo = StartPageNo - 1;

		// CreateBlankScene clears every scene first, so it must come before the page image and
		// components are added to the Pdf scene.
		if (!CreateBlankScene()) return false;

		if (!WaitForGetPageImage(DisPlayedPageNo)) return false;

		if (!AddPageandComponents()) return false;


		// The trigger option is used here and after scrolling; the popups use NoTrigger.
		if (fw.DisplayScene(PdfSceneName, DispalyOPtion.SDFW_Trigger) != Error.OK)
			return false;

		return true;
	}

	private static void LogDialogEvent(object sender, DialogArgs e)
	{
		// The message template's holes are filled from the three arguments in order.
		logger.Debug(
			"SignAPI Dialog event triggered => PageNo : {e.PageNo}, ComponentName : {e.ComponentName}, ComponentType : {e.ComponentType}",
			e.PageNo, e.ComponentName, e.ComponentType);
	}

	/// <summary>
	/// Only marks the slot free; the button stays on screen until the scenes are rebuilt by Create
	/// or StartSignature.
	/// </summary>
	public override bool DeleteCustomButton(CustomButtonNo ButtonNo)
	{
		if (ButtonNo == CustomButtonNo.None) return false;
		CustomButtons[(int)ButtonNo].IsEnabled = false;
		return true;
	}

	/// <summary>
	/// Blocks on the async helpers. Outside signature mode the entries are first written into the
	/// client; a null path then returns null without writing any file.
	/// </summary>
	public override string? Save(string? PathFileName = null)
	{
		// In signature mode the form fields were written when signing started, so only the
		// document is downloaded and written to disk.
		if (IsSignatureMode) return savepdf(PathFileName).Result;

		if (!SaveFormFields().Result) return null;
		if (PathFileName == null) return null;
		return savepdf(PathFileName).Result;
	}

	public override bool DisableFormFields()
	{
		// Blocks until every non-signature field in the client has been set read-only.
		return DisableAllNonSignatureFormFields().Result;
	}

	public override bool StartSignature(string? PathFileName = null, bool ScrollTosignature = false)
	{
		return StartDialogsignature(PathFileName, ScrollTosignature);
	}

	//Local SignAPI.Dialog Functions

	//simple dialog functions
	internal bool ShowMessageBox(string Heading, string Message, NumberOfMessageBoxButtons NoOfButtons,
		string ButtonStrings)
	{
		if (fw == null)
		{
			logger.Error("Simpledialog framework is null. Possible SignAPI Dialog not initialised");
			return false;
		}

		if (fw.ShowMessageBox(Heading, Message, (SimpledialogFrameWork.NumberOfMessageBoxButtons)NoOfButtons, ButtonStrings) != Error.OK)
		{
			logger.Error("ShowMessageBox returned error");
			return false;
		}

		return true;
	}

	/// <summary>
	/// Order matters here. The dialog's current entries are saved into the client, fields are read
	/// again with only signature fields enabled, and the ordinary fields are made read-only before
	/// the scenes are rebuilt for signing.
	/// </summary>
	internal bool StartDialogsignature(string? PathFileName = null, bool ScrollTosignature = false)
	{
		logger.Info("Starting Dialog Signature Mode ");
		if (driver != null) License.CheckAndPassTo(driver);


		if (fw == null || client == null)
		{
			logger.Error("Simpledialog framework or PdfClient is null. Possible SignAPI Dialog not initialised");
			return false;
		}

		//Save the pdf
		if (Pages != null && !SaveFormFields().Result) return false;

		// A path to an existing PDF replaces the client's document. Otherwise signing goes on with
		// the document already loaded, and the path is used for nothing else here.
		if (LoadPDFBytes(PathFileName).Result)
			logger.Info("New pdf {PathFileName} is loaded in to pdf client", Path.GetFileName(PathFileName));


		// With false, ordinary fields are built disabled and signature fields enabled unless
		// read-only in the PDF.
		if (!GetPageFormFields(false)) return false;

		// Locks the ordinary fields in the client as well, not just in the dialog model.
		if (!DisableAllNonSignatureFormFields().Result) return false;

		if (!CreateBlankScene()) return false;


		if (!fw.SetSimpleDialogMode()) return false;

		// Create may already have subscribed the handler; it is subscribed once only.
		try
		{
			fw.FrameWorkEvents -= SDialogFrameWorkEventsHandler;
			fw.FrameWorkEvents += SDialogFrameWorkEventsHandler;
		}
		catch (Exception)
		{
			//ignored
		}


		// The Wait scene stays up while the first page renders.
		if (fw.DisplayScene("Wait", DispalyOPtion.SDFW_NoTrigger) != Error.OK)
			return false;
		if (Pages == null) return false;

		IsSignatureMode = true;
		ScrollToSignature = ScrollTosignature;
		// Removes from the Pdf scene any component named in Pages, using the freshly loaded model.
		DeleteAllFormFieldsFromScene();
		DisPlayedPageNo = 0;
		ScrollPosition = 0;
		SignatureFieldArrayNo = 0;
		// Signature fields are numbered 0 to this count minus one across all pages in AcroForm
		// order, which is the range the Up and Down buttons step through.
		MaxNoOfSignatureFields = GetMaxSignatureFields();
		if ((MaxNoOfPages = client.GetNumberOfPages()) < 0)
		{
			logger.Error("No of pages retuned 0");
			return false;
		}


		// The first page is rendered before GetSignatureField, which returns at once while no page
		// image exists.
		if (!WaitForGetPageImage(DisPlayedPageNo)) return false;

		if (ScrollToSignature)
			GetSignatureField(SignatureFieldArrayNo);

		if (!AddPageandComponents()) return false;

		if (fw.DisplayScene(PdfSceneName, DispalyOPtion.SDFW_Trigger) != Error.OK)
			return false;
		return true;
	}

	/// <summary>
	/// Rows are joined with " | " and passed through getKeysize, which merges repeated adjacent
	/// keys into wider ones. The keyboard spans the full display width and a third of its height.
	/// The five built-in names are refused so they cannot be replaced.
	/// </summary>
	public override bool AddKeyboard(string KeyboardName, string Row1strings, string Row2strings, string Row3strings,
		string Row4strings)
	{
		if (fw == null || driver == null)
		{
			logger.Error("Simpledialog object or driver object is null");
			return false;
		}

		// Trimmed first, so " English " also matches a reserved name.
		KeyboardName = KeyboardName.Trim();
		if (KeyboardName == "Deutsch" || KeyboardName == "DeutschGroß" || KeyboardName == "English" ||
		    KeyboardName == "EnglishCaps" || KeyboardName == "NumericNSymbolsKeyBoard")
		{
			logger.Error("Default Keyboard name used");
			return false;
		}

		var totalstr = Row1strings + " | " + Row2strings + " | " + Row3strings + " | " + Row4strings;
		string? keypositionallocation = null;
		(keypositionallocation, totalstr) = getKeysize(totalstr);
		var (displayWidth, displayHeight) = DisplayHelper.GetDisplaySize(driver);
		if (fw.AddKeyboard(KeyboardName, (displayWidth, displayHeight / 3),
			    keypositionallocation, totalstr, (uint)SKColors.White, (uint)SKColors.Black, (uint)SKColors.Gray, "Arial",
			    24, FontStyle.Normal, (uint)SKColors.White) !=
		    Error.OK)
			return false;
		return true;
	}

	/// <summary>
	/// Built-in keyboards cannot be deleted because the popups fall back to them.
	/// </summary>
	public override bool DeleteKeyboard(string KeyboardName)
	{
		if (fw == null || driver == null)
		{
			logger.Error("Simpledialog object or driver object is null");
			return false;
		}

		KeyboardName = KeyboardName.Trim();
		if (KeyboardName == "Deutsch" || KeyboardName == "DeutschGroß" || KeyboardName == "English" ||
		    KeyboardName == "EnglishCaps" || KeyboardName == "NumericNSymbolsKeyBoard")
		{
			logger.Error("Default Keyboard name cannot be deleted");
			return false;
		}

		if (fw.DeleteElement(SDFWComponentType.SDFW_KEYBOARD, KeyboardName) != Error.OK)
			return false;
		return true;
	}

	/// <summary>
	/// Counts signature fields over every page and stores the total in MaxNoOfSignatureFields as
	/// well as returning it.
	/// </summary>
	private int GetMaxSignatureFields()
	{
		if (Pages == null) return 0;
		MaxNoOfSignatureFields = 0;
		foreach (var dialogPage in Pages)
		foreach (var entry in dialogPage.Component)
			if (entry is SignatureField)
				MaxNoOfSignatureFields++;
		return MaxNoOfSignatureFields;
	}

	/// <summary>
	/// Rebuilds Pages from the client's AcroForm, one Page per PDF page, and maps each field to a
	/// dialog component in display pixels. The argument picks which group is enabled: true enables
	/// the ordinary fields and disables signature fields, false does the reverse; a field read-only
	/// in the PDF is always disabled.
	/// </summary>
	private bool GetPageFormFields(bool SignatureFieldIsReadOnly = true)
	{
		//Get the acroform from the pdf client
		if (client == null || driver == null || Properties == null)
		{
			logger.Error("PdfClient or Driver is null");
			return false;
		}

		var AForm = client.GetAcroForm();
		if (AForm == null)
		{
			logger.Error("IAcroForm Returned null");
			return false;
		}

		// A PDF without form fields cannot be shown in this dialog, so Create and StartSignature
		// both fail for it.
		if (AForm.Fields.Count() == 0)
		{
			logger.Error("No formfields Available in the pdf");
			return false;
		}


		if (Pages == null)
			Pages = new List<Page>();
		// The list is cleared and rebuilt, so components from an earlier call never add up.
		Pages.Clear();
		for (var i = 0; i < client.GetNumberOfPages(); i++)
		{
			var NewPage = new Page();
			// PageNo is one-based, but components are added by list index using
			// Position.PageNumber, which is treated as zero-based.
			NewPage.PageNo = i + 1;
			Pages.Add(NewPage);
		}

		if (Pages.Count == 0)
		{
			logger.Error("Pages count is 0");
			return false;
		}

		//Assigning The formfields
		var PageNo = -1;
		var (displayWidth, _) = DisplayHelper.GetDisplaySizeSansBar(driver);
		var radioGroupNo = 0;
		var scaleX = 1.0;
		var scaleY = 1.0;
		var PreviousZoomX = 1.0;
		var PreviousZoomY = 1.0;
		SignatureFieldArrayNo = 0;
		foreach (var FormElement in AForm.Fields)
		{
			// Scale and zoom are recomputed whenever the page number differs from the previous
			// field's, since pages can differ in size.
			if (FormElement.Position.PageNumber != PageNo)
			{
				//Page hasnt been initilized yet create the AR and scaling
				var PreviousWidth = FormElement.Position.PageWidth; //Actual PdfPage.Width 
				var PreviousHeight = FormElement.Position.PageHeight; //Actual PdfPage.Height from PdfClient
				// scaleX and scaleY both reduce to displayWidth / pageWidth. For a
				// 612x792 page on an 800 px display, both are 1.307 and OriginalHeight is about
				// 1035.
				var aspectRatio = PreviousHeight / PreviousWidth;
				scaleX = displayWidth / PreviousWidth;
				scaleY = displayWidth * aspectRatio / PreviousHeight;

				var OriginalHeight = (int)(FormElement.Position.PageHeight * scaleY);

				//ZoomX and Y to come after applying offset
				PreviousZoomX =
					displayWidth / (double)(displayWidth - Properties.LeftMargin - Properties.RightMargin);
				// Same idea vertically. A 1035 px scaled height with 40 px top and bottom margins
				// gives 1035 / 955, about 1.084.
				PreviousZoomY = OriginalHeight /
				                (double)(OriginalHeight - Properties.TopMargin - Properties.BottomMargin);
				PageNo = FormElement.Position.PageNumber;
			}

			// A field at column 100 on a 612-wide page shown 800 px wide scales to 130.7, minus
			// the 40 px margin gives 90.7, and times 1.111 gives about 100.
			var fieldx = FormElement.Position.Column0 * scaleX;
			fieldx = (fieldx - Properties.LeftMargin) * PreviousZoomX;
			var fieldy = FormElement.Position.Row0 * scaleY;
			fieldy = (fieldy - Properties.TopMargin) * PreviousZoomY;
			ComponentBase? DialogElement = null;
			switch (FormElement)
			{
				case PdfClient.RadioButton Rb:
				{
					// One dialog RadioButton holds every choice, with one position per choice; all
					// choices of this field share one group number.
					var NoOfOptions = Rb.Choices.Count();
					radioGroupNo++;
					var DRb = new RadioButton();
					// Size comes from the field's main Position, plus 2 px in each direction as
					// for the other component kinds.
					DRb.IsEnabled = !Rb.IsReadOnly & SignatureFieldIsReadOnly;
					DRb.Name = Rb.Name;
					DRb.size = ((int)(Rb.Position.Width * scaleX * PreviousZoomX + 2),
						(int)(Rb.Position.Height * scaleY * PreviousZoomY + 2));
					DRb.Choices = Rb.Choices.ToList();
					DRb.Selection = "";
					// With no selection in the PDF the model keeps an empty string, which matches
					// no choice, so no button is drawn checked.
					if (Rb.Selection.Count() > 0) DRb.Selection = Rb.Selection.ElementAt(0);
					for (var i = 0; i < NoOfOptions; i++)
					{
						fieldx = Rb.Positions.ElementAt(i).Column0 * scaleX;
						fieldx = (fieldx - Properties.LeftMargin) * PreviousZoomX;

						fieldy = Rb.Positions.ElementAt(i).Row0 * scaleY;
						fieldy = (fieldy - Properties.TopMargin) * PreviousZoomY;

						DRb.Position.Add(((int)fieldx, (int)fieldy));
						DRb.Group = radioGroupNo;
					}

					// Radio buttons are added here and leave DialogElement null, so the shared
					// placement step below skips them.
					Pages[FormElement.Position.PageNumber].Component.Add(DRb);
					break;
				}
				case PdfClient.CheckBox Cb:
				{
					DialogElement = new CheckBox
					{
						IsChecked = Cb.IsChecked,
						IsEnabled = !Cb.IsReadOnly & SignatureFieldIsReadOnly
					};
					break;
				}
				case PdfClient.TextField Tf:
				{
					var DTf = new TextField();
					DTf.Text = Tf.Text;
					// Lengths that are not positive are stored as 0.
					if (Tf.MaxLen > 0)
						DTf.MaxNoOfChars = Tf.MaxLen;
					else
						DTf.MaxNoOfChars = 0;
					DTf.IsEnabled = !Tf.IsReadOnly & SignatureFieldIsReadOnly;
					DTf.IsMultiLine = Tf.IsMultiLine;
					DTf.FontSize = Tf.TextAppearance.FontSize;
					// The font enum value is stored by name so the framework can look the font up.
					DTf.FontName = Enum.GetName(typeof(PdfClient.Font), Tf.TextAppearance.Font);
					DTf.FontColor = ClientAdapter.GetArgb32Color(Tf.TextAppearance);
					DialogElement = DTf;
					break;
				}
				case PdfClient.SignatureField Sf:
				{
					var DSf = new SignatureField();
					// Signature fields are numbered in AcroForm order, which gives the index used
					// for scrolling between signatures.
					DSf.IsEnabled = !Sf.IsReadOnly && !SignatureFieldIsReadOnly;
					DSf.SignatureFieldNo = SignatureFieldArrayNo;
					SignatureFieldArrayNo++;
					DialogElement = DSf;
					break;
				}
				case PdfClient.ComboBox Comb:
				{
					var DComb = new ComboBox();
					// Choices are the export values and CollectionText the display texts at the
					// same index; the PDF's selection, given as export values, becomes display
					// texts for the framework.
					DComb.Choices = Comb.Choices.ToList();
					DComb.CollectionText = Comb.DisplayValues.ToList();
					DComb.IsMultiSelect = Comb.IsMultiSelect;
					if (Comb.Selection.Count() > 0)
						foreach (var data in Comb.Selection)
						{
							var selectedIndex = DComb.Choices.IndexOf(data);
							DComb.SelectedText.Add(DComb.CollectionText[selectedIndex]);
						}

					DComb.FontName = Comb.Name;
					DComb.FontSize = Comb.TextAppearance.FontSize;
					DComb.FontColor = ClientAdapter.GetArgb32Color(Comb.TextAppearance);
					DComb.IsEnabled = !Comb.IsReadOnly & SignatureFieldIsReadOnly;
					DialogElement = DComb;
					break;
				}
				case PdfClient.ListBox Lb:
				{
					// List boxes use the choices both as export values and as display texts.
					var DComb = new ListBox
					{
						Choices = Lb.Choices.ToList(),
						CollectionText = Lb.Choices.ToList(),
						IsMultiSelect = Lb.IsMultiSelect,
						SelectedText = Lb.Selection.ToList(),
						FontName = Lb.TextAppearance.Font.ToString(),
						FontSize = Lb.TextAppearance.FontSize,
						FontColor = ClientAdapter.GetArgb32Color(Lb.TextAppearance),
						IsEnabled = !Lb.IsReadOnly & SignatureFieldIsReadOnly
					};
					DialogElement = DComb;
					break;
				}
				case PdfClient.ButtonField Bf:
				{
					// The label is the field's name; position and size are set again in the shared
					// step below like every other kind.
					var DB = new Button
					{
						Name = Bf.Name,
						Text = Bf.Name
					};
					DB.Position.Item1 = (int)Bf.Position.Column0;
					DB.Position.Item2 = (int)Bf.Position.Row0;
					DB.size.Item1 = (int)Bf.Position.Width;
					DB.size.Item2 = (int)Bf.Position.Height;
					DB.IsEnabled = !Bf.IsReadOnly & SignatureFieldIsReadOnly;
					DialogElement = DB;
					break;
				}
			}

			//The control has some reference information
			if (DialogElement != null)
			{
				DialogElement.Name = FormElement.Name;
				DialogElement.Position = ((int)fieldx, (int)fieldy);
				DialogElement.size = ((int)(FormElement.Position.Width * scaleX * PreviousZoomX + 2),
					(int)(FormElement.Position.Height * scaleY * PreviousZoomY + 2));
				Pages[FormElement.Position.PageNumber].Component.Add(DialogElement);
			}
		}

		// Reset so that afterwards the field means the currently selected signature, starting at
		// the first.
		SignatureFieldArrayNo = 0;
		return true;
	}

	/// <summary>
	/// Builds the five built-in layouts. Rows are separated by "|" and keys by commas, and adjacent
	/// repeats such as "space, space, space" become one wider key. Each is deleted first so a
	/// repeated Create can add it again; the delete result is ignored, so a first run with none
	/// present goes on.
	/// </summary>
	private bool CreateDefaultKeyboards() //Use germans X)
	{
		if (fw == null || driver == null)
		{
			logger.Error("Either the driver object or the Simpledialog framework object is null");
			return false;
		}

		var (displayWidth, displayHeight) = DisplayHelper.GetDisplaySize(driver);

		var totalstr = "q,w,e,r,t,z,u,i,o,p,ü | a,s,d,f,g,h,j,k,l,ö,ä | ABC,y,x,c,v,b,n,m,BS | ?123, space, space, space, Enter";
		string? keypositionallocation = null;
		(keypositionallocation, totalstr) = getKeysize(totalstr);

		fw.DeleteElement(SDFWComponentType.SDFW_KEYBOARD, "Deutsch");
		if (fw.AddKeyboard("Deutsch", (displayWidth, displayHeight / 3),
			    keypositionallocation, totalstr, (uint)SKColors.White, (uint)SKColors.Black, (uint)SKColors.Gray, "Arial",
			    24, FontStyle.Normal, (uint)SKColors.White) !=
		    Error.OK)
			return false;

		totalstr = "Q,W,E,R,T,Z,U,I,O,P,Ü | A,S,D,F,G,H,J,K,L,Ö,Ä | abc,Y,X,C,V,B,N,M,BS | ?123, space,Enter";
		(keypositionallocation, totalstr) = getKeysize(totalstr);

		fw.DeleteElement(SDFWComponentType.SDFW_KEYBOARD, "DeutschGroß");
		if (fw.AddKeyboard("DeutschGroß", (displayWidth, displayHeight / 3), keypositionallocation, totalstr,
			    (uint)SKColors.White,
			    (uint)SKColors.Black, (uint)SKColors.Gray, "Arial", 24, FontStyle.Normal, (uint)SKColors.White) != Error.OK)
			return false;

		totalstr =
			"q,w,e,r,t,y,u,i,o,p | a,s,d,f,g,h,j,k,l | ABC,z,x,c,v,b,n,m,BS | ?123, space, Enter";
		(keypositionallocation, totalstr) = getKeysize(totalstr);

		fw.DeleteElement(SDFWComponentType.SDFW_KEYBOARD, "English");
		if (fw.AddKeyboard("English", (displayWidth, displayHeight / 3), keypositionallocation, totalstr,
			    (uint)SKColors.White,
			    (uint)SKColors.Black, (uint)SKColors.Gray, "Arial", 24, FontStyle.Normal, (uint)SKColors.White) != Error.OK)
			return false;
		totalstr = "Q,W,E,R,T,Y,U,I,O,P | A,S,D,F,G,H,J,K,L | abc,Z,X,C,V,B,N,M,BS | ?123, space,Enter";
		(keypositionallocation, totalstr) = getKeysize(totalstr);

		fw.DeleteElement(SDFWComponentType.SDFW_KEYBOARD, "EnglishCaps");
		if (fw.AddKeyboard("EnglishCaps", (displayWidth, displayHeight / 3), keypositionallocation, totalstr,
			    (uint)SKColors.White,
			    (uint)SKColors.Black, (uint)SKColors.Gray, "Arial", 24, FontStyle.Normal, (uint)SKColors.White) != Error.OK)
			return false;
		totalstr = "1,2,3,4,5,6,7,8,9,0 | -,/,:,;,(,),€,&,\\| abc,.,?,!,',$,+,-,BS|?123,@, space,=, Enter";
		(keypositionallocation, totalstr) = getKeysize(totalstr);

		fw.DeleteElement(SDFWComponentType.SDFW_KEYBOARD, "NumericNSymbolsKeyBoard");
		if (fw.AddKeyboard("NumericNSymbolsKeyBoard", (displayWidth, displayHeight / 3), keypositionallocation,
			    totalstr,
			    (uint)SKColors.White, (uint)SKColors.Black, (uint)SKColors.Gray, "Arial", 24, FontStyle.Normal,
			    (uint)SKColors.White) !=
		    Error.OK)
			return false;

		return true;
	}

	/// <summary>
	/// Turns a layout into the framework's two strings: the key texts per row, and a "*1=width"
	/// entry per key. Each row splits the display width evenly, rounded up, and the last key takes
	/// what is left so a row fills the width exactly.
	/// </summary>
	private (string? keypositionallocation, string totalstr) getKeysize(string Totalstr)
	{
		if (driver == null)
		{
			logger.Error("The driver object is null");
			return (null, null);
		}

		var (displayWidth, _) = DisplayHelper.GetDisplaySize(driver);


		string? keypositionallocation = null;
		string? totalstr = null;

		foreach (var str in Totalstr.Split('|'))
		{
			var keystrings = str.Split(',');
			var NoOfButtons = keystrings.Count();
			// An 11-key row on an 800 px display gives ceil(72.7) = 73 px per key and 800 - 10 *
			// 73 = 70 px for the last one.
			var btnWidth = (int)Math.Ceiling(displayWidth / (double)NoOfButtons);

			var widthOfLastButton = displayWidth - (NoOfButtons - 1) * btnWidth;
			var keySize = new List<int>();
			var recurring = 1;
			string? keys = null;
			var i = 0;
			// For "?123, space, space, space, Enter" on 800 px: keys are 160 px wide, the three
			// spaces merge into one entry of size 3, and sizes become 1, 3, 1.
			while (i < NoOfButtons)
			{
				if (IsnextElementSame(keystrings, i))
				{
					recurring++;
					i++;
					continue;
				}

				if (recurring > 1)
				{
					keySize.Add(recurring);
					recurring = 1;
				}
				else

					keySize.Add(1);

				// Only the last copy of a run is written, so the merged key keeps that copy's text
				// with its spacing.
				keys += keystrings[i] + ",";
				i++;
			}

			if (keys != null)
				keys = keys.Remove(keys.Length - 1);

			// Rows are joined with "|"; the text string keeps its trailing separator, while the
			// width string loses its own below.
			totalstr += keys + "|";

			string? keysizestring = null;
			// Every group but the last gets its count times the key width; the last gets the
			// remainder. The example above gives "*1=160,*1=480,*1=160".
			for (var j = 0; j < keySize.Length() - 1; ++j)
				keysizestring += "*1=" + (keySize[j] * btnWidth) + ",";

			var remainingPixel = widthOfLastButton;

			// When the last group is a merged run of k keys, it gets k - 1 full widths plus the
			// last key's width.
			if (keySize[keySize.Length() - 1] > 1)
				remainingPixel = btnWidth * (keySize[keySize.Length() - 1] - 1) +
				                 widthOfLastButton;

			keypositionallocation += keysizestring + "*1=" + remainingPixel + "|";
		}

		if (keypositionallocation == null) return (null, null);

		keypositionallocation = keypositionallocation.Remove(keypositionallocation.Length - 1);
		return (keypositionallocation, totalstr);
	}

	private bool IsnextElementSame(string[] keystrings, int i)
	{
		// Neighbours are compared trimmed, so " space" and "space" count as the same key; the last
		// index never matches.
		if (keystrings.Length > i + 1 && keystrings[i].Trim() == keystrings[i + 1].Trim()) return true;
		return false;
	}

	/// <summary>
	/// Clears every scene and builds the Wait scene and the Pdf scene's toolbar, page-number label
	/// and document icon, writing the needed button images to TempPath. The page image and form
	/// components are added afterwards by AddPageandComponents.
	/// </summary>
	private bool CreateBlankScene()
	{
		if (fw == null || driver == null || driver.DeviceProperties == null)
		{
			logger.Error("Either the driver object or the Simpledialog framework object is null");
			return false;
		}

		var (displayWidthSansBar, displayHeightSansBar) = DisplayHelper.GetDisplaySizeSansBar(driver);
		var (displayWidth, displayHeight) = DisplayHelper.GetDisplaySize(driver);


		//Create buttons only for the Signatures and create buttons for other Pdf actions on the toolbar
		var posY = 5;
		// The toolbar is the strip between the full display and the area without the bar. With 800
		// px and 720 px widths, buttons are 800 - 720 - 10 = 70 px square at x 725.
		var buttonwidth = displayWidth - displayWidthSansBar - posY * 2;
		var scrollButtonsOffset = displayHeightSansBar - (buttonwidth + posY) * 6;
		// Portrait layout: four slots from the top at y 5, 80, 155 and 230 for 70 px buttons;
		// slots 4 and 5 (Up and Down) sit at the bottom, 150 and 75 px above the end of the area.
		var buttonpositions = new[]
		{
			(displayWidthSansBar + posY, posY),
			(displayWidthSansBar + posY, posY + (buttonwidth + posY)),
			(displayWidthSansBar + posY, posY + (buttonwidth + posY) * 2),
			(displayWidthSansBar + posY, posY + (buttonwidth + posY) * 3),
			(displayWidthSansBar + posY, displayHeightSansBar - (buttonwidth + posY) * 2),
			(displayWidthSansBar + posY, displayHeightSansBar - (buttonwidth + posY))
		};

		var PagenoText = DisPlayedPageNo + 1 + "/" + MaxNoOfPages;
		var PagenoTextSize = MeasureText("Arial", 12, PagenoText);

		// Orientations with a value above Portrait put the toolbar along the bottom. The Down
		// button's right edge then ends 5 px before the end of the width without the bar.
		if ((int)driver.DeviceProperties.Status.DisplayOrientation > (int)DisplayOrientation.Portrait)
		{
			buttonwidth = displayHeight - displayHeightSansBar - 10;
			scrollButtonsOffset = displayWidthSansBar - (buttonwidth + posY) * 6;
			buttonpositions = new[]
			{
				(posY, displayHeightSansBar + posY),
				(posY + (buttonwidth + posY), displayHeightSansBar + posY),
				(posY + (buttonwidth + posY) * 2, displayHeightSansBar + posY),
				(posY + (buttonwidth + posY) * 3, displayHeightSansBar + posY),
				(scrollButtonsOffset + (buttonwidth + posY) * 4, displayHeightSansBar + posY),
				(scrollButtonsOffset + (buttonwidth + posY) * 5, displayHeightSansBar + posY)

			};
		}

		// Every rebuild starts from no scenes, so all scenes and components below are created
		// again on each call.
		fw.ClearAllScenes();
		//Wait Scene
		var ConstSizeX = 150;
		var ConstSizeY = 200;
		// The Wait scene is a 150 x 200 box centred on the display with the hourglass centred
		// inside it.
		var result = fw.AddScene("Wait", (uint)SKColors.Blue, ((displayWidth - ConstSizeX) / 2,
			(displayHeight - ConstSizeY) / 2), (ConstSizeX, ConstSizeY));
		if (result != Error.OK)
			return false;
		var HourGlassImageSize = GetImageSize(Resources.Waitpng);
		File.WriteAllBytes(TempPath + "Hourglass.png", Resources.Waitpng);
		Componentbase _;
		(result, _) = fw.AddComponent("Wait", "Hourglass",
			((ConstSizeX - HourGlassImageSize.width) / 2, (ConstSizeY - HourGlassImageSize.Height) / 2),
			(0, 0), SDFWComponentType.SDFW_IMAGE);
		if (result != Error.OK)
			return false;
		((SimpleDialogFWImage)_).ImageFile = TempPath + "Hourglass.png";

		//Save scrollbut,scrolldown,save,and sign buttons
		CreateButton(buttonwidth, buttonwidth, Resources.DownPng,
			Properties.ScrollButtonBackgroundColorArgb32,
			"Down.png");
		CreateButton(buttonwidth, buttonwidth, Resources.DownPng,
			Properties.ScrollButtonBackgroundPressedColorArgb32,
			"Downpressed.png");
		CreateButton(buttonwidth, buttonwidth, Resources.DownPng, (uint)SKColors.Gray, "Downdisabled.png");
		CreateButton(buttonwidth, buttonwidth, Resources.UpPng, Properties.ScrollButtonBackgroundColorArgb32,
			"Up.png");
		CreateButton(buttonwidth, buttonwidth, Resources.UpPng, Properties.ScrollButtonBackgroundPressedColorArgb32,
			"Uppressed.png");
		CreateButton(buttonwidth, buttonwidth, Resources.UpPng, (uint)SKColors.Gray, "Updisabled.png");
		var DocumentIconSize = GetImageSize(Resources.Documentpng);
		File.WriteAllBytes(TempPath + "DocumentIcon.png", Resources.Documentpng);
		// Portrait places the document icon and the page label under the fifth slot, centred in
		// the toolbar strip.
		var DocumentIconPosition = (displayWidthSansBar + (displayWidth - displayWidthSansBar - DocumentIconSize.width)
		                                                / 2, posY + (buttonwidth + posY) * 4);
		var PagenoPosition = ((int)(displayWidthSansBar +
		                            (displayWidth - displayWidthSansBar - PagenoTextSize.width) / 2),
			DocumentIconPosition.Item2 + DocumentIconSize.Height);
		if ((int)driver.DeviceProperties.Status.DisplayOrientation > (int)DisplayOrientation.Portrait)
		{
			DocumentIconPosition = ((buttonwidth + posY) * 4 + (scrollButtonsOffset - DocumentIconSize.width) / 2,
				displayHeightSansBar + posY * 4);
			PagenoPosition = ((int)((buttonwidth + posY) * 4 + (scrollButtonsOffset - PagenoTextSize.width) / 2f),
				DocumentIconPosition.Item2 + DocumentIconSize.Height);
		}

		result = fw.AddScene(PdfSceneName, (uint)SKColors.LightGray, (0, 0), (displayWidth, displayHeight));
		if (result != Error.OK)
			return false;


		(result, _) = fw.AddComponent(PdfSceneName, "DnButton", buttonpositions[5], (0, 0),
			SDFWComponentType.SDFW_BUTTON);
		if (result != Error.OK)
			return false;
		var DownButton = (SimpleDialogFWButton)_;
		DownButton.ImageFile = TempPath + "Down.png";
		DownButton.PressedImageFile = TempPath + "Downpressed.png";
		DownButton.DisabledImageFile = TempPath + "Downdisabled.png";

		(result, _) = fw.AddComponent(PdfSceneName, "UpButton", buttonpositions[4], (0, 0),
			SDFWComponentType.SDFW_BUTTON);
		if (result != Error.OK)
			return false;
		var UpButton = (SimpleDialogFWButton)_;
		UpButton.ImageFile = TempPath + "Up.png";
		UpButton.PressedImageFile = TempPath + "Uppressed.png";
		UpButton.DisabledImageFile = TempPath + "Updisabled.png";

		// The built-in buttons take slots from the fourth one down, and custom buttons fill the
		// slots left. Both built-ins leave slots 0 and 1, one leaves 0 to 2, none leaves 0 to 3.
		if (Properties.EnableSaveButton && Properties.EnableStartSignButton)
		{
			InBuiltbutton(Resources.SavePng, "SaveDialog", buttonwidth, buttonpositions[3]);
			InBuiltbutton(Resources.Startpng, "StartSignature", buttonwidth, buttonpositions[2]);
			if (CustomButtons[0].IsEnabled) //cusrtombutton 0
			{
				(result, _) = fw.AddComponent(PdfSceneName, CustomButtons[0].Name, buttonpositions[0],
					(buttonwidth, buttonwidth),
					SDFWComponentType.SDFW_BUTTON);
				if (result != Error.OK)
					return false;
				var bu = (SimpleDialogFWButton)_;
				bu.ImageFile = CustomButtons[0].ImageFile;
				bu.PressedImageFile = CustomButtons[0].PressedFile;
				bu.DisabledImageFile = CustomButtons[0].DisabledFile;
			}

			if (CustomButtons[1].IsEnabled) //cusrtombutton 1
			{
				(result, _) = fw.AddComponent(PdfSceneName, CustomButtons[1].Name, buttonpositions[1],
					(buttonwidth, buttonwidth),
					SDFWComponentType.SDFW_BUTTON);
				if (result != Error.OK)
					return false;
				var bu = (SimpleDialogFWButton)_;
				bu.ImageFile = CustomButtons[1].ImageFile;
				bu.PressedImageFile = CustomButtons[1].PressedFile;
				bu.DisabledImageFile = CustomButtons[1].DisabledFile;
			}
		}
		else if (Properties.EnableSaveButton && !Properties.EnableStartSignButton)
		{
			// When only one built-in button is shown, it is drawn with the document icon.
			InBuiltbutton(Resources.Documentpng, "SaveDialog", buttonwidth, buttonpositions[3]);
			if (CustomButtons[0].IsEnabled) //cusrtombutton 0
			{
				(result, _) = fw.AddComponent(PdfSceneName, CustomButtons[0].Name, buttonpositions[0],
					(buttonwidth, buttonwidth),
					SDFWComponentType.SDFW_BUTTON);
				if (result != Error.OK)
					return false;
				var bu = (SimpleDialogFWButton)_;
				bu.ImageFile = CustomButtons[0].ImageFile;
				bu.PressedImageFile = CustomButtons[0].PressedFile;
				bu.DisabledImageFile = CustomButtons[0].DisabledFile;
			}

			if (CustomButtons[1].IsEnabled) //cusrtombutton 1
			{
				(result, _) = fw.AddComponent(PdfSceneName, CustomButtons[1].Name, buttonpositions[1],
					(buttonwidth, buttonwidth),
					SDFWComponentType.SDFW_BUTTON);
				if (result != Error.OK)
					return false;
				var bu = (SimpleDialogFWButton)_;
				bu.ImageFile = CustomButtons[1].ImageFile;
				bu.PressedImageFile = CustomButtons[1].PressedFile;
				bu.DisabledImageFile = CustomButtons[1].DisabledFile;
			}

			if (CustomButtons[2].IsEnabled) //cusrtombutton 2
			{
				(result, _) = fw.AddComponent(PdfSceneName, CustomButtons[2].Name, buttonpositions[2],
					(buttonwidth, buttonwidth),
					SDFWComponentType.SDFW_BUTTON);
				if (result != Error.OK)
					return false;
				var bu = (SimpleDialogFWButton)_;
				bu.ImageFile = CustomButtons[2].ImageFile;
				bu.PressedImageFile = CustomButtons[2].PressedFile;
				bu.DisabledImageFile = CustomButtons[2].DisabledFile;
			}
		}
		else if (!Properties.EnableSaveButton && Properties.EnableStartSignButton)
		{
			InBuiltbutton(Resources.Documentpng, "StartSignature", buttonwidth, buttonpositions[3]);
			if (CustomButtons[0].IsEnabled) //cusrtombutton 0
			{
				(result, _) = fw.AddComponent(PdfSceneName, CustomButtons[0].Name, buttonpositions[0],
					(buttonwidth, buttonwidth),
					SDFWComponentType.SDFW_BUTTON);
				if (result != Error.OK)
					return false;
				var bu = (SimpleDialogFWButton)_;
				bu.ImageFile = CustomButtons[0].ImageFile;
				bu.PressedImageFile = CustomButtons[0].PressedFile;
				bu.DisabledImageFile = CustomButtons[0].DisabledFile;
			}

			if (CustomButtons[1].IsEnabled) //cusrtombutton 1
			{
				(result, _) = fw.AddComponent(PdfSceneName, CustomButtons[1].Name, buttonpositions[1],
					(buttonwidth, buttonwidth),
					SDFWComponentType.SDFW_BUTTON);
				if (result != Error.OK)
					return false;
				var bu = (SimpleDialogFWButton)_;
				bu.ImageFile = CustomButtons[1].ImageFile;
				bu.PressedImageFile = CustomButtons[1].PressedFile;
				bu.DisabledImageFile = CustomButtons[1].DisabledFile;
			}

			if (CustomButtons[2].IsEnabled) //cusrtombutton 2
			{
				(result, _) = fw.AddComponent(PdfSceneName, CustomButtons[2].Name, buttonpositions[2],
					(buttonwidth, buttonwidth),
					SDFWComponentType.SDFW_BUTTON);
				if (result != Error.OK)
					return false;
				var bu = (SimpleDialogFWButton)_;
				bu.ImageFile = CustomButtons[2].ImageFile;
				bu.PressedImageFile = CustomButtons[2].PressedFile;
				bu.DisabledImageFile = CustomButtons[2].DisabledFile;
			}
		}
		else
		{
			if (CustomButtons[0].IsEnabled) //cusrtombutton 0
			{
				(result, _) = fw.AddComponent(PdfSceneName, CustomButtons[0].Name, buttonpositions[0],
					(buttonwidth, buttonwidth),
					SDFWComponentType.SDFW_BUTTON);
				if (result != Error.OK)
					return false;
				var bu = (SimpleDialogFWButton)_;
				bu.ImageFile = CustomButtons[0].ImageFile;
				bu.PressedImageFile = CustomButtons[0].PressedFile;
				bu.DisabledImageFile = CustomButtons[0].DisabledFile;
			}

			if (CustomButtons[1].IsEnabled) //cusrtombutton 1
			{
				(result, _) = fw.AddComponent(PdfSceneName, CustomButtons[1].Name, buttonpositions[1],
					(buttonwidth, buttonwidth),
					SDFWComponentType.SDFW_BUTTON);
				if (result != Error.OK)
					return false;
				var bu = (SimpleDialogFWButton)_;
				bu.ImageFile = CustomButtons[1].ImageFile;
				bu.PressedImageFile = CustomButtons[1].PressedFile;
				bu.DisabledImageFile = CustomButtons[1].DisabledFile;
			}

			if (CustomButtons[2].IsEnabled) //cusrtombutton 2
			{
				(result, _) = fw.AddComponent(PdfSceneName, CustomButtons[2].Name, buttonpositions[2],
					(buttonwidth, buttonwidth),
					SDFWComponentType.SDFW_BUTTON);
				if (result != Error.OK)
					return false;
				var bu = (SimpleDialogFWButton)_;
				bu.ImageFile = CustomButtons[2].ImageFile;
				bu.PressedImageFile = CustomButtons[2].PressedFile;
				bu.DisabledImageFile = CustomButtons[2].DisabledFile;
			}

			if (CustomButtons[3].IsEnabled) //cusrtombutton 3
			{
				(result, _) = fw.AddComponent(PdfSceneName, CustomButtons[3].Name, buttonpositions[3],
					(buttonwidth, buttonwidth),
					SDFWComponentType.SDFW_BUTTON);
				if (result != Error.OK)
					return false;
				var bu = (SimpleDialogFWButton)_;
				bu.ImageFile = CustomButtons[3].ImageFile;
				bu.PressedImageFile = CustomButtons[3].PressedFile;
				bu.DisabledImageFile = CustomButtons[3].DisabledFile;
			}
		}


		(result, _) = fw.AddComponent(PdfSceneName, "DocumentIcon", DocumentIconPosition, (0, 0),
			SDFWComponentType.SDFW_IMAGE);
		if (result != Error.OK)
			return false;
		((SimpleDialogFWImage)_).ImageFile = TempPath + "DocumentIcon.png";

		(result, _) = fw.AddComponent(PdfSceneName, "PageNo", PagenoPosition, (0, 0),
			SDFWComponentType.SDFW_LABEL);
		if (result != Error.OK)
			return false;
		// The label shows the one-based page and the page count, such as "1/5".
		var Plabel = (SimpleDialogFWLabel)_;
		Plabel.Text = PagenoText;
		Plabel.Font.ColorArgb32 = (uint)SKColors.Red;
		return true;
	}

	/// <summary>
	/// Decodes the image only to read its size and disposes it at once; data that cannot be decoded
	/// gives (0, 0).
	/// </summary>
	private static (int width, int Height) GetImageSize(byte[] image)
	{
		var wh = Optional(SKImage.FromEncodedData(image))
			.Map(static x =>
			{
				var t = (x.Width, x.Height);
				x.Dispose();
				return t;
			});
		return wh.IfNone(static () => default);
	}

	/// <summary>
	/// Writes the three state images named after the button and adds the square button to the Pdf
	/// scene; its result is not checked by the callers.
	/// </summary>
	private bool InBuiltbutton(byte[] bmp, string ButtonName, int buttonwidth,
		(int buttonXpostion, int buttonYpostion) ButtonLocation)
	{
		if (fw == null)
		{
			logger.Error("Simpledialog framework is null");
			return false;
		}

		CreateButton(buttonwidth, buttonwidth, bmp, Properties.ScrollButtonBackgroundColorArgb32,
			ButtonName + ".png");
		CreateButton(buttonwidth, buttonwidth, bmp,
			Properties.ScrollButtonBackgroundPressedColorArgb32,
			ButtonName + "pressed.png");
		CreateButton(buttonwidth, buttonwidth, bmp, (uint)SKColors.Gray, ButtonName + "disabled.png");


		var result = Error.OK;
		SimpleDialogFWButton SaveButton;
		Componentbase _;
		(result, _) = fw.AddComponent(PdfSceneName, ButtonName, ButtonLocation, (buttonwidth, buttonwidth),
			SDFWComponentType.SDFW_BUTTON);
		if (result != Error.OK)
			return false;
		SaveButton = (SimpleDialogFWButton)_;
		SaveButton.ImageFile = TempPath + ButtonName + ".png";
		SaveButton.PressedImageFile = TempPath + ButtonName + "pressed.png";
		SaveButton.DisabledImageFile = TempPath + ButtonName + "disabled.png";
		return true;
	}

	/// <summary>
	/// Returns SkiaSharp's advance width together with the text's bounding rectangle.
	/// </summary>
	internal static (float textwidth, SKRect rect) MeasureText(SKPaint paint, string? text)
	{
		var rect = default(SKRect);
		return (paint.MeasureText(text, ref rect), rect);
	}

	/// <summary>
	/// This overload returns the bounds size, not the advance width; CreateBlankScene centres the
	/// page label with it.
	/// </summary>
	[SuppressMessage("Usage", "SUP007:Changes Of SkiaSharp Object Ownership", Justification = "Fertig")]
	private (float width, float height) MeasureText(string fontName, int fontSize, string text)
	{
		using var typeface = SKTypeface.FromFamilyName(fontName, SKFontStyle.Normal);
		using var SKfont = new SKFont(typeface, fontSize);
		using var paint = new SKPaint(SKfont);
		var size = MeasureText(paint, text).rect;
		return (size.Size.Width, size.Size.Height);
	}

	/// <summary>
	/// Draws a filled rectangle of the given ARGB colour, centres the decoded image on it and
	/// writes a PNG to TempPath under the given name. Any exception is swallowed and unit returned,
	/// so a failed write shows only later as a missing image.
	/// </summary>
	private Unit CreateButton(int width, int height, byte[] image, uint color, string savefilename)
	{
		return Try(() =>
		{
			using (var surface = SKSurface.Create(new SKImageInfo(width, height)))
			{
				var canvas = surface.Canvas;
				canvas.DrawRect(0, 0, width, height, new SKPaint { Color = (SKColor)color, Style = SKPaintStyle.Fill });

				Optional(SKImage.FromEncodedData(image)).IfSome(x =>
				{
					// Offsets are rounded up; a 48 px icon in a 70 px button starts at 11 px.
					var loc = ((int)Math.Ceiling((width - x.Width) / 2.0), (int)Math.Ceiling((height - x.Height) / 2.0));
					canvas.DrawImage(x, loc.Item1, loc.Item2);
					x.Dispose();
				});
				using var image1 = surface.Snapshot();
				using var stream = new FileStream(TempPath + savefilename,
					FileMode.OpenOrCreate);
				image1.Encode().SaveTo(stream);
			}

			return unit;
		}).ToOption().IfNone(unit);
	}

	private OptionAsync<bool> GetDisplayedPage(int page)
	{
		// Needs a driver, its display size without the bar, and a client; if any is missing the
		// result is Some(false), not None.
		return Optional(driver)
			.Bind(DriverAdapter.MayGetDisplaySizeSansBar)
			.SelectMany(
				theDisplaySizeSansBar => Optional(client),
				(theDisplaySizeSansBar, theClient) => ImplementGetDisplayedPage(theDisplaySizeSansBar, theClient, page)
			)
			.IfNone(() => Some(false).ToAsync());
	}

	/// <summary>
	/// Renders the page through the client and keeps the raw octets as originalsize.png. It then
	/// scales the page to the display width without the bar, trimming the margins, and stores the
	/// result in displayedPage as a side effect.
	/// </summary>
	private OptionAsync<bool> ImplementGetDisplayedPage((int width, int height) sansBar, IClient client, int page)
	{
		return Optional(client).MapAsync(theClient => theClient.RenderPageToOctets(page, 150))
			.Do(x => File.WriteAllBytes(TempPath + "originalsize.png", x))
			.Bind(static x => Optional(SKImage.FromEncodedData(x)).ToAsync())
			.Map(image =>
			{
				var lm = Properties.LeftMargin;
				var rm = Properties.RightMargin;
				var tm = Properties.TopMargin;
				var bm = Properties.BottomMargin;

				// A 1275 px rendering on a 720 px area gives a zoom of about 0.565, and the target
				// is 720 px wide.
				var imageZoom = sansBar.width / (float)image.Width;
				var info = new SKImageInfo((int)(image.Width * imageZoom), (int)(image.Height * imageZoom));

				using var surface = SKSurface.Create(info);
				// This rectangle is the source of the draw. Margins in display pixels are divided
				// by the zoom to get image pixels, so 40 px trims about 71 px per side, and the
				// rest is stretched over the whole target.
				var destRect = SKRect.Create(lm / imageZoom, tm / imageZoom,
					image.Width - (lm + rm) / imageZoom,
					image.Height - (tm + bm) / imageZoom);
				surface.Canvas.DrawImage(image, destRect, info.Rect);
				displayedPage = surface.FlushSnapshot();
				image.Dispose();
				return true;
			});
	}

	private bool WaitForGetPageImage(int page)
	{
		// Match turns None into false, so a missing client, an undecodable rendering or a failed
		// render all give false.
		var task = GetDisplayedPage(page).Match(identity,
			static ()
				=> false);
		// Blocks for up to 30 seconds; a timeout gives false and leaves displayedPage as it was.
		return task.Wait(TimeSpan.FromSeconds(30)) && task.Result;
	}

	/// <summary>
	/// Draws the image moved by (-left, -top) onto a width by height surface, cutting the slice
	/// that starts at that point.
	/// </summary>
	private static SKImage TranslateCrop(SKImage image, int left, int top, int width, int height)
	{
		using var surface = SKSurface.Create(new SKImageInfo(width, height));
		surface.Canvas.DrawImage(image, -left, -top);
		return surface.FlushSnapshot();
	}

	/// <summary>
	/// Writes the slice as a PNG at the given path and disposes it.
	/// </summary>
	private void TranslateCropAndSave(SKImage image, int left, int top, int width, int height, string path)
	{
		var final = TranslateCrop(image, left, top, width, height);
		using var outstream = new FileStream(path, FileMode.OpenOrCreate);
		final.Encode().SaveTo(outstream);
		final.Dispose();
	}

	/// <summary>
	/// Writes the visible slice of the page as Scene.png and adds it at the origin of the Pdf
	/// scene. It then adds each component of the current page that fits entirely inside the view,
	/// moved up by ScrollPosition. Components of other pages and those cut by the view edges are
	/// left out.
	/// </summary>
	private bool AddPageandComponents()
	{
		if (displayedPage.IsNone)
		{
			logger.Error(" No avalable Pdf Page Image");
			return false;
		}

		if (driver == null || fw == null)
		{
			logger.Error("driver or simpledialog framework is null");
			return false;
		}

		//Crop image to fit the zoom from the image
		var (sansBarWidth, sansBarHeight) = DisplayHelper.GetDisplaySizeSansBar(driver);
		// The slice is the visible area, so it never covers a toolbar below the page. A page shorter
		// than the screen leaves the rest of the slice transparent.
		var Height = sansBarHeight;
		displayedPage.Do(x =>
			TranslateCropAndSave(x, 0, ScrollPosition, sansBarWidth, Height, TempPath + "Scene.png"));

		//Local variables
		Error result;
		Componentbase _;

		//Add the Pdf Scene Image
		result = Error.OK;
		(result, _) = fw.AddComponent(PdfSceneName, "Scene", (0, 0), (0, 0), SDFWComponentType.SDFW_IMAGE);
		if (result != Error.OK)
			return false;
		((SimpleDialogFWImage)_).ImageFile = TempPath + "Scene.png";

		// Get the background color from the Image
		if (Pages == null)
			return false;
		// The page's top-left pixel becomes the background of checkboxes, radio buttons and lists;
		// if the pixels cannot be read it falls back to transparent.
		var bgcolor = displayedPage.Bind(static x => Optional(x.PeekPixels()))
			.Map(static x => x.GetPixelColor(0, 0))
			.IfNone(SKColors.Transparent);

		//Add The components
		foreach (var element in Pages[DisPlayedPageNo].Component)
			switch (element)
			{
				case RadioButton r:
				{
					if (r.Choices.Count() < 1) break;
					for (var i = 0; i < r.Choices.Count(); i++)
					{
						// Each choice is checked on its own, so some choices of a group can show
						// while others are off-screen.
						if (!IsInRange(r.Position[i].Item1,
							    r.Position[i].Item2 - ScrollPosition,
							    r.size))
							continue;
						var crnt = false;
						if (r.Selection == r.Choices[i])
							crnt = true;
						(result, _) = fw.AddComponent(PdfSceneName, r.Name + "__Rb__" + r.Choices[i],
							(r.Position[i].Item1, r.Position[i].Item2 - ScrollPosition),
							r.size, SDFWComponentType.SDFW_RADIOBUTTON);
						if (result != Error.OK)
							continue;
						var di = (SimpleDialogFWRadioButton)_;
						di.Color = Properties.RadioButtonColor;
						di.CheckedColor = Properties.RadioButtonColor;
						di.DisabledColorArgb32 = (uint)SKColors.Gray;
						di.BackgroundColorArgb32 = (uint)bgcolor;
						// Choices of one PDF field share a group number, so the framework unchecks
						// the others when one is picked.
						di.RadioButtonGroupNo = r.Group;
						di.checkedstate = crnt;
						di.Enabled = r.IsEnabled;
					}

					break;
				}
				case CheckBox c:
				{
					if (!IsInRange(c.Position.Item1,
						    c.Position.Item2 - ScrollPosition,
						    c.size))
						break;
					(result, _) = fw.AddComponent(PdfSceneName, c.Name,
						(c.Position.Item1, c.Position.Item2 - ScrollPosition),
						c.size,
						SDFWComponentType.SDFW_CHECKBOX);
					if (result != Error.OK)
						break;
					var di = (SimpleDialogFWCheckBox)_;
					di.Enabled = c.IsEnabled;
					di.Color = Properties.CheckBoxColor;
					di.CheckedColor = Properties.CheckBoxColor;
					di.BackgroundColorArgb32 = (uint)bgcolor;
					di.DisabledColorArgb32 = (uint)SKColors.Gray;
					di.checkedstate = c.IsChecked;
					break;
				}
				case TextField t:
				{
					if (!IsInRange(t.Position.Item1,
						    t.Position.Item2 - ScrollPosition,
						    t.size))
						break;
					// Multiline fields become rich text components, single-line fields plain text
					// fields; the delete and capture code picks the type the same way.
					if (t.IsMultiLine)
					{
						(result, _) = fw.AddComponent(PdfSceneName, t.Name,
							(t.Position.Item1, t.Position.Item2 - ScrollPosition),
							t.size, SDFWComponentType.SDFW_RICHTEXT);
						if (result != Error.OK)
							break;
						var dt = (SimpleDialogFWRichText)_;
						dt.BoxColor = Properties.TextFieldColor;
						dt.BackGroundColor = Properties.TextFieldColor;
						dt.MaxNoOfChars = t.MaxNoOfChars;
						dt.Font.Name = t.FontName;

						dt.Font.Size = t.FontSize;

						dt.Font.ColorArgb32 = t.FontColor;
						dt.Text = t.Text;
						dt.Enabled = t.IsEnabled;
					}
					else
					{
						(result, _) = fw.AddComponent(PdfSceneName, t.Name,
							(t.Position.Item1, t.Position.Item2 - ScrollPosition),
							t.size, SDFWComponentType.SDFW_TEXTFIELD);
						if (result != Error.OK)
							break;
						var dt = (SimpleDialogFWTextField)_;
						dt.BoxColor = Properties.TextFieldColor;
						dt.BackGroundColor = Properties.TextFieldColor;
						dt.MaxNoOfChars = t.MaxNoOfChars;
						dt.Font.Name = t.FontName;
						dt.Font.Size = t.FontSize;
						dt.Font.ColorArgb32 = t.FontColor;
						dt.Text = t.Text;
						dt.Enabled = t.IsEnabled;
					}

					// The keyboard is set on the model on every rebuild.
					t.AssociatedKeyboardName = Properties.DefaultKeyboard;
					break;
				}
				case Button b:
				{
					if (!IsInRange(b.Position.Item1,
						    b.Position.Item2 - ScrollPosition,
						    b.size))
						break;
					(result, _) = fw.AddComponent(PdfSceneName, b.Name,
						(b.Position.Item1, b.Position.Item2 - ScrollPosition),
						b.size, SDFWComponentType.SDFW_BUTTON);
					if (result != Error.OK)
						break;
					var bd = (SimpleDialogFWButton)_;
					bd.Enabled = b.IsEnabled;
					bd.Text = b.Text;
					break;
				}
				case SignatureField s:
				{
					if (!IsInRange(s.Position.Item1,
						    s.Position.Item2 - ScrollPosition,
						    s.size))
						break;
					(result, _) = fw.AddComponent(PdfSceneName, s.Name,
						(s.Position.Item1, s.Position.Item2 - ScrollPosition), s.size,
						SDFWComponentType.SDFW_BOX, false, s.IsEnabled);
					if (result != Error.OK)
						break;
					var bo = (SimpleDialogFWBox)_;
					// A box whose field already holds a captured image is shown as captured again
					// after each rebuild.
					if (s.image != None)
						bo.Bitmapcaptured = true;
					break;
				}
				case ComboBox combo:
				{
					if (!IsInRange(combo.Position.Item1,
						    combo.Position.Item2 - ScrollPosition,
						    combo.size))
						break;
					(result, _) = fw.AddComponent(PdfSceneName, combo.Name,
						(combo.Position.Item1, combo.Position.Item2 - ScrollPosition),
						combo.size,
						SDFWComponentType.SDFW_COMBOBOX);
					if (result != Error.OK)
						break;
					var scb = (SimpleDialogFWComboBox)_;
					// Display texts are handed over; SaveComboBox maps them back to export values.
					scb.TextArray = combo.CollectionText.ToList();
					scb.IsMultiSelect = combo.IsMultiSelect;
					scb.SelectedText = combo.SelectedText;
					scb.BackgroundColorArgb32 = (uint)bgcolor;
					scb.Enabled = combo.IsEnabled;
					break;
				}
				case ListBox list:
				{
					if (!IsInRange(list.Position.Item1,
						    list.Position.Item2 - ScrollPosition,
						    list.size))
						break;
					(result, _) = fw.AddComponent(PdfSceneName, list.Name,
						(list.Position.Item1, list.Position.Item2 - ScrollPosition), list.size,
						SDFWComponentType.SDFW_LIST, false, list.IsEnabled);
					if (result != Error.OK)
						break;
					var slb = (SimpleDialogFWListBox)_;
					slb.TextArray = list.CollectionText;
					slb.IsMultiSelect = list.IsMultiSelect;
					slb.SelectedText = list.SelectedText;
					slb.BackgroundColorArgb32 = (uint)bgcolor;
					slb.Enabled = list.IsEnabled;
					break;
				}
			}

		return true;
	}

	/// <summary>
	/// Cuts the slice at the current ScrollPosition from displayedPage and writes it as Scene.png;
	/// does nothing when no page is rendered.
	/// </summary>
	private void TranslateCropAndSave(int sansBarWidth, int Height)
	{
		displayedPage
			.Map(x => TranslateCrop(x, 0, ScrollPosition, sansBarWidth, Height))
			.Do(x =>
			{
				using var outstream = new FileStream(TempPath + "Scene.png", FileMode.OpenOrCreate);
				x.Encode().SaveTo(outstream);
				x.Dispose();
			});
	}

	/// <summary>
	/// True only when the component lies entirely in the area without the bar. Touching the right
	/// or bottom edge counts as out: on a 720 px width, x 700 with width 20 gives 720 and fails.
	/// </summary>
	private bool IsInRange(int x, int y, (int width, int Height) size)
	{
		if (driver == null || fw == null)
		{
			logger.Error("driver or simpledialog framework is null");
			return false;
		}

		var (sansBarWidth, sansBarHeight) = DisplayHelper.GetDisplaySizeSansBar(driver);
		if (x <= -1 || x + size.width >= sansBarWidth) return false;
		if (y <= -1) return false;
		if (y + size.Height >= sansBarHeight) return false;
		return true;
	}

	/// <summary>
	/// Builds the keyboard popup for a text field: close and handwriting buttons on the right, an
	/// orange-red frame and a copy of the field on the left, then the keyboard. The copy has the
	/// same name, type and size as the pressed field.
	/// </summary>
	private bool CreateTextCaptureScene()
	{
		if (driver == null || fw == null)
		{
			logger.Error("driver or simpledialog framework is null");
			return false;
		}

		var (displayWidth, displayHeight) = DisplayHelper.GetDisplaySize(driver);
		// The scene starts a third of the way down the display and is two thirds tall; the
		// keyboard is shown at y two thirds of the display height.
		var scenHeight = displayHeight / 3;
		// Deleted before adding so that opening the popup again does not clash with the existing
		// scene.
		var result = fw.DeleteScene("TextCapture");
		result = fw.AddScene("TextCapture", (uint)SKColors.Gray, (0, scenHeight), (displayWidth, scenHeight * 2));
		if (result != Error.OK)
			return false;

		// Both buttons are twice the icon's width and half the scene height, stacked at the right
		// edge.
		var buttonwidth = GetImageSize(Resources.CaptureHandwritingPng).width * 2;

		//Capture Handwritting
		CreateButton(buttonwidth, scenHeight / 2, Resources.CaptureHandwritingPng,
			Properties.ScrollButtonBackgroundColorArgb32,
			"CaptureHandwriting.png");
		CreateButton(buttonwidth, scenHeight / 2, Resources.CaptureHandwritingPng,
			Properties.ScrollButtonBackgroundPressedColorArgb32,
			"CaptureHandwritingPressed.png");
		CreateButton(buttonwidth, scenHeight / 2, Resources.CaptureHandwritingPng, (uint)SKColors.Gray,
			"CaptureHandwritingDisabled.png");
		//close
		CreateButton(buttonwidth, scenHeight / 2, Resources.Cancelpng, (uint)SKColors.Red, "Close.png");
		CreateButton(buttonwidth, scenHeight / 2, Resources.Cancelpng, (uint)SKColors.DarkRed, "ClosePressed.png");
		CreateButton(buttonwidth, scenHeight / 2, Resources.Cancelpng, (uint)SKColors.Gray, "CloseDisabled.png");

		//componets
		Componentbase _;
		(result, _) = fw.AddComponent("TextCapture", "TextCaptureCloseButton", (displayWidth - buttonwidth, 0),
			(0, 0), SDFWComponentType.SDFW_BUTTON);
		if (result != Error.OK)
			return false;
		var bu = (SimpleDialogFWButton)_;
		bu.ImageFile = TempPath + "Close.png";
		bu.PressedImageFile = TempPath + "ClosePressed.png";
		bu.DisabledImageFile = TempPath + "CloseDisabled.png";

		(result, _) = fw.AddComponent("TextCapture", "CaptureHandwritingButton",
			(displayWidth - buttonwidth, scenHeight / 2), (0, 0), SDFWComponentType.SDFW_BUTTON);
		if (result != Error.OK)
			return false;
		var bu1 = (SimpleDialogFWButton)_;
		bu1.ImageFile = TempPath + "CaptureHandwriting.png";
		bu1.PressedImageFile = TempPath + "CaptureHandwritingPressed.png";
		bu1.DisabledImageFile = TempPath + "CaptureHandwritingDisabled.png";

		(result, _) = fw.AddComponent("TextCapture", captureTextFieldName, (0, 0), (displayWidth - buttonwidth,
				scenHeight),
			SDFWComponentType.SDFW_RECTANGLE);
		if (result != Error.OK)
			return false;
		((SimpleDialogFWRectangle)_).ColorArgb32 = (uint)SKColors.OrangeRed;

		(result, _) = fw.AddComponent("TextCapture", captureTextFieldName, (0, 0), TextCaptureSize,
			ComponentType);
		if (result != Error.OK)
			return false;
		result = fw.DisplayScene("TextCapture", DispalyOPtion.SDFW_NoTrigger);
		if (result != Error.OK)
			return false;
		// If the configured keyboard cannot be shown, the first entry of AvailableDefaultKeyboards
		// is stored as the new default and shown instead.
		result = fw.DisplayKeyboard(Properties.DefaultKeyboard, (0, scenHeight * 2));
		if (result != Error.OK)
		{
			Properties.DefaultKeyboard = Properties.AvailableDefaultKeyboards[0];
			result = fw.DisplayKeyboard(Properties.DefaultKeyboard, (0, scenHeight * 2));
			if (result != Error.OK)
				return false;
		}

		return true;
	}

	/// <summary>
	/// Builds the handwriting popup, used both for text fields and, with true, for signatures. It
	/// is centred at 80 percent of the area without the bar, with a header, a writing box and a row
	/// of four buttons, and capture in the box starts at once.
	/// </summary>
	private bool CreateTextCaptureHandWritingScene(bool IsSignature = false)
	{
		if (driver == null || fw == null)
		{
			logger.Error("driver or simpledialog framework is null");
			return false;
		}

		//Scene
		var captureScenceName = "TextCaptureHandWriting";
		if (IsSignature)
			captureScenceName = "SignatureCapture";
		var (displayWidthSansBar, displayHeightSansBar) = DisplayHelper.GetDisplaySizeSansBar(driver);
		// An area of 720 x 1200 gives a 576 x 960 scene at (72, 120): header 96 px, box 672 px
		// from y 96, buttons 139 x 182 at y 773.
		var TextcaptureScenceHeight = displayHeightSansBar * 80 / 100;
		var TextcaptureScenceWidth = displayWidthSansBar * 80 / 100;
		// Both capture scenes are removed, so only one exists whatever kind was open before.
		var result = fw.DeleteScene("TextCaptureHandWriting");
		result = fw.DeleteScene("SignatureCapture");
		result = fw.AddScene(captureScenceName, (uint)SKColors.Gray, ((displayWidthSansBar -
				TextcaptureScenceWidth) /
			2, (displayHeightSansBar - TextcaptureScenceHeight) / 2),
			(TextcaptureScenceWidth, TextcaptureScenceHeight));
		if (result != Error.OK)
			return false;

		//Componet -Header
		Componentbase _;
		(result, _) = fw.AddComponent(captureScenceName, "Header", (0, 0),
			(TextcaptureScenceWidth, TextcaptureScenceHeight * 10 / 100), SDFWComponentType.SDFW_RECTANGLE);
		if (result != Error.OK)
			return false;
		//Componet - HandwriteArea
		(result, _) = fw.AddComponent(captureScenceName, "CaptureTextImage", (0, TextcaptureScenceHeight * 10 / 100),
			(TextcaptureScenceWidth, TextcaptureScenceHeight * 70 / 100), SDFWComponentType.SDFW_BOX);
		if (result != Error.OK)
			return false;
		var signArea = (SimpleDialogFWBox)_;
		signArea.ColorArgb32 = (uint)SKColors.Black;
		signArea.BackgroundColorArgb32 = (uint)SKColors.LightYellow;
		signArea.LineColorArgb32 = (uint)SKColors.DarkRed;
		// Only the signature box draws a line.
		if (IsSignature) signArea.IsDrawLine = true;

		//Textcapture Buttons = Keyboard,Ok,Repeat(WriteAgain),Cancel
		var buttonwidth = TextcaptureScenceWidth / 4 - 5;
		var buttonHeight = TextcaptureScenceHeight * 20 / 100 - 10;
		//KeyBoarkButton
		CreateButton(buttonwidth, buttonHeight, Resources.KeyboardPng,
			Properties.ScrollButtonBackgroundColorArgb32, "Keyboard.png");
		CreateButton(buttonwidth, buttonHeight, Resources.KeyboardPng,
			Properties.ScrollButtonBackgroundPressedColorArgb32,
			"KeyboardPressed.png");
		CreateButton(buttonwidth, buttonHeight, Resources.KeyboardPng, (uint)SKColors.Gray,
			"KeyboardDisabled.png");
		//OkButton
		CreateButton(buttonwidth, buttonHeight, Resources.Okpng, (uint)SKColors.Green, "Ok.png");
		CreateButton(buttonwidth, buttonHeight, Resources.Okpng, (uint)SKColors.DarkGreen,
			"OkPressed.png");
		CreateButton(buttonwidth, buttonHeight, Resources.Okpng, (uint)SKColors.Gray, "OkDisabled.png");
		//repeat button
		CreateButton(buttonwidth, buttonHeight, Resources.Repeatpng, (uint)SKColors.Yellow, "Repeat.png");
		CreateButton(buttonwidth, buttonHeight, Resources.Repeatpng, (uint)SKColors.Orange, "RepeatPressed.png");
		CreateButton(buttonwidth, buttonHeight, Resources.Repeatpng, (uint)SKColors.Gray,
			"RepeatDisabled.png");
		//cancel button
		CreateButton(buttonwidth, buttonHeight, Resources.Cancelpng, (uint)SKColors.Red, "Cancel.png");
		CreateButton(buttonwidth, buttonHeight, Resources.Cancelpng, (uint)SKColors.DarkRed,
			"CancelPressed.png");
		CreateButton(buttonwidth, buttonHeight, Resources.Cancelpng, (uint)SKColors.Gray, "CancelDisabled.png");

		//Buttons
		(result, _) = fw.AddComponent(captureScenceName, "CaptureKeyBoardButton",
			(5, TextcaptureScenceHeight - buttonHeight - 5), (0, 0),
			SDFWComponentType.SDFW_BUTTON, false, !IsSignature);
		if (result != Error.OK)
			return false;
		var captureKeyBoardButton = (SimpleDialogFWButton)_;
		captureKeyBoardButton.ImageFile = TempPath + "Keyboard.png";
		captureKeyBoardButton.PressedImageFile = TempPath + "KeyboardPressed.png";
		captureKeyBoardButton.DisabledImageFile = TempPath + "KeyboardDisabled.png";

		(result, _) = fw.AddComponent(captureScenceName, "TextCaptureOkButton",
			(5 + buttonwidth + 5, TextcaptureScenceHeight - buttonHeight - 5), (0, 0),
			SDFWComponentType.SDFW_BUTTON);
		if (result != Error.OK)
			return false;
		var captureoKbutton = (SimpleDialogFWButton)_;
		captureoKbutton.ImageFile = TempPath + "Ok.png";
		captureoKbutton.PressedImageFile = TempPath + "OkPressed.png";
		captureoKbutton.DisabledImageFile = TempPath + "OkDisabled.png";

		(result, _) = fw.AddComponent(captureScenceName, "TextCaptureRepeatButton",
			((5 + buttonwidth) * 2 + 5, TextcaptureScenceHeight - buttonHeight - 5), (0, 0),
			SDFWComponentType.SDFW_BUTTON);
		if (result != Error.OK)
			return false;
		var captureRepeatButton = (SimpleDialogFWButton)_;
		captureRepeatButton.ImageFile = TempPath + "Repeat.png";
		captureRepeatButton.PressedImageFile = TempPath + "RepeatPressed.png";
		captureRepeatButton.DisabledImageFile = TempPath + "RepeatDisabled.png";

		(result, _) = fw.AddComponent(captureScenceName, "TextCaptureCancelButton",
			((5 + buttonwidth) * 3 + 5, TextcaptureScenceHeight - buttonHeight - 5), (0, 0),
			SDFWComponentType.SDFW_BUTTON);
		if (result != Error.OK)
			return false;
		var captureCancelButton = (SimpleDialogFWButton)_;
		captureCancelButton.ImageFile = TempPath + "Cancel.png";
		captureCancelButton.PressedImageFile = TempPath + "CancelPressed.png";
		captureCancelButton.DisabledImageFile = TempPath + "CancelDisabled.png";

		//Display scene
		result = fw.DisplayScene(captureScenceName, DispalyOPtion.SDFW_NoTrigger);
		if (result != Error.OK)
			return false;

		// The pad's sign-finished setting is off while writing in the popup; the button handlers
		// restore it.
		PreviouslySetIsSignFinishedEnabled = driver.IsSignFinishedEnabled;
		driver.IsSignFinishedEnabled = false;
		fw.StartSignatureInBox(captureScenceName, "CaptureTextImage");
		return true;
	}

	/// <summary>
	/// Dispatches on scene name first: the text capture popups go to HandleTextCapturing and the
	/// signature popup to HandleSignatureCapture. Everything else comes from the Pdf scene and is
	/// handled by component type. Model lookups use the displayed page, so only its components can
	/// be found.
	/// </summary>
	private async void SDialogFrameWorkEventsHandler(object? sender, SDFWargs e)
	{
		if (Pages == null || fw == null) return;
		// The args carry the zero-based page index, not the one-based number shown in the label.
		var dialogArgs = new DialogArgs(e.SceneName, e.ComponentName, (ComponentType)e.Component, DisPlayedPageNo);
		if (e.SceneName == "TextCapture" || e.SceneName == "TextCaptureHandWriting")
		{
			//Either the textcapture via handwriting or textcapture via keyboard
			HandleTextCapturing(sender, e);
			return;
		}

		if (e.SceneName == "SignatureCapture")
		{
			await HandleSignatureCapture(sender, e).NoSync();
			return;
		}

		switch (e.Component)
		{
			case SDFWComponentType.SDFW_BUTTON:
			{
				if (e.ComponentName == "DnButton" || e.ComponentName == "UpButton")
					ScrollScene(e);
				else
					DialogEvents?.Invoke(null, dialogArgs);
				break;
			}
			case SDFWComponentType.SDFW_CHECKBOX:
			{
				var cb = Pages[DisPlayedPageNo].Component.Find(entry => entry.Name == e.ComponentName);
				if (cb == null) break;
				((CheckBox)cb).IsChecked = e.Clicked_CheckedState;
				DialogEvents?.Invoke(null, dialogArgs);
				break;
			}
			case SDFWComponentType.SDFW_RADIOBUTTON:
			{
				// The composite name from AddPageandComponents gives the field name in part 0 and
				// the picked choice in part 1.
				var RbName = e.ComponentName.Split(new[] { "__Rb__" }, StringSplitOptions.None);
				var Rb = Pages[DisPlayedPageNo].Component.Find(entry => entry.Name == RbName[0]);
				if (Rb == null) break;
				((RadioButton)Rb).Selection = RbName[1];

				break;
			}
			case SDFWComponentType.SDFW_TEXTFIELD:
			case SDFWComponentType.SDFW_RICHTEXT:
			{
				// Everything the popup needs is kept in fields because the popup raises its own
				// events later through this handler.
				SceneNameBeforePopUp = fw.GetCurrentActiveScene().Name;
				captureTextFieldName = dialogArgs.ComponentName;
				ComponentType = e.Component;
				// The sender is the framework component itself; its size sets the size of the copy
				// in the keyboard popup.
				TextCaptureSize = ((Componentbase)sender!).SizeTup;
				StartTextCapture();
				break;
			}
			case SDFWComponentType.SDFW_BOX:
			{
				// Only boxes on the Pdf scene are signature fields; the popup's own writing box is
				// also a box.
				if (e.SceneName == PdfSceneName)
				{
					SceneNameBeforePopUp = fw.GetCurrentActiveScene().Name;
					SignatureBoxName = e.ComponentName;
					CreateTextCaptureHandWritingScene(true);
				}

				break;
			}
			case SDFWComponentType.SDFW_COMBOBOX:
			{
				var combobox = (SimpleDialogFWComboBox)sender!;
				var field = Pages[DisPlayedPageNo].Component.Find(entry => entry.Name == e.ComponentName);
				if (field == null) break;
				((ComboBox)field).SelectedText = combobox.SelectedText;
				break;
			}
			case SDFWComponentType.SDFW_LIST:
			{
				var listbox = (SimpleDialogFWListBox)sender!;
				var field = Pages[DisPlayedPageNo].Component.Find(entry => entry.Name == e.ComponentName);
				if (field == null) break;
				((ListBox)field).SelectedText = listbox.SelectedText;
				break;
			}
		}
	}

	/// <summary>
	/// Reacts only to buttons. Capture is stopped and the sign-finished setting restored before any
	/// button acts. Repeat rebuilds the popup, which restarts capture; Ok finishes signing; Cancel
	/// returns to the previous scene.
	/// </summary>
	private async Task HandleSignatureCapture(object? sender, SDFWargs e)
	{
		if (e.Component != SDFWComponentType.SDFW_BUTTON) return;
		driver?.StopSignatureCapture();
		// The capture is over: the pad's sign-finished setting is as it was before.
		if (driver != null) driver.IsSignFinishedEnabled = PreviouslySetIsSignFinishedEnabled;
		if (e.ComponentName == "TextCaptureRepeatButton")
		{
			logger.Info("Started Signature Capture via Handwriting");
			CreateTextCaptureHandWritingScene(true);
		}
		else if (e.ComponentName == "TextCaptureOkButton")
		{
			await FinishSignatureCapture().NoSync();
			logger.Info("SignatureCaptureOkButton pressed saving Signature ");
		}
		else if (e.ComponentName == "TextCaptureCancelButton")
		{
			logger.Info("SignatureCaptureCancelButton pressed cancelling Signature capture");
			ClosePopUp();
		}
	}

	/// <summary>
	/// Handles the buttons of both text popups and the keys of the virtual keyboard. Close and
	/// Enter copy the edited text into the model and the Pdf scene, delete both popup scenes and
	/// return to the page.
	/// </summary>
	private void HandleTextCapturing(object? sender, SDFWargs e)
	{
		if (Pages == null || driver == null || fw == null) return;
		switch (e.Component)
		{
			case SDFWComponentType.SDFW_BUTTON:
			{
				// Every button of the handwriting popup ends its capture.
				if (e.SceneName == "TextCaptureHandWriting")
					driver.IsSignFinishedEnabled = PreviouslySetIsSignFinishedEnabled;
				if (e.ComponentName == "TextCaptureCloseButton")
				{
					var FormField = Pages[DisPlayedPageNo].Component.Find(entry => entry.Name == captureTextFieldName);
					if (FormField == null) return;
					var DfText = (TextField)FormField;
					if (DfText.IsMultiLine)
					{
						// The text is read from the popup's copy of the field, stored in the model
						// for saving, then shown in the page's own component.
						DfText.Text = fw.GetScene(e.SceneName).getRichText(DfText.Name!).Text;
						fw.GetScene(PdfSceneName).getRichText(DfText.Name!).Text = DfText.Text;
					}
					else
					{
						DfText.Text = fw.GetScene(e.SceneName).getTextField(DfText.Name!).Text;
						fw.GetScene(PdfSceneName).getTextField(DfText.Name!).Text = DfText.Text;
					}

					fw.DeleteScene("TextCapture");
					fw.DeleteScene("TextCaptureHandWriting");
					ClosePopUp();
				}
				else if (e.ComponentName == "CaptureHandwritingButton" || e.ComponentName == "TextCaptureRepeatButton")
				{
					driver.StopSignatureCapture();
					logger.Info("Started TextCpature via Handwriting");
					// Handwriting is forced only for this one StartTextCapture call, after which
					// the user's default mode is restored.
					var previousTextCapturemode = Properties.DefaultTextCapture;
					Properties.DefaultTextCapture = TextCapture.Handwriting;
					// Closing first brings back the page; Repeat instead rebuilds the handwriting
					// popup directly, since that deletes and recreates the scene.
					if (e.ComponentName == "CaptureHandwritingButton")
						ClosePopUp();
					StartTextCapture();
					Properties.DefaultTextCapture = previousTextCapturemode;
				}
				else if (e.ComponentName == "CaptureKeyBoardButton")
				{
					driver.StopSignatureCapture();
					logger.Info("Started TextCpature via Keyboard");
					var previousTextCapturemode = Properties.DefaultTextCapture;
					Properties.DefaultTextCapture = TextCapture.Keyboard;
					ClosePopUp();
					StartTextCapture();
					Properties.DefaultTextCapture = previousTextCapturemode;
				}
				else if (e.ComponentName == "TextCaptureOkButton")
				{
					HandwritingCaptureFinish();
					logger.Info("TextCaptureOkButton pressed saving Handwritten text");
				}
				else if (e.ComponentName == "TextCaptureCancelButton")
				{
					driver.StopSignatureCapture();
					logger.Info("TextCaptureCancelButton pressed cancelling Handwritting text capture");
					ClosePopUp();
				}

				break;
			}
			case SDFWComponentType.SDFW_KEYBOARD:
			{
				var keyboard = fw.GetCurrentActiveKeyBoard();
				// The field is looked up as a text field first and as rich text if none is found.
				var FormField = fw.GetScene(e.SceneName).getTextField(captureTextFieldName)
				                ??
				                (Componentbase)fw.GetScene(e.SceneName).getRichText(captureTextFieldName);
				var b = false;
				// "?123", "ABC" and "abc" switch layouts at the same location. A layout that
				// cannot be shown is replaced by an entry of AvailableDefaultKeyboards, which
				// becomes the stored default.
				if (e.KeyText == "?123")
				{
					if (fw.DisplayKeyboard(Properties.DefaultSymbolsAndNumbersKeyBoard, keyboard.Location) !=
					    Error.OK)
					{
						Properties.DefaultSymbolsAndNumbersKeyBoard = Properties.AvailableDefaultKeyboards[4];
						fw.DisplayKeyboard(Properties.DefaultSymbolsAndNumbersKeyBoard, keyboard.Location);
					}
				}
				else if (e.KeyText == "ABC")
				{
					if (fw.DisplayKeyboard(Properties.DefaultCapsKeyBoard, keyboard.Location) != Error.OK)
					{
						Properties.DefaultCapsKeyBoard = Properties.AvailableDefaultKeyboards[1];
						fw.DisplayKeyboard(Properties.DefaultCapsKeyBoard, keyboard.Location);
					}
				}
				else if (e.KeyText == "abc")
				{
					if (fw.DisplayKeyboard(Properties.DefaultKeyboard, keyboard.Location) != Error.OK)
					{
						Properties.DefaultKeyboard = Properties.AvailableDefaultKeyboards[0];
						fw.DisplayKeyboard(Properties.DefaultKeyboard, keyboard.Location);
					}
				}
				else if (e.KeyText == "BS")
				{
					if (FormField is SimpleDialogFWRichText)
						b = fw.DeleteRichTextchar(e.SceneName, captureTextFieldName);
					else
						b = fw.DeleteTextFieldchar(e.SceneName, captureTextFieldName);
				}
				else if (e.KeyText.ToLower() == "enter")
				{
					var FormField1 =
						Pages[DisPlayedPageNo].Component.Find(entry => entry.Name == captureTextFieldName);
					if (FormField1 == null) return;
					var DTextCapture = (TextField)FormField1;
					// In a multiline field Enter adds a newline and then still closes the popup
					// like the other branch.
					if (DTextCapture.IsMultiLine)
					{
						fw.GetScene(e.SceneName).getRichText(DTextCapture.Name).Text += "\n";
						DTextCapture.Text = fw.GetScene(e.SceneName).getRichText(DTextCapture.Name).Text;
						fw.GetScene(PdfSceneName).getRichText(DTextCapture.Name).Text = DTextCapture.Text;
					}
					else
					{
						DTextCapture.Text = fw.GetScene(e.SceneName).getTextField(DTextCapture.Name).Text;
						fw.GetScene(PdfSceneName).getTextField(DTextCapture.Name).Text = DTextCapture.Text;
					}

					fw.DeleteScene("TextCapture");
					fw.DeleteScene("TextCaptureHandWriting");
					ClosePopUp();
				}
				else
				{
					if (FormField is SimpleDialogFWRichText)
						b = fw.AppendRichTextchar(e.SceneName, captureTextFieldName, e.KeyText);
					else
						b = fw.AppendTextFieldchar(e.SceneName, captureTextFieldName, e.KeyText);
					// The append methods return false when the character was not added, so the
					// message reports the reached limit.
					if (!b)
						fw.ShowMessageBox("Warning", "Maximum characters Reached",
							SimpledialogFrameWork.NumberOfMessageBoxButtons.SDFW_OK, "Ok");
				}

				break;
			}
		}
	}

	/// <summary>
	/// Takes the handwriting as an image sized to the field and marks the model field as an image,
	/// so SaveTextField draws it instead of setting text.
	/// </summary>
	private void HandwritingCaptureFinish()
	{
		if (driver == null || Pages == null || fw == null) return;
		driver.StopSignatureCapture();
		var FormField = Pages[DisPlayedPageNo].Component.Find(entry => entry.Name == captureTextFieldName);
		if (FormField == null) return;
		var DialogTf = (TextField)FormField;
		DriverAdapter.GetSignatureImage(driver, DialogTf.size.Item1, DialogTf.size.Item2)
			.IfSome(x =>
			{
				DialogTf.image = x;
				DialogTf.IsImage = true;
				// Only single-line fields can show the image on the page; for rich text fields the
				// image stays in the model and an error is logged.
				Optional(fw.GetScene(PdfSceneName)?.getTextField(captureTextFieldName)).Match(textField =>
					{
						textField.IsImg = true;
						textField.EncodedImage = x;
					},
					() =>
					{
						logger.Error(
							"Drawing images onto multiline text fields is not yet supported. Consider using the virtual keyboard.");
					});
			});
		ClosePopUp();
	}

	[SuppressMessage("Ausnahmebehandlung", "UECA0001:Non-capturing continuation used when awaiting", Justification = "Decided not to")]
	private async Task FinishSignatureCapture()
	{
		if (driver == null || Pages == null || fw == null || client == null) return;
		driver.StopSignatureCapture();
		var EntrySign = Pages[DisPlayedPageNo].Component.Find(entry => entry.Name == SignatureBoxName);
		if (EntrySign == null) return;
		var DialogSf = (SignatureField)EntrySign;
		DriverAdapter.GetSignatureImage(driver, DialogSf.size.Item1, DialogSf.size.Item2)
			.IfSome(x => { DialogSf.image = x; });

		fw.GetScene(PdfSceneName).getBox(SignatureBoxName).Bitmapcaptured = true;

		ClosePopUp();

		if (DialogSf.Name == null) return;
		if (await FinishDialogSignature(DialogSf.Name).NoSync())
			logger.Info("Finished capturing signature");
		else
		{
			logger.Error("Error capturing signature");
			return;
		}

		fw.DisplayScene(PdfSceneName, DispalyOPtion.SDFW_NoTrigger);
	}

	private Option<SKImage> ResizeToCorrectRatio(SKImage image, SKSizeI size)
	{
		var (width, Height) = CorrectRatio(image.Info.Size, size);

		return image.Resize(width, Height);
	}

	/// <summary>
	/// Fits an image's ratio into a size. A 400 x 100 image in 200 x 80 gives 200 x 50; a 100 x 200
	/// image in 200 x 80 is capped by height and gives 40 x 80.
	/// </summary>
	private static (int width, int Height) CorrectRatio(SKSizeI imageSize, SKSizeI size)
	{
		var aspectRatio = imageSize.Height / (double)imageSize.Width;
		var rw = (int)(size.Width * aspectRatio);
		var rhc = size.Width;
		if (rw > size.Height)
		{
			rw = size.Height;
			rhc = (int)(size.Height / aspectRatio);
		}

		// The first element is the width and the second the height.
		return (rhc, rw);
	}

	/// <summary>
	/// A Right value passes through; a Left has its message logged and becomes false.
	/// </summary>
	private static bool LogReturn(Either<Fail, bool> result)
	{
		return result.Match
		(
			x => x,
			fail =>
			{
				logger.Error(fail.Message);
				return false;
			}
		);
	}

	private async Task<bool> FinishDialogSignature(string signFieldName)
	{
		if (driver == null || client == null) return false;
		// The PDF field is fetched again by name from a fresh AcroForm before signing.
		var signatureField = await RetrieveSignatureField(signFieldName).NoSync();
		return LogReturn(await Signing.EitherFinishSigning(driver, client, signatureField).NoSync());
	}

	[SuppressMessage(
		"Warnings", "SUP010:Marks asynchronous method's return-object initialized with null as maybe-null",
		Justification = "Decided not to")]
	private async Task<PdfClient.SignatureField?> RetrieveSignatureField(string signFieldName)
	{
		if (client == null) return null;
		var acroForm = await client.GetAcroFormAsync().NoSync();

		if (acroForm?.Fields == null)
		{
			logger.Error("Retrieving the AcroForm failed.");
			return null;
		}

		// The name match is an exact, case-sensitive string comparison; the first signature field
		// so named is returned, or null.
		return acroForm.Fields
			.Where(static field => field is PdfClient.SignatureField)
			.Where(field => field.Name.Equals(signFieldName))
			.Cast<PdfClient.SignatureField>()
			.FirstOrDefault();
	}

	private void ClosePopUp()
	{
		// Shown with the trigger, like the Pdf scene after a rebuild.
		fw?.DisplayScene(SceneNameBeforePopUp, DispalyOPtion.SDFW_Trigger);
	}

	private void StartTextCapture()
	{
		// The default capture mode picks the keyboard popup or the handwriting popup.
		if (Properties.DefaultTextCapture == TextCapture.Keyboard)
			CreateTextCaptureScene();
		else
			CreateTextCaptureHandWritingScene();
	}

	/// <summary>
	/// Runs only when fw, driver and a page image exist. In signature-scroll mode it steps between
	/// signatures instead. Otherwise the view moves by ScrollValue within a page and turns to the
	/// next or previous page at either end, then the label, components and scene are rebuilt.
	/// </summary>
	private void ScrollScene(SDFWargs e)
	{
		Optional(fw)
			.SelectMany(
				theFw => Optional(driver),
				(theFw, theDriver) => new { theFw, theDriver }
			)
			.SelectMany(a => displayedPage, (a, thePage) =>
			{
				if (ScrollToSignature)
				{
					ScrollToNextSignature(e);
					return unit;
				}

				var (fw, d) = (a.theFw, a.theDriver);
				fw.DisplayScene("Wait", DispalyOPtion.SDFW_NoTrigger);
				var (_, sansBarHeight) = DisplayHelper.GetDisplaySizeSansBar(d);
				// Components are removed before the slice changes, since each rebuild adds them
				// again at new positions.
				DeleteAllFormFieldsFromScene();

				if (e.ComponentName == "DnButton")
				{
					// Page height 1600, view 1200, ScrollValue 300: positions go 0, 300, then 600
					// clamped to 400; at 400 the next Down turns to the next page at 0.
					if (ScrollPosition + sansBarHeight < thePage.Height)
					{
						ScrollPosition = ScrollPosition + Properties.ScrollValue;
						if (ScrollPosition + sansBarHeight > thePage.Height)
							ScrollPosition = thePage.Height - sansBarHeight;
					}
					else if (DisPlayedPageNo < MaxNoOfPages - 1)
					{
						DisPlayedPageNo = DisPlayedPageNo + 1;
						ScrollPosition = 0;
						WaitForGetPageImage(DisPlayedPageNo);
					}

					// Down is disabled on the last page once the slice reaches thePage's bottom;
					// Up is always re-enabled after Down.
					if (DisPlayedPageNo >= MaxNoOfPages - 1 && ScrollPosition + sansBarHeight >=
					    thePage.Height)
						fw.GetScene(PdfSceneName).getButton("DnButton").Enabled = false;
					fw.GetScene(PdfSceneName).getButton("UpButton").Enabled = true;
				}
				else
				{
					if (ScrollPosition > 0)
					{
						ScrollPosition = ScrollPosition - Properties.ScrollValue;
						if (ScrollPosition < 0)
							ScrollPosition = 0;
					}
					else if (DisPlayedPageNo > 0)
					{
						DisPlayedPageNo = DisPlayedPageNo - 1;
						WaitForGetPageImage(DisPlayedPageNo);
						// ScrollPosition becomes thePage's height minus the view height, or 0 when
						// thePage fits in the view.
						if (thePage.Height > sansBarHeight)
							ScrollPosition = thePage.Height - sansBarHeight;
						else
							ScrollPosition = 0;
					}

					if (DisPlayedPageNo == 0 && ScrollPosition == 0)
						fw.GetScene(PdfSceneName).getButton("UpButton").Enabled = false;
					fw.GetScene(PdfSceneName).getButton("DnButton").Enabled = true;
				}

				fw.GetScene(PdfSceneName).getLabel("PageNo").Text =
					(DisPlayedPageNo + 1) + "/" + MaxNoOfPages;
				AddPageandComponents();
				fw.DisplayScene(PdfSceneName, DispalyOPtion.SDFW_Trigger);
				return unit;
			});
	}

	/// <summary>
	/// Moves SignatureFieldArrayNo within 0 to MaxNoOfSignatureFields - 1 and brings that field
	/// into view. Pressing Down on the last field, or Up on the first, only disables that button.
	/// </summary>
	private void ScrollToNextSignature(SDFWargs e)
	{
		if (fw == null) return;
		fw.DisplayScene("Wait", DispalyOPtion.SDFW_NoTrigger);
		DeleteAllFormFieldsFromScene();

		if (e.ComponentName == "DnButton")
		{
			fw.GetScene(PdfSceneName).getButton("UpButton").Enabled = true;
			if (SignatureFieldArrayNo < MaxNoOfSignatureFields - 1)
			{
				SignatureFieldArrayNo = SignatureFieldArrayNo + 1;
				GetSignatureField(SignatureFieldArrayNo);
			}
			else
			{
				fw.GetScene(PdfSceneName).getButton("DnButton").Enabled = false;
			}
		}
		else
		{
			fw.GetScene(PdfSceneName).getButton("DnButton").Enabled = true;
			if (SignatureFieldArrayNo > 0)
			{
				SignatureFieldArrayNo = SignatureFieldArrayNo - 1;
				GetSignatureField(SignatureFieldArrayNo);
			}

			else
			{
				fw.GetScene(PdfSceneName).getButton("UpButton").Enabled = false;
			}
		}

		fw.GetScene(PdfSceneName).getLabel("PageNo").Text =
			(DisPlayedPageNo + 1) + "/" + MaxNoOfPages;

		AddPageandComponents();
		fw.DisplayScene(PdfSceneName, DispalyOPtion.SDFW_Trigger);
	}

	/// <summary>
	/// Finds the signature field with the given number, switches to its page and renders it if
	/// needed, then sets ScrollPosition. Returns at once while no page image exists.
	/// </summary>
	private SignatureField? GetSignatureField(int SignatureFieldArrayNo)
	{
		SignatureField? DSf = null;
		if (Pages == null || driver == null || displayedPage.IsNone) return null;
		for (var PageNo = 0; PageNo < MaxNoOfPages; PageNo++)
		{
			foreach (var entry in Pages[PageNo].Component)
				if (entry is SignatureField field && field.SignatureFieldNo == SignatureFieldArrayNo)
				{
					//Set the display page no so that the correct page is displayed
					if (DisPlayedPageNo != PageNo)
					{
						DisPlayedPageNo = PageNo;
						WaitForGetPageImage(DisPlayedPageNo);
					}

					DSf = field;
					// Setting the page index to the count ends the outer loop once a match is
					// found.
					PageNo = MaxNoOfPages;
					break;
				}
		}

		if (DSf != null)
		{
			var (_, sansBarHeight) = DisplayHelper.GetDisplaySizeSansBar(driver);
			//Signature component found Now display the signature component
			//Set some offeset so that the signature field is not exactly at the bottom
			ScrollPosition = displayedPage.Map(x =>
			{
				// Field at y 1500 on a 1600 px page with a 1200 px view: 1500 - 150 = 1350, and
				// since 1600 < 2550 the position becomes 400.
				var temp = Math.Max(0, DSf.Position.Item2 - 150);
				if (x.Height < temp + sansBarHeight)
					temp = x.Height - sansBarHeight;
				return temp;
			}).IfNone(0);
		}

		return null;
	}

	/// <summary>
	/// Removes the page image and every component named in Pages from the Pdf scene, for all pages;
	/// names absent from the scene are simply not found.
	/// </summary>
	private void DeleteAllFormFieldsFromScene()
	{
		if (fw == null || Pages == null) return;
		fw.DeleteElement(SDFWComponentType.SDFW_IMAGE, PdfSceneName, "Scene");
		foreach (var Page in Pages)
		foreach (var FormField in Page.Component)
			switch (FormField)
			{
				case RadioButton radionbut:
				{
					var comptype = SDFWComponentType.SDFW_RADIOBUTTON;
					for (var i = 0; i < radionbut.Choices.Count(); ++i)
						fw.DeleteElement(comptype, PdfSceneName,
							radionbut.Name + "__Rb__" + radionbut.Choices[i]);
					break;
				}
				default:
				{
					// Radio button is only a starting value; every other kind listed sets its own
					// type.
					var comptype = SDFWComponentType.SDFW_RADIOBUTTON;
					switch (FormField)
					{
						case CheckBox:
							comptype = SDFWComponentType.SDFW_CHECKBOX;
							break;
						case TextField txt:
							if (txt.IsMultiLine)
								comptype = SDFWComponentType.SDFW_RICHTEXT;
							else
								comptype = SDFWComponentType.SDFW_TEXTFIELD;
							break;
						case SignatureField:
							comptype = SDFWComponentType.SDFW_BOX;
							break;
						case Button:
							comptype = SDFWComponentType.SDFW_BUTTON;
							break;
						case ComboBox:
							comptype = SDFWComponentType.SDFW_COMBOBOX;
							break;
						case ListBox:
							comptype = SDFWComponentType.SDFW_LIST;
							break;
					}

					fw.DeleteElement(comptype, PdfSceneName, FormField.Name);
					break;
				}
			}
	}

	/// <summary>
	/// This writes the dialog model back into the client's form fields and waits for every write. A
	/// faulted or cancelled write is logged and makes the result false. Signature and button fields
	/// are not written.
	/// </summary>
	private async Task<bool> SaveFormFields()
	{
		if (client == null)
		{
			logger.Error("PDF client is missing.");
			return false;
		}

		if (Pages == null)
		{
			logger.Error("Pages are not set. The Create function sets them.");
			return false;
		}

		// One task per field that could be matched in the PDF; fields that are not found, and text
		// fields with nothing to write, give null and are left out.
		var SavingTasksList = new List<Task>();
		foreach (var dialogPage in Pages)
		foreach (var entry in dialogPage.Component)
			switch (entry)
			{
				case RadioButton radiobutton:
				{
					var SaveTask = SaveRadioButton(radiobutton);
					if (SaveTask != null)
						SavingTasksList.Add(SaveTask);
					break;
				}
				case CheckBox checkbox:
				{
					var SaveTask = SaveCheckBox(checkbox);
					if (SaveTask != null)
						SavingTasksList.Add(SaveTask);
					break;
				}
				case TextField textfield:
				{
					var SaveTask = SaveTextField(textfield);
					if (SaveTask != null)
						SavingTasksList.Add(SaveTask);
					break;
				}
				case ComboBox combobox:
				{
					var SaveTask = SaveComboBox(combobox);
					if (SaveTask != null)
						SavingTasksList.Add(SaveTask);
					break;
				}
				case ListBox listbox:
				{
					var SaveTask = SaveListBox(listbox);
					if (SaveTask != null)
						SavingTasksList.Add(SaveTask);
					break;
				}
			}

		//Wait till all the tasks are completed
		var allSaved = true;
		// Each task is awaited until all have finished, so a failure is logged for every faulted
		// field rather than only the first.
		while (SavingTasksList.Count > 0)
		{
			var FTask = await Task.WhenAny(SavingTasksList);
			SavingTasksList.Remove(FTask);
			if (FTask.IsFaulted || FTask.IsCanceled)
			{
				logger.Error(FTask.Exception, "Saving a formfield failed");
				allSaved = false;
			}
		}

		logger.Info("Saving Formfields Tasks completed");
		return allSaved;
	}

    [SuppressMessage(
        "Warnings", "SUP019:Marks asynchronous method's return-object initialized with null as maybe-null",
        Justification = "Decided not to")]
    private Task? SaveRadioButton(RadioButton DRb)
	{
		if (client == null) return null;
		var AForm = client.GetAcroForm();
		var FieldElement = AForm?.Fields
			.Where(X => X is PdfClient.RadioButton)
			.Where(Y => Y.Name == DRb.Name)
			.Cast<PdfClient.RadioButton>()
			.FirstOrDefault();
		if (FieldElement == null)
		{
			logger.Error("Inavlid Radiobutton element, could not be saved  to pdf");
			return null;
		}

		logger.Info("Saving RadioButton Task started {DRb.Name}", DRb.Name);
		// Writes the single selected choice, an empty string when nothing was picked.
		return FieldElement.SetSelectionAsync(new[] { DRb.Selection });
	}

    [SuppressMessage(
        "Warnings", "SUP019:Marks asynchronous method's return-object initialized with null as maybe-null",
        Justification = "Decided not to")]
    private Task? SaveCheckBox(CheckBox DCb)
	{
		if (client == null) return null;
		var AForm = client.GetAcroForm();
		var FieldElement = AForm?.Fields
			.Where(X => X is PdfClient.CheckBox)
			.Where(Y => Y.Name == DCb.Name)
			.Cast<PdfClient.CheckBox>()
			.FirstOrDefault();
		if (FieldElement == null)
		{
			logger.Error("Inavlid CheckBox element, could not be saved  to pdf");
			return null;
		}

		Task? result = null;
		// The PDF field is checked or unchecked to match the model.
		if (DCb.IsChecked)
			result = FieldElement.CheckAsync();
		else
			result = FieldElement.UnCheckAsync();
		logger.Info("Saving Checkbox  Task started {DCb.Name}", DCb.Name);
		return result;
	}

    [SuppressMessage(
        "Warnings", "SUP019:Marks asynchronous method's return-object initialized with null as maybe-null",
        Justification = "Decided not to")]
    private Task? SaveTextField(TextField DTf)
	{
		if (client == null) return null;
		var AForm = client.GetAcroForm();
		var FieldElement = AForm?.Fields
			.Where(X => X is PdfClient.TextField)
			.Where(Y => Y.Name == DTf.Name)
			.Cast<PdfClient.TextField>()
			.FirstOrDefault();
		if (FieldElement == null)
		{
			logger.Error("Inavlid TextField element, could not be saved  to pdf");
			return null;
		}

		Task? taskresult = null;
		// A field filled by handwriting has its image drawn at the field's position instead of
		// text being set.
		if (DTf.IsImage && DTf.image.IsSome)
			taskresult = client.DrawImageFromOctets(FieldElement.Position, (byte[])DTf.image);
		else if (!DTf.IsImage && DTf.Text != null)
			taskresult = FieldElement.SetTextAsync(DTf.Text);

		logger.Info("Saving TextField Task started {DTf.Name}", DTf.Name);

		return taskresult;
	}

    [SuppressMessage(
        "Warnings", "SUP019:Marks asynchronous method's return-object initialized with null as maybe-null",
        Justification = "Decided not to")]
    private Task? SaveComboBox(ComboBox DComb)
	{
		if (client == null) return null;
		var AForm = client.GetAcroForm();
		var FieldElement = AForm?.Fields
			.Where(X => X is PdfClient.ComboBox)
			.Where(Y => Y.Name == DComb.Name)
			.Cast<PdfClient.ComboBox>()
			.FirstOrDefault();
		if (FieldElement != null)
		{
			// Display texts are mapped back to export values by index, the reverse of what
			// GetPageFormFields does.
			var selectionlist = new List<string>();
			foreach (var text in DComb.SelectedText)
			{
				var selectedindex = DComb.CollectionText.IndexOf(text);
				selectionlist.Add(DComb.Choices[selectedindex]);
			}

			logger.Info("Saving ComboBox Task started {DComb.Name}", DComb.Name);
			return FieldElement.SetSelectionAsync(selectionlist);
		}

		return null;
	}

    [SuppressMessage(
        "Warnings", "SUP019:Marks asynchronous method's return-object initialized with null as maybe-null",
        Justification = "Decided not to")]
    private Task? SaveListBox(ListBox DList)
	{
		if (client == null) return null;
		var AForm = client.GetAcroForm();
		var FieldElement = AForm?.Fields
			.Where(X => X is PdfClient.ListBox)
			.Where(Y => Y.Name == DList.Name)
			.Cast<PdfClient.ListBox>()
			.FirstOrDefault();
		if (FieldElement != null)
		{
			// The list box uses the same lists for display and export, so the mapping returns the
			// same strings.
			var selectionlist = new List<string>();
			foreach (var selcttext in DList.SelectedText)
			{
				var selectedIndex = DList.CollectionText.IndexOf(selcttext);
				selectionlist.Add(DList.Choices[selectedIndex]);
			}

			logger.Info("Saving ListBox Task started {DComb.Name}", DList.Name);
			return FieldElement.SetSelectionAsync(selectionlist);
		}

		return null;
	}


	/// <summary>
	/// Downloads the document from the client and writes it to disk, returning the path used or
	/// null.
	/// </summary>
	private async Task<string?> savepdf(string? PathFileName)
	{
		if (client == null) return null;
		// Without a path the file goes next to the executing assembly, named ModifiedFormFields
		// plus a timestamp in the pattern yyyy-dd-M--HH-mm-ss.
		PathFileName ??= Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)!,
		                 "ModifiedFormFields"
		                 + DateTime.Now.ToString("yyyy-dd-M--HH-mm-ss") + ".pdf");
		var document = await client.DownloadPdfAsync().NoSync();

		if (document == null) return null;

		// An existing file is never overwritten: the timestamp is added to its name, so "out.pdf"
		// becomes "out" plus the timestamp plus ".pdf".
		if (File.Exists(PathFileName))
			PathFileName = Path.Combine(Path.GetDirectoryName(PathFileName)!,
			               Path.GetFileNameWithoutExtension(PathFileName) +
			               DateTime.Now.ToString("yyyy-dd-M--HH-mm-ss") + ".pdf");
		File.WriteAllBytes(PathFileName, document);
		return PathFileName;
	}

	/// <summary>
	/// Sets every field that is not a signature field read-only in the client and waits for all the
	/// tasks. It returns true once each task has ended, whatever their outcome.
	/// </summary>
	private async Task<bool> DisableAllNonSignatureFormFields()
	{
		//Get the acroform from the pdf client
		if (client == null || driver == null || Properties == null)
		{
			logger.Error("PdfClient or Driver is null");
			return false;
		}

		var AForm = client.GetAcroForm();
		if (AForm == null)
		{
			logger.Error("IAcroForm Returned null");
			return false;
		}

		var DisableTaskList = new List<Task>();

		foreach (var FormElement in AForm.Fields)
			if (FormElement is not PdfClient.SignatureField)
				DisableTaskList.Add(FormElement.SetReadOnlyAsync(true));
		//Wait till all the tasks are completed
		while (DisableTaskList.Count > 0)
		{
			var FTask = await Task.WhenAny(DisableTaskList);
			DisableTaskList.Remove(FTask);
		}

		logger.Info("Disabling Formfields Tasks completed");
		return true;
	}

	/// <summary>
	/// Replaces the client's document with the file's bytes. Returns false for a null or missing
	/// path or no client, otherwise what the client's load reports.
	/// </summary>
	private async Task<bool> LoadPDFBytes(string? FileName)
	{
		if (FileName == null)
		{
			logger.Error("FileName is null. No new pdf is loaded to pdf client");
			return false;
		}

		if (File.Exists(FileName) == false)
		{
			logger.Error("File Does Not exist");
			return false;
		}

		if (client == null)
			return false;

		return await client.LoadPdfAsync(File.ReadAllBytes(FileName));
	}

	//Deletes all the files from the path
	public void Empty(string? Path)
	{
		if (Path == null) return;
		var directoryInfo = new DirectoryInfo(Path);
		foreach (var file in directoryInfo.GetFiles()) file.Delete();
		foreach (var subDirectory in directoryInfo.GetDirectories()) subDirectory.Delete(true);
	}

	/// <summary>
	/// This empties the temp image folder and unhooks the pen handler from the driver. The client is
	/// disposed only when this controller created it.
	/// </summary>
	public override void Dispose()
	{
		Empty(TempPath);
		// Removes exactly the delegate the constructor added, so pen events stop reaching the
		// framework.
		driver?.PenEvent -= penHandler;
		if (hasOwnClient) client?.Dispose();
	}
}
