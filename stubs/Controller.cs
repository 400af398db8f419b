// Stand-in for the robot controller's interface, which can't be had here: the controller raises
// operator instructions and records the answers and completions that the pendant sends back,
// writing one line for each.
using System.Collections.Generic;
using System.IO;
using DRAVEVIO.Robotics.Paint.Controller.IRC5.UIInstructions;
using DRAVEVIO.Robotics.Paint.TPU;

namespace DRAVEVIO.Robotics.Paint.Controller.IRC5
{
    public class RobController
    {
        public RobController(TextWriter output)
        {
            UIInstructions = new RobUIInstructions(output);
        }

        public RobUIInstructions UIInstructions { get; private set; }
    }
}

namespace DRAVEVIO.Robotics.Paint.Controller.IRC5.UIInstructions
{
    public class RobUIInstructions
    {
        private readonly TextWriter m_Output;

        public RobUIInstructions(TextWriter output)
        {
            m_Output = output;
            Answers = new List<TPCompleteEventArgs>();
            Completions = new List<TPCompleteEventArgs>();
        }

        public event Handler<RobUIInstructions, TpInstructionsEventArgs> OnTpInstructions;

        public List<TPCompleteEventArgs> Answers { get; private set; }
        public List<TPCompleteEventArgs> Completions { get; private set; }

        /// <summary>
        /// The controller's side: raises an operator instruction.
        /// </summary>
        public void RaiseTpInstructions(TpInstructionsEventArgs tp)
        {
            if (OnTpInstructions != null)
            {
                OnTpInstructions(this, tp);
            }
        }

        public void SendTpInstructionsAnswer(TPCompleteEventArgs tpEvent)
        {
            Answers.Add(tpEvent);
            string line = "answer " + tpEvent.Url + " " + tpEvent.Msg;
            for (int i = 0; i + 1 < tpEvent.Values.Length; i += 2)
            {
                line += " " + tpEvent.Values[i] + "=" + tpEvent.Values[i + 1];
            }
            m_Output.WriteLine(line);
        }

        public void SendTpInstructionsCompleted(TPCompleteEventArgs tpEvent)
        {
            Completions.Add(tpEvent);
            m_Output.WriteLine("completed " + tpEvent.Url + " " + tpEvent.Msg);
        }
    }

    public enum UIInstructionEventType
    {
        TpsRefreshEvent,
        TpsCompletedEvent,
        TpsCancelEvent,
        Input,
        Read,
    }

    /// <summary>
    /// The window and the model name the same instructions two ways; the names of one
    /// instruction share its value.
    /// </summary>
    public enum UIInstructionType
    {
        UiNone,
        TP_WriteLine,
        TP_UnknownWriteLine,
        TP_ClearLog,
        TP_KeepTP_Visible,
        TPReadFK, TP_ReadFK = TPReadFK,
        TPReadNum, TP_ReadNum = TPReadNum,
        TPReadNumReg, TP_ReadNumInt = TPReadNumReg,
        TPReadNumReg30,
        TPReadNumRegPers,
        UiNumEntry, UIAlphaEntry = UiNumEntry,
        UIAlphaEntryDialog,
        TPReadAlphaNum, UIAlphaEntryList = TPReadAlphaNum,
        TPReadChoice, UIMessageBox = TPReadChoice,
        UIMessageBoxDialog,
        UiNumTune, UINumTune = UiNumTune,
        UINumTuneDialog,
        UiListView, UIList = UiListView,
    }

    public enum UIButton
    {
        OkOnly = 0,
        AbortRetryIgnore,
        OkCancel,
        RetryCancel,
        YesNo,
        YesNoCancel,
    }

    public enum UIIcon
    {
        Info = 1, iiiInfo = Info,
        Warning = 2, iiiWarning = Warning,
        Error = 3, iiiError = Error,
    }

    public class TpInstructionsEventArgs
    {
        public TpInstructionsEventArgs(UIInstructionEventType eventType, UIInstructionType instructionType, string url, string messages, Dictionary<string, string> args)
        {
            InstructionEventType = eventType;
            InstructionType = instructionType;
            Url = url;
            Messages = messages;
            Args = args;
        }

        public UIInstructionEventType InstructionEventType { get; private set; }
        public UIInstructionType InstructionType { get; private set; }
        public string Url { get; private set; }
        public string Messages { get; private set; }
        public Dictionary<string, string> Args { get; private set; }
    }

    /// <summary>
    /// An answer to the controller: the instruction's url, a message and key/value pairs laid out
    /// one after the other.
    /// </summary>
    public class TPCompleteEventArgs
    {
        public TPCompleteEventArgs(string url, string msg, string[] values)
        {
            Url = url;
            Msg = msg;
            Values = values;
        }

        public string Url { get; private set; }
        public string Msg { get; private set; }
        public string[] Values { get; private set; }
    }

    /// <summary>
    /// One entry of a list: an image name, the text shown and its 1-based index.
    /// </summary>
    public class UIListItem
    {
        public UIListItem(string image, string text, int index)
        {
            Image = image;
            Text = text;
            Index = index;
        }

        public string Image { get; private set; }
        public string Text { get; private set; }
        public int Index { get; private set; }
    }
}
