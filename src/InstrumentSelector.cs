using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using InstrumentSelector.Properties;
using torneTec.Visualization.Layouter.XGrid;

namespace torneTec.Visualization.Layouter
{
    /// <summary>
    /// The palette of instruments sorted into categories, with its context menu and COM events.
    /// </summary>
    [ComSourceInterfaces(typeof(IInstrumentSelectorCOMEvents))]
    public class InstrumentSelector : ToolBox, IInstrumentSelector
    {
        #region Fields

        private readonly LibraryManager m_LibraryManager;

        private readonly ToolStripMenuItem m_HelpMenuItem;

        #endregion

        #region Constructors

        /// <param name="libraryManager">The instruments that the palette shows.</param>
        public InstrumentSelector(LibraryManager libraryManager)
        {
            m_LibraryManager = libraryManager;
            AutomationObject = new InstrumentSelectorAutomation(this);
            m_HelpMenuItem = new ToolStripMenuItem(Resources.ContextMenuHelp, null, OnHelpMenuItemClick);
            ContextMenuStrip = new ContextMenuStrip();
            ContextMenuStrip.Items.Add(m_HelpMenuItem);
            ContextMenuStrip.Opening += OnContextMenuOpening;
        }

        #endregion

        #region Events

        /// <summary>
        /// The user asked for help on the selected instrument.
        /// </summary>
        public event DisplayHelpEventHandler DisplayHelpEvent;

        /// <summary>
        /// The context menu is about to be shown.
        /// </summary>
        public event EventHandler BeforeShowContextMenu;

        /// <summary>
        /// Another row was selected; the arguments are <see cref="SelectionEventArgs"/>.
        /// </summary>
        public event EventHandler SelectionChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Enables the Help entry of the context menu.
        /// </summary>
        public bool AllowSelfLocatedHelp { get; set; }

        /// <summary>
        /// Whether the palette is pinned, as passed on with <see cref="SelectionChanged"/>.
        /// </summary>
        public bool Pinned { get; set; }

        /// <summary>
        /// The host's store of the configuration; null for none.
        /// </summary>
        public ILibraryConfiguration LibraryConfiguration { get; set; }

        public InstrumentSelectorAutomation AutomationObject { get; private set; }

        internal LibraryManager LibraryManagerInternal
        {
            get { return m_LibraryManager; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a top-level category named <paramref name="name"/>.
        /// </summary>
        public InstrumentSelectorCategory AddCategory(string name)
        {
            var category = new InstrumentSelectorCategory(this, name);
            Root.Nodes.Add(category.Item);
            category.Item.Parent = Root;
            AutomationObject.UpdateAutomationCategories();
            UpdateRedraw();
            return category;
        }

        /// <summary>
        /// Reads an instrument description file into the library and adds its entry under
        /// <paramref name="parent"/>; a custom instrument is also written to the custom library.
        /// </summary>
        public void Import(string path, bool isCustom, ToolBoxItem parent)
        {
            var customLibrary = m_LibraryManager.CustomLibrary;
            var element = isCustom ? new CustomLibraryElement(path, customLibrary) : new LibraryElement(path);
            if (m_LibraryManager.InstrumentNameExists(element.Name))
            {
                throw new Exception(Resources.ExceptionInstrumentNameExists);
            }
            m_LibraryManager.Elements.Add(element);
            if (isCustom)
            {
                customLibrary.Elements.Add((CustomLibraryElement)element);
                customLibrary.IsDirty = true;
                customLibrary.Save();
            }
            var item = new InstrumentSelectorItem(this, element);
            parent.Nodes.Add(item);
            item.Parent = parent;
            SaveConfiguration();
            UpdateRedraw();
        }

        /// <summary>
        /// Hands the selector to the host's <see cref="LibraryConfiguration"/>, where one is set.
        /// </summary>
        public void SaveConfiguration()
        {
            if (LibraryConfiguration != null)
            {
                LibraryConfiguration.Save(this);
            }
        }

        /// <summary>
        /// Repaints the palette.
        /// </summary>
        public void UpdateRedraw()
        {
            Invalidate();
        }

        protected override void OnSelectedItemChanged(EventArgs e)
        {
            base.OnSelectedItemChanged(e);
            SelectionChanged?.Invoke(this, new SelectionEventArgs(Pinned));
        }

        private void OnContextMenuOpening(object sender, EventArgs e)
        {
            m_HelpMenuItem.Enabled = AllowSelfLocatedHelp && SelectedItem is InstrumentSelectorItem;
            BeforeShowContextMenu?.Invoke(this, EventArgs.Empty);
        }

        private void OnHelpMenuItemClick(object sender, EventArgs e)
        {
            var item = SelectedItem as InstrumentSelectorItem;
            if (item != null)
            {
                DisplayHelpEvent?.Invoke(new DisplayHelpEventHandlerClass(item.LibraryElement.HelpID));
            }
        }

        #endregion
    }
}
