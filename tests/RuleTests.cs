/*
 * Checks the rules under the jobs piece by piece: the model is built straight from instruction
 * arguments and inspected for parsing, button sets, list selection, padding and answer keys; the
 * log is driven directly and read through Pendant.Rows; and a few window cases run through a full
 * Pendant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Paint.Controller.IRC5.UIInstructions;
using DRAVEVIO.Robotics.Paint.TPU.Screens.OperatorIO;
using Xunit;
using static DRAVEVIO.Robotics.Paint.Controller.IRC5.UIInstructions.UIInstructionType;
using static DRAVEVIO.Robotics.Paint.TPU.enumKeys;

namespace OperatorIO.Tests
{
    /// <summary>
    /// The rules the jobs rest on: the model's parsing and answers, the log, the number entry's
    /// range check and the window's branches.
    /// </summary>
    public class RuleTests
    {
        private static UIInstructionModel Model(UIInstructionType type, string messages, params string[] args)
        {
            // The model gets null for its first constructor argument and always a refresh event.
            return new UIInstructionModel(null, new TpInstructionsEventArgs(UIInstructionEventType.TpsRefreshEvent, type, "url", messages, Pendant.Args(args)));
        }

        private static string[] Buttons(UIInstructionModel model)
        {
            // Buttons are flattened to Text:Id so a whole set compares as one string.
            return model.Btnarray.Select(b => b.Text + ":" + b.Id).ToArray();
        }

        [Fact]
        public void RapidStringsLoseTheirQuotesAndBrackets()
        {
            Assert.Equal("abc", Model(UIMessageBox, "", "header=\"abc\"").Header);
            Assert.Equal("abc", Model(UIMessageBox, "", "header=[\"abc\"]").Header);
            Assert.Equal("", Model(UIMessageBox, "", "header=\"\"").Header);
            // Keys match regardless of case, and an unquoted value passes through unchanged.
            Assert.Equal("abc", Model(UIMessageBox, "", "HEADER=abc").Header);
        }

        [Fact]
        public void MsgArrayKeepsEmptyEntriesAsOneSpace()
        {
            // An empty message entry becomes a single space instead of vanishing.
            Assert.Equal(new[] { "a", " ", "c" }, Model(UIMessageBox, "", "msgarray=[\"a\",\"\",\"c\"]").Msgaarray);
        }

        [Theory]
        [InlineData(UIButton.OkOnly, ":,:,:,:,Ok:1")]
        [InlineData(UIButton.AbortRetryIgnore, "Ignore:4,Retry:3,Abort:2")]
        [InlineData(UIButton.OkCancel, ":,:,:,Ok:1,Cancel:5")]
        [InlineData(UIButton.RetryCancel, "Cancel:5,Retry:3")]
        [InlineData(UIButton.YesNo, "No:7,Yes:6")]
        [InlineData(UIButton.YesNoCancel, "Cancel:5,No:7,Yes:6")]
        public void EachButtonSetHasItsTextsAndIds(UIButton buttons, string expected)
        {
            Assert.Equal(expected, string.Join(",", Buttons(Model(UIMessageBox, "", "buttons=" + (int)buttons))));
        }

        [Fact]
        public void BtnArrayIsReversedAndTpfkKeysNumberOnFromTheList()
        {
            // btnarray ids follow the list's order from 1 and texts are trimmed, " Stop " giving
            // Stop; a tpfk1 after a two-item list numbers on as 3 and comes after the reversed
            // list.
            Assert.Equal(new[] { "Wait:3", "Stop:2", "Go:1" }, Buttons(Model(UIMessageBox, "", "btnarray=[\"Go\",\" Stop \",\"Wait\"]")));
            Assert.Equal(new[] { "B:2", "A:1", "F1:3" }, Buttons(Model(TP_ReadFK, "", "btnarray=[\"A\",\"B\"]", "tpfk1=\"F1 \"")));
        }

        [Fact]
        public void ListItemsAreParsedAndAnUnclosedListIsRejected()
        {
            UIInstructionModel model = Model(UIList, "", "listitems=[[\"img\",\"Red\"],[\"\",\"Blue\"]]");
            // Each item is an image and text pair, indexed from 1.
            Assert.Equal(new[] { "img/Red/1", "/Blue/2" }, model.Listitems.Select(i => i.Image + "/" + i.Text + "/" + i.Index));
            Assert.Throws<ArgumentException>(() => Model(UIList, "", "listitems=[[\"\",\"Red\""));
        }

        [Fact]
        public void DefaultIndexSelectsBeforeOrAfterListItemsWithinRange()
        {
            const string items = "listitems=[[\"\",\"Red\"],[\"\",\"Blue\"]]";
            Assert.Equal("Blue", Model(UIList, "", "defaultindex=2", items).SelectedItem.Text);
            Assert.Equal("Blue", Model(UIList, "", items, "defaultindex=2").SelectedItem.Text);
            // defaultindex selects whether it arrives before or after listitems; 3 of two items
            // selects nothing.
            Assert.Null(Model(UIList, "", items, "defaultindex=3").SelectedItem);
        }

        [Fact]
        public void LimitsGoIntoRangeArrayInTheOrderTheyArrive()
        {
            UIInstructionModel model = Model(UINumTune, "", "maxvalue=10", "minvalue=0.5");
            // Max arrives first here, so its pair leads RangeArray.
            Assert.Equal(new[] { "Max:", "10", "Min:", "0.5" }, model.RangeArray);
            Assert.Equal(0.5, model.Minvalue);
        }

        [Fact]
        public void TpReadMessagesArePaddedToEightyCharacters()
        {
            Assert.Equal("Hi".PadRight(80), Model(TP_ReadFK, "Hi").Messages);
            // An 80-character message gains one trailing space; an empty one stays empty, and
            // TP_WriteLine is not padded.
            Assert.Equal(new string('x', 80) + " ", Model(TP_ReadNum, new string('x', 80)).Messages);
            Assert.Equal("", Model(TP_ReadNumInt, "").Messages);
            Assert.Equal("Hi", Model(TP_WriteLine, "Hi").Messages);
        }

        [Theory]
        [InlineData(TPReadNum, "TPAnswer", "4")]
        [InlineData(TPReadNumReg30, "Result", "4")]
        [InlineData(UiNumEntry, "Result", "4")]
        [InlineData(UIAlphaEntryDialog, "Result", "4")]
        [InlineData(UINumTuneDialog, "Result", "4")]
        [InlineData(TPReadChoice, "Result", "6")]
        [InlineData(UIMessageBoxDialog, "Result", "6")]
        [InlineData(TPReadFK, "TPAnswer", "6")]
        [InlineData(TPReadAlphaNum, "Result", "\"ab\"")]
        [InlineData(UiListView, "ResultIndex", "2", "Result", "6")]
        [InlineData(TP_WriteLine, null)]
        public void EachInstructionTypeAnswersUnderItsKeys(UIInstructionType type, params string[] expected)
        {
            UIInstructionModel model = new UIInstructionModel();
            model.InstructionType = type;
            model.NumValue = "4";
            model.TPAnswer = "6";
            model.AlphaValue = "ab";
            model.SelectedItem = new UIListItem("", "x", 2);
            // Number types answer NumValue (4), choice types TPAnswer (6), alpha entry the quoted
            // AlphaValue, and the list view the item's index first; TP_WriteLine yields one null
            // value.
            Assert.Equal(expected ?? new string[1], model.GetTPCompleteEventArgs().Values);
        }

        [Fact]
        public void WordWrapCutsWordsKeepsBlankLinesAndLeavesAWidthBelowOne()
        {
            string nl = Environment.NewLine;
            Assert.Equal("abc" + nl + "def" + nl, UIInstructionModel.WordWrap("abcdef", 3));
            Assert.Equal("a" + nl + nl + "b" + nl, UIInstructionModel.WordWrap("a" + nl + nl + "b", 5));
            // A run of spaces at a break is dropped, so "ab   cd" at width 3 gives ab and cd;
            // width 0 returns the text unchanged.
            Assert.Equal("ab" + nl + "cd" + nl, UIInstructionModel.WordWrap("ab   cd", 3));
            Assert.Equal("a b", UIInstructionModel.WordWrap("a b", 0));
        }

        [Fact]
        public void ANewSubscriberNotifiesEverySubscriber()
        {
            UIInstructionModel model = new UIInstructionModel();
            int first = 0;
            model.ModelUpdated += delegate { first++; };
            model.ModelUpdated += delegate { };
            // Adding the second subscriber notifies the first again, so it counts 2.
            Assert.Equal(2, first);
        }

        [Fact]
        public void LogKeepsTheNewestRowsAndSplitsLongLines()
        {
            TpuOperatorLog log = new TpuOperatorLog();
            for (int i = 1; i <= 10; i++)
            {
                log.WriteLine(i.ToString());
            }
            // The default log keeps nine rows, so after ten lines the first is gone.
            Assert.Equal(new[] { "2", "3", "4", "5", "6", "7", "8", "9", "10" }, Pendant.Rows(log));

            log.Clear();
            log.WriteLine(new string('a', 40) + new string('b', 40) + new string('c', 15));
            // After Clear, a 95-character line fills rows of 40, 40 and 15, leaving the fourth
            // empty.
            Assert.Equal(new[] { new string('a', 40), new string('b', 40), new string('c', 15), "" }, Pendant.Rows(log).Take(4));
        }

        [Fact]
        public void LogWriteSetsTheNextRowForTheNextWriteToReplace()
        {
            TpuOperatorLog log = new TpuOperatorLog();
            log.MaxLines = 3;
            log.Write("partial");
            Assert.Equal(new[] { "partial", "", "" }, Pendant.Rows(log));
            log.WriteLine("whole");
            log.WriteLine("next");
            Assert.Equal(new[] { "whole", "next", "" }, Pendant.Rows(log));

            log.WriteLine("last");
            log.Write("partial");
            // Write puts partial into the next row, and the following WriteLine replaces that same
            // row instead of moving on.
            Assert.Equal(new[] { "next", "last", "partial" }, Pendant.Rows(log));
            log.WriteLine("whole");
            Assert.Equal(new[] { "next", "last", "whole" }, Pendant.Rows(log));
        }

        [Fact]
        public void NumberEntryTakesItsLimitsInclusively()
        {
            using (Pendant p = new Pendant())
            {
                p.Raise(UIAlphaEntry, "", "minvalue=-10", "maxvalue=10", "initvalue=0");
                // On the number pad, Down Down moves 7 to 1, Enter types 1 over the 0, Down
                // reaches 0 and Enter makes 10; the maximum is accepted.
                p.Keys(IR_KEY_ARROW_DOWN, IR_KEY_ARROW_DOWN, IR_KEY_ENTER, IR_KEY_ARROW_DOWN, IR_KEY_ENTER, IR_KEY_ESCAPE, IR_KEY_ENTER);
                Assert.Equal(new[] { "Result", "10" }, p.LastAnswer);

                // Left Left from OK reaches +/-, turning 10 into -10, the minimum, which is
                // accepted.
                p.Keys(IR_KEY_ARROW_LEFT, IR_KEY_ARROW_LEFT, IR_KEY_ENTER, IR_KEY_ESCAPE, IR_KEY_ENTER);
                Assert.Equal(new[] { "Result", "-10" }, p.LastAnswer);

                // Four Lefts reach 0, making -100, below the minimum, so no third answer.
                p.Keys(IR_KEY_ARROW_LEFT, IR_KEY_ARROW_LEFT, IR_KEY_ARROW_LEFT, IR_KEY_ARROW_LEFT, IR_KEY_ENTER, IR_KEY_ESCAPE, IR_KEY_ENTER);
                Assert.Equal(2, p.Controller.Answers.Count);
            }
        }

        [Fact]
        public void WindowActsOnRefreshAndCompletedEventsOnly()
        {
            using (Pendant p = new Pendant())
            {
                p.Raise(UIInstructionEventType.Input, TP_WriteLine, "input");
                p.Raise(UIInstructionEventType.TpsCompletedEvent, TP_WriteLine, "completed");
                // The Input event is ignored, while the completed event writes its line.
                Assert.Equal(new[] { "completed", "" }, p.LogRows().Take(2));
            }
        }

        [Fact]
        public void CancelBeforeAnyDialogKeepsTheWindowsMenu()
        {
            using (Pendant p = new Pendant())
            {
                p.Raise(UIInstructionEventType.TpsCancelEvent, UIMessageBox, "");
                Assert.Equal(new[] { "Clear", "Suspend" }, p.MenuIds);
            }
        }

        [Fact]
        public void TpLatestLeavesAWindowThatIsNotTheActiveScreen()
        {
            using (Pendant p = new Pendant())
            {
                p.Press("Suspend");
                p.Raise(TP_WriteLine, "x");
                p.Raise(TP_KeepTP_Visible, "TP_LATEST");
                // When suspended, the window is not the active screen, and TP_LATEST leaves it
                // visible.
                Assert.True(p.Window.Visible);
            }
        }
    }
}
