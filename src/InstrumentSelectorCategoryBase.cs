/*
 * Ties a category's palette node to the category's automation object, so code that walks the
 * ToolBox tree, such as UpdateAutomationCategories, can reach the automation side from a node.
 */
using torneTec.Visualization.Layouter.XGrid;

namespace torneTec.Visualization.Layouter
{
    /// <summary>
    /// The palette node of an <see cref="InstrumentSelectorCategory"/>.
    /// </summary>
    public class InstrumentSelectorCategoryBase : ToolBoxItem
    {
        #region Constructors

        public InstrumentSelectorCategoryBase(ToolBox toolBox, InstrumentSelectorCategory category)
            : base(toolBox)
        {
            AutomationObject = new InstrumentSelectorCategoryAutomation(category);
        }

        #endregion

        #region Properties

        public InstrumentSelectorCategoryAutomation AutomationObject { get; private set; }

        #endregion
    }
}
