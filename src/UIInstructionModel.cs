/*
 * Holds the state of one operator-panel instruction and turns it into a reply. The main
 * constructor copies the instruction type, url, messages and argument dictionary from the event
 * args. It then lets ParseArgs decode the controller-style text values into headers, message
 * lines, buttons, list items and numeric limits. Views read and write the public properties. Each
 * property set that changes a value goes through SetProperty, which raises ModelUpdated. When the
 * dialog ends, GetTPCompleteEventArgs packs the answer held in NumValue, AlphaValue, TPAnswer or
 * SelectedItem into a TPCompleteEventArgs, chosen by InstructionType.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.Controller.IRC5.UIInstructions;
using DRAVEVIO.Robotics.Paint.Convert;
using DRAVEVIO.Robotics.Paint.Drawing;

namespace DRAVEVIO.Robotics.Paint.TPU.Screens.OperatorIO
{
	public class UIInstructionModel
		{
			#region private fields

		private UIInstructionType _instructionType;
		private string _url;
		private string _messages;
		/// <summary>
		/// Created with the field rather than in a constructor, so every constructor has it.
		/// SetTPCompleteEventArgs appends to it and TpMessages exposes it.
		/// </summary>
		private List<string> _tpmessages = new List<string>();
		private Dictionary<string, string> _args;

		private string _header;
		private string _message;
		private List<string> _msgarray;
		private bool _wrap;
		private UIIcon _icon;

		private double _initvalue;
		private double _minvalue;
		private double _maxvalue;
		private bool _asinteger;
		private List<ButtonItem> _btnarray;

		private double _increment;
		private string _initstring;
		private int _defaultindex;
		private List<UIListItem> _listitems;
		private UIListItem _selectedItem;

		private bool _visible;
		private string _numValue;
		private string _alphaValue;
		private List<string> _rangeArray;
		private string _tpText;
		private string _infoText;

		/// <summary>
		/// Only subscribing to and unsubscribing from ModelUpdated take this lock.
		/// </summary>
		private readonly object _lockObject = new object();
		private event EventHandler _modelUpdated;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="UIInstructionModel"/> class.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="tp">The <see cref="TpInstructionsEventArgs"/> instance containing the event data.</param>
		public UIInstructionModel(RobUIInstructions sender, TpInstructionsEventArgs tp)
		{
			// The list fields are created before ParseArgs runs, because the parsers append to
			// them through ref and would otherwise meet null lists.
			try
			{
				this._msgarray = new List<string>();
				this._rangeArray = new List<string>();
				this._btnarray = new List<ButtonItem>();
				this._listitems = new List<UIListItem>();
				// InstructionType is assigned before Messages because the Messages setter pads
				// text according to the current instruction type.
				this.InstructionType = tp.InstructionType;
				this.Url = tp.Url;
				this.Messages = tp.Messages;
				this.Args = tp.Args;

				switch (tp.InstructionEventType)
				{
					case UIInstructionEventType.Input:
					case UIInstructionEventType.Read:
						this.Visible = true;
						break;
					default:
						this.Visible = false;
						break;
				}

				ParseArgs(tp);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		private void ParseArgs(TpInstructionsEventArgs tp)
		{
			// Keys are matched case-insensitively through ToLower, and unknown keys are ignored. A
			// value that bool.Parse, int.Parse or Enum.Parse rejects throws out of the
			// constructor. The buttons, btnarray and tpfk keys all write into the same _btnarray,
			// so their results build on each other.
			foreach (KeyValuePair<string, string> kvp in tp.Args)
			{
				switch (kvp.Key.ToLower())
				{
					case "header":
						Header = RapidStringToString(kvp.Value);
						break;
					
					case "message":
						Message = RapidStringToString(kvp.Value);
						break;
					
					case "msgarray":
						ParsMsgArray(ref _msgarray, kvp.Value);
						// The property is given the same list reference it already holds, so
						// SetProperty finds them equal and raises no event for this step.
						Msgaarray = _msgarray;
						break;
					
					case "wrap":
						Wrap = bool.Parse(kvp.Value);
						break;
					
					case "icon":
						Icon = (UIIcon)Enum.Parse(typeof(UIIcon), kvp.Value, true);
						break;
					
					case "buttons":
						CreateButtons(ref _btnarray, kvp.Value);
						Btnarray = _btnarray;
						break;
					
					case "defaultindex":
						Defaultindex = int.Parse(kvp.Value);
						break;
					
					case "btnarray":
						ParsBtnArray(ref _btnarray, kvp.Value);
						// The whole list is reversed, including any entries that earlier keys
						// added. Ids given by ParsBtnArray stay as they were, so for ["A","B"] the
						// result is B with id 2 followed by A with id 1.
						_btnarray.Reverse();
						Btnarray = _btnarray;
						break;
					
					case "listitems":
						ParsListItem(ref _listitems, kvp.Value);
						Listitems = _listitems;
						// Re-assigning the same index raises no event, but the setter still runs
						// its selection code. So a defaultindex that arrived before the list items
						// now selects its item.
						Defaultindex = _defaultindex;
						break; 
					
					case "msgline1":
						MsgLine1 = RapidStringToString(kvp.Value);
						break;
					
					case "msgline2":
						MsgLine2 = RapidStringToString(kvp.Value);
						break;
					
					case "msgline3":
						MsgLine3 = RapidStringToString(kvp.Value);
						break;
					
					case "msgline4":
						MsgLine4 = RapidStringToString(kvp.Value);
						break;
					
					case "msgline5":
						MsgLine5 = RapidStringToString(kvp.Value);
						break;
					
					case "initstring":
						Initstring = RapidStringToString(kvp.Value);
						break;
					
					case "initvalue":
						Initvalue = Convert.Convert.ToDouble(kvp.Value);
						break;
					
					case "maxvalue":
						Maxvalue = Convert.Convert.ToDouble(kvp.Value);
						// RangeArray receives a label and then its value, so maxvalue and minvalue
						// together add four entries in the order their keys arrive.
						RangeArray.Add("Max:");
						RangeArray.Add(string.Format("{0}", Maxvalue));
						break;
					
					case "minvalue":
						Minvalue = Convert.Convert.ToDouble(kvp.Value);
						RangeArray.Add("Min:");
						RangeArray.Add(string.Format("{0}", Minvalue));
						break;
					
					// Only the presence of this key matters; its value is never read.
					case "asinterger":
						Asinteger = true;
						break;
					
					case "increment":
						Increment = Convert.Convert.ToDouble(kvp.Value);
						break;
					
					case ("tptext"):
						string txt = RapidStringToString(kvp.Value);
						// An empty text leaves any earlier _tpText in place. Writing the field
						// directly raises no ModelUpdated.
						if (txt.Length > 0)
						{
							_tpText = txt;
						}
						break;
					
					case("tpfk1"):
                    case("tpfk2"):
                    case("tpfk3"):
                    case("tpfk4"):
                    case("tpfk5"):
                        string val = RapidStringToString(kvp.Value);
                        // Each function key is appended with id Count + 1, so the id is its
                        // 1-based position in the list, counting any earlier entries.
                        _btnarray.Add(new ButtonItem(val.Trim(), (_btnarray.Count + 1).ToString()));
                    break;
					}
				}
			}

		#endregion

		#region Private members

		/// <summary>
		/// Method to convert a rapidstring to a n ormal string
		/// </summary>
		/// <param name="rapidString"></param>
		[ExcludeFromCodeCoverage]
		private string RapidStringToString(string rapidString)
		{
			// Strips one leading '[' or '"' and then one more '"', and does the same at the end.
			// For ["abc"] (7 chars) startidx becomes 2 and endidx becomes 5, giving "abc". For ""
			// (two quotes) endidx would drop to 0, so it is clamped to startidx 2 and the result
			// is empty. An empty input is returned as empty.
			int startidx = 0;
			int endidx = rapidString.Length;
			if (rapidString.Length > 0)
			{
				if (rapidString[0] == '[' || rapidString[0] == '"')
				{
					startidx++;
					if (rapidString[1] == '"')
					{
						startidx++;
					}
				}
				if (rapidString[rapidString.Length - 1] == ']' || rapidString[rapidString.Length - 1] == '"')
				{
					endidx--;
					if (rapidString[rapidString.Length - 2] == '"')
					{
						endidx--;
					}
					if (endidx < startidx)
					{
						endidx = startidx;
					}
				}
			}
			return rapidString.Substring(startidx, endidx - startidx);
		}

		[ExcludeFromCodeCoverage]
		private void ParsMsgArray(ref List<string> mArray, string value)
		{
			// Quotes and brackets are dropped rather than tracked, and each ',' or ']' closes one
			// element, with an empty element stored as a single space. ["a","","b"] therefore adds
			// "a", " " and "b". Because quotes are not tracked, a comma inside a quoted element
			// also splits it.
			StringBuilder strArray = new StringBuilder(string.Empty);
			for (int loop = 0; loop < value.Length; loop++)
			{
				switch (value[loop])
				{
					case '\"':
						break;
					case '[':
						break;
					case ']':
						if (strArray.Length == 0)
						{
							strArray.Append(" ");
						}
						mArray.Add(strArray.ToString());
						break;
					case ',':
						if (strArray.Length == 0)
						{
							strArray.Append(" ");
						}
						mArray.Add(strArray.ToString());
						strArray.Length = 0;
						break;
					case '\\':
					default:
						strArray.Append(value[loop]);
						break;
				}
			}
		}

		[ExcludeFromCodeCoverage]
		private void CreateButtons(ref List<ButtonItem> list, string text)
		{
		    // The text is read as an integer and cast to UIButton. A value that matches none of
		    // the cases adds nothing.
		    UIButton button = (UIButton)(int.Parse(text));

			switch (button)
			{
				// Four blank entries go first, so Ok (code "1") is the fifth entry when the list
				// starts empty. OkCancel does the same with three blanks, which puts Ok and Cancel
				// fourth and fifth.
				case UIButton.OkOnly:
					list.Add(new ButtonItem(string.Empty, string.Empty));
					list.Add(new ButtonItem(string.Empty, string.Empty));
					list.Add(new ButtonItem(string.Empty, string.Empty));
					list.Add(new ButtonItem(string.Empty, string.Empty));
					list.Add(new ButtonItem("Ok", "1"));
					break;
				case UIButton.AbortRetryIgnore:
					// Each Insert(0) puts its item ahead of the previous one, so the final order
					// is Ignore, Retry, Abort, followed by anything already in the list.
					list.Insert(0, new ButtonItem("Abort", "2"));
					list.Insert(0, new ButtonItem("Retry", "3"));
					list.Insert(0, new ButtonItem("Ignore", "4"));
					break;
				case UIButton.OkCancel:
					list.Add(new ButtonItem(string.Empty, string.Empty));
					list.Add(new ButtonItem(string.Empty, string.Empty));
					list.Add(new ButtonItem(string.Empty, string.Empty));
					list.Add(new ButtonItem("Ok", "1"));
					list.Add(new ButtonItem("Cancel", "5"));
					break;
				case UIButton.RetryCancel:
					list.Insert(0, new ButtonItem("Retry", "3"));
					list.Insert(0, new ButtonItem("Cancel", "5"));
					break;
				case UIButton.YesNo:
					list.Insert(0, new ButtonItem("Yes", "6"));
					list.Insert(0, new ButtonItem("No", "7"));
					break;
				case UIButton.YesNoCancel:
					list.Insert(0, new ButtonItem("Yes", "6"));
					list.Insert(0, new ButtonItem("No", "7"));
                    list.Insert(0, new ButtonItem("Cancel", "5"));
					break;
			}
			
		}

		[ExcludeFromCodeCoverage]
		private void ParsListItem(ref List<UIListItem> lstItem, string value)
		{
			// state 0 is outside everything, 1 is inside the outer list and 2 is inside one item.
			// item 1 collects the name and item 2 collects the description. Spaces, quotes and
			// semicolons are dropped. For [["A","x"],["B","y"]] this adds (A,x,1) and (B,y,2).
			int state = 0;
			int item = 0;
			StringBuilder name = new StringBuilder(string.Empty);
			StringBuilder descr = new StringBuilder(string.Empty);
			for (int loop = 0; loop < value.Length; loop++)
			{
				switch (value[loop])
				{
					case ' ':
						break;

					case ',':
						// Any comma switches to the description. The comma between items also does
						// this, but the next '[' sets item back to 1.
						item = 2;
						break;

					case '\"':
						break;

					case ';':
						break;
					
					case '[':
						if (state == 0)
						{
							state = 1;
						}
						else if (state == 1)
						{
							state = 2;
							item = 1;
						}
						break;

					// An item is stored only if a comma was seen. Its index is the list's 1-based
					// position.
					case ']':
						if (item == 2)
						{
							lstItem.Add(
							new UIListItem(
								name.ToString(),
								descr.ToString(),
								lstItem.Count + 1));
							name.Length = 0;
							descr.Length = 0;
							item = 0;
						}
						if (state == 2)
						{
							state = 1;
						}
						break;

					case '\\':
						if (item == 1)
						{
							name.Append(value[loop]);
						}
						else if (item == 2)
						{
							descr.Append(value[loop]);
						}
						break;
					default:
						if (item == 1)
						{
							name.Append(value[loop]);
						}
						else if (item == 2)
						{
							descr.Append(value[loop]);
						}
						break;
				}
			}

			// An input that ends inside an item, or with an item that had no comma, throws. For
			// [["A"]] the name is never stored and item stays 1, so it throws.
			if ((state > 1) || item != 0)
			{
				throw new ArgumentException("Invalid list item string " + value);
			}
		}

		[ExcludeFromCodeCoverage]
		public static string WordWrap(string text, int width)
		{
			int pos, next;
			StringBuilder sb = new StringBuilder();

			// A width below 1 returns the text unchanged. Otherwise every non-empty output line
			// ends with a newline.
			if (width < 1)
				return text;

			// Each existing line is cut into chunks of at most width characters, and whitespace at
			// the start of each following chunk is skipped. "aaa bbb ccc" at width 5 becomes
			// "aaa", "bbb", "ccc", each followed by a newline.
			for (pos = 0; pos < text.Length; pos = next)
			{
				int eol = text.IndexOf(Environment.NewLine, pos);
				if (eol == -1)
					next = eol = text.Length;
				else
					next = eol + Environment.NewLine.Length;

				if (eol > pos)
				{
					do
					{
						int len = eol - pos;
						if (len > width)
							len = BreakLine(text, pos, width);
						sb.Append(text, pos, len);
						sb.Append(Environment.NewLine);

						pos += len;

						for (; pos < eol && char.IsWhiteSpace(text[pos]); pos++)
						{
							// empty loop
						}
					}
					while (eol > pos);
				}
				else
					sb.Append(Environment.NewLine);
			}
			return sb.ToString();
		}

		[ExcludeFromCodeCoverage]
		static int BreakLine(string text, int pos, int max)
		{
			// This is called only when the line is longer than max, so text[pos + max] lies inside
			// the line. The method searches backward for whitespace and returns the length up to
			// the last non-space character before it. A word longer than max has no whitespace to
			// find, so the line is cut at exactly max.
			int i = max;
			while (i >= 0 && !char.IsWhiteSpace(text[pos + i]))
				i--;

			if (i < 0)
				return max;

			while (i >= 0 && char.IsWhiteSpace(text[pos + i]))
				i--;

			return i + 1;
		}

		[ExcludeFromCodeCoverage]
		private void ParsBtnArray(ref List<ButtonItem> btnLst, string value)
		{
			// Same tokenizing as ParsMsgArray, but each element becomes a ButtonItem with a
			// trimmed label and id Count + 1. Empty elements stay as blank buttons.
			StringBuilder strArray = new StringBuilder(string.Empty);
			for (int loop = 0; loop < value.Length; loop++)
			{
				switch (value[loop])
				{
					case '\"':
						break;
					case '[':
						break;
					case ']':
						btnLst.Add(new ButtonItem(strArray.ToString().Trim(), (btnLst.Count + 1).ToString()));
						break;
					case ',':
						btnLst.Add(new ButtonItem(strArray.ToString().Trim(), (btnLst.Count + 1).ToString()));
						strArray.Length = 0;	
						break;
					case '\\':
					default:
						strArray.Append(value[loop]);
						break;
				}
			}
		}
		#endregion

		#region Live Mode Constructors

		/// <summary>
		/// Construcutor for Live Mode if model need to be instanciated and then data needs to be populated into model
		/// </summary>
		public UIInstructionModel()
		{
			// These constructors leave the list fields null until something assigns them, unlike
			// the constructor that takes event args. InstructionType UiNone means Messages is not
			// padded.
			this.InstructionType = UIInstructionType.UiNone;
			this.Url = string.Empty;			
			this.Messages = string.Empty;			
			this.Args = new Dictionary<string, string>();			
		}

		/// <summary>
		/// Construcutor for Live Mode if model need to be instanciated and then data needs to be populated into model in case of TP Modal
		/// </summary>
		public UIInstructionModel(string infoText)
		{
			this.InfoText = infoText;
			this.InstructionType = UIInstructionType.UiNone;
			this.Url = string.Empty;
			this.Messages = string.Empty;
			this.Args = new Dictionary<string, string>();
		}
		#endregion

		#region Public members

		public UIInstructionType InstructionType
		{
			get { return _instructionType; }
			set { SetProperty(ref _instructionType, value); }
		}

		public string Url
		{
			get { return _url; }
			set { SetProperty(ref _url, value); }
		}

		public string Messages
		{
			get { return _messages; }
			set
			{
				string tempMessage = value;
				// Only TPReadFK, TPReadNum and TPReadNumReg pass their text through FormatValue
				// before it is stored.
				switch (_instructionType)
				{
					case UIInstructionType.TPReadFK:
					case UIInstructionType.TPReadNum:
					case UIInstructionType.TPReadNumReg:
						tempMessage = this.FormatValue(tempMessage);
						break;
				}

				SetProperty(ref _messages, tempMessage);
			}
		}

		private string FormatValue(string value)
		{
			// Null or empty text is returned as it is. Any other text gets at least one space
			// appended and is padded to 80 characters: "abc" becomes 80 characters, and a
			// 90-character text becomes 91.
			if (string.IsNullOrEmpty(value))
			{
				return value;
			}
			do
			{
				value = value + " ";
			} while (value.Length < 80);
			return value;
		}

		public object TpMessages
		{
			get
			{
				return _tpmessages;
			}
		}
		
		public Dictionary<string, string> Args
		{
			get { return _args; }
			set { SetProperty(ref _args, value); }
		}

		public string TPText
		{
			get { return _tpText; }
			set { SetProperty(ref _tpText, value); }
		}

		public string Header
		{
			get { return _header; }
			set { SetProperty(ref _header, value); }
		}

		public string Message
		{
			get { return _message; }
			set { SetProperty(ref _message, value); }
		}

		public List<string> Msgaarray
		{
			get { return  _msgarray; }
			set { SetProperty(ref _msgarray, value); }
		}
		public List<string> RangeArray
		{
			get { return _rangeArray; }
			set { SetProperty(ref _rangeArray, value); }
		}

		public bool Wrap
		{
			get { return _wrap; }
			set { SetProperty(ref _wrap, value); }
		}

		public UIIcon Icon
		{
			get { return _icon; }
			set { SetProperty(ref _icon, value); }
		}

		public double Initvalue
		{
			get { return _initvalue; }
			set
			{
				SetProperty(ref _initvalue, value);
				// Keeps NumValue, which the reply reads, in step with the initial number.
				NumValue = value.ToString();
			}
		}

		public double Minvalue
		{
			get { return _minvalue; }
			set { SetProperty(ref _minvalue, value); }
		}
		public double Maxvalue
		{
			get { return _maxvalue; }
			set { SetProperty(ref _maxvalue, value); }
		}
		public bool Asinteger
		{
			get { return _asinteger; }
			set { SetProperty(ref _asinteger, value); }
		}

		public List<ButtonItem> Btnarray
		{
			get { return _btnarray; }
			set { SetProperty(ref _btnarray, value); }
		}

		public double Increment
		{
			get { return _increment; }
			set { SetProperty(ref _increment, value); }
		}

		public string Initstring
		{
			get { return _initstring; }
			set
			{
				SetProperty(ref _initstring, value);
				// Copies the initial string into AlphaValue, which the TPReadAlphaNum reply reads.
				AlphaValue = value;
			}
		}

		public int Defaultindex
		{
			get { return _defaultindex; }
			set
			{
				SetProperty(ref _defaultindex, value);
				// The index is 1-based, and 0 or an index beyond the list leaves SelectedItem
				// unchanged. This code runs even when SetProperty reports no change.
				if (_listitems != null && _defaultindex > 0 && _listitems.Count >= _defaultindex)
				{
					this.SelectedItem = _listitems[_defaultindex - 1];
				}
			}
		}

		public List<UIListItem> Listitems
		{
			get { return _listitems; }
			set { SetProperty(ref _listitems, value); }
		}

		public UIListItem SelectedItem
		{
			get { return _selectedItem; }
			set { SetProperty(ref _selectedItem, value); }
		} 

		public string NumValue
		{
			get { return _numValue; }
			set { SetProperty(ref _numValue, value); }
		}

		public bool Visible
		{
			get { return _visible; }
			set { SetProperty(ref _visible,value); }
		}

		public string AlphaValue
		{
			get { return _alphaValue; }
			set { SetProperty(ref _alphaValue, value); }
		}

		/// <summary>
		/// These are plain auto-properties, so setting them does not raise ModelUpdated.
		/// </summary>
		public string MsgLine1 { get; set;}
		public string MsgLine2 { get; set;}
		public string MsgLine3 { get; set;}
		public string MsgLine4 { get; set;}
		public string MsgLine5 { get; set;}

		[ExcludeFromCodeCoverage]
		internal void SetTPCompleteEventArgs(TPCompleteEventArgs tpCompleteEventArgs)
		{
			// The message is added without raising ModelUpdated.
			_tpmessages.Add(tpCompleteEventArgs.Msg);
		}

		public string InfoText
		{
			get { return _infoText; }
			set { SetProperty(ref _infoText, value); }
		}

		#endregion

		#region INotifyPropertyChanged

		/// <summary>
		/// Raised when the state of model changes.
		/// </summary>
		public event EventHandler ModelUpdated
		{
			add
			{
				// Adding a handler immediately raises ModelUpdated to all subscribers, the new one
				// included, so a view can draw the current state at once.
				lock (_lockObject)
				{
					_modelUpdated += value;
					FireModelUpdated();
				}
			}

			remove
			{
				lock (_lockObject)
				{
					_modelUpdated -= value;
				}
			}
		}

		protected bool SetProperty<T>(ref T storage, T value)
		{

			// object.Equals compares lists by reference, so changing a list in place and assigning
			// it back raises no event.
			if (object.Equals(storage, value))
				return false;
			
			storage = value;
			FireModelUpdated();
			return true;
		}

		/// <summary>
		/// Fires the model updated event.
		/// </summary>
		private void FireModelUpdated()
		{
			if (_modelUpdated != null)
				_modelUpdated(this, new EventArgs());
		}
		#endregion

		#region TP Screen Public Members

		/// <summary>
		/// Gets the TP complete event args.
		/// </summary>
		/// <returns></returns>
		internal TPCompleteEventArgs GetTPCompleteEventArgs()
		{
			// An InstructionType that no case handles keeps this one-element array whose entry is
			// null.
			string[] strarray = new string[1];
			string sendTestRes = " -> ";
			
		
			switch (InstructionType)
			{
				case (UIInstructionType.UiNumEntry):
				case (UIInstructionType.UIAlphaEntryDialog):
				case (UIInstructionType.UiNumTune):
				case (UIInstructionType.UINumTuneDialog):
    				strarray=new string[] { "Result", NumValue };
					sendTestRes += NumValue;
					break;
				case (UIInstructionType.TPReadChoice):
				case (UIInstructionType.UIMessageBoxDialog):
					strarray = new string[] { "Result", TPAnswer };
					sendTestRes += TPAnswer;
					break;
				case (UIInstructionType.TPReadNum):
				case (UIInstructionType.TPReadNumReg):
					strarray = new string[] { "TPAnswer", NumValue};
					sendTestRes += NumValue;
					break;
				case (UIInstructionType.TPReadNumReg30):
				case (UIInstructionType.TPReadNumRegPers):
					strarray = new string[] { "Result", NumValue };
					sendTestRes += NumValue;	
					break;
				case (UIInstructionType.TPReadFK):
					strarray = new string[] { "TPAnswer", TPAnswer };
					sendTestRes += TPAnswer;
					break;
				case (UIInstructionType.UiListView):
					// SelectedItem must be set before this case runs. Its 1-based Index is sent,
					// followed by TPAnswer.
					strarray = new string[] { "ResultIndex", SelectedItem.Index.ToString(), "Result", TPAnswer };
					sendTestRes += SelectedItem.Index.ToString();
					break;
				case (UIInstructionType.TPReadAlphaNum):
					// The alphanumeric result is sent inside double quotes, while the display
					// string shows it without them.
					strarray = new string[] { "Result", string.Format("\"{0}\"", AlphaValue) };
					sendTestRes += AlphaValue;
					break;
			}

			return new TPCompleteEventArgs(Url, sendTestRes,strarray);
		}

		public string TPAnswer
		{
			get { return _tpAnswer; }
			set { SetProperty(ref _tpAnswer, value); }
		}

		public string TPAnswerText
		{
			// The getter adds "->" in front, so text set to "Ok" reads back as "->Ok".
			get { return "->" + _tpAnswerText; }
			set { SetProperty(ref _tpAnswerText, value); }
		}
		
		public void CreateDefaultButton()
		{
			// A new list, so that Btnarray sees a changed value and raises ModelUpdated.
			List<ButtonItem> buttons = new List<ButtonItem>(_btnarray);
			// The Ok-only layout appends four blanks and then Ok after any existing entries.
			CreateButtons(ref buttons, ((int)UIButton.OkOnly).ToString());
			Btnarray = buttons;
		}

		private string _tpAnswer;
		private string _tpAnswerText;
		private bool _showAlphaPad;
		private bool _showNumPad;

		public bool ShowAlphaPad
		{
			get { return _showAlphaPad; }
			set { SetProperty(ref _showAlphaPad, value); }
		}

		public bool ShowNumPad
		{
			get { return _showNumPad; }
			set { SetProperty(ref _showNumPad, value); }
		}

		#endregion
	}
}
