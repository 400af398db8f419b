/*
 * Loads the operator window into the application the way startup does, then gives tests one-call
 * ways to raise controller instructions, press keys and shortcuts, find controls and read back
 * answers and log rows. Each Pendant owns one window, which Dispose releases.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.Controller.IRC5.UIInstructions;
using DRAVEVIO.Robotics.Paint.TPU;
using DRAVEVIO.Robotics.Paint.TPU.Screens.OperatorIO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OperatorIO.Tests
{
    /// <summary>
    /// The window joined as the start joins it: the stubs' application and controller, the
    /// window loaded by the application, keys and shortcuts delivered through the window's base.
    /// </summary>
    public sealed class Pendant : IDisposable
    {
        public readonly TpuHostApplication App = new TpuHostApplication(TextWriter.Null);
        public readonly TpuWndOperatorIO Window = new TpuWndOperatorIO();

        public Pendant()
        {
            // A failed load fails every test at construction.
            Assert.True(App.Load(Window));
        }

        public RobUIInstructions Controller
        {
            get { return App.Controller.UIInstructions; }
        }

        public string[] LastAnswer
        {
            // Last throws while no answer has been recorded, so tests expecting none check Answers
            // for emptiness instead.
            get { return Controller.Answers.Last().Values; }
        }

        public IEnumerable<string> MenuIds
        {
            get { return Window.Menu.Items.Select(s => s.ID); }
        }

        /// <summary>
        /// Raises an instruction with args given as "key=value" and runs what it queued.
        /// </summary>
        public void Raise(UIInstructionType type, string messages, params string[] args)
        {
            Raise(UIInstructionEventType.TpsRefreshEvent, type, messages, args);
        }

        public void Raise(UIInstructionEventType eventType, UIInstructionType type, string messages, params string[] args)
        {
            Controller.RaiseTpInstructions(new TpInstructionsEventArgs(eventType, type, "url", messages, Args(args)));
            // Without pumping messages here, assertions would see the window before its queued
            // work ran.
            Application.DoEvents();
        }

        public static Dictionary<string, string> Args(params string[] args)
        {
            // Splits at the first '=', so values may hold '=' and keep their quotes: tpfk1="Yes"
            // gives key tpfk1 and value "Yes" with quotes. An argument without '=' or a repeated
            // key throws.
            return args.ToDictionary(a => a.Substring(0, a.IndexOf('=')), a => a.Substring(a.IndexOf('=') + 1));
        }

        public void Keys(params enumKeys[] keys)
        {
            foreach (enumKeys key in keys)
            {
                Window.PressKey(key, false);
            }
        }

        public void Press(string id)
        {
            Assert.True(Window.PressShortcut(id));
        }

        public T Find<T>() where T : Control
        {
            return All(Window).OfType<T>().First();
        }

        private static IEnumerable<Control> All(Control parent)
        {
            // Yields each control, then its descendants, so Find returns the first match in that
            // depth-first order.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        public string[] LogRows()
        {
            return Rows(Find<TpuOperatorLog>());
        }

        /// <summary>
        /// The log's rows as they are drawn, the oldest first.
        /// </summary>
        public static string[] Rows(TpuOperatorLog log)
        {
            string[] lines = (string[])typeof(TpuOperatorLog).GetField("m_Lines", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(log);
            int index = (int)typeof(TpuOperatorLog).GetField("m_Index", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(log);
            // Reads the private ring buffer, whose index marks the oldest row: with three lines
            // and index 1 the rows are lines[1], lines[2], lines[0].
            return lines.Select((line, i) => lines[(i + index) % lines.Length]).ToArray();
        }

        public void Dispose()
        {
            Window.Dispose();
        }
    }
}
