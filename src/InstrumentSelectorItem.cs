/*
 * Palette row for one library instrument. At construction it copies the element's Name and
 * DisplayName and creates its own automation object. Favorite state lives in the LibraryManager's
 * shared Favorites list, not on the row, and is reached through the owning selector. Each change
 * there is followed by SaveConfiguration, which hands the selector to the host's store.
 */
using torneTec.Visualization.Layouter.XGrid;

namespace torneTec.Visualization.Layouter
{
    /// <summary>
    /// The palette entry of one <see cref="LibraryElement"/>.
    /// </summary>
    public class InstrumentSelectorItem : ToolBoxItem
    {
        #region Constructors

        public InstrumentSelectorItem(InstrumentSelector instrumentSelector, LibraryElement libraryElement)
            : base(instrumentSelector)
        {
            LibraryElement = libraryElement;
            Name = libraryElement.Name;
            Text = libraryElement.DisplayName;
            DisplayName = libraryElement.DisplayName;
            AutomationObject = new InstrumentSelectorItemAutomation(this);
        }

        #endregion

        #region Properties

        public LibraryElement LibraryElement { get; private set; }

        public InstrumentSelectorItemAutomation AutomationObject { get; private set; }

        public string DisplayName { get; set; }

        /// <summary>
        /// True for an instrument of the custom library.
        /// </summary>
        public bool IsCustom
        {
            get { return LibraryElement is CustomLibraryElement; }
        }

        public bool IsLibraryElementFavorite
        {
            // List.Contains falls back to reference equality here, since LibraryElement does not
            // override Equals. A second element loaded from the same file therefore counts as not
            // favorite.
            get { return InstrumentSelector.LibraryManagerInternal.Favorites.Contains(LibraryElement); }
        }

        private InstrumentSelector InstrumentSelector
        {
            // The cast relies on the ToolBox passed to the base constructor, which is always the
            // InstrumentSelector given to this row's constructor.
            get { return (InstrumentSelector)ToolBox; }
        }

        #endregion

        #region Methods

        public void AddToFavorites()
        {
            // List.Add does not check for duplicates, so two calls store the element twice. One
            // RemoveFromFavorites then removes only the first copy, and IsLibraryElementFavorite
            // stays true.
            InstrumentSelector.LibraryManagerInternal.Favorites.Add(LibraryElement);
            InstrumentSelector.SaveConfiguration();
        }

        public void RemoveFromFavorites()
        {
            InstrumentSelector.LibraryManagerInternal.Favorites.Remove(LibraryElement);
            InstrumentSelector.SaveConfiguration();
        }

        #endregion
    }
}
