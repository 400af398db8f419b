// Stand-in for the pendant framework's shortcut bar, which can't be had here: a window's menu of
// shortcuts, which the host shows as its bar.
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Paint.TPU.Controls.TpuShortcutBar
{
    public class TpuShortcut
    {
        public TpuShortcut(string text, string id, object tag)
        {
            Text = text;
            ID = id;
            Tag = tag;
        }

        public string Text { get; set; }
        public string ID { get; private set; }
        public object Tag { get; private set; }
        public bool Selected { get; set; }
    }

    public class TpuShortcutMenu
    {
        private readonly List<TpuShortcut> m_Items = new List<TpuShortcut>();

        public List<TpuShortcut> Items
        {
            get { return m_Items; }
        }

        public void AddSubItem(TpuShortcut shortcut)
        {
            m_Items.Add(shortcut);
        }

        /// <summary>
        /// The first shortcut with that ID, or null.
        /// </summary>
        public TpuShortcut GetItem(string id)
        {
            return m_Items.Find(item => item.ID == id);
        }

        /// <summary>
        /// Asks for the bar to be drawn again; the host redraws its bar after every action.
        /// </summary>
        public void Invalidate()
        {
        }
    }
}
