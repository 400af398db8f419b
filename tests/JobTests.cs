/*
 * Drives the operator window end to end through Pendant: each test raises controller instructions
 * or presses keys and shortcuts, then checks the log rows, the menu's shortcut IDs, the active
 * screen and the answers the controller recorded. Each test builds its own Pendant in a using
 * block, so every test starts on a freshly loaded window. A test that expects no answer checks
 * that the recorded list is still empty.
 */
using System;
using System.IO;
using System.Linq;
using DRAVEVIO.Robotics.Paint.TPU;
using DRAVEVIO.Robotics.Paint.TPU.Controls;
using DRAVEVIO.Robotics.Paint.TPU.Screens.OperatorIO;
using DRAVEVIO.Robotics.Paint.TPU.Screens.OperatorIO.Views;
using Xunit;
using static DRAVEVIO.Robotics.Paint.Controller.IRC5.UIInstructions.UIInstructionType;
using static DRAVEVIO.Robotics.Paint.TPU.enumKeys;

namespace OperatorIO.Tests
{
    /// <summary>
    /// One test for each job the window does, started as the controller or the operator starts
    /// it.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void LogALine()
        {
            using (Pendant p = new Pendant())
            {
                // A written line also makes the window the active screen.
                p.Raise(TP_WriteLine, "Hello");
                Assert.Same(p.Window, p.App.ActiveScreen);
                p.Raise(TP_UnknownWriteLine, "");
                p.Raise(TP_WriteLine, new string('x', 45));
                // Expected rows: Hello, a single space for the empty unknown-write line, then the
                // 45 x's split into a 40-character row and a 5-character row; the fifth row is
                // still empty.
                Assert.Equal(new[] { "Hello", " ", new string('x', 40), "xxxxx", "" }, p.LogRows().Take(5));
            }
        }

        [Fact]
        public void ClearTheLog()
        {
            using (Pendant p = new Pendant())
            {
                p.Raise(TP_WriteLine, "one");
                // The controller's clear-log instruction and the operator's Clear shortcut must
                // both leave every row an empty string.
                p.Raise(TP_ClearLog, "");
                Assert.All(p.LogRows(), row => Assert.Equal("", row));
                p.Raise(TP_WriteLine, "two");
                p.Press("Clear");
                Assert.All(p.LogRows(), row => Assert.Equal("", row));
            }
        }

        [Fact]
        public void Suspend()
        {
            using (Pendant p = new Pendant())
            {
                // Suspend toggles: the first press selects the shortcut and the second clears it.
                p.Press("Suspend");
                Assert.True(p.Window.Menu.GetItem("Suspend").Selected);
                p.Raise(TP_WriteLine, "quiet");
                // While suspended the line is still logged, but the window does not take the
                // screen.
                Assert.Null(p.App.ActiveScreen);
                Assert.Equal("quiet", p.LogRows()[0]);
                p.Press("Suspend");
                Assert.False(p.Window.Menu.GetItem("Suspend").Selected);
                p.Raise(TP_WriteLine, "loud");
                Assert.Same(p.Window, p.App.ActiveScreen);
            }
        }

        [Fact]
        public void FunctionKeyQuestion()
        {
            using (Pendant p = new Pendant())
            {
                // Each tpfkN argument becomes a shortcut with ID N and the quoted label as text,
                // so pressing ID 2 picks No.
                p.Raise(TP_ReadFK, "Go on?", "tpfk1=\"Yes\"", "tpfk2=\"No\"");
                Assert.Equal(new[] { "1", "2" }, p.MenuIds);
                p.Press("2");
                Assert.Equal(new[] { "TPAnswer", "2" }, p.LastAnswer);
                Assert.Single(p.Controller.Completions);
                // The log shows the question, then the chosen label after an arrow.
                Assert.Equal(new[] { "Go on?", "->No" }, p.LogRows().Take(2));
            }
        }

        [Fact]
        public void ReadANumber()
        {
            using (Pendant p = new Pendant())
            {
                p.Raise(TP_ReadNum, "How many?");
                Assert.Equal("How many?", p.LogRows()[0]);
                Assert.Equal(new[] { "123" }, p.MenuIds);
                // Against the three-column number pad starting on 7: Enter types 7, Right and
                // Enter add 8, CurPos lands on 5 three buttons on and Enter adds it, giving 785;
                // Prev sends nothing, and the next Enter answers.
                p.Keys(Enter, Right, Enter, CurPos, Enter, Prev);
                Assert.Empty(p.Controller.Answers);
                p.Keys(Enter);
                Assert.Equal(new[] { "TPAnswer", "785" }, p.LastAnswer);
                Assert.Equal("->785", p.LogRows()[1]);
            }
        }

        [Fact]
        public void NumberEntryWithLimits()
        {
            using (Pendant p = new Pendant())
            {
                // With min and max limits an alpha-entry instruction opens the number-entry view,
                // whose labels run Max, Min, then the header.
                p.Raise(UIAlphaEntry, "", "header=\"Speed\"", "msgarray=[\"Set it\"]", "icon=1", "minvalue=0", "maxvalue=10", "initvalue=5");
                UINumEntryView view = Assert.IsType<UINumEntryView>(p.Window.CurrentView);
                Assert.Equal(new[] { "Max: 10", "Min: 0", "Speed" }, view.Controls.OfType<TpuLabel>().Select(l => l.Text));
                Assert.Contains("Set it", p.Find<TpuTextBox>().Text);
                Assert.NotNull(p.Find<TpuPictureBox>().Image);
                Assert.Equal(5, view.Value);

                // Starting on 7, two Enters type 77 over the 5, above the maximum of 10, so Escape
                // and Enter send nothing.
                p.Keys(IR_KEY_ENTER, IR_KEY_ENTER, IR_KEY_ESCAPE, IR_KEY_ENTER);
                Assert.Empty(p.Controller.Answers);
                // Left from OK reaches Del, cutting 77 to 7; Right returns to OK and Enter answers
                // 7.
                p.Keys(IR_KEY_ARROW_LEFT, IR_KEY_ENTER, IR_KEY_ARROW_RIGHT, IR_KEY_ENTER);
                Assert.Equal(new[] { "Result", "7" }, p.LastAnswer);
            }
        }

        [Fact]
        public void TuneANumber()
        {
            using (Pendant p = new Pendant())
            {
                p.Raise(UINumTune, "", "minvalue=0", "maxvalue=6", "increment=2", "initvalue=3");
                p.Keys(TPK_ENTER, TPK_ENTER);
                // From 3 with increment 2, two Enters leave 6, the maximum, not 7.
                Assert.Equal(6, ((UINumTuneView)p.Window.CurrentView).Value);
                p.Keys(TPK_ARR_RIGHT, TPK_ENTER, TPK_ARR_RIGHT, TPK_ENTER);
                Assert.Equal(new[] { "Result", "4" }, p.LastAnswer);
            }
        }

        [Fact]
        public void TextEntry()
        {
            using (Pendant p = new Pendant())
            {
                p.Raise(UIAlphaEntryList, "", "initstring=\"AB\"");
                p.Keys(TPK_ENTER, TPK_ARR_RIGHT, TPK_ENTER, TPK_BACKSPACE, TPK_ENTER);
                // The answer keeps the text in quotes, while the log shows it bare after an arrow.
                Assert.Equal(new[] { "Result", "\"ABAB\"" }, p.LastAnswer);
                Assert.Equal("->ABAB", p.LogRows()[0]);
            }
        }

        [Fact]
        public void MessageBox()
        {
            using (Pendant p = new Pendant())
            {
                // buttons=4 is the YesNo set, listed reversed as No (7), then Yes (6).
                p.Raise(UIMessageBox, "", "header=\"Door\"", "msgarray=[\"one\",\"two\"]", "icon=2", "buttons=4");
                Assert.Same(p.Window, p.App.ActiveScreen);
                Assert.Equal("Door", p.Find<TpuLabel>().Text);
                Assert.NotNull(p.Find<TpuPictureBox>().Image);
                Assert.Equal(new[] { "7", "6" }, p.MenuIds);
                // CurPos scrolls the message down one line; Touchup scrolls back to the top.
                p.Keys(CurPos);
                Assert.Equal(1, p.Find<TpuTextBox>().TopLine);
                p.Keys(Touchup);
                Assert.Equal(0, p.Find<TpuTextBox>().TopLine);
                p.Press("6");
                Assert.Equal(new[] { "Result", "6" }, p.LastAnswer);

                // A btnarray replaces the set and is shown reversed; with neither argument the set
                // is four empty shortcuts, then Ok.
                p.Raise(UIMessageBox, "", "btnarray=[\"Go\",\"Stop\"]");
                Assert.Equal(new[] { "Stop", "Go" }, p.Window.Menu.Items.Select(s => s.Text));
                p.Raise(UIMessageBox, "");
                Assert.Equal(new[] { "", "", "", "", "Ok" }, p.Window.Menu.Items.Select(s => s.Text));
            }
        }

        [Fact]
        public void PickFromAList()
        {
            using (Pendant p = new Pendant())
            {
                // defaultindex counts from 1, so 2 selects grid row 1; buttons=2 gives shortcut
                // IDs 1 and 5.
                p.Raise(UIList, "", "header=\"Colour\"", "listitems=[[\"\",\"Red\"],[\"\",\"Green\"],[\"\",\"Blue\"]]", "defaultindex=2", "buttons=2");
                TpuGrid grid = p.Find<TpuGrid>();
                Assert.Equal(new[] { "Red", "Green", "Blue" }, Enumerable.Range(0, 3).Select(r => grid.Items[0, r].Text));
                Assert.Equal(1, grid.Row);
                p.Press("1");
                Assert.Equal(new[] { "ResultIndex", "2", "Result", "1" }, p.LastAnswer);
                p.Keys(Touchup);
                p.Press("5");
                Assert.Equal(new[] { "ResultIndex", "1", "Result", "5" }, p.LastAnswer);
                // Three CurPos steps from the first of three rows stop on the last, answered as
                // index 3.
                p.Keys(CurPos, CurPos, CurPos);
                p.Press("1");
                Assert.Equal("3", p.LastAnswer[1]);
                // Without defaultindex the first row answers as index 1.
                p.Raise(UIList, "", "listitems=[[\"\",\"Red\"],[\"\",\"Green\"]]");
                p.Press("1");
                Assert.Equal(new[] { "ResultIndex", "1", "Result", "1" }, p.LastAnswer);
            }
        }

        [Fact]
        public void CancelFromTheController()
        {
            using (Pendant p = new Pendant())
            {
                p.Raise(UIMessageBox, "", "buttons=1");
                // Cancelling the shown box removes its view and restores the window's Clear and
                // Suspend shortcuts without answering.
                p.Raise(DRAVEVIO.Robotics.Paint.Controller.IRC5.UIInstructions.UIInstructionEventType.TpsCancelEvent, UIMessageBox, "");
                Assert.Null(p.Window.CurrentView);
                Assert.Empty(p.Window.Controls.OfType<ViewBase>());
                Assert.Equal(new[] { "Clear", "Suspend" }, p.MenuIds);
                Assert.Empty(p.Controller.Answers);
            }
        }

        [Fact]
        public void CloseOnTpLatest()
        {
            using (Pendant p = new Pendant())
            {
                p.Raise(TP_WriteLine, "x");
                p.Raise(TP_KeepTP_Visible, "TP_OTHER");
                Assert.Same(p.Window, p.App.ActiveScreen);
                // The lower-case tp_latest still closes the window, while TP_OTHER does not.
                p.Raise(TP_KeepTP_Visible, "tp_latest");
                Assert.Null(p.App.ActiveScreen);
                Assert.False(p.Window.Visible);
            }
        }

        [Fact]
        public void ShowOrHideThePad()
        {
            using (Pendant p = new Pendant())
            {
                p.Raise(UIAlphaEntryList, "");
                // ABC toggles the alpha pad; for a number read, 123 toggles the whole current
                // view. Neither answers.
                TpuAlphaPad pad = p.Find<TpuAlphaPad>();
                p.Press("ABC");
                Assert.False(pad.Visible);
                p.Press("ABC");
                Assert.True(pad.Visible);

                p.Raise(TP_ReadNum, "n");
                p.Press("123");
                Assert.False(p.Window.CurrentView.Visible);
                p.Press("123");
                Assert.True(p.Window.CurrentView.Visible);
                Assert.Empty(p.Controller.Answers);
            }
        }

        [Fact]
        public void UnsupportedInstruction()
        {
            using (Pendant p = new Pendant())
            {
                // Console.Error is swapped to capture the message; finally restores it even if
                // Raise throws, so later tests write to the real stream.
                TextWriter error = Console.Error;
                StringWriter log = new StringWriter();
                Console.SetError(log);
                try
                {
                    p.Raise(TPReadNumReg30, "n");
                }
                finally
                {
                    Console.SetError(error);
                }
                Assert.Contains("Instruction Type not supported: TPReadNumReg30", log.ToString());
                Assert.Null(p.Window.CurrentView);
                Assert.Null(p.App.ActiveScreen);
                Assert.Equal("", p.LogRows()[0]);
            }
        }

        [Fact]
        public void ModelForOtherCallers()
        {
            Assert.Equal("one two" + Environment.NewLine + "three" + Environment.NewLine, UIInstructionModel.WordWrap("one two three", 8));

            UIInstructionModel model = new UIInstructionModel("info");
            Assert.Equal("info", model.InfoText);
            int updates = 0;
            // Subscribing fires ModelUpdated at once, so the count is 1 before any change; the
            // three assignments then add only two.
            model.ModelUpdated += delegate { updates++; };
            Assert.Equal(1, updates);
            model.Header = "h";
            model.Header = "h";
            model.Icon = DRAVEVIO.Robotics.Paint.Controller.IRC5.UIInstructions.UIIcon.Error;
            Assert.Equal(3, updates);
            Assert.Empty(new UIInstructionModel().Args);
        }
    }
}
