using System;

namespace torneTec.Visualization.Layouter
{
    /// <summary>
    /// This class provides event arguments (<see cref="EventArgs"/>) 
    /// for the selection event 
    /// </summary>
    public class SelectionEventArgs : EventArgs
    {
        #region (private) Member variables
        /// <summary>
        /// Stays false when the default constructor is used, so IsPinned then reports the tree as
        /// not pinned.
        /// </summary>
        private bool m_Pinned; 
        #endregion

        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public SelectionEventArgs()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bPinned">Indicates if the tree is pinned or not 
        /// pinned</param>
        public SelectionEventArgs(bool bPinned)
        {
            // There is no setter, so the pinned state is fixed once the arguments are constructed.
            m_Pinned = bPinned;
        }
        #endregion

        #region Properties
        /// <summary>
        /// This property indicates if the tree is pinned or not pinned
        /// </summary>
        public bool IsPinned
        {
            get
            {
                return m_Pinned;
            }
        }
        #endregion
    }
}
