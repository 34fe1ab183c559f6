// Stand-in for LemonUI (the menus of ScriptHookVDotNet v3 scripts): only the members the script calls.
// A visible menu reads the game's controls when its pool is processed (up/down move the selection,
// accept activates the selected item, back closes the menu unless Closing cancels) and draws itself
// into the current frame.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using GTA;
using LemonUI.Elements;

namespace LemonUI
{
    public class ObjectPool
    {
        private readonly List<object> m_objects = new List<object>();

        public void Add(object obj) { if (!m_objects.Contains(obj)) m_objects.Add(obj); }
        public void Process() { ForEach<Menus.NativeMenu>(m => m.Process()); }
        public void ForEach<T>(Action<T> action) { foreach (T obj in m_objects.OfType<T>()) action(obj); }
    }
}

namespace LemonUI.Elements
{
    public class ScaledTexture
    {
        /// <summary>
        /// Empty in this stub: the dictionary and texture names are dropped, while LemonUI keeps
        /// them to draw the badge.
        /// </summary>
        public ScaledTexture(string dictionary, string texture) { }
    }
}

namespace LemonUI.Menus
{
    public enum CountVisibility { Never, Always }

    public class NativeItem
    {
        public string Title;
        public string Description;
        public ScaledTexture LeftBadge;
        public event EventHandler Activated;

        public NativeItem(string title, string description) { Title = title; Description = description; }

        internal virtual void Activate() { Activated?.Invoke(this, EventArgs.Empty); }
        internal virtual string Text { get { return Title; } }
    }

    public class NativeCheckboxItem : NativeItem
    {
        public bool Checked;
        public event EventHandler CheckboxChanged;

        public NativeCheckboxItem(string title, string description) : this(title, description, false) { }
        public NativeCheckboxItem(string title, string description, bool check) : base(title, description) { Checked = check; }

        internal override void Activate()
        {
            Checked = !Checked;
            CheckboxChanged?.Invoke(this, EventArgs.Empty);
            base.Activate();
        }
        internal override string Text { get { return (Checked ? "[x] " : "[ ] ") + Title; } }
    }

    public class NativeMenu
    {
        private readonly List<NativeItem> m_items = new List<NativeItem>();
        private int m_selected;
        private bool m_visible;
        public string Title;
        public bool UseMouse;
        public PointF Offset;
        public CountVisibility ItemCount;
        public event EventHandler Shown;
        public event CancelEventHandler Closing;

        /// <summary>
        /// The subtitle and description are ignored here, and Offset and ItemCount are never read,
        /// while LemonUI draws with all of them.
        /// </summary>
        public NativeMenu(string title, string subtitle, string description) { Title = title; }

        public bool Visible
        {
            get { return m_visible; }
            set
            {
                bool shown = value && !m_visible;
                m_visible = value;
                if (shown) Shown?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Add(NativeItem item) { if (!m_items.Contains(item)) m_items.Add(item); }

        internal void Process()
        {
            if (!m_visible) return;
            if (Game.IsControlJustReleased(GTA.Control.FrontendUp)) m_selected = (m_selected + m_items.Count - 1) % m_items.Count;
            if (Game.IsControlJustReleased(GTA.Control.FrontendDown)) m_selected = (m_selected + 1) % m_items.Count;
            if (Game.IsControlJustReleased(GTA.Control.FrontendAccept)) m_items[m_selected].Activate();
            if (Game.IsControlJustReleased(GTA.Control.FrontendCancel))
            {
                var e = new CancelEventArgs();
                Closing?.Invoke(this, e);
                if (!e.Cancel) m_visible = false;
            }
            if (!m_visible) return;
            // Item descriptions and badges are not drawn here, unlike LemonUI, which shows the
            // selected item's description and each item's badge.
            Host.Drawn.Add("menu: " + Title + (UseMouse ? " (mouse)" : ""));
            for (int i = 0; i < m_items.Count; i++) Host.Drawn.Add((i == m_selected ? " > " : "   ") + m_items[i].Text);
        }
    }
}
