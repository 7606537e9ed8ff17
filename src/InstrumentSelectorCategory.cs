using System;

namespace torneTec.Visualization.Layouter
{
    /// <summary>
    /// One category of the instrument selector, holding instruments and subcategories.
    /// </summary>
    public class InstrumentSelectorCategory
    {
        #region Fields

        private readonly InstrumentSelector m_InstrumentSelector;

        #endregion

        #region Constructors

        public InstrumentSelectorCategory(InstrumentSelector instrumentSelector, string name)
        {
            m_InstrumentSelector = instrumentSelector;
            Item = new InstrumentSelectorCategoryBase(instrumentSelector, this) { Name = name, Text = name };
        }

        #endregion

        #region Properties

        /// <summary>
        /// The palette node of the category.
        /// </summary>
        public InstrumentSelectorCategoryBase Item { get; private set; }

        /// <summary>
        /// The shown name; setting it saves the configuration.
        /// </summary>
        public string Name
        {
            get { return Item.Text; }
            set
            {
                Item.Name = value;
                Item.Text = value;
                m_InstrumentSelector.SaveConfiguration();
                m_InstrumentSelector.UpdateRedraw();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds an instrument description file's instrument, or moves another category with its
        /// content, into this category.
        /// </summary>
        /// <param name="item">The path of an idf file, or an <see cref="InstrumentSelectorCategoryAutomation"/>.</param>
        public void AddInternal(object item)
        {
            var path = item as string;
            var category = item as InstrumentSelectorCategoryAutomation;
            if (path != null)
            {
                m_InstrumentSelector.Import(path, false, Item);
            }
            else if (category != null)
            {
                var node = category.InstrumentSelectorCategory.Item;
                node.Remove();
                Item.Nodes.Add(node);
                node.Parent = Item;
                m_InstrumentSelector.AutomationObject.UpdateAutomationCategories();
                m_InstrumentSelector.SaveConfiguration();
                m_InstrumentSelector.UpdateRedraw();
            }
            else
            {
                throw new ArgumentException("An idf path or a category is expected.", nameof(item));
            }
        }

        /// <summary>
        /// Returns whether a direct child has the name <paramref name="index"/> (a string), or
        /// whether <paramref name="index"/> (a number) is a valid position.
        /// </summary>
        public bool Contains(object index)
        {
            var name = index as string;
            if (name != null)
            {
                return Item.Nodes.Exists(node => node.Text == name);
            }
            return index is int && (int)index >= 0 && (int)index < Item.Nodes.Count;
        }

        /// <summary>
        /// Takes the category out of the palette.
        /// </summary>
        public void RemoveInternal()
        {
            Item.Remove();
            m_InstrumentSelector.AutomationObject.UpdateAutomationCategories();
            m_InstrumentSelector.SaveConfiguration();
            m_InstrumentSelector.UpdateRedraw();
        }

        #endregion
    }
}
