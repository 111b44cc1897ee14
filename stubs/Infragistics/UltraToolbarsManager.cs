// Stand-in for the Infragistics control suite (Infragistics.Win.UltraWinToolbars), built on
// System.Windows.Forms. It holds only what the Motor Sizer calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    public enum DockedPosition { Left, Right, Top, Bottom }

    /// <summary>Cosmetic; kept for the designer.</summary>
    public enum MenuAnimationStyle { SlideFade }

    /// <summary>Cosmetic; kept for the designer.</summary>
    public enum ToolbarStyle { Office2003 }

    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

    public class ToolClickEventArgs : EventArgs
    {
        public ToolClickEventArgs(ToolBase tool) => this.Tool = tool;

        public ToolBase Tool { get; }
    }

    public class AppearancesHolder
    {
        public Appearance Appearance { get; set; }
    }

    /// <summary>
    /// Properties shared by a root tool and every instance of it (same key). The shown item
    /// follows Enabled.
    /// </summary>
    public class SharedProps
    {
        private bool enabled = true;

        /// <summary>The menu and toolbar items built for the tool.</summary>
        internal readonly List<ToolStripItem> Items = new List<ToolStripItem>();

        /// <summary>The text, with an &amp; before the mnemonic.</summary>
        public string Caption { get; set; }

        public string Category { get; set; }

        public bool ShowInCustomizer { get; set; } = true;

        public bool Enabled
        {
            get { return this.enabled; }
            set
            {
                this.enabled = value;
                foreach (ToolStripItem item in this.Items)
                    item.Enabled = value;
            }
        }

        /// <summary>The appearance whose Image the items show.</summary>
        public AppearancesHolder AppearancesSmall { get; } = new AppearancesHolder();

        public AppearancesHolder AppearancesLarge { get; } = new AppearancesHolder();
    }

    public abstract class ToolBase
    {
        protected ToolBase(string key) => this.Key = key;

        public string Key { get; }

        /// <summary>
        /// The manager uses the root tool's SharedProps for every instance of the key.
        /// </summary>
        public SharedProps SharedProps { get; } = new SharedProps();
    }

    public class ButtonTool : ToolBase
    {
        public ButtonTool(string key) : base(key) { }
    }

    /// <summary>
    /// A menu. An instance on a toolbar shows the items of the root tool with its key.
    /// </summary>
    public class PopupMenuTool : ToolBase
    {
        public PopupMenuTool(string key) : base(key) { }

        public ToolsCollection Tools { get; } = new ToolsCollection();
    }

    public class ToolsCollection : List<ToolBase>
    {
        /// <summary>The tool with the key, or null.</summary>
        public ToolBase this[string key] => this.Find(tool => tool.Key == key);
    }

    public class ToolbarsCollection : List<UltraToolbar> { }

    public class UltraToolbar
    {
        public UltraToolbar(string key) => this.Text = key;

        public int DockedColumn { get; set; }

        public int DockedRow { get; set; }

        /// <summary>True builds a MenuStrip, false a ToolStrip.</summary>
        public bool IsMainMenuBar { get; set; }

        public string Text { get; set; }

        /// <summary>Instances of the manager's root tools, by key.</summary>
        public ToolsCollection Tools { get; } = new ToolsCollection();
    }

    /// <summary>The strip of a form's edge that holds the toolbars docked there.</summary>
    public class UltraToolbarsDockArea : Control
    {
        private DockedPosition dockedPosition;

        /// <summary>The edge; sets Dock.</summary>
        public DockedPosition DockedPosition
        {
            get { return this.dockedPosition; }
            set
            {
                this.dockedPosition = value;
                this.Dock = value switch
                {
                    DockedPosition.Left => DockStyle.Left,
                    DockedPosition.Right => DockStyle.Right,
                    DockedPosition.Top => DockStyle.Top,
                    _ => DockStyle.Bottom
                };
            }
        }

        public UltraToolbarsManager ToolbarsManager { get; set; }
    }

    /// <summary>
    /// Builds the toolbars of DockWithinContainer at EndInit, as a MenuStrip or ToolStrips in the
    /// top dock area, and raises ToolClick when one of their buttons is clicked.
    /// </summary>
    public class UltraToolbarsManager : Component, ISupportInitialize
    {
        public UltraToolbarsManager(IContainer container) => container.Add(this);

        public event ToolClickEventHandler ToolClick;

        public int DesignerFlags { get; set; }

        public ContainerControl DockWithinContainer { get; set; }

        public MenuAnimationStyle MenuAnimationStyle { get; set; }

        public ToolbarStyle Style { get; set; }

        public ToolbarsCollection Toolbars { get; } = new ToolbarsCollection();

        /// <summary>The root tools, which hold the SharedProps of each key.</summary>
        public ToolsCollection Tools { get; } = new ToolsCollection();

        public void BeginInit() { }

        /// <summary>
        /// Builds the strips; the designer adds the toolbars' tools before the root tools.
        /// </summary>
        public void EndInit()
        {
            Control area = this.DockWithinContainer.Controls.OfType<UltraToolbarsDockArea>()
                .FirstOrDefault(dockArea => dockArea.ToolbarsManager == this && dockArea.DockedPosition == DockedPosition.Top);
            int height = 0;
            foreach (UltraToolbar toolbar in this.Toolbars)
            {
                ToolStrip strip = toolbar.IsMainMenuBar ? new MenuStrip() : new ToolStrip();
                strip.Text = toolbar.Text;
                strip.Dock = DockStyle.Top;
                foreach (ToolBase tool in toolbar.Tools)
                    strip.Items.Add(this.CreateItem(tool, toolbar.IsMainMenuBar));
                (area ?? this.DockWithinContainer).Controls.Add(strip);
                height += strip.Height;
                if (strip is MenuStrip menuStrip && this.DockWithinContainer is Form form)
                    form.MainMenuStrip = menuStrip;
            }
            if (area != null)
                area.Height = height;
        }

        /// <summary>Builds the item of a tool instance from the root tool with its key.</summary>
        private ToolStripItem CreateItem(ToolBase instance, bool inMenu)
        {
            ToolBase root = this.Tools[instance.Key] ?? instance;
            SharedProps props = root.SharedProps;
            ToolStripItem item = inMenu || root is PopupMenuTool ? new ToolStripMenuItem() : (ToolStripItem)new ToolStripButton();
            item.Text = props.Caption ?? root.Key;
            item.Image = props.AppearancesSmall.Appearance?.Image as Image;
            item.Enabled = props.Enabled;
            props.Items.Add(item);
            if (root is PopupMenuTool popup)
            {
                foreach (ToolBase child in popup.Tools)
                    ((ToolStripMenuItem)item).DropDownItems.Add(this.CreateItem(child, true));
            }
            else
            {
                item.Click += (sender, e) => this.ToolClick?.Invoke(this, new ToolClickEventArgs(instance));
            }
            return item;
        }
    }
}
