namespace torneTec.Visualization.Layouter
{
    /// <summary>
    /// An instrument imported by the user, kept in the custom library.
    /// </summary>
    public class CustomLibraryElement : LibraryElement
    {
        #region Constructors

        public CustomLibraryElement(string path, CustomLibrary owner)
            : base(path)
        {
            Owner = owner;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The custom library that stores this instrument.
        /// </summary>
        public CustomLibrary Owner { get; private set; }

        #endregion
    }
}
