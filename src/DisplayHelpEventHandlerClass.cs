namespace torneTec.Visualization.Layouter
{
    /// <summary>
    /// This class represents the ID of the help that is wanted to be 
    /// shown
    /// </summary>
    internal class DisplayHelpEventHandlerClass : IDisplayHelpEventHandler
    {
        #region (private) Member variables
        /// <summary>
        /// A uint, so a help topic number can never be negative.
        /// </summary>
        uint m_ID; 
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">Help ID</param>
        public DisplayHelpEventHandlerClass(uint id)
        {
            HelpID = id;
        } 
        #endregion

        #region Properties        
        /// <summary>
        /// This property contains the help ID.
        /// </summary>
        public uint HelpID
        {
            get
            {
                return m_ID;
            }
            // Callers holding only IDisplayHelpEventHandler see just the getter, so only code
            // holding this class can change the ID.
            set
            {
                m_ID = value;
            }
        } 
        #endregion
    }
}
