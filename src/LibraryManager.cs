using System.Collections.Generic;

namespace torneTec.Visualization.Layouter
{
    /// <summary>
    /// The instruments known to the selector, the user's favorites among them, and the custom library.
    /// </summary>
    public class LibraryManager
    {
        #region Constructors

        /// <param name="customLibraryFileName">The file of the custom library.</param>
        public LibraryManager(string customLibraryFileName)
        {
            Elements = new List<LibraryElement>();
            Favorites = new List<LibraryElement>();
            CustomLibrary = new CustomLibrary(customLibraryFileName);
        }

        #endregion

        #region Properties

        public List<LibraryElement> Elements { get; private set; }

        public List<LibraryElement> Favorites { get; private set; }

        public CustomLibrary CustomLibrary { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Returns whether an instrument of the library has the name <paramref name="name"/>.
        /// </summary>
        public bool InstrumentNameExists(string name)
        {
            return Elements.Exists(element => element.Name == name);
        }

        #endregion
    }
}
