/*
 * Keeps a flat snapshot of the automation objects of the selector's top-level category nodes,
 * which callers read through Count and Item. The snapshot does not follow Root.Nodes by itself.
 * InstrumentSelector.AddCategory and the category paths that move or remove a node call
 * UpdateAutomationCategories after changing the tree; without that call, Count and Item report the
 * old set.
 */
using System.Collections.Generic;
using torneTec.Visualization.Automation.Internal;

namespace torneTec.Visualization.Layouter
{
    /// <summary>
    /// Automation object of the selector: its top-level categories' automation objects in palette order.
    /// </summary>
    public class InstrumentSelectorAutomation : IInstrumentSelectorCategoriesInternal
    {
        #region Fields

        private readonly InstrumentSelector m_InstrumentSelector;

        private readonly List<InstrumentSelectorCategoryAutomation> m_Categories = new List<InstrumentSelectorCategoryAutomation>();

        #endregion

        #region Constructors

        public InstrumentSelectorAutomation(InstrumentSelector instrumentSelector)
        {
            m_InstrumentSelector = instrumentSelector;
        }

        #endregion

        #region Properties

        public int Count
        {
            get { return m_Categories.Count; }
        }

        #endregion

        #region Methods

        public object Item(object index)
        {
            // The index is unboxed straight to int, so a boxed long or a string throws
            // InvalidCastException. An index outside 0 to Count-1 throws
            // ArgumentOutOfRangeException.
            return m_Categories[(int)index];
        }

        /// <summary>
        /// Rebuilds the list in the order of the palette's top-level categories.
        /// </summary>
        public void UpdateAutomationCategories()
        {
            m_Categories.Clear();
            foreach (var node in m_InstrumentSelector.Root.Nodes)
            {
                var category = node as InstrumentSelectorCategoryBase;
                if (category != null)
                {
                    m_Categories.Add(category.AutomationObject);
                }
            }
        }

        #endregion
    }
}
