/*
 * Drives an on-device PDF form and signing dialog. It reads the AcroForm fields from a PDF client,
 * maps each one into page components scaled to the display, renders the current page as a bitmap,
 * and builds SimpleDialog scenes with scroll, save, start-signature and custom buttons. Create or
 * StartDialogsignature set up the shared state (Pages, DisPlayedPageNo, ScrollPosition,
 * DisplayedPage) in a fixed order: read the fields, build keyboards and scenes, render the page,
 * then show the "Pdf" scene. After that, framework events arrive in SDialogFrameWorkEventsHandler,
 * which scrolls, updates the component model, opens keyboard or handwriting pop-ups, or finishes a
 * signature. Save and StartDialogsignature push the model's values back into the PDF client field
 * by field, and every generated image is a PNG in a temp folder that Dispose empties.
 */
namespace Sig.SignAPI.Dialog
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Threading.Tasks;
	using Sig.DeviceAPI.Helper;
	using SimpledialogFrameWork;
	using Sig.SignAPI.Properties;
	using LanguageExt;
	using Sig.DeviceAPI;
	using NLog;

    internal partial class ControllerImpl : Controller, IDisposable
	{
		static readonly Logger logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Path of the TempFolder where created images are saved.
		/// </summary>
		String TempPath = Path.GetTempPath();
		/// <summary>
		/// Driver property.
		/// </summary>
		private IDriver driver;
		/// <summary>
		/// Pdf client property.
		/// </summary>
		private Sig.PdfClient.IClient client;
		/// <summary>
		/// Negative value means the signapi needs to use the IClient given by the Sign api otherwise the created object
		/// stores the created object and is also responsible for clean up
		/// </summary>
		private bool hasOwnClient;
		/// <summary>
		/// Page model rebuilt by GetPageFormFields: entry i has PageNo i + 1 and holds the
		/// components of that page, and the rest of the code indexes it with the zero-based
		/// DisPlayedPageNo or a field's Position.PageNumber.
		/// </summary>
		private List<Page> Pages;
		/// <summary>
		/// The amount of scrolling performed when scrolling. Positive value, Representes it is at the top of the page.
		/// </summary>
		private int ScrollPosition;
		/// <summary>
		/// Current Page No in display.
		/// </summary>
		private int DisPlayedPageNo;
		/// <summary>
		/// Max No of pages in the pdf document.
		/// </summary>
		private int MaxNoOfPages;
		/// <summary>
		/// PDf image to be displayed.
		/// </summary>
		private Bitmap DisplayedPage;
		/// <summary>
		/// Properties of Dialog.
		/// </summary>
		private PropertiesImpl _dialogProperties = new PropertiesImpl();
		/// <summary>
		/// If any of the formfields are sthe form data in the SigPdf Client gets updated to and from SigDialog. 
		/// </summary>
		private SimpledialogFrameWork.SDFrameWork Fw;
		/// <summary>
		/// Controls Scrolling of pdf if it performs scrolling by signature field basis else false it peroforms normal scrolling.
		/// </summary>
		private bool ScrollToSignature;
		/// <summary>
		/// Contains the name of the scene which was op[en before a popup was opened.
		/// </summary>
		private string SceneNameBeforePopUp;
		/// <summary>
		/// Name of the textfiled on which text capturing happens.
		/// </summary>
		private string CaptureTextFiledName;
		/// <summary>
		/// Name of the sugnaturebox on which signature capturing happens.
		/// </summary>
		private string SignatureBoxName;
		/// <summary>
		/// Type of Textfield which happens Text Capturing, single line no multiline.
		/// </summary>
		private SimpledialogFrameWork.SDFWComponentType ComponentType;
		/// <summary>
		/// Size of the textfield on which Text Capturing happens.
		/// </summary>
		private Size TextCaptureSize;
		/// <summary>
		/// Array No Counter Which uses Signature fields by signature field.
		/// </summary>
		private int SignatureFieldArrayNo;
		/// <summary>
		/// No if signature fields actually in the pdf file.
		/// </summary>
		private int MaxNoOfSignatureFields;
		/// <summary>
		/// Holds the driver's IsSignFinishedEnabled as it was before handwriting capture turned it
		/// off; ClosePopUp writes it back while IsSignFinishedSuspended is set.
		/// </summary>
		private bool PreviouslySetIsSignFinishedEnabled = true; // This is set when text capturing via HandWriting is started;
		/// <summary>
		/// True while handwriting capture has sign-finished turned off and the kept value is still to be restored.
		/// </summary>
		private bool IsSignFinishedSuspended;
		/// <summary>
		/// Four slots indexed by (int)CustomButtonNo; the constructor replaces this empty list with
		/// four blank entries, and CreateBlankScene places the enabled ones into button slots 0 to
		/// 3.
		/// </summary>
		private List<CustomButton> CustomButtons = new List<CustomButton>();
		/// <summary>
		/// If set it is in signature mode.
		/// Done to filter out clicking commands.
		/// </summary>
		private bool IsSignatureMode;

		/// <summary>
		/// Raised with a null sender for presses of non-scroll buttons and for checkbox changes on
		/// the page scene; the constructor subscribes LogDialogEvent so each event is also logged.
		/// </summary>
		public override event EventHandler<DialogArgs> DialogEvents;

		/// <summary>
		/// Gets the PageFormFields for each page from pdf client and then create each component and 
		/// assigns to the array list of pages to the corresponding page.
		/// </summary>
		/// <param name="SignatureFieldIsReadOnly"></param>
		/// <returns></returns>
		private bool GetPageFormFields(bool SignatureFieldIsReadOnly = true)
		{
			// Fails early when the client, driver or properties are missing, when the PDF has no
			// AcroForm, or when it has no fields at all, so Create and StartDialogsignature stop
			// for a PDF without form fields.
			if (client == null || driver == null || Properties == null)
			{
				logger.Error("PdfClient or Driver is null");
				return false;
			}

			Sig.PdfClient.IAcroForm acroForm = client.GetAcroForm();
			if (acroForm == null)
			{
				logger.Error("IAcroForm Returned null");
				return false;
			}

			if(acroForm.Fields.Count()==0)
            {
				logger.Error("No formfields Available in the pdf");
				return false;
            }
			if (Pages == null)
			{
				Pages = new List<Page>();
			}
			// The list is reused and cleared, so every call rebuilds the whole model from the
			// client and drops what was read before, including values entered in the dialog that
			// were not saved to the client first.
			Pages.Clear();
			// Getting The no of pages 
			for (int i = 0; i < client.GetNumberOfPages(); i++)
			{
				// One empty page per client page; PageNo is one-based while the list index is
				// zero-based.
				Page p = new Page();
				p.PageNo = i + 1;
				Pages.Add(p);
			}
			if (Pages.Count == 0)
			{
				logger.Error("Pages count is 0");
				return false;
			}
			// calculating resize ratio and cropping ratio
			int LastPageNo = -1;

			// Field coordinates are mapped with the same transform GetPageBitmap applies to the
			// rendered image: scale the page to the display width without the bar, cut the
			// margins, then stretch what is left back to full size.
			var size = DisplayHelper.GetDisplaySizeSansBar(driver);
			var pdfPageWidth = size.Item1;
			int RadioGroupNo = 0;
			double resizeRatio = 1;
			double widthcropRatio = 1;
			double heightcropRatio = 1;
			double heightResizeRatio = 1;
			
			SignatureFieldArrayNo = 0;
			foreach (var item in acroForm.Fields)
			{
				// Ratios are recomputed only when a field's page differs from the previous field's
				// page; LastPageNo starting at -1 forces the computation for the first field.
				if (item.Position.PageNumber != LastPageNo)
				{
					// Both ratios come out as display width over page width, since
					// heightResizeRatio is width * (H / W) / H. Example: a display width of 640
					// and a page of 612 x 792 give 1.046 for each, so the page is about 828 pixels
					// tall.
					var pdfratio = item.Position.PageHeight / item.Position.PageWidth;
					resizeRatio = pdfPageWidth / item.Position.PageWidth;
					heightResizeRatio = pdfPageWidth * pdfratio / item.Position.PageHeight;
					var pageHeight = (int)(item.Position.PageHeight * heightResizeRatio);
					// The crop ratios stretch the area inside the margins back to the full size.
					// Example: a width of 640 with left and right margins of 20 gives 640 / 600 =
					// 1.067.
					widthcropRatio = (double)pdfPageWidth / ((double)(pdfPageWidth - Properties.LeftMargin - Properties.RightMargin));
					heightcropRatio = (double)pageHeight / ((double)(pageHeight - Properties.TopMargin - Properties.BottomMargin));
					LastPageNo = item.Position.PageNumber;
				}
				// In that example a field at Column0 100 becomes 100 * 1.046 = 104.6, minus the 20
				// pixel left margin = 84.6, times 1.067 = 90.2, and is placed at x 90. Rows take
				// the same steps with the top margin and the height ratios.
				double x = item.Position.Column0 * resizeRatio;
				x = ((x - Properties.LeftMargin) * widthcropRatio);
				double y = item.Position.Row0 * heightResizeRatio;
				y = ((y - Properties.TopMargin) * heightcropRatio);
				ComponentBase comp = null;

				// Each case builds the matching dialog component; all but radio buttons leave it
				// in comp, which then gets its name, position and size after the switch.
				switch (item)
				{
					case Sig.PdfClient.RadioButton rb:
						{
							// Every radio field gets its own group number, counting from 1 in form
							// order, and one position per choice; it is added to the page right
							// here because its position is a list, not the single point set after
							// the switch.
							var count = rb.Choices.Count();
							RadioGroupNo++;

							RadioButton sdRb = new RadioButton();
							// The parameter decides what can be edited: with true (Create)
							// ordinary fields follow their own read-only flag and signature fields
							// are disabled; with false (signature mode) ordinary fields are
							// disabled and only signature fields that are not read-only are
							// enabled.
							sdRb.IsEnabled = !rb.IsReadOnly && SignatureFieldIsReadOnly;
							sdRb.Name = rb.Name;
							// Two pixels are added to each scaled width and height, as in the
							// common case after the switch.
							sdRb.size = new Size((int)((rb.Position.Width * resizeRatio * widthcropRatio) + 2), (int)((rb.Position.Height * heightResizeRatio * heightcropRatio) + 2));
							sdRb.Choices = rb.Choices.ToList();
							sdRb.Selection = "";
							// Only the first selected value is kept; with no selection it stays an
							// empty string.
							if (rb.Selection.Count() > 0)
							{
								sdRb.Selection = rb.Selection.ElementAt(0);
							}
							for (int si = 0; si < count; si++)
							{
								double column0 = rb.Positions.ElementAt(si).Column0 * resizeRatio;
								column0 = ((column0 - Properties.LeftMargin) * widthcropRatio);
								double row = rb.Positions.ElementAt(si).Row0 * heightResizeRatio;
								row = ((row - Properties.TopMargin) * heightcropRatio);
								sdRb.Position.Add(new Point((int)column0, (int)row));
								sdRb.Group = RadioGroupNo;
							}
							Pages[item.Position.PageNumber].Component.Add(sdRb);
							break;
						}
					case Sig.PdfClient.CheckBox cb:
						{
							// Getting The Checkbox element
							comp = new CheckBox
							{
								IsChecked = (cb.IsChecked),
								IsEnabled = !cb.IsReadOnly && SignatureFieldIsReadOnly,
							};
							break;
						}
					case Sig.PdfClient.TextField tf:
						{
							TextField t = new TextField();
							t.Text = tf.Text;
							// A MaxLen of zero or less is stored as 0.
							if (tf.MaxLen > 0)
							{
								t.MaxNoOfChars =
									tf.MaxLen;
							}
							else
							{
								t.MaxNoOfChars = 0;
							}
							t.IsEnabled = !tf.IsReadOnly && SignatureFieldIsReadOnly;
							t.IsMultiLine = tf.IsMultiLine;
							t.FontSize = tf.TextAppearance.FontSize;
							// The font name is the name of the PDF font enum member.
							t.FontName = System.Enum.GetName(typeof(Sig.PdfClient.Font), tf.TextAppearance.Font);
							t.FontColor = Color.FromArgb(255, (int)tf.TextAppearance.Red, (int)tf.TextAppearance.Green, (int)tf.TextAppearance.Blue);
							comp = t;
							break;
						}
					case Sig.PdfClient.SignatureField sf:
							{
								SignatureField s = new SignatureField();
								s.IsEnabled = (!sf.IsReadOnly && !SignatureFieldIsReadOnly);
								// Signature fields are numbered 0, 1, 2 and so on in form order;
								// ScrollToNextSignature steps through these numbers, and the
								// counter is reset to 0 after the loop so navigation starts at the
								// first field.
								s.SignatureFieldNo = SignatureFieldArrayNo;
								SignatureFieldArrayNo++;
								comp = s;
								break;
							}
						case Sig.PdfClient.ComboBox cbx:
						{
							ComboBox Comb = new ComboBox();
							Comb.Choices = cbx.Choices.ToList();
							// Choices hold the export values and CollectionText the display texts
							// at matching indexes. SelectedText stores display texts, so each
							// selected value is looked up in Choices and the text at the same
							// index is taken; every selected value must appear in Choices.
							// Example: choices [de, en], displays [German, English] and selection
							// en give SelectedText [English].
							Comb.CollectionText = cbx.DisplayValues.ToList();
							Comb.IsMultiSelect = cbx.IsMultiSelect;
							if (cbx.Selection.Count() > 0)
							{
								foreach (var selectionEntry in cbx.Selection)
								{
									var index = Comb.Choices.IndexOf(selectionEntry);
									Comb.SelectedText.Add(Comb.CollectionText[index]);
								}
							}
							Comb.FontName = cbx.Name;
							Comb.FontSize = cbx.TextAppearance.FontSize;
							Comb.FontColor = Color.FromArgb((int)cbx.TextAppearance.Red, (int)cbx.TextAppearance.Green, (int)cbx.TextAppearance.Blue);
							Comb.IsEnabled = !cbx.IsReadOnly && SignatureFieldIsReadOnly;
							comp = Comb;
							break;
						}
					case Sig.PdfClient.ListBox lbx:
						{
							// For list boxes the display texts are the choices themselves, so
							// SelectedText holds the raw selected values and SaveListBox maps each
							// one back to itself.
							comp = new ListBox
							{
								Choices = lbx.Choices.ToList(),
								CollectionText = lbx.Choices.ToList(),
								IsMultiSelect = lbx.IsMultiSelect,
								SelectedText = lbx.Selection.ToList(),
								FontName = lbx.TextAppearance.Font.ToString(),
								FontSize = lbx.TextAppearance.FontSize,
								FontColor = Color.FromArgb((int)lbx.TextAppearance.Red, (int)lbx.TextAppearance.Green, (int)lbx.TextAppearance.Blue),
								IsEnabled = !lbx.IsReadOnly && SignatureFieldIsReadOnly
							};
							break;
						}
					case Sig.PdfClient.ButtonField bf:
						{
									
							var bttn = new Button
							{
								Name = bf.Name,
								Text = bf.Name,
							
							};
							// The button is given the unscaled PDF coordinates and size here; the
							// common block after the switch then sets Position and size again from
							// the scaled values.
							bttn.Position.X = (int)bf.Position.Column0;
							bttn.Position.Y = (int)bf.Position.Row0;

							bttn.size.Width = (int)bf.Position.Width;
							bttn.size.Height = (int)bf.Position.Height;
							bttn.IsEnabled = !bf.IsReadOnly && SignatureFieldIsReadOnly;
							comp = bttn;

							break;
						}
				}
				// Radio buttons, and field kinds not listed in the switch, leave comp null, so
				// nothing more is added for them.
				if (comp != null)
				{
					comp.Name = item.Name;
					comp.Position = new Point((int)x, (int)y);
					// The size uses the same scale and crop ratios as the position, plus two
					// pixels. Example: a field 100 wide gives 100 * 1.046 * 1.067 + 2 = 113.6,
					// stored as 113.
					comp.size = new Size((int)((item.Position.Width * resizeRatio * widthcropRatio) + 2), (int)((item.Position.Height * heightResizeRatio * heightcropRatio) + 2));
					Pages[item.Position.PageNumber].Component.Add(comp);
				}
			}
			SignatureFieldArrayNo = 0;
			return true;
		}
		/// <summary>
		/// CreateDefaultKeyboards() Methord create 3 sets of keyboards
		/// which can be accessed by using 
		/// DefaultKeyBoard
		/// DefaultCapsKeyBoard
		/// DefaultSymbolsAndNumbersKeyBoard properties of the Dialog.
		/// </summary>
		/// <returns></returns>
		private bool CreateDefaultKeyboards()
		{
			if (Fw == null || driver == null)
			{
				logger.Error("Either the driver object or the Simpledialog framework object is null");
				return false;
			}
			// Every keyboard spans the full display width and a third of its height;
			// CreateTextCaptureScene relies on this when it shows one at two thirds of the height.
			var Screzise = DisplayHelper.GetDisplaySize(driver);

			int width = Screzise.Item1;
			int height = Screzise.Item2;

			// Rows are separated by '|' and keys by ','. Repeating a key next to itself, as with
			// space here, makes one wider key whose width getKeysize derives. ABC, abc, ?123 and
			// BS are the labels HandleTextCapturing treats as switch and delete keys.
			String Keys = "q,w,e,r,t,z,u,i,o,p,ü | a,s,d,f,g,h,j,k,l,ö,ä | ABC,y,x,c,v,b,n,m,BS | ?123, space, space, space, Enter";
			string keysizeString = null;
			(keysizeString, Keys) = getKeysize(Keys);
			// Each name is deleted before it is added, so calling Create again replaces the
			// keyboards instead of colliding with an existing name. These five names are reserved
			// and are refused by AddKeyboard and DeleteKeyboard.
			Fw.DeleteElement(SDFWComponentType.Keyboard, "Deutsch", null);
			if (Fw.AddKeyboard("Deutsch", new Size(width, height / 3), keysizeString, Keys, System.Drawing.Color.White, System.Drawing.Color.Black, Color.Gray,
				"Arial", 24, System.Drawing.FontStyle.Regular, System.Drawing.Color.White) != Error.NoError)
			{
				// A failing keyboard stops the method, and the later keyboards are not built.
				return false;
			}
			Keys = "Q,W,E,R,T,Z,U,I,O,P,Ü | A,S,D,F,G,H,J,K,L,Ö,Ä | abc,Y,X,C,V,B,N,M,BS | ?123, space,Enter";
			(keysizeString, Keys) = getKeysize(Keys);
			Fw.DeleteElement(SDFWComponentType.Keyboard, "DeutschGroß", null);
			if (Fw.AddKeyboard("DeutschGroß", new Size(width, height / 3), keysizeString, Keys, System.Drawing.Color.White, System.Drawing.Color.Black, Color.Gray,
				"Arial", 24, System.Drawing.FontStyle.Regular, System.Drawing.Color.White) != Error.NoError)
			{
				return false;
			}
			Keys = "q,w,e,r,t,y,u,i,o,p | a,s,d,f,g,h,j,k,l | ABC,z,x,c,v,b,n,m,BS | ?123, space, Enter";
			(keysizeString, Keys) = getKeysize(Keys);
			Fw.DeleteElement(SDFWComponentType.Keyboard, "English", null);
			if (Fw.AddKeyboard("English", new Size(width, height / 3), keysizeString, Keys, System.Drawing.Color.White, System.Drawing.Color.Black, Color.Gray,
				"Arial", 24, FontStyle.Regular, Color.White) != Error.NoError)
			{
				return false;
			}
			Keys = "Q,W,E,R,T,Y,U,I,O,P | A,S,D,F,G,H,J,K,L | abc,Z,X,C,V,B,N,M,BS | ? 123, space,Enter";
			(keysizeString, Keys) = getKeysize(Keys);
			Fw.DeleteElement(SDFWComponentType.Keyboard, "EnglishCaps", null);
			if (Fw.AddKeyboard("EnglishCaps", new Size(width, height / 3), keysizeString, Keys, System.Drawing.Color.White, System.Drawing.Color.Black, Color.Gray,
				"Arial", 24, FontStyle.Regular, Color.White) != Error.NoError)
			{
				return false;
			}
			Keys = "1,2,3,4,5,6,7,8,9,0 | -,/,:,;,(,),€,&,\\| abc,.,?,!,',$,+,-,BS|?123,@, space,=, Enter";
			(keysizeString, Keys) = getKeysize(Keys);
			Fw.DeleteElement(SDFWComponentType.Keyboard, "NumericNSymbolsKeyBoard", null);
			if (Fw.AddKeyboard("NumericNSymbolsKeyBoard", new Size(width, height / 3), keysizeString, Keys, System.Drawing.Color.White, System.Drawing.Color.Black, Color.Gray,
				"Arial", 24, FontStyle.Regular, Color.White) != Error.NoError)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Turns a layout string into a size string and a key string for Fw.AddKeyboard. Each row
		/// is split into n entries that share the display width: each gets j = ceiling(width / n)
		/// and the last gets what remains. Runs of equal neighbours (compared after Trim) collapse
		/// into one key that is run length times j wide. Example at width 800 with ' ?123, space,
		/// space, space, Enter': n = 5, j = 160, last = 160, and the keys ?123, space, Enter get
		/// *1=160,*1=480,*1=160, which add up to 800.
		/// </summary>
		private (string, string) getKeysize(string Totalstr)
		{
			if (driver == null)
			{
				logger.Error("The driver object is null");
				return (null, null);
			}
			var display = DisplayHelper.GetDisplaySize(driver);
			int totalwidth = display.Item1;

			int n, j, last;
			String keysize = null;
			String Keystrings = null;
			var keys = Totalstr.Split('|');
			foreach (var item in keys)
			{
				var keystrings = item.Split(',');
				n = keystrings.Count();
				// j rounds up, so the last key absorbs the difference. Example: 800 over 11 keys
				// gives j = 73 and last = 800 - 10 * 73 = 70.
				j = (int)Math.Ceiling((double)totalwidth / (double)n);
				last = totalwidth - (n - 1) * j;
				var keysizeArray = new List<int>();
				int count = 1;
				String str = null;
				for (int i = 0; i < n; i++)
				{
					// The inner loop moves i past the duplicates, so only the last entry of a run
					// is written to the key string; count is reset once it has been stored.
					while (IsnextElementSame(keystrings, i))
					{
						count++;
						i++;
					}
					if (count > 1)
					{
						keysizeArray.Add(count);
						count = 1;
					}
					else
					{
						keysizeArray.Add(1);
					}
					str += keystrings[i] + ",";
				}
				if (str != null)
				{
					str = str.Remove(str.Length - 1);
				}
				Keystrings += str + "|";
				String str1 = null;
				for (int i = 0; i < keysizeArray.Length() - 1; i++)
				{
					str1 = str1 + "*1=" + (keysizeArray[i] * j).ToString() + ",";
				}
				int lastsize = last;
				// When a row ends with a run, the merged last key gets j for every entry but the
				// final one, which takes the remainder: a closing run of 2 with j = 160 and last =
				// 160 becomes 320.
				if (keysizeArray[keysizeArray.Length() - 1] > 1)
				{
					lastsize = j * (keysizeArray[keysizeArray.Length() - 1] - 1) + last;
				}

				keysize = keysize + str1 + "*1=" + lastsize + "|";
			}
			if (keysize == null)
			{
				return (null, null);
			}
			keysize = keysize.Remove(keysize.Length - 1);
			return (keysize, Keystrings);
		}
		/// <summary>
		/// True when entry i has a following entry equal to it after trimming, so ' space' and
		/// 'space' count as the same key.
		/// </summary>
		private bool IsnextElementSame(string[] keystrings, int i)
		{
			if (keystrings.Length > i + 1)
			{
				if (keystrings[i].Trim() == keystrings[i + 1].Trim())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Creates Scnene named "Wait",with name "Pdf".
		/// </summary>
		/// <returns></returns>
		private bool CreateBlankScene()
		{
			if (Fw == null || driver == null || driver.DeviceProperties == null)
			{
				logger.Error("Either the driver object or the Simpledialog framework object is null");
				return false;
			}

			// w and h are the page area without the bar, and width and height are the full
			// display; the strip between them holds the six square buttons.
			var size = DisplayHelper.GetDisplaySizeSansBar(driver);
			int w = size.Item1;
			int h = size.Item2;
			var Screzise = DisplayHelper.GetDisplaySize(driver);

			int width = Screzise.Item1;
			int height = Screzise.Item2;
			var Gap = 5;
			// In landscape the buttons form a column to the right of the page. Slots 0 to 3 stack
			// down from the top; ButtonHeight is the space left over after six buttons, which
			// pushes slots 4 and 5 to the bottom. Example: h 480, buttonwidth 70, Gap 5 put slots
			// 0 to 3 at y 5, 80, 155 and 230, make ButtonHeight 30, and put slots 4 and 5 at y 330
			// and 405, the last ending at 475.
			int buttonwidth = width - w - (Gap * 2);
			int ButtonHeight = h - ((buttonwidth + Gap) * 6);
			Point[] Buttonlocation = new[]
			{
				new Point(w+Gap,Gap),
				new Point(w+Gap,Gap+buttonwidth+Gap),
				new Point(w+Gap,Gap+(buttonwidth+Gap)*2),
				new Point(w+Gap,Gap+(buttonwidth+Gap)*3),
				new Point(w+Gap,ButtonHeight+(buttonwidth+Gap)*4),
				new Point(w+Gap,ButtonHeight+(buttonwidth+Gap)*5)
			};
			// The label text is the one-based page over the page count, for example 3/12; it is
			// measured here so it can be centered, and ScrollScene and ScrollToNextSignature
			// rewrite it later.
			String pagestr = ((DisPlayedPageNo + 1).ToString()) + "/" + MaxNoOfPages.ToString();
			var TextSize = getstringsize(pagestr, "Arial", 12, FontStyle.Regular);

			// Orientations above Landscape lay the same six slots out as a row under the page,
			// with the square size taken from the height left below it.
			if (driver.DeviceProperties.Status.DisplayOrientation > Sig.DeviceAPI.DisplayOrientation.Landscape)
			{
				buttonwidth = height - h - 10;
				ButtonHeight = w - ((buttonwidth + Gap) * 6);
				Buttonlocation = new[]
				{
					new Point(Gap,h+Gap),
					new Point(Gap+(buttonwidth+Gap),h+Gap),
					new Point(Gap+(buttonwidth+Gap)*2,h+Gap),
					new Point(Gap+(buttonwidth+Gap)*3,h+Gap),
					new Point(ButtonHeight +(buttonwidth+Gap)*4,h+Gap),
					new Point(ButtonHeight +(buttonwidth+Gap)*5,h+Gap)
				};
			}

			// All scenes are cleared first, so this rebuilds Wait and Pdf from scratch and also
			// removes any open pop-up scene.
			Fw.ClearAllScenes();
			int Widthofbox = 150;
			int Heightofbox = 200;
			Componentbase c;

			Error res = Fw.AddScene("Wait", Color.Blue, new Point((width - Widthofbox) / 2, (height - Heightofbox) / 2), new Size(Widthofbox, Heightofbox));
			if (res != Error.NoError)
			{
				return false;
			}
			// Each image component refers to a PNG file under TempPath, so the resource is written
			// to disk before the component is pointed at it.
			Bitmap BoxPng = new Bitmap(new MemoryStream(Resources.Waitpng));
			BoxPng.Save(TempPath + "Hourglass.png", System.Drawing.Imaging.ImageFormat.Png);
			(res, c) = Fw.AddComponent("Wait", "Hourglass", new Point((Widthofbox - BoxPng.Width) / 2, (Heightofbox - BoxPng.Height) / 2), new Size(0, 0), SDFWComponentType.Image, false, true);
			if (res != Error.NoError)
			{
				return false;
			}
			BoxPng.Dispose();
			(c as SimpleDialogFWImage).ImageFile = TempPath + "Hourglass.png";


			// Every button needs three files (normal, pressed and disabled) made from one icon on
			// different backgrounds; the file names are the ones assigned to the buttons further
			// down.
			BoxPng = new Bitmap(new MemoryStream(Resources.DownPng));
			createbutton(buttonwidth, buttonwidth, BoxPng, Properties.ScrollButtonBackgroundColor, "Down.png");
			createbutton(buttonwidth, buttonwidth, BoxPng, Properties.ScrollButtonBackgroundPressedColor, "Downpressed.png");
			createbutton(buttonwidth, buttonwidth, BoxPng, System.Drawing.Color.Gray, "Downdisabled.png");

			BoxPng = new Bitmap(new MemoryStream(Resources.UpPng));
			createbutton(buttonwidth, buttonwidth, BoxPng, Properties.ScrollButtonBackgroundColor, "Up.png");
			createbutton(buttonwidth, buttonwidth, BoxPng, Properties.ScrollButtonBackgroundPressedColor, "Uppressed.png");
			createbutton(buttonwidth, buttonwidth, BoxPng, System.Drawing.Color.Gray, "Updisabled.png");


			BoxPng = new Bitmap(new MemoryStream(Resources.Documentpng));
			BoxPng.Save(TempPath + "DocumentIcon.png", System.Drawing.Imaging.ImageFormat.Png);
			var docsize = BoxPng.Size;
			// The document icon is centered in the button strip just below slot 3, and the page
			// label is centered under the icon using the measured text size.
			var docLoc = new Point(w + ((width - w - docsize.Width) / 2), Gap + ((buttonwidth + Gap) * 4));
			var pageNoLoc = new Point(w + ((width - w - TextSize.Width) / 2), docLoc.Y + docsize.Height);
			if (driver.DeviceProperties.Status.DisplayOrientation > DisplayOrientation.Landscape)
			{
				docLoc = new Point(((buttonwidth + Gap) * 4) + ((ButtonHeight - docsize.Width) / 2), h + Gap * 4);
				pageNoLoc = new Point(((buttonwidth + Gap) * 4) + ((ButtonHeight - TextSize.Width) / 2), docLoc.Y + docsize.Height);
			}

			// Slot 5 holds DnButton and slot 4 holds UpButton; ScrollScene tells them apart by
			// these names.
			res = Fw.AddScene("Pdf", Color.LightGray, new Point(0, 0), new Size(width, height));
			if (res != Error.NoError)
			{
				return false;
			}
			(res, c) = Fw.AddComponent("Pdf", "DnButton", Buttonlocation[5], new Size(0, 0), SDFWComponentType.Button, false, true);
			if (res != Error.NoError)
			{
				return false;
			}
			(c as SimpleDialogFWButton).ImageFile = TempPath + "Down.png";
			(c as SimpleDialogFWButton).PressedImageFile = TempPath + "Downpressed.png";
			(c as SimpleDialogFWButton).DisabledImageFile = TempPath + "Downdisabled.png";
			(res, c) = Fw.AddComponent("Pdf", "UpButton", Buttonlocation[4], new Size(0, 0), SDFWComponentType.Button, false, true);
			if (res != Error.NoError)
			{
				return false;
			}
			(c as SimpleDialogFWButton).ImageFile = TempPath + "Up.png";
			(c as SimpleDialogFWButton).PressedImageFile = TempPath + "Uppressed.png";
			(c as SimpleDialogFWButton).DisabledImageFile = TempPath + "Updisabled.png";
			// Slots 0 to 3 are shared. With save and start both on, save takes slot 3 and start
			// slot 2, leaving room for custom buttons 0 and 1. With only one of them on, it takes
			// slot 3 and custom buttons 0 to 2 fill the rest. With neither, all four custom
			// buttons can appear. A custom button whose slot is taken is not shown.
			if (Properties.EnableSaveButton && Properties.EnableStartSignButton)
			{

				BoxPng = new Bitmap(new MemoryStream(Resources.SavePng));
				Inbuiltbutton(BoxPng, "SaveDialog", buttonwidth, Buttonlocation[3]);

				BoxPng = new Bitmap(new MemoryStream(Resources.Startpng));
				Inbuiltbutton(BoxPng, "StartSignature", buttonwidth, Buttonlocation[2]);
				// Custom buttons use the caller's image files directly, at the same square size as
				// the other buttons.
				if (CustomButtons[0].IsEnabled == true)
				{
					(res, c) = Fw.AddComponent("Pdf", CustomButtons[0].Name, Buttonlocation[0], new Size(buttonwidth, buttonwidth), SDFWComponentType.Button, false, true);
					if (res != Error.NoError)
					{
						return false;
					}
					(c as SimpleDialogFWButton).ImageFile = CustomButtons[0].ImageFile;
					(c as SimpleDialogFWButton).PressedImageFile = CustomButtons[0].PressedFile;
					(c as SimpleDialogFWButton).DisabledImageFile = CustomButtons[0].DisabledFile;
				}
				if (CustomButtons[1].IsEnabled == true)
				{
					(res, c) = Fw.AddComponent("Pdf", CustomButtons[1].Name, Buttonlocation[1], new Size(buttonwidth, buttonwidth), SDFWComponentType.Button, false, true);
					if (res != Error.NoError)
					{
						return false;
					}
					(c as SimpleDialogFWButton).ImageFile = CustomButtons[1].ImageFile;
					(c as SimpleDialogFWButton).PressedImageFile = CustomButtons[1].PressedFile;
					(c as SimpleDialogFWButton).DisabledImageFile = CustomButtons[1].DisabledFile;

				}
			}
			else if (Properties.EnableSaveButton && !Properties.EnableStartSignButton)
			{

				BoxPng = new Bitmap(new MemoryStream(Resources.SavePng));
				Inbuiltbutton(BoxPng, "SaveDialog", buttonwidth, Buttonlocation[3]);
				if (CustomButtons[0].IsEnabled == true)
				{
					(res, c) = Fw.AddComponent("Pdf", CustomButtons[0].Name, Buttonlocation[0], new Size(buttonwidth, buttonwidth), SDFWComponentType.Button, false, true);
					if (res != Error.NoError)
					{
						return false;
					}
					(c as SimpleDialogFWButton).ImageFile = CustomButtons[0].ImageFile;
					(c as SimpleDialogFWButton).PressedImageFile = CustomButtons[0].PressedFile;
					(c as SimpleDialogFWButton).DisabledImageFile = CustomButtons[0].DisabledFile;
				}
				if (CustomButtons[1].IsEnabled == true)
				{
					(res, c) = Fw.AddComponent("Pdf", CustomButtons[1].Name, Buttonlocation[1], new Size(buttonwidth, buttonwidth), SDFWComponentType.Button, false, true);
					if (res != Error.NoError)
					{
						return false;
					}
					(c as SimpleDialogFWButton).ImageFile = CustomButtons[1].ImageFile;
					(c as SimpleDialogFWButton).PressedImageFile = CustomButtons[1].PressedFile;
					(c as SimpleDialogFWButton).DisabledImageFile = CustomButtons[1].DisabledFile;
				}
				if (CustomButtons[2].IsEnabled == true)
				{
					(res, c) = Fw.AddComponent("Pdf", CustomButtons[2].Name, Buttonlocation[2], new Size(buttonwidth, buttonwidth), SDFWComponentType.Button, false, true);
					if (res != Error.NoError)
					{
						return false;
					}
					(c as SimpleDialogFWButton).ImageFile = CustomButtons[2].ImageFile;
					(c as SimpleDialogFWButton).PressedImageFile = CustomButtons[2].PressedFile;
					(c as SimpleDialogFWButton).DisabledImageFile = CustomButtons[2].DisabledFile;
				}
			}
			else if (!Properties.EnableSaveButton && Properties.EnableStartSignButton)
			{
				BoxPng = new Bitmap(new MemoryStream(Resources.Startpng));
				Inbuiltbutton(BoxPng, "StartSignature", buttonwidth, Buttonlocation[3]);
				if (CustomButtons[0].IsEnabled == true)
				{
					(res, c) = Fw.AddComponent("Pdf", CustomButtons[0].Name, Buttonlocation[0], new Size(buttonwidth, buttonwidth), SDFWComponentType.Button, false, true);
					if (res != Error.NoError)
					{
						return false;
					}
					(c as SimpleDialogFWButton).ImageFile = CustomButtons[0].ImageFile;
					(c as SimpleDialogFWButton).PressedImageFile = CustomButtons[0].PressedFile;
					(c as SimpleDialogFWButton).DisabledImageFile = CustomButtons[0].DisabledFile;
				}
				if (CustomButtons[1].IsEnabled == true)
				{
					(res, c) = Fw.AddComponent("Pdf", CustomButtons[1].Name, Buttonlocation[1], new Size(buttonwidth, buttonwidth), SDFWComponentType.Button, false, true);
					if (res != Error.NoError)
					{
						return false;
					}
					(c as SimpleDialogFWButton).ImageFile = CustomButtons[1].ImageFile;
					(c as SimpleDialogFWButton).PressedImageFile = CustomButtons[1].PressedFile;
					(c as SimpleDialogFWButton).DisabledImageFile = CustomButtons[1].DisabledFile;
				}
				if (CustomButtons[2].IsEnabled == true)
				{
					(res, c) = Fw.AddComponent("Pdf", CustomButtons[2].Name, Buttonlocation[2], new Size(buttonwidth, buttonwidth), SDFWComponentType.Button, false, true);
					if (res != Error.NoError)
					{
						return false;
					}
					(c as SimpleDialogFWButton).ImageFile = CustomButtons[2].ImageFile;
					(c as SimpleDialogFWButton).PressedImageFile = CustomButtons[2].PressedFile;
					(c as SimpleDialogFWButton).DisabledImageFile = CustomButtons[2].DisabledFile;
				}
			}
			else
			{
				if (CustomButtons[0].IsEnabled == true)
				{
					(res, c) = Fw.AddComponent("Pdf", CustomButtons[0].Name, Buttonlocation[0], new Size(buttonwidth, buttonwidth), SDFWComponentType.Button, false, true);
					if (res != Error.NoError)
					{
						return false;
					}
					(c as SimpleDialogFWButton).ImageFile = CustomButtons[0].ImageFile;
					(c as SimpleDialogFWButton).PressedImageFile = CustomButtons[0].PressedFile;
					(c as SimpleDialogFWButton).DisabledImageFile = CustomButtons[0].DisabledFile;
				}
				if (CustomButtons[1].IsEnabled == true)
				{
					(res, c) = Fw.AddComponent("Pdf", CustomButtons[1].Name, Buttonlocation[1], new Size(buttonwidth, buttonwidth), SDFWComponentType.Button, false, true);
					if (res != Error.NoError)
					{
						return false;
					}
					(c as SimpleDialogFWButton).ImageFile = CustomButtons[1].ImageFile;
					(c as SimpleDialogFWButton).PressedImageFile = CustomButtons[1].PressedFile;
					(c as SimpleDialogFWButton).DisabledImageFile = CustomButtons[1].DisabledFile;
				}
				if (CustomButtons[2].IsEnabled == true)
				{
					(res, c) = Fw.AddComponent("Pdf", CustomButtons[2].Name, Buttonlocation[2], new Size(buttonwidth, buttonwidth), SDFWComponentType.Button, false, true);
					if (res != Error.NoError)
					{
						return false;
					}
					(c as SimpleDialogFWButton).ImageFile = CustomButtons[2].ImageFile;
					(c as SimpleDialogFWButton).PressedImageFile = CustomButtons[2].PressedFile;
					(c as SimpleDialogFWButton).DisabledImageFile = CustomButtons[2].DisabledFile;
				}
				if (CustomButtons[3].IsEnabled == true)
				{
					(res, c) = Fw.AddComponent("Pdf", CustomButtons[3].Name, Buttonlocation[3], new Size(buttonwidth, buttonwidth), SDFWComponentType.Button, false, true);
					if (res != Error.NoError)
					{
						return false;
					}
					(c as SimpleDialogFWButton).ImageFile = CustomButtons[3].ImageFile;
					(c as SimpleDialogFWButton).PressedImageFile = CustomButtons[3].PressedFile;
					(c as SimpleDialogFWButton).DisabledImageFile = CustomButtons[3].DisabledFile;
				}

			}
			(res, c) = Fw.AddComponent("Pdf", "DocumentIcon", docLoc, new Size(0, 0), SDFWComponentType.Image, false, true);
			if (res != Error.NoError)
			{
				return false;
			}
			(c as SimpleDialogFWImage).ImageFile = TempPath + "DocumentIcon.png";

			(res, c) = Fw.AddComponent("Pdf", "PageNo", pageNoLoc, new Size(0, 0), SDFWComponentType.Label, false, true);
			if (res != Error.NoError)
			{
				return false;
			}
			(c as SimpleDialogFWLabel).Text = pagestr;
			(c as SimpleDialogFWLabel).Font.color = Color.Red;
			return true;
		}
		/// <summary>
		/// Creates predefined scroll,save and start signature button with default properties.
		/// </summary>
		/// <param name="bmp"></param>
		/// <param name="ButtonName"></param>
		/// <param name="buttonwidth"></param>
		/// <param name="ButtonLocation"></param>
		/// <returns></returns>
		private bool Inbuiltbutton(Bitmap bmp, String ButtonName, int buttonwidth, Point ButtonLocation)
		{
			if (Fw == null)
			{
				logger.Error("Simpledialog framework is null");
				return false;
			}
			// Writes the three state images as name.png, namepressed.png and namedisabled.png in
			// TempPath, then adds a button with that name to the Pdf scene; the names SaveDialog
			// and StartSignature reach DialogEvents as the pressed button's name.
			createbutton(buttonwidth, buttonwidth, bmp, Properties.ScrollButtonBackgroundColor, ButtonName + ".png");
			createbutton(buttonwidth, buttonwidth, bmp, Properties.ScrollButtonBackgroundPressedColor, ButtonName + "pressed.png");
			createbutton(buttonwidth, buttonwidth, bmp, System.Drawing.Color.Gray, ButtonName + "disabled.png");
			Error res = Error.NoError;
			Componentbase c;
			(res, c) = Fw.AddComponent("Pdf", ButtonName, ButtonLocation, new Size(buttonwidth, buttonwidth), SDFWComponentType.Button, false, true);
			if (res != Error.NoError)
			{
				return false;
			}
			(c as SimpleDialogFWButton).ImageFile = TempPath + ButtonName + ".png";
			(c as SimpleDialogFWButton).PressedImageFile = TempPath + ButtonName + "pressed.png";
			(c as SimpleDialogFWButton).DisabledImageFile = TempPath + ButtonName + "disabled.png";
			return true;
		}
		/// <summary>
		/// Gets Size required to render a string with particualr font to be accomodated in a rectangle.
		/// </summary>
		/// <param name="Str"></param>
		/// <param name="fontName"></param>
		/// <param name="fontSize"></param>
		/// <param name="fontstyle"></param>
		/// <returns></returns>
		private Size getstringsize(String Str, String fontName, int fontSize, FontStyle fontstyle)
		{
			if (Str == null)
			{
				return new Size(0, 0);
			}
			// The font is sized in pixels, and the scratch bitmap exists only to provide a
			// Graphics object for measuring; null or empty text measures 0 by 0.
			System.Drawing.Font font = new System.Drawing.Font(fontName, fontSize, fontstyle, GraphicsUnit.Pixel);

			System.Drawing.SizeF res = new System.Drawing.SizeF();
			res.Width = 0;
			res.Height = 0;
			if (Str.Count() == 0)
			{
				return new Size(0, 0);
			}
			using (var img = new Bitmap((fontSize * Str.Count()), fontSize))
			using (Graphics drawing = Graphics.FromImage(img))
			{
				res = drawing.MeasureString(Str, font);
			}
			// Width and height are rounded to whole pixels.
			return new Size(Convert.ToInt32(Math.Round(res.Width)), Convert.ToInt32(Math.Round(res.Height)));
		}
		/// <summary>
		/// Used to create button images from a particular image by adding a background.
		/// </summary>
		/// <param name="buttonwidth"></param>
		/// <param name="buttonHeight"></param>
		/// <param name="bmp"></param>
		/// <param name="clr"></param>
		/// <param name="savefilename"></param>
		void createbutton(int buttonwidth, int buttonHeight, Bitmap bmp, System.Drawing.Color clr, string savefilename)
		{
			// The icon is centered on a filled rectangle of the requested size, and the result is
			// saved as a PNG under TempPath, replacing any file with the same name. Example: a 40
			// pixel icon on a 70 pixel button is drawn at 15; an icon larger than the button gets
			// a negative offset and is clipped.
			Bitmap b = new Bitmap(buttonwidth, buttonHeight);
			using (Graphics g = Graphics.FromImage(b))
			{
				g.FillRectangle(new SolidBrush(clr), 0, 0, buttonwidth, buttonHeight);
				g.DrawImage(bmp, (int)Math.Ceiling((double)(buttonwidth - bmp.Width) / 2), (int)Math.Ceiling((double)(buttonHeight - bmp.Height) / 2));
			}
			b.Save(TempPath + savefilename, System.Drawing.Imaging.ImageFormat.Png);
		}

		/// <summary>
		/// Gets the image of the particular pdf page and resizes to fit the display width and crops  the image according to the cropping parameters.
		/// </summary>
		/// <param name="PageNo"></param>
		/// <returns></returns>
		private async Task<Bitmap> GetPageImage(int PageNo)
		{
			if (client == null)
			{
				logger.Error("PdfClient is null");
				return null;
			}
			return await client.RenderPageAsync(PageNo, 150);
		}
		/// <summary>
		/// Gets display size, resize ratio , cropes the bitmap
		/// </summary>
		/// <param name="pageno"></param>
		/// <returns></returns>
		private Boolean GetPageBitmap(int pageno)
		{
			if (driver == null || Fw == null)
			{
				logger.Error("driver or simpledialog framework is null");
				return false;
			}
			Task<Bitmap> t = GetPageImage(pageno);
			// Loops until the render task has completed before reading Result, so this call holds
			// the thread for the whole render.
			while (t.IsCompleted != true) { }
			if (t.Result == null)
			{
				logger.Error("Page Image Obtained from PdfClinet is null");
				// On failure DisplayedPage becomes null, which makes ScrollScene and
				// GetSignatureField return without doing anything.
				DisplayedPage = null;
				return false;
			}
			t.Result.Save(TempPath + "originalsize.png", System.Drawing.Imaging.ImageFormat.Png);
			// Resized to the display width without the bar, keeping the page's height to width
			// ratio. Example: a 1275 x 1650 render at a display width of 640 becomes 640 x 828.
			// Intermediate images are written to TempPath at each step.
			var ratio = (double)t.Result.Height / (double)t.Result.Width;
			var size = DisplayHelper.GetDisplaySizeSansBar(driver);
			int pdfwidth = size.Item1;
			Image Imgnew = resizeImage(t.Result, new Size(pdfwidth, (int)(ratio * pdfwidth)));
			t.Result.Dispose();
			Imgnew.Save(TempPath + "Resizedimg.png", System.Drawing.Imaging.ImageFormat.Png);

			Bitmap nb = new Bitmap(Imgnew);
			Imgnew.Dispose();
			// The margins are cut away and what is left is stretched back to the same width and
			// height, which matches the crop ratios that GetPageFormFields uses for field
			// positions.
			int width = nb.Width - Properties.LeftMargin - Properties.RightMargin;
			int height = nb.Height - Properties.TopMargin - Properties.BottomMargin;

			Bitmap b = nb.Clone(new Rectangle(Properties.LeftMargin, Properties.TopMargin, width, height), nb.PixelFormat);
			b.Save(TempPath + "CroppedImage.png", System.Drawing.Imaging.ImageFormat.Png);
			nb.Dispose();
			Imgnew = resizeImage(b, new Size(pdfwidth, (int)(ratio * pdfwidth)));
			b.Dispose();
			Imgnew.Save(TempPath + "CroppedResizedimg.png", System.Drawing.Imaging.ImageFormat.Png);
			// The previous page bitmap is disposed before it is replaced, so DisplayedPage holds
			// the only page image kept.
			DisplayedPage?.Dispose();
			DisplayedPage = new Bitmap(Imgnew);
			Imgnew.Dispose();
			return true;
		}
		/// <summary>
		/// Resizes the image to particular size for displaying in the lcd.
		/// </summary>
		/// <param name="imgToResize"></param>
		/// <param name="size"></param>
		/// <returns></returns>
		private static Image resizeImage(Image imgToResize, Size size)
		{
			return new Bitmap(imgToResize, size);
		}
		/// <summary>
		/// Used by chars button of the keyboard to check wethere a character can be appended to textfield.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="size"></param>
		/// <returns></returns>
		private bool IsinRange(int x, int y, Size size)
		{
			// True only when the whole rectangle lies strictly inside the page area without the
			// bar. Example: with a width of 800, x 700 plus a size width of 100 gives 800, which
			// is not below 800, so the check fails.
			if (driver == null || Fw == null)
			{
				logger.Error("driver or simpledialog framework is null");
				return false;
			}
			var tuple = DisplayHelper.GetDisplaySizeSansBar(driver);
			int width = tuple.Item1;
			int height = tuple.Item2;

			if (x <= -1)
			{
				return false;
			}
			if (x + size.Width >= width)
			{
				return false;
			}
			if (y <= -1)
			{
				return false;
			}
			if (y + size.Height >= height)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Text capture scene with some buttons to close the scene or capture via hand writing.
		/// </summary>
		/// <returns></returns>
		private bool CreateTextCaptureScene()
		{
			if (driver == null || Fw == null)
			{
				logger.Error("driver or simpledialog framework is null");
				return false;
			}
			var displayTuple = DisplayHelper.GetDisplaySize(driver);
			int width = displayTuple.Item1;
			// height is a third of the display: the scene covers the lower two thirds, and the
			// keyboard is shown over its last third at y = 2 * height.
			int height = displayTuple.Item2 / 3;

			Error er;
			// Deleted first so that repeated captures rebuild the scene; the error from deleting a
			// scene that does not exist is ignored.
			er = Fw.DeleteScene("TextCapture");
			er = Fw.AddScene("TextCapture", Color.Gray, new Point(0, height), new Size(width, height * 2));
			if (er != Error.NoError)
			{
				return false;
			}

			// The close and handwriting buttons sit stacked at the right edge, each half a third
			// high. The field being edited is rebuilt at the top left with the name, size and type
			// saved from the click.
			Bitmap Img = new Bitmap(new MemoryStream(Resources.CaptureHandwritingPng));
			var ButtonWidth = Img.Width * 2;
			createbutton(ButtonWidth, height / 2, Img, Properties.ScrollButtonBackgroundColor, "CaptureHandwriting.png");
			createbutton(ButtonWidth, height / 2, Img, Properties.ScrollButtonBackgroundPressedColor, "CaptureHandwritingPressed.png");
			createbutton(ButtonWidth, height / 2, Img, Color.Gray, "CaptureHandwritingDisabled.png");
			Img = new Bitmap(new MemoryStream(Resources.Cancelpng));
			createbutton(ButtonWidth, height / 2, Img, Color.Red, "Close.png");
			createbutton(ButtonWidth, height / 2, Img, Color.DarkRed, "ClosePressed.png");
			createbutton(ButtonWidth, height / 2, Img, Color.Gray, "CloseDisabled.png");

			Componentbase com;
			(er, com) = Fw.AddComponent("TextCapture", "TextCaptureCloseButton", new Point(width - ButtonWidth, 0), new Size(0, 0), SDFWComponentType.Button, false, true);
			if (er != Error.NoError)
			{
				return false;
			}
			var btn = com as SimpleDialogFWButton;
			btn.ImageFile = TempPath + "Close.png";
			btn.PressedImageFile = TempPath + "ClosePressed.png";
			btn.DisabledImageFile = TempPath + "CloseDisabled.png";
			(er, com) = Fw.AddComponent("TextCapture", "CaptureHandwritingButton", new Point(width - ButtonWidth, height / 2), new Size(0, 0), SDFWComponentType.Button, false, true);
			if (er != Error.NoError)
			{
				return false;
			}
			btn = com as SimpleDialogFWButton;
			btn.ImageFile = TempPath + "CaptureHandwriting.png";
			btn.PressedImageFile = TempPath + "CaptureHandwritingPressed.png";
			btn.DisabledImageFile = TempPath + "CaptureHandwritingDisabled.png";

			(er, com) = Fw.AddComponent("TextCapture", CaptureTextFiledName, new Point(0, 0), new Size(width - ButtonWidth, height), SDFWComponentType.Rectangle, false, true);
			if (er != Error.NoError)
			{
				return false;
			}
			(com as SimpleDialogFWRectangle).color = Color.OrangeRed;
			(er, com) = Fw.AddComponent("TextCapture", CaptureTextFiledName, new Point(0, 0), TextCaptureSize, ComponentType, false, true);
			if (er != Error.NoError)
			{
				return false;
			}
			er = Fw.DisplayScene("TextCapture", DispalyOPtion.RefreshContents);
			if (er != Error.NoError)
			{
				return false;
			}
			// If the chosen default keyboard cannot be shown, the first available default keyboard
			// becomes the default and is tried once more.
			er = Fw.DisplayKeyboard(Properties.DefaultKeyboard, new Point(0, height * 2));
			if (er != Error.NoError)
			{
				Properties.DefaultKeyboard = Properties.AvailableDefaultKeyboards[0];
				er = Fw.DisplayKeyboard(Properties.DefaultKeyboard, new Point(0, height * 2));
				if (er != Error.NoError)
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Text Capture Scene which can also be used for capuring signatrue. The counterpart of HandWriting Driver Methods.
		/// </summary>
		/// <param name="IsSignature"></param>
		/// <returns></returns>
		private bool CreateTextCaptureHandWritingScene(bool IsSignature = false)
		{
			if (driver == null || Fw == null)
			{
				logger.Error("driver or simpledialog framework is null");
				return false;
			}
			// One builder serves handwritten text and signatures. Only the scene name, the guide
			// line in the box and the keyboard button's last argument differ, and the event
			// handler routes events by scene name.
			String CaptureHandwritingScene = "TextCaptureHandWriting";
			if (IsSignature)
			{
				CaptureHandwritingScene = "SignatureCapture";
			}

			var displayTuple = DisplayHelper.GetDisplaySizeSansBar(driver);
			int OutertPanelWidth = displayTuple.Item1;
			int OutertPanelHeight = displayTuple.Item2;
			// CaptureWidth is 80 percent of the panel height and CaptureHeight 80 percent of its
			// width; the scene is CaptureHeight wide and CaptureWidth tall, and centered. Example:
			// an 800 x 480 panel gives a 640 x 384 scene at (80, 48).
			int CaptureWidth = (OutertPanelHeight * 80) / 100;
			int CaptureHeight = (OutertPanelWidth * 80) / 100;
			Error er;
			// Both capture scenes are removed, so only one of them exists at a time.
			er = Fw.DeleteScene("TextCaptureHandWriting");
			er = Fw.DeleteScene("SignatureCapture");
			er = Fw.AddScene(CaptureHandwritingScene, Color.Gray, new Point((OutertPanelWidth - CaptureHeight) / 2, (OutertPanelHeight - CaptureWidth) / 2), new Size(CaptureHeight, CaptureWidth));
			if (er != Error.NoError)
			{
				return false;
			}

			Componentbase com;
			(er, com) = Fw.AddComponent(CaptureHandwritingScene, "Header", new Point(0, 0), new Size(CaptureHeight, (CaptureWidth * 10) / 100), SDFWComponentType.Rectangle, false, true);
			if (er != Error.NoError)
			{
				return false;
			}
			(er, com) = Fw.AddComponent(CaptureHandwritingScene, "CaptureTextImage", new Point(0, (CaptureWidth * 10) / 100), new Size(CaptureHeight, (CaptureWidth * 70) / 100), SDFWComponentType.Box, false, true);
			if (er != Error.NoError)
			{
				return false;
			}
			// The scene height splits into a 10 percent header, the 70 percent writing box and the
			// rest for buttons; in the example the box starts at 38 and is 268 high.
			SimpleDialogFWBox bx = com as SimpleDialogFWBox;
			bx.BoxColor = Color.Black;
			bx.BackGroundColor = Color.LightYellow;
			bx.LineColor = Color.DarkRed;
			if (IsSignature)
			{
				bx.IsDrawLine = true;
			}
			// The four buttons share the width: each is a quarter of it minus 5 wide, and 20
			// percent of the height minus 10 tall. In the example they are 155 x 66, at x 5, 165,
			// 325 and 485 and at y 313.
			int btnX = CaptureHeight / 4 - 5;
			int btnY = (CaptureWidth * 20) / 100 - 10;

			Bitmap BoxPng = new Bitmap(new MemoryStream(Resources.KeyboardPng));
			createbutton(btnX, btnY, BoxPng, Properties.ScrollButtonBackgroundColor, "Keyboard.png");
			createbutton(btnX, btnY, BoxPng, Properties.ScrollButtonBackgroundPressedColor, "KeyboardPressed.png");
			createbutton(btnX, btnY, BoxPng, System.Drawing.Color.Gray, "KeyboardDisabled.png");

			BoxPng = new Bitmap(new MemoryStream(Resources.Okpng));
			createbutton(btnX, btnY, BoxPng, Color.Green, "Ok.png");
			createbutton(btnX, btnY, BoxPng, Color.DarkGreen, "OkPressed.png");
			createbutton(btnX, btnY, BoxPng, System.Drawing.Color.Gray, "OkDisabled.png");

			BoxPng = new Bitmap(new MemoryStream(Resources.Repeatpng));
			createbutton(btnX, btnY, BoxPng, Color.Yellow, "Repeat.png");
			createbutton(btnX, btnY, BoxPng, Color.Orange, "RepeatPressed.png");
			createbutton(btnX, btnY, BoxPng, System.Drawing.Color.Gray, "RepeatDisabled.png");

			BoxPng = new Bitmap(new MemoryStream(Resources.Cancelpng));
			createbutton(btnX, btnY, BoxPng, Color.Red, "Cancel.png");
			createbutton(btnX, btnY, BoxPng, Color.DarkRed, "CancelPressed.png");
			createbutton(btnX, btnY, BoxPng, System.Drawing.Color.Gray, "CancelDisabled.png");

			(er, com) = Fw.AddComponent(CaptureHandwritingScene, "CaptureKeyBoardButton", new Point(5, CaptureWidth - btnY - 5), new Size(0, 0), SDFWComponentType.Button, false, IsSignature == false);
			if (er != Error.NoError)
			{
				return false;
			}
			SimpleDialogFWButton btn = com as SimpleDialogFWButton;
			btn.ImageFile = TempPath + "Keyboard.png";
			btn.PressedImageFile = TempPath + "KeyboardPressed.png";
			btn.DisabledImageFile = TempPath + "KeyboardDisabled.png";
			(er, com) = Fw.AddComponent(CaptureHandwritingScene, "TextCaptureOkButton", new Point(5 + btnX + 5, CaptureWidth - btnY - 5), new Size(0, 0), SDFWComponentType.Button, false, true);
			if (er != Error.NoError)
			{
				return false;
			}
			btn = com as SimpleDialogFWButton;
			btn.ImageFile = TempPath + "Ok.png";
			btn.PressedImageFile = TempPath + "OkPressed.png";
			btn.DisabledImageFile = TempPath + "OkDisabled.png";
			(er, com) = Fw.AddComponent(CaptureHandwritingScene, "TextCaptureRepeatButton", new Point(((5 + btnX) * 2) + 5, CaptureWidth - btnY - 5), new Size(0, 0), SDFWComponentType.Button, false, true);
			if (er != Error.NoError)
			{
				return false;
			}
			btn = com as SimpleDialogFWButton;
			btn.ImageFile = TempPath + "Repeat.png";
			btn.PressedImageFile = TempPath + "RepeatPressed.png";
			btn.DisabledImageFile = TempPath + "RepeatDisabled.png";
			(er, com) = Fw.AddComponent(CaptureHandwritingScene, "TextCaptureCancelButton", new Point(((5 + btnX) * 3) + 5, CaptureWidth - btnY - 5), new Size(0, 0), SDFWComponentType.Button, false, true);
			if (er != Error.NoError)
			{
				return false;
			}
			btn = com as SimpleDialogFWButton;
			btn.ImageFile = TempPath + "Cancel.png";
			btn.PressedImageFile = TempPath + "CancelPressed.png";
			btn.DisabledImageFile = TempPath + "CancelDisabled.png";

			er = Fw.DisplayScene(CaptureHandwritingScene, DispalyOPtion.RefreshContents);
			if (er != Error.NoError)
			{
				return false;
			}
			// The driver's value is saved only on the first suspension, so pressing Repeat, which
			// builds the scene again, cannot overwrite the kept value with false; ClosePopUp
			// restores it.
			if (!IsSignFinishedSuspended)
			{
				PreviouslySetIsSignFinishedEnabled = driver.IsSignFinishedEnabled;
				IsSignFinishedSuspended = true;
			}
			// Sign-finished is turned off during the capture, and pen input then starts in the
			// writing box.
			driver.IsSignFinishedEnabled = false;
			Fw.StartSignatureInBox(CaptureHandwritingScene, "CaptureTextImage"); ;
			return true;
		}
		#region Properties
		public override Properties Properties
        {
            get
            {
				return _dialogProperties;
            }
        }
		#endregion

		#region Constructor

		internal ControllerImpl(IDriver dvr,Sig.PdfClient.IClient clt)
		{
			this.driver = dvr;
			this.client = clt;
			// With a missing client or driver the object is still built but Fw stays null, so
			// Create, StartSignature and most other calls return false or do nothing.
			if(this.client==null||this.driver==null|| _dialogProperties==null)
			{
				logger.Error("PdfClient or Driver is null");
				return;
			}
			Fw = new SDFrameWork(driver);
			if (Fw == null)
			{
				logger.Error("Simpledialog Framework Instantiation failed");
				return;
			}
			ScrollPosition = 0;
			DisPlayedPageNo = 0;
			MaxNoOfPages = 0;
			DisplayedPage = null;
			// Four blank custom buttons, one per slot.
			CustomButtons = new List<CustomButton>
			{
				new CustomButton(),
				new CustomButton(),
				new CustomButton(),
				new CustomButton()
			};
			// Generated images go to a CreatedImages folder inside the temp path; TempPath ends
			// with its separator so that Dispose can empty just that folder.
			TempPath = System.IO.Path.GetTempPath();
			if (!Directory.Exists(TempPath + "\\CreatedImages"))
			{
				Directory.CreateDirectory(TempPath + "\\CreatedImages");
			}
			TempPath += "CreatedImages\\";
			DialogEvents += LogDialogEvent;
		}

		#endregion
		#region Constructors

		static internal ControllerImpl Of(IDriver driver, Sig.PdfClient.IClient client)
		{
			// Any exception from the constructor is logged and turned into a null result.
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
		static internal ControllerImpl Of(ISigning signing)
		{
			return ControllerImpl.Of(signing.Driver, signing.Client);
		}
		static internal async Task<ControllerImpl> Of(IDriver driver, byte[] document)
		{
			// Builds and owns a new PDF client loaded with the given bytes; hasOwnClient makes
			// Dispose release it, while the other overloads leave the client to the caller.
			var client = await Sig.PdfClient.ClientFactory.BuildDefaultAsync().NoSync();
			if (client == null)
			{
				logger.Error("Could not connect");
				return null;
			}
			if (!(await client.LoadPdfAsync(document).NoSync()))
			{
				logger.Error("Could not load the document.");
				return null;
			}
			ControllerImpl ctrlimpl = ControllerImpl.Of(driver, client);
			if (ctrlimpl != null)
			{
				ctrlimpl.hasOwnClient = true;
			}
			return ctrlimpl;
		}
		#endregion
		public override bool StartSignature(string PathFileName = null, bool ScrollTosignature = false)
		{
			return StartDialogsignature(PathFileName, ScrollTosignature);
		}
		public override bool MessageBox(string Heading, string Message, NumberOfMessageBoxButtons NoOfButtons, string ButtonStrings)
		{
			logger.Info("Showing a Message Box");
			return ShowMessageBox(Heading, Message, NoOfButtons, ButtonStrings);
		}
		/// <summary>
		/// Adds Custom buttons which can be accessed at a postion above the pdf page.
		/// </summary>
		/// <param name="ButtonName"></param>
		/// <param name="ImageFile"></param>
		/// <param name="ImagePressedFile"></param>
		/// <param name="DisabledImage"></param>
		/// <param name="ButtonNo"></param>
		/// <returns></returns>
		public override bool AddCustomButton(string ButtonName, string ImageFile, string ImagePressedFile, string DisabledImage, CustomButtonNo ButtonNo)
		{
			// All three image files must exist and the slot must be free, otherwise false is
			// returned. The button only appears when CreateBlankScene next builds the Pdf scene.
			if (!File.Exists(ImageFile) || !File.Exists(ImagePressedFile) || !File.Exists(DisabledImage))
			{
				logger.Error("one or more file does not exists");
				return false;
			}
			if (CustomButtons[(int)ButtonNo].IsEnabled == true)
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
		/// Creates the SignAPI Dialog.
		/// </summary>
		/// <param name="StartPageNo"></param>
		/// <returns></returns>
		public override bool Create(int StartPageNo = 1)
		{
			if (Fw == null || client == null)
			{
				return false;
			}
			// Create opens in form mode: ordinary fields are editable, signature fields are
			// disabled, and the buttons scroll by page.
			IsSignatureMode = false;
			ScrollToSignature = false;
			if(!GetPageFormFields())
            {
				return false;
            }
			// Removed first, so the handler is subscribed only once however often Create is called.
			Fw.FrameWorkEvents -= this.SDialogFrameWorkEventsHandler;
			Fw.FrameWorkEvents += this.SDialogFrameWorkEventsHandler;
			Fw.SetSimpleDialogMode();
			if (!CreateDefaultKeyboards())
			{
				return false;
			}
			// The page count and the clamped start page must be set before CreateBlankScene, which
			// builds the page label from them.
			MaxNoOfPages = client.GetNumberOfPages();
			if (MaxNoOfPages < 0)
			{
				logger.Error("No of pages retuned 0");
				return false;
			}
			// StartPageNo is one-based and is clamped into range. Example with 5 pages: 7 becomes
			// index 4, 0 becomes 0, and 3 becomes 2.
			if(StartPageNo>MaxNoOfPages-1)
            {
				DisPlayedPageNo = MaxNoOfPages - 1;
			}
			else if(StartPageNo<1)
            {
				DisPlayedPageNo = 0;
            }
			else
            {
				DisPlayedPageNo = StartPageNo - 1;
			}
			if (!CreateBlankScene())
			{
				return false;
			}
			// The page bitmap is rendered before the components are added and the Pdf scene is
			// fully drawn.
			if (!GetPageBitmap(DisPlayedPageNo))
			{
				return false;
			}
			if (!AddPageandComponents())
			{
				return false;
			}
			if (Fw.DisplayScene("Pdf", DispalyOPtion.CompleteRedraw) != Error.NoError)
			{
				return false;
			}
			return true;
		}
		private static void LogDialogEvent(object sender, DialogArgs e)
		{
			// NLog fills the named placeholders, in order, with the three arguments that follow.
			logger.Debug("SignAPI Dialog event triggered => PageNo : {e.PageNo}, ComponentName : {e.ComponentName}, ComponentType : {e.ComponentType}", e.PageNo, e.ComponentName, e.ComponentType);
		}
		/// <summary>
		/// Delets the custm button from the display
		/// </summary>
		/// <param name="ButtonNo"></param>
		/// <returns></returns>
		public override bool DeleteCustomButton(CustomButtonNo ButtonNo)
		{
			// Only frees the slot; the button stays on screen until the Pdf scene is built again.
			CustomButtons[(int)ButtonNo].IsEnabled = false;
			return true;
		}
		/// <summary>
		/// Saves the formfield values that are present in the display to the PdfClient.
		/// Doesn't work in SignatureMode.
		/// </summary>
		/// <param name="PathFileName"></param>
		/// <returns></returns>
		public override string Save(String PathFileName = null)
		{
			// In signature mode the fields are read-only, so the PDF is written as it stands
			// without pushing form values; with a null path savepdf makes up a file name next to
			// the assembly.
			if (IsSignatureMode == true)
			{
				return savepdf(PathFileName).Result;
			}
			// Otherwise the dialog's values are pushed to the client first; a null path stops
			// after that and returns null, leaving the values only in the client.
			if (!SaveFormFields().Result)
			{
				return null;
			}
			if (PathFileName == null)
			{
				return null;
			}
			return savepdf(PathFileName).Result; ;
		}
		/// <summary>
		/// Disables all the formfields(except signature field if present) in the pdf client once Dialog created.
		/// </summary>
		/// <returns></returns>
		public override bool DisableFormFields()
		{
			return DisableAllNonSignatureFormFields().Result;
		}
		/// <summary>
		/// Shows messagebox with custom header,message,and buttons.
		/// </summary>
		/// <param name="Heading"></param>
		/// <param name="Message"></param>
		/// <param name="NoOfButtons"></param>
		/// <param name="ButtonStrings"></param>
		/// <returns></returns>
		internal bool ShowMessageBox(string Heading, string Message, NumberOfMessageBoxButtons NoOfButtons, string ButtonStrings)
		{
			if (Fw == null)
			{
				logger.Error("Simpledialog framework is null. Possible SignAPI Dialog not initialised");
				return false;
			}
			if (Fw.ShowMessageBox(Heading, Message, NoOfButtons, ButtonStrings) != Error.NoError)
			{ 
				logger.Error("ShowMessageBox returned error");
				return false;
			}
			return true;
		}
		/// <summary>
		/// Starts signing.
		/// </summary>
		/// <param name="PathFileName"></param>
		/// <param name="ScrollTosignature"></param>
		/// <returns></returns>
		internal bool StartDialogsignature(String PathFileName = null, bool ScrollTosignature = false)
        {
			logger.Info("Starting Dialog Signature Mode ");
			if (Fw == null || client == null)
			{
				logger.Error("Simpledialog framework or PdfClient is null. Possible SignAPI Dialog not initialised");
				return false;
			}

			// Without a path, or when the file is missing, LoadPDFBytes returns false and signing
			// continues on the PDF that is already loaded.
			var t = LoadPDFBytes(PathFileName);

			if (t.Result == true)
			{
				logger.Info($"New pdf {Path.GetFileName(PathFileName)} is loaded in to pdf client");
			}
			// Saves the old formfield values before disabling them for signature capture.
			if (Pages != null && SaveFormFields().Result == false)
			{
				return false;
			}
			// Gets the formfields in the new pdf while preesrving the filled formfields in the old pdf.
			if (GetPageFormFields(false) == false)
			{
				return false;
			}
			// Dsables all non signature formfields in the pdf client,Disabling is done to highlight only signaturefield.
			if (DisableAllNonSignatureFormFields().Result == false)
			{
				return false;
			}
			// Creates a blank display.
			if (CreateBlankScene() == false)
			{
				return false;
			}
			// Sets the simpledialog mode
			if (Fw.SetSimpleDialogMode() == false)
			{
				return false;
			}
			try
			{
				// Removed first, so the handler is subscribed only once, as Create also does.
				Fw.FrameWorkEvents -= this.SDialogFrameWorkEventsHandler;
				Fw.FrameWorkEvents += this.SDialogFrameWorkEventsHandler;
			}
			catch (Exception)
			{

			}
			// Displays the wait scene which waits untill the pdf is loaded.
			if (Fw.DisplayScene("Wait", DispalyOPtion.RefreshContents) != Error.NoError)
			{
				return false;
			}
			// Checks if pages variable is set
			if (Pages == null)
			{
				return false;
			}
			IsSignatureMode = true;
			ScrollToSignature = ScrollTosignature;
			// Deletes all the formfields if any in case of reloading the same pdf
			DeleteAllFormFieldsFromScene();

			// initializes all global variables.
			DisPlayedPageNo = 0;
			ScrollPosition = 0;
			SignatureFieldArrayNo = 0;
			// Gets the max no of signature fields.
			MaxNoOfSignatureFields = GetMaxSignatureFields();
			MaxNoOfPages = client.GetNumberOfPages();
			if (MaxNoOfPages < 0)
			{
				logger.Error("No of pages retuned 0");
				return false;
			}
			// Gets the pdf page image and renders in the display center,by adding margins and cropping
			if (GetPageBitmap(DisPlayedPageNo) == false)
			{
				return false;
			}
			// if Scroll in signture mode is required. then scrolls to the first signature or select the particular signature.
			if (ScrollToSignature == true)
			{
				// Moves to the page holding signature field 0 and scrolls to it before the
				// components are added.
				GetSignatureField(SignatureFieldArrayNo);
			}
			// adda all componenets
			if (AddPageandComponents() == false)
			{
				return false;
			}
			if (Fw.DisplayScene("Pdf", DispalyOPtion.CompleteRedraw) != Error.NoError)
			{
				return false;
			}
			return true;
		}
        /// <summary>
        /// Adds Keyboards.
        /// </summary>
        /// <param name="KeyboardName"></param>
        /// <param name="Row1strings"></param>
        /// <param name="Row2strings"></param>
        /// <param name="Row3strings"></param>
        /// <param name="Row4strings"></param>
        /// <returns></returns>
        public override bool AddKeyboard(string KeyboardName, string Row1strings, string Row2strings, string Row3strings, string Row4strings)
        {
			if (Fw == null || driver == null)
			{
				logger.Error("Simpledialog object or driver object is null");
				return false;
			}
			// Custom names are trimmed and must differ from the five names CreateDefaultKeyboards
			// builds. The rows are joined with ' | ' into the layout format getKeysize reads, so
			// keys inside a row are separated by commas and repeated neighbours merge into one
			// wider key.
			KeyboardName = KeyboardName.Trim();
			if (KeyboardName == "Deutsch" || KeyboardName == "DeutschGroß" || KeyboardName == "English" ||
				KeyboardName == "EnglishCaps" || KeyboardName == "NumericNSymbolsKeyBoard")
			{
				logger.Error("Default Keyboard name used");
				return false;
			}
			String keys = Row1strings + " | " + Row2strings + " | " + Row3strings + " | " + Row4strings;
			string keysizeString = null;
			(keysizeString, keys) = getKeysize(keys);
			var Screzise = DisplayHelper.GetDisplaySize(driver);

			int width = Screzise.Item1;
			int height = Screzise.Item2;
			if (Fw.AddKeyboard(KeyboardName, new Size(width, height / 3), keysizeString, keys, System.Drawing.Color.White, System.Drawing.Color.Black, Color.Gray,
				"Arial", 24, System.Drawing.FontStyle.Regular, System.Drawing.Color.White) != Error.NoError)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Deletes the keyboard from display.
		/// </summary>
		/// <param name="KeyboardName"></param>
		/// <returns></returns>
		public override bool DeleteKeyboard(string KeyboardName)
		{

			if (Fw == null || driver == null)
			{
				logger.Error("Simpledialog object or driver object is null");
				return false;
			}
			KeyboardName = KeyboardName.Trim();
			// The five default keyboards cannot be removed through this call.
			if (KeyboardName == "Deutsch" || KeyboardName == "DeutschGroß" || KeyboardName == "English"
				|| KeyboardName == "EnglishCaps" || KeyboardName == "NumericNSymbolsKeyBoard")
			{
				logger.Error("Default Keyboard name cannot be deleted");
				return false;
			}
			if (Fw.DeleteElement(SDFWComponentType.Keyboard, KeyboardName, null) != Error.NoError)
			{
				return false;
			}
			return true;
		}

		public override void Dispose()
		{
			// Empties the CreatedImages folder only when the framework was built; the client is
			// disposed only when this object created it through the byte array overload.
			if (Fw != null)
			{
				Empty(TempPath);
			}
			if (this.hasOwnClient)
			{
				this.client?.Dispose();
			}
		}
		#region PrivateMethods

		/// <summary>
		/// Counts the signature fields of all pages.
		/// </summary>
		/// <returns></returns>
		private int GetMaxSignatureFields()
		{
			if (Pages == null)
			{
				return 0;
			}
			// Counts SignatureField components over all pages of the model and also stores the
			// count in MaxNoOfSignatureFields, which ScrollToNextSignature uses as its upper
			// bound.
			MaxNoOfSignatureFields = 0;
			foreach (var page in Pages)
			{
				foreach (var component in page.Component)
				{
					if (component is SignatureField)
					{
						MaxNoOfSignatureFields++;
					}
				}
			}
			return MaxNoOfSignatureFields;
		}
		/// <summary>
		/// Loads a pdf file from disk into the pdf client.
		/// </summary>
		/// <param name="FileName"></param>
		/// <returns></returns>
		private async Task<bool> LoadPDFBytes(string FileName)
		{
			if (FileName == null)
			{
				logger.Error("FileName is null. No new pdf is loaded to pdf client");
				return false;
			}
			if (!File.Exists(FileName))
			{
				logger.Error("File Does Not exist");
				return false;
			}
			if (client == null)
			{
				return false;
			}
			// Reads the whole file into memory and hands the bytes to the client.
			return await client.LoadPdfAsync(File.ReadAllBytes(FileName));
		}

		/// <summary>
		/// Called for for pressing button ,radiobutton,text capture(by clicking textfield,or richtextfield, selecting and deselecting combobox or listbox. 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private async void SDialogFrameWorkEventsHandler(object sender, SDFWargs e)
		{
			// Events are ignored until Pages and Fw exist. Events from the capture pop-ups are
			// routed by scene name first; the rest are handled by component type against the model
			// of the displayed page.
			if (Pages != null && Fw != null)
			{
				// args carries the zero-based displayed page number.
				DialogArgs args = new DialogArgs(e.SceneName, e.ComponentName, e.Component, DisPlayedPageNo);

				if (e.SceneName == "TextCapture" || e.SceneName == "TextCaptureHandWriting")
				{
					HandleTextCapturing(sender, e);
					return;
				}
				else if (e.SceneName == "SignatureCapture")
				{
					await HandleSignatureCapture(sender, e).NoSync();
					return;
				}


				switch (e.Component)
				{
					case SDFWComponentType.Button:
						{
							// Scroll buttons are handled here; every other button, including
							// SaveDialog, StartSignature and the custom buttons, is passed on
							// through DialogEvents for the caller to act on.
							if (e.ComponentName == "DnButton" || e.ComponentName == "UpButton")
							{
								ScrollScene(e);
							}
							else
							{
								DialogEvents?.Invoke(null, args);
							}
							break;
						}
					case SDFWComponentType.CheckBox:
						{
							// Components are looked up only on the displayed page, so an event
							// whose name is not on that page is dropped.
							var item = Pages[DisPlayedPageNo].Component.Find(entry => (entry.Name == e.ComponentName));
							if (item == null)
							{
								return;
							}
							(item as CheckBox).IsChecked = e.Clicked_CheckedState;
							DialogEvents?.Invoke(null, args);
							break;
						}
					case SDFWComponentType.RadioButton:
						{
							// Radio choices are named field__Rb__choice in the framework; the part
							// before the marker finds the field and the part after becomes its
							// selection. Example: Gender__Rb__F selects F on the field Gender.
							var RbName = e.ComponentName.Split(new string[] { "__Rb__" }, StringSplitOptions.None);
							var item = Pages[DisPlayedPageNo].Component.Find(entry => (entry.Name == RbName[0]));
							if (item == null)
							{
								return;
							}
							(item as RadioButton).Selection = RbName[1];
							break;
						}
					case SDFWComponentType.Textfield:
					case SDFWComponentType.RichText:
						{
							// Remembers the scene to return to and the field's name, type and
							// size, which CreateTextCaptureScene uses to build a copy of the field
							// in the pop-up.
							SceneNameBeforePopUp = Fw.GetCurrentActiveScene().Name;
							CaptureTextFiledName = args.ComponentName;
							ComponentType = e.Component;
							TextCaptureSize = ((Componentbase)sender).size;
							StartTextCapture();
							break;
						}
					case SDFWComponentType.Box:
						{
							// Clicking a box on the Pdf scene stores its name as SignatureBoxName,
							// which FinishSignatureCapture later looks up as a SignatureField, and
							// opens the signature capture scene.
							if (e.SceneName == "Pdf")
							{
								SceneNameBeforePopUp = Fw.GetCurrentActiveScene().Name;
								SignatureBoxName = e.ComponentName;
								if (CreateTextCaptureHandWritingScene(true) == false)
								{
									return;
								}
							}
							break;
						}
					case SDFWComponentType.ComboBox:
						{
							// The framework's selected display texts are copied into the model;
							// SaveComboBox maps them back to export values.
							var s = sender as SimpleDialogFWComboBox;
							var ComboboxToUpDate = Pages[DisPlayedPageNo].Component.Find(entry => (entry.Name == e.ComponentName));
							if (ComboboxToUpDate == null)
							{
								return;
							}
							(ComboboxToUpDate as ComboBox).SelectedText = s.SelectedText;
							break;
						}
					case SDFWComponentType.ListBox:
						{
							var s = sender as SimpleDialogFWListBox;
							var ListBoxToUpDate = Pages[DisPlayedPageNo].Component.Find(entry => (entry.Name == e.ComponentName));
							if (ListBoxToUpDate == null)
							{
								return;
							}
							(ListBoxToUpDate as ListBox).SelectedText = s.SelectedText;
							break;
						}
				}
			}
		}
		private void HandleTextCapturing(object sender, SDFWargs e)
		{
			if (Pages == null || driver == null || Fw == null)
			{
				return;
			}
			switch (e.Component)
			{
				case SDFWComponentType.Button:
					{
						if (e.ComponentName == "TextCaptureCloseButton")
						{
							// Close copies the edited text from the pop-up into both the model and
							// the field on the Pdf scene, choosing rich text or a single line by
							// IsMultiLine, and then removes both capture scenes.
							var item = Pages[DisPlayedPageNo].Component.Find(entry => (entry.Name == CaptureTextFiledName));
							if (item == null)
							{
								return;
							}
							var TextFIeldToUpDate = item as TextField;
							if (TextFIeldToUpDate.IsMultiLine == true)
							{
								TextFIeldToUpDate.Text = Fw.GetScene(e.SceneName).getRichText(TextFIeldToUpDate.Name).Text;
								Fw.GetScene("Pdf").getRichText(TextFIeldToUpDate.Name).Text = TextFIeldToUpDate.Text;
							}
							else
							{
								TextFIeldToUpDate.Text = Fw.GetScene(e.SceneName).getTextField(TextFIeldToUpDate.Name).Text;
								Fw.GetScene("Pdf").getTextField(TextFIeldToUpDate.Name).Text = TextFIeldToUpDate.Text;
							}
							Fw.DeleteScene("TextCapture");
							Fw.DeleteScene("TextCaptureHandWriting");
							ClosePopUp();

						}
						else if (e.ComponentName == "CaptureHandwritingButton" || e.ComponentName == "TextCaptureRepeatButton")
						{
							// Handwriting is forced as the capture mode only for this
							// StartTextCapture call, and the saved default is put back afterwards.
							// From the keyboard pop-up the previous scene is shown first; Repeat
							// stays in the handwriting pop-up, which gets rebuilt.
							driver.StopSignatureCapture();
							logger.Info("Started TextCpature via Handwriting");
							var def = Properties.DefaultTextCapture;
							Properties.DefaultTextCapture = TextCapture.Handwriting;
							if (e.ComponentName == "CaptureHandwritingButton")
							{
								ClosePopUp();
							}
							StartTextCapture();
							Properties.DefaultTextCapture = def;
						}
						else if (e.ComponentName == "CaptureKeyBoardButton")
						{
							// The same pattern in the other direction, switching from handwriting
							// to the keyboard pop-up.
							driver.StopSignatureCapture();
							logger.Info("Started TextCpature via Keyboard");
							var def = Properties.DefaultTextCapture;
							Properties.DefaultTextCapture = TextCapture.Keyboard;
							ClosePopUp();
							StartTextCapture();
							Properties.DefaultTextCapture = def;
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
				case SDFWComponentType.Keyboard:
					{
						// The field is looked up as a single-line text field first and as rich
						// text if that fails; this decides which delete and append calls are used
						// below.
						SimpleDialogFWKeyBoard currentkeyboard = Fw.GetCurrentActiveKeyBoard();
						Componentbase item = Fw.GetScene(e.SceneName).getTextField(CaptureTextFiledName);
						if (item == null)
						{
							item = Fw.GetScene(e.SceneName).getRichText(CaptureTextFiledName);
						}
						bool ret = false;
						// ?123, ABC and abc swap keyboards in the same place; when the configured
						// keyboard cannot be shown, a fixed entry of AvailableDefaultKeyboards
						// replaces it and is shown instead.
						if (e.KeyText == "?123")
						{
							if (Fw.DisplayKeyboard(Properties.DefaultSymbolsAndNumbersKeyBoard, currentkeyboard.Location) != Error.NoError)
							{
								Properties.DefaultSymbolsAndNumbersKeyBoard = Properties.AvailableDefaultKeyboards[4];
								Fw.DisplayKeyboard(Properties.DefaultSymbolsAndNumbersKeyBoard, currentkeyboard.Location);
							}
						}
						else if (e.KeyText == "ABC")
						{
							if (Fw.DisplayKeyboard(Properties.DefaultCapsKeyBoard, currentkeyboard.Location) != Error.NoError)
							{
								Properties.DefaultCapsKeyBoard = Properties.AvailableDefaultKeyboards[1];
								Fw.DisplayKeyboard(Properties.DefaultCapsKeyBoard, currentkeyboard.Location);
							}

						}
						else if (e.KeyText == "abc")
						{
							if (Fw.DisplayKeyboard(Properties.DefaultKeyboard, currentkeyboard.Location) != Error.NoError)
							{
								Properties.DefaultKeyboard = Properties.AvailableDefaultKeyboards[0];
								Fw.DisplayKeyboard(Properties.DefaultKeyboard, currentkeyboard.Location);
							}
						}
						else if (e.KeyText == "BS")
						{
							if (item is SimpleDialogFWRichText)
							{
								ret = Fw.DeleteRichTextchar(e.SceneName, CaptureTextFiledName);
							}
							else
							{
								ret = Fw.DeleteTextFieldchar(e.SceneName, CaptureTextFiledName);
							}
						}
						else
						{
							// Any other key text is appended; a false result is reported as the
							// maximum number of characters being reached.
							if (item is SimpleDialogFWRichText)
							{
								ret = Fw.AppendRichTextchar(e.SceneName, CaptureTextFiledName, e.KeyText);
							}
							else
							{
								ret = Fw.AppendTextFieldchar(e.SceneName, CaptureTextFiledName, e.KeyText);
							}
							if (ret == false)
							{
								Fw.ShowMessageBox("Warning", "Maximum characters Reached", NumberOfMessageBoxButtons.OneButton, "Ok");
							}
						}
						break;
					}
			}
		}
		private void HandwritingCaptureFinish()
		{
			if (driver == null || Pages == null || Fw == null)
			{
				return;
			}
			driver.StopSignatureCapture();
			var item = Pages[DisPlayedPageNo].Component.Find(entry => (entry.Name == CaptureTextFiledName));
			if (item == null)
			{
				return;
			}
			var fff = item as TextField;

			// The pen image is read at the field's size. The Pdf scene gets a copy fitted to the
			// field with its ratio kept, while the model keeps the image as read and is flagged as
			// an image, so SaveTextField draws it into the PDF instead of setting text.
			driver.ReadSignatureImage(fff.size.Width, fff.size.Height, out Bitmap outp);
			Bitmap NewFont = ResizeTocorrectratio(outp, fff.size);
			if (NewFont == null)
			{
				logger.Error("ReadSignature returned null Bitmap");
				return;
			}
			var item1 = Fw.GetScene("Pdf").getTextField(CaptureTextFiledName);
			item1.bmp = NewFont;
			item1.IsImg = true;
			fff.bmp = outp;
			fff.IsImage = true;
			ClosePopUp();
		}
		private async Task FinishSignatureCapture()
		{
			if (driver == null || Pages == null || Fw == null || client == null)
			{
				return;
			}
			driver.StopSignatureCapture();
			var item = Pages[DisPlayedPageNo].Component.Find(entry => (entry.Name == SignatureBoxName));
			if (item == null)
			{
				return;
			}
			var sfd = item as SignatureField;

			// Same image handling as for handwritten text, except that both the Pdf box and the
			// model keep the fitted bitmap.
			driver.ReadSignatureImage(sfd.size.Width, sfd.size.Height, out Bitmap outp);
			Bitmap NewFont = ResizeTocorrectratio(outp, sfd.size);
			if (NewFont == null)
			{
				logger.Error("ReadSignature returned null Bitmap");
				return;
			}
			var item1 = Fw.GetScene("Pdf").getBox(SignatureBoxName);
			item1.bmp = NewFont;
			item1.Bitmapcaptured = true;
			sfd.bmp = NewFont;
			// The pop-up is closed before signing, so the page scene is back and sign-finished is
			// restored while the signature is completed in the client.
			ClosePopUp();
			if (sfd.Name == null)
			{
				return;
			}
			// Looks up the PDF signature field with the same name and completes it through
			// Signing.FinishSigningAsync with the driver and client; the page is redrawn only when
			// this succeeds.
			var t = await FinishDialogSignature(sfd.Name).NoSync();
			if (t)
			{
				logger.Info("Finished capturing signature");
			}
			else
			{
				logger.Error("Error capturing signature");
				return;
			}
			Fw.DisplayScene("Pdf", DispalyOPtion.RefreshContents);
		}
		private async Task HandleSignatureCapture(object sender, SDFWargs e)
		{
			// Any button first stops the pen capture. Repeat rebuilds the signature scene, Ok
			// finishes and signs, and Cancel returns to the page without a signature.
			if (e.Component == SDFWComponentType.Button)
			{
				if (driver != null)
				{
					driver.StopSignatureCapture();
				}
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
		}
		private System.Drawing.Bitmap ResizeTocorrectratio(System.Drawing.Bitmap bmp, Size size)
		{
			if (bmp == null)
			{
				return null;
			}
			// Fits the bitmap into size while keeping its ratio: it tries the full width first,
			// then the full height if that overflows. Example: 400 x 200 into 100 x 30 first gives
			// 100 x 50, which is too tall, so the result is 60 x 30.
			double ratio = (double)((double)bmp.Height / (double)bmp.Width);
			int height = (int)(size.Width * ratio);
			int width = size.Width;
			if (height > size.Height)
			{
				width = (int)(size.Height / ratio);
				height = size.Height;
			}
			return new System.Drawing.Bitmap(bmp, new Size(width, height));
		}
		private async Task<bool> FinishDialogSignature(String signFieldName)
		{
			if (driver == null || client == null)
			{
				return false;
			}
			Sig.PdfClient.SignatureField signField = await RetrieveSignatureField(signFieldName).NoSync();
			return await Signing.FinishSigningAsync(driver, client, signField).NoSync();
		}
		private async Task<Sig.PdfClient.SignatureField> RetrieveSignatureField(String signFieldName)
		{
			if (client == null)
			{
				return null;
			}
			Sig.PdfClient.IAcroForm AcroForm = await client.GetAcroFormAsync().NoSync();
			if (AcroForm == null || AcroForm.Fields == null)
			{
				logger.Error("Retrieving the AcroForm failed.");
				return null;
			}
			// Fetches the AcroForm again and returns the first signature field whose name matches
			// exactly, or null.
			return AcroForm.Fields.Where(field => field is Sig.PdfClient.SignatureField).Cast<Sig.PdfClient.SignatureField>().Where(field => field.Name.Equals(signFieldName)).FirstOrDefault();
		}
		private void ClosePopUp()
		{
			// Restores sign-finished only if a handwriting scene suspended it, then redraws the
			// scene saved in SceneNameBeforePopUp.
			if (IsSignFinishedSuspended && driver != null)
			{
				driver.IsSignFinishedEnabled = PreviouslySetIsSignFinishedEnabled;
				IsSignFinishedSuspended = false;
			}
			if (Fw != null)
			{
				Fw.DisplayScene(SceneNameBeforePopUp, DispalyOPtion.CompleteRedraw);
			}
		}
		private void StartTextCapture()
		{
			// Keyboard capture opens the keyboard pop-up; every other DefaultTextCapture value
			// opens the handwriting pop-up.
			if (Properties.DefaultTextCapture == TextCapture.Keyboard)
			{
				CreateTextCaptureScene();
			}
			else
			{
				CreateTextCaptureHandWritingScene();
			}
		}
		private void ScrollScene(SDFWargs e)
		{
			if (Fw == null || driver == null || DisplayedPage == null)
			{
				return;
			}
			// In signature navigation mode the buttons step between signature fields instead of
			// scrolling.
			if (ScrollToSignature)
			{
				ScrollToNextSignature(e);
				return;
			}
			// The Wait scene is shown while the form components are removed, a page may be
			// rendered, and the Pdf scene is rebuilt.
			Fw.DisplayScene("Wait", DispalyOPtion.RefreshContents);
			var display = DisplayHelper.GetDisplaySizeSansBar(driver);
			int height = display.Item2;
			DeleteAllFormFieldsFromScene();
			if (e.ComponentName == "DnButton")
			{
				// Down scrolls by ScrollValue and clamps to the page bottom; at the bottom it
				// moves to the top of the next page. Example: a visible height of 400, a page of
				// 1000 and a step of 250 give 0, 250, 500, then 600 instead of 750, and the next
				// press renders the next page at 0.
				if (ScrollPosition + height < DisplayedPage.Height)
				{
					ScrollPosition += Properties.ScrollValue;
					if (ScrollPosition + height > DisplayedPage.Height)
					{
						ScrollPosition = DisplayedPage.Height - height;
					}
				}
				else
				{
					if (DisPlayedPageNo < MaxNoOfPages - 1)
					{
						DisPlayedPageNo += 1;
						ScrollPosition = 0;
						GetPageBitmap(DisPlayedPageNo);
					}
				}
				// Down is disabled at the bottom of the last page, and Up is enabled after every
				// move down.
				if (DisPlayedPageNo >= MaxNoOfPages - 1)
				{
					if (ScrollPosition + height >= DisplayedPage.Height)
					{
						Fw.GetScene("Pdf").getButton("DnButton").Enabled = false;
					}
				}
				Fw.GetScene("Pdf").getButton("UpButton").Enabled = true;
			}
			else
			{
				// Up mirrors this: it scrolls up, clamped at 0, and from the top of a page goes to
				// the bottom of the previous one, which is 600 in the example, or 0 for a page no
				// taller than the view.
				if (ScrollPosition > 0)
				{
					ScrollPosition -= Properties.ScrollValue;
					if (ScrollPosition < 0)
					{
						ScrollPosition = 0;
					}
				}
				else
				{
					if (DisPlayedPageNo > 0)
					{
						DisPlayedPageNo -= 1;
						GetPageBitmap(DisPlayedPageNo);
						if (DisplayedPage.Height > height)
						{
							ScrollPosition = DisplayedPage.Height - height;
						}
						else
						{
							ScrollPosition = 0;
						}
					}
				}
				// Up is disabled at the top of the first page.
				if (DisPlayedPageNo == 0)
				{
					if (ScrollPosition == 0)
					{
						Fw.GetScene("Pdf").getButton("UpButton").Enabled = false;
					}
				}
				Fw.GetScene("Pdf").getButton("DnButton").Enabled = true;
			}
			Fw.GetScene("Pdf").getLabel("PageNo").Text = (DisPlayedPageNo + 1).ToString() + "/" + MaxNoOfPages.ToString();
			AddPageandComponents();
			Fw.DisplayScene("Pdf", DispalyOPtion.CompleteRedraw);
		}
		private void ScrollToNextSignature(SDFWargs e)
		{
			if (Fw == null)
			{
				return;
			}
			Fw.DisplayScene("Wait", DispalyOPtion.RefreshContents);
			DeleteAllFormFieldsFromScene();
			if (e.ComponentName == "DnButton")
			{
				// Down moves to the next signature field number while one exists and otherwise
				// disables Down; Up mirrors this toward field 0.
				Fw.GetScene("Pdf").getButton("UpButton").Enabled = true;
				if (SignatureFieldArrayNo < MaxNoOfSignatureFields - 1)
				{
					SignatureFieldArrayNo += 1;
					GetSignatureField(SignatureFieldArrayNo);
				}
				else
				{
					Fw.GetScene("Pdf").getButton("DnButton").Enabled = false;
				}
			}
			else
			{
				Fw.GetScene("Pdf").getButton("DnButton").Enabled = true;
				if (SignatureFieldArrayNo > 0)
				{
					SignatureFieldArrayNo -= 1;
					GetSignatureField(SignatureFieldArrayNo);
				}
				else
				{
					Fw.GetScene("Pdf").getButton("UpButton").Enabled = false;
				}
			}
			// The page label is updated because GetSignatureField may have switched pages.
			Fw.GetScene("Pdf").getLabel("PageNo").Text = (DisPlayedPageNo + 1).ToString() + "/" + MaxNoOfPages.ToString();
			AddPageandComponents();
			Fw.DisplayScene("Pdf", DispalyOPtion.CompleteRedraw);
		}
		SignatureField GetSignatureField(int SignatureFieldArrayNo)
		{
			SignatureField ss = null;
			if (Pages == null || driver == null || DisplayedPage == null)
			{
				return null;
			}
			// Finds the component with the given SignatureFieldNo, renders its page if it is not
			// the one shown, and ends both loops by setting i past the end.
			for (int i = 0; i < MaxNoOfPages; i++)
			{
				foreach (var item in Pages[i].Component)
				{
					var ss1 = item as SignatureField;
					if (ss1 != null)
					{
						if (ss1.SignatureFieldNo == SignatureFieldArrayNo)
						{
							if (DisPlayedPageNo != i)
							{
								DisPlayedPageNo = i;
								GetPageBitmap(DisPlayedPageNo);
							}
							ss = ss1;
							i = MaxNoOfPages;
							break;
						}
					}
				}
			}
			if (ss != null)
			{
				var display = DisplayHelper.GetDisplaySizeSansBar(driver);
				int height = display.Item2;
				// The view is placed 150 pixels above the field and clamped to the page. Example:
				// a field at y 100 gives 0; a field at y 900 on a 1000 pixel page with a 400 pixel
				// view gives 750, which is clamped to 600.
				ScrollPosition = ss.Position.Y - 150;
				if (ScrollPosition < 0)
				{
					ScrollPosition = 0;
				}
				if (ScrollPosition + height > DisplayedPage.Height)
				{
					ScrollPosition = DisplayedPage.Height - height;
				}
			}
			// The result is null on every path; callers rely only on the changes to
			// DisPlayedPageNo, DisplayedPage and ScrollPosition.
			return null;
		}
		void DeleteAllFormFieldsFromScene()
		{
			if (Fw == null || Pages == null)
			{
				return;
			}
			// Removes the page image, then each model component from the Pdf scene by the type it
			// was shown with: one element per radio choice under the field__Rb__choice name, rich
			// text or text field by IsMultiLine, and a Box for signature fields. Any other
			// component type falls back to the radio button type.
			Fw.DeleteElement(SDFWComponentType.Image, "Pdf", "Scene");
			foreach (var i in Pages)
			{
				foreach (var j in i.Component)
				{
					var ff = j as RadioButton;
					if (ff != null)
					{
						var t = SimpledialogFrameWork.SDFWComponentType.RadioButton;
						for (int k = 0; k < ff.Choices.Count(); k++)
						{
							Fw.DeleteElement(t, "Pdf", ff.Name + "__Rb__" + ff.Choices[k]);

						}
					}
					else
					{
						var TestType = SimpledialogFrameWork.SDFWComponentType.RadioButton;
						var tfF = j as TextField;
						if (j is CheckBox)
						{
							TestType = SimpledialogFrameWork.SDFWComponentType.CheckBox;
						}
						else if (tfF != null)
						{
							if (tfF.IsMultiLine == true)
							{
								TestType = SimpledialogFrameWork.SDFWComponentType.RichText;
							}
							else
							{
								TestType = SimpledialogFrameWork.SDFWComponentType.Textfield;
							}
						}
						else if (j is SignatureField)
						{
							TestType = SimpledialogFrameWork.SDFWComponentType.Box;
						}
						else if (j is Button)
						{
							TestType = SimpledialogFrameWork.SDFWComponentType.Button;
						}
						else if (j is ComboBox)
						{
							TestType = SimpledialogFrameWork.SDFWComponentType.ComboBox;
						}
						else if (j is ListBox)
						{
							TestType = SimpledialogFrameWork.SDFWComponentType.ListBox;
						}
						Fw.DeleteElement(TestType, "Pdf", j.Name);
					}
				}
			}
		}
		/// <summary>
		/// This method saves the data of (textfield, ccheckbox, combobox, listbox, radiobutton)added in the 
		/// simpledilogframework in to the pdf client while preserving the original data
		/// </summary>
		async Task<bool> SaveFormFields()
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
			// Each component's save call starts its own client task; components with nothing to
			// save return null and are skipped, and every started task is awaited.
			List<Task> SavingTasksList = new List<Task>();
			foreach (var k in Pages)
			{
				foreach (var m in k.Component)
				{
					var ff = m as RadioButton;
					if (ff != null)
					{
						Task t = SaveRadioButton(ff);
						if (t != null)
						{
							SavingTasksList.Add(t);
						}
					}
					else
					{
						var ff1 = m as CheckBox;
						if (ff1 != null)
						{
							Task t = SaveCheckBox(ff1);
							if (t != null)
							{
								SavingTasksList.Add(t);
							}
						}
						else
						{
							var ff2 = m as TextField;
							if (ff2 != null)
							{
								Task t = SaveTextField(ff2);
								if (t != null)
								{
									SavingTasksList.Add(t);
								}
							}
							else
							{
								var ff3 = m as ComboBox;
								if (ff3 != null)
								{
									Task t = SaveComboBox(ff3);
									if (t != null)
									{
										SavingTasksList.Add(t);
									}
								}
								else
								{
									var ff4 = m as ListBox;
									if (ff4 != null)
									{
										Task t = SaveListBox(ff4);
										if (t != null)
										{
											SavingTasksList.Add(t);
										}
									}
								}
							}
						}
					}
				}
			}
			// Waits for every task to finish one at a time; a faulted or cancelled task is logged
			// and makes the method return false.
			bool allSaved = true;
			while (SavingTasksList.Count > 0)
			{
				var t = await Task.WhenAny(SavingTasksList);
				SavingTasksList.Remove(t);
				if (t.IsFaulted || t.IsCanceled)
				{
					logger.Error(t.Exception, "Saving a formfield failed");
					allSaved = false;
				}
			}
			logger.Info("Saving Formfields Tasks completed");
			return allSaved;
		}
		/// <summary>
		/// Saves the radiobutton values from the IDriver to SigPdfClient and returns the saving task.
		/// </summary>
		/// <param name="DRb"></param>
		/// <returns></returns>
		Task SaveRadioButton(RadioButton DRb)
		{
			if (client == null)
			{
				return null;
			}
			// Fields are matched to the PDF by type and name; with no match nothing is saved and
			// an error is logged. The single selection is sent as a one-element list.
			var item = client.GetAcroForm()?.Fields?.Where(X => X is Sig.PdfClient.RadioButton)?.Where(Y => Y.Name == DRb.Name)?.FirstOrDefault() as Sig.PdfClient.RadioButton;
			if (item == null)
			{
				logger.Error("Inavlid Radiobutton element, could not be saved  to pdf");
				return null;
			}
			logger.Info("Saving RadioButton Task started {DRb.Name}", DRb.Name);
			return item.SetSelectionAsync(new[] { DRb.Selection });
		}
		/// <summary>
		/// Saves the checkbox values from the IDriver to SigPdfClient and returns the saving task.
		/// </summary>
		/// <param name="DCb"></param>
		/// <returns></returns>
		Task SaveCheckBox(CheckBox DCb)
		{
			if (client == null)
			{
				return null;
			}
			var item = client.GetAcroForm()?.Fields?.Where(X => X is Sig.PdfClient.CheckBox)?.Where(Y => Y.Name == DCb.Name)?.FirstOrDefault() as Sig.PdfClient.CheckBox;
			if (item == null)
			{
				logger.Error("Inavlid CheckBox element, could not be saved  to pdf");
				return null;
			}
			Task t = null;
			// The checked state maps to CheckAsync and the unchecked state to UnCheckAsync.
			if (DCb.IsChecked == true)
			{
				t = item.CheckAsync();
			}
			else
			{
				t = item.UnCheckAsync();
			}
			logger.Info("Saving Checkbox  Task started {DCb.Name}", DCb.Name);
			return t;
		}
		/// <summary>
		/// Saves the textfield values from the IDriver to SigPdfClient and returns the saving task.
		/// </summary>
		/// <param name="DTf"></param>
		/// <returns></returns>
		Task SaveTextField(TextField DTf)
		{
			if (client == null)
			{
				return null;
			}
			var TfToSave = client.GetAcroForm()?.Fields?.Where(X => X is Sig.PdfClient.TextField)?.Where(Y => Y.Name == DTf.Name)?.FirstOrDefault() as Sig.PdfClient.TextField;
			if (TfToSave == null)
			{
				logger.Error("Inavlid TextField element, could not be saved  to pdf");
				return null;
			}
			Task t = null;
			// A handwritten field is drawn as an image at the field's position; otherwise its text
			// is set. A field flagged as an image without a bitmap, or one with null text, gets no
			// task.
			if (DTf.IsImage == true && DTf.bmp != null)
			{
				t = client.DrawImageAsync(TfToSave.Position, DTf.bmp);
			}
			else if (DTf.IsImage == false && DTf.Text != null)
			{
				t = TfToSave.SetTextAsync(DTf.Text);
			}
			logger.Info("Saving TextField Task started {DTf.Name}", DTf.Name);
			return t;
		}
		/// <summary>
		/// Saves the combobox values from the IDriver to SigPdfClient and returns the saving task.
		/// </summary>
		/// <param name="DComb"></param>
		/// <returns></returns>
		Task SaveComboBox(ComboBox DComb)
		{
			if (client == null)
			{
				return null;
			}
			var item = client.GetAcroForm()?.Fields?.Where(X => X is Sig.PdfClient.ComboBox)?.Where(Y => Y.Name == DComb.Name)?.FirstOrDefault() as Sig.PdfClient.ComboBox;
			// Nothing is saved when no entry is selected. The display texts in SelectedText are
			// mapped back to export values through CollectionText, so every selected text must be
			// in CollectionText.
			if (item != null && DComb.SelectedText.Count() > 0)
			{
				var clist = new List<string>();
				foreach (var k in DComb.SelectedText)
				{
					var dl = DComb.CollectionText.IndexOf(k);
					clist.Add(DComb.Choices[dl]);
				}
				logger.Info("Saving ComboBox Task started {DComb.Name}", DComb.Name);
				return item.SetSelectionAsync(clist);
			}
			return null;

		}
		/// <summary>
		/// Saves the listbox values from the IDriver to SigPdfClient and returns the saving task.
		/// </summary>
		/// <param name="DList"></param>
		/// <returns></returns>
		Task SaveListBox(ListBox DList)
		{

			if (client == null)
			{
				return null;
			}
			var item = client.GetAcroForm()?.Fields?.Where(X => X is Sig.PdfClient.ListBox)?.Where(Y => Y.Name == DList.Name)?.FirstOrDefault() as Sig.PdfClient.ListBox;
			if (item != null && DList.SelectedText.Count() > 0)
			{
				var clist = new List<string>();
				foreach (var s in DList.SelectedText)
				{
					// The same mapping as for combo boxes; because CollectionText equals Choices
					// for list boxes, each value maps to itself.
					var al = DList.CollectionText.IndexOf(s);
					clist.Add(DList.Choices[al]);
				}
				logger.Info("Saving ListBox Task started {DComb.Name}", DList.Name);
				return item.SetSelectionAsync(clist); ;
			}
			return null;
		}
		/// <summary>
		/// Saves the pdffile
		/// </summary>
		/// <param name="PathFileName">Path FileName to which hte pdfclient data is saved.</param>
		/// <returns>The error code</returns>
		async Task<string> savepdf(string PathFileName)
		{
			if (client == null)
			{
				return null;
			}
			if (PathFileName == null)
			{
				// Without a path, the file goes next to the executing assembly, named
				// ModifiedFormFields followed by the current time.
				PathFileName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\ModifiedFormFields" + DateTime.Now.ToString("yyyy-dd-M--HH-mm-ss") + ".pdf";
			}
			var t = await client.DownloadPdfAsync().NoSync();
			if (t == null)
			{
				return null;
			}
			// If the file exists, the current time is appended to its name and the data is written
			// there; the path actually used is returned.
			if (File.Exists(PathFileName) == true)
			{
				PathFileName = Path.GetDirectoryName(PathFileName) + "\\" + Path.GetFileNameWithoutExtension(PathFileName) + DateTime.Now.ToString("yyyy-dd-M--HH-mm-ss") + ".pdf";

			}
			File.WriteAllBytes(PathFileName, t);
			return PathFileName;
		}
		/// <summary>
		/// Disables all formfields except signature fields.
		/// </summary>
		/// <returns></returns>
		async Task<bool> DisableAllNonSignatureFormFields()
		{
			if (client == null || driver == null || Properties == null)
			{
				logger.Error("PdfClient or Driver is null");
				return false;
			}
			Sig.PdfClient.IAcroForm acroForm = client.GetAcroForm();
			if (acroForm == null)
			{
				logger.Error("IAcroForm Returned null");
				return false;
			}
			List<Task> DisableTaskList = new List<Task>();
			foreach (var item in acroForm.Fields)
			{
				if (item is Sig.PdfClient.SignatureField)
				{
					continue;
				}
				// Every field except signature fields is set read-only in the client. The tasks
				// are awaited one by one without checking for faults, so the result is true once
				// the AcroForm has been read.
				DisableTaskList.Add(item.SetReadOnlyAsync(true));
			}
			while (DisableTaskList.Count > 0)
			{
				var t = await Task.WhenAny(DisableTaskList);
				DisableTaskList.Remove(t);
			}
			logger.Info("Disabling Formfields Tasks completed");
			return true;
		}

		public void Empty(String Path)
		{
			if (Path == null)
			{
				return;
			}
			// Deletes every file and subfolder inside the folder but keeps the folder itself.
			DirectoryInfo directory = new DirectoryInfo(Path);

			foreach (FileInfo file in directory.GetFiles())
				file.Delete();

			foreach (DirectoryInfo subDirectory in directory.GetDirectories())
				subDirectory.Delete(true);
		}
		#endregion
	}
}
