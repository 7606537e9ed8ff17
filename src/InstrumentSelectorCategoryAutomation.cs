/*
 * Exposes one InstrumentSelectorCategory to COM automation and to managed callers. Each public
 * IViInstrumentSelectorCategory member checks its STAInvoker and, when InvokeRequired is set,
 * passes a wrapped call to itself to the invoker. Otherwise it forwards to the explicit
 * IInstrumentSelectorCategoryInternal member of the same name inside an AutomationFlag scope. The
 * internal members work on the category's tree node (Item): its child Nodes, its Parent and its
 * ToolBox. The class also implements IInstrumentSelectorCategoriesInternal, so
 * InstrumentSelectorCategoriesAutomationEnumerator can walk this category's children through Count
 * and Item. The move operations detach the node, reinsert it into the parent's Nodes, then refresh
 * the selector's automation categories and redraw.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.Visualization.Automation;
using torneTec.Visualization.Automation.Internal;
using System.Collections;
using InstrumentSelector.Properties;
using torneTec.Visualization.Layouter;
using torneTec.Visualization.Layouter.XGrid;

namespace torneTec.Visualization.Layouter
{
    /// <summary>
    /// ClassInterfaceType.None suppresses a generated class interface, so COM clients reach the
    /// object only through IViInstrumentSelectorCategory as its default interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IViInstrumentSelectorCategory))]
    [ComVisible(true)]
    public class InstrumentSelectorCategoryAutomation : IViInstrumentSelectorCategory, IInstrumentSelectorCategoryInternal, IInstrumentSelectorCategoriesInternal
    {
        #region Fields

        /// <summary>
        /// STA-Invoker.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// The instrument selector category.
        /// </summary>
        private readonly InstrumentSelectorCategory instrumentSelectorCategory;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for class <see cref="InstrumentSelectorCategoryAutomation"/>.
        /// </summary>
        /// <param name="instrumentSelectorCategory">The instrument selector category.</param>
        public InstrumentSelectorCategoryAutomation(InstrumentSelectorCategory instrumentSelectorCategory)
        {
            // The wrapped category is held for the life of this object, and nothing is cached from
            // it. Every internal member reads the category or its node at call time.
            this.instrumentSelectorCategory = instrumentSelectorCategory;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Read-only properties for the number of items in <see cref="InstrumentSelectorCategoryAutomation"/>.
        /// </summary>
        int IViInstrumentSelectorCategory.Count
        {
            get
            {
                // Every public member below uses this shape. When InvokeRequired is true, the call
                // is packaged and handed to the invoker, which runs the same member through the
                // wrapper. Otherwise the forwarding branch does the work.
                if (m_STAInvoker.InvokeRequired)
                {
                    // Casting to the public interface makes the wrapped call re-enter this getter,
                    // not jump straight to the internal one.
                    var function = new STAInvoker.STACallWrapper<int>(() => ((IViInstrumentSelectorCategory)this).Count);
                    return m_STAInvoker.Call(function);
                }

                // The flag object is created with true and disposed when the block ends. Because
                // of the using statement, that also happens when the forwarded call throws.
                using (new AutomationFlag(true))
                {
                    // Resolves to the number of direct child nodes, sub-categories and instruments
                    // alike.
                    return ((IInstrumentSelectorCategoryInternal)this).Count;
                }
            }
        }

        /// <summary>
        /// Read-Write properties of the expanded state in <see cref="InstrumentSelectorCategoryAutomation"/>.
        /// </summary>
        bool IViInstrumentSelectorCategory.Expanded
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var function = new STAInvoker.STACallWrapper<bool>(() => ((IViInstrumentSelectorCategory)this).Expanded);
                    return m_STAInvoker.Call(function);
                }

                using (new AutomationFlag(true))
                {
                    return ((IInstrumentSelectorCategoryInternal)this).Expanded;
                }
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Setters use the one-argument void wrapper. The new value is passed to Call
                    // as an argument and arrives in the lambda as p.
                    var action = new STAInvoker.STACallWrapperVoid<bool>(p => ((IViInstrumentSelectorCategory)this).Expanded = p);
                    m_STAInvoker.Call(action, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    ((IInstrumentSelectorCategoryInternal)this).Expanded = value;
                }
            }
        }

        /// <summary>
        /// Read-Write properties of the name in <see cref="InstrumentSelectorCategoryAutomation"/>.
        /// </summary>
        string IViInstrumentSelectorCategory.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var function = new STAInvoker.STACallWrapper<string>(() => ((IViInstrumentSelectorCategory)this).Name);
                    return m_STAInvoker.Call(function);
                }

                using (new AutomationFlag(true))
                {
                    return ((IInstrumentSelectorCategoryInternal)this).Name;
                }
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Same pattern as the Expanded setter. The string travels to the invoker as
                    // the call argument.
                    var action = new STAInvoker.STACallWrapperVoid<string>(p => ((IViInstrumentSelectorCategory)this).Name = p);
                    m_STAInvoker.Call(action, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    ((IInstrumentSelectorCategoryInternal)this).Name = value;
                }
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Add a new item (category or instrument description file) to category.
        /// </summary>
        /// <param name="Item">The item which should be added. It can be a *.idf-file or a <see cref="InstrumentSelectorCategoryAutomation"/>.</param>
        void IViInstrumentSelectorCategory.Add(object Item)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The item passes through untouched. Which kinds of object are accepted is decided
                // by AddInternal on the category.
                var action = new STAInvoker.STACallWrapperVoid<object>(p => ((IViInstrumentSelectorCategory)this).Add(p));
                m_STAInvoker.Call(action, Item);
                return;
            }

            using (new AutomationFlag(true))
            {
                ((IInstrumentSelectorCategoryInternal)this).Add(Item);
            }
        }

        /// <summary>
        /// Clear all items (categories and instruments) in category.
        /// </summary>
        void IViInstrumentSelectorCategory.Clear()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // Parameterless void operations use the non-generic wrapper with no argument.
                var action = new STAInvoker.STACallWrapperVoid(() => ((IViInstrumentSelectorCategory)this).Clear());
                m_STAInvoker.Call(action);
                return;
            }

            using (new AutomationFlag(true))
            {
                ((IInstrumentSelectorCategoryInternal)this).Clear();
            }
        }

        /// <summary>
        /// Returns whether the category contains an item.
        /// </summary>
        bool IViInstrumentSelectorCategory.Contains(object Index)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The lambda takes the object argument and returns bool, and Index is handed to
                // Call so it reaches the lambda as p.
                var function = new STAInvoker.STACallWrapper<bool, object>(p => ((IViInstrumentSelectorCategory)this).Contains(p));
                return m_STAInvoker.Call(function, Index);
            }

            using (new AutomationFlag(true))
            {
                return ((IInstrumentSelectorCategoryInternal)this).Contains(Index);
            }
        }

        /// <summary>
        /// Returns the enumerator for the <see cref="InstrumentSelectorCategoryAutomation"/> collection.
        /// </summary>
        IEnumerator IViInstrumentSelectorCategory.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var function = new STAInvoker.STACallWrapper<IEnumerator>(() => ((IViInstrumentSelectorCategory)this).GetEnumerator());
                // The returned enumerator has its own STAInvoker, so each of its members checks
                // the thread again when it is used later.
                return m_STAInvoker.Call(function);
            }

            using (new AutomationFlag(true))
            {
                return ((IInstrumentSelectorCategoryInternal)this).GetEnumerator();
            }
        }

        /// <summary>
        /// Import a new item (instrument description file) into the category.
        /// </summary>
        /// <param name="Path">Name of the instrument description file.</param>
        void IViInstrumentSelectorCategory.Import(string Path)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var action = new STAInvoker.STACallWrapperVoid<string>(p => ((IViInstrumentSelectorCategory)this).Import(p));
                m_STAInvoker.Call(action, Path);
                return;
            }

            using (new AutomationFlag(true))
            {
                ((IInstrumentSelectorCategoryInternal)this).Import(Path);
            }
        }

        /// <summary>
        /// Indexer for the item in <see cref="InstrumentSelectorCategoryAutomation"/> collection.
        /// </summary>
        /// <param name="Index">Numeric index of the required item.</param>
        object IViInstrumentSelectorCategory.Item(object Index)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var function = new STAInvoker.STACallWrapper<object, object>(p => ((IViInstrumentSelectorCategory)this).Item(p));
                // Index is passed along as an object; it is unboxed only in the internal Item
                // below.
                return m_STAInvoker.Call(function, Index);
            }

            using (new AutomationFlag(true))
            {
                return ((IInstrumentSelectorCategoryInternal)this).Item(Index);
            }
        }

        /// <summary>
        /// Moves category one position down.
        /// </summary>
        void IViInstrumentSelectorCategory.MoveDown()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var action = new STAInvoker.STACallWrapperVoid(() => ((IViInstrumentSelectorCategory)this).MoveDown());
                m_STAInvoker.Call(action);
                return;
            }

            using (new AutomationFlag(true))
            {
                ((IInstrumentSelectorCategoryInternal)this).MoveDown();
            }
        }

        /// <summary>
        /// Moves category to the bottom.
        /// </summary>
        void IViInstrumentSelectorCategory.MoveToBottom()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var action = new STAInvoker.STACallWrapperVoid(() => ((IViInstrumentSelectorCategory)this).MoveToBottom());
                m_STAInvoker.Call(action);
                return;
            }

            using (new AutomationFlag(true))
            {
                ((IInstrumentSelectorCategoryInternal)this).MoveToBottom();
            }
        }

        /// <summary>
        /// Moves category to the top.
        /// </summary>
        void IViInstrumentSelectorCategory.MoveToTop()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var action = new STAInvoker.STACallWrapperVoid(() => ((IViInstrumentSelectorCategory)this).MoveToTop());
                m_STAInvoker.Call(action);
                return;
            }

            using (new AutomationFlag(true))
            {
                ((IInstrumentSelectorCategoryInternal)this).MoveToTop();
            }
        }

        /// <summary>
        /// Moves category one position up.
        /// </summary>
        void IViInstrumentSelectorCategory.MoveUp()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var action = new STAInvoker.STACallWrapperVoid(() => ((IViInstrumentSelectorCategory)this).MoveUp());
                m_STAInvoker.Call(action);
                return;
            }

            using (new AutomationFlag(true))
            {
                ((IInstrumentSelectorCategoryInternal)this).MoveUp();
            }
        }

        /// <summary>
        /// Removes the <see cref="InstrumentSelectorCategoryAutomation"/>.
        /// </summary>
        void IViInstrumentSelectorCategory.Remove()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var action = new STAInvoker.STACallWrapperVoid(() => ((IViInstrumentSelectorCategory)this).Remove());
                m_STAInvoker.Call(action);
                return;
            }

            using (new AutomationFlag(true))
            {
                ((IInstrumentSelectorCategoryInternal)this).Remove();
            }
        }

        #endregion

        #region Internal functions

        /// <summary>
        /// Returns the number of items in the category.
        /// </summary>
        int IInstrumentSelectorCategoryInternal.Count
        {
            // Counts only direct children; nodes nested inside sub-categories are not included.
            get { return instrumentSelectorCategory.Item.Nodes.Count; }
        }

        /// <summary>
        /// Gets or sets the expanded state of the category.
        /// </summary>
        bool IInstrumentSelectorCategoryInternal.Expanded
        {
            get { return instrumentSelectorCategory.Item.IsExpanded; }
            set
            {
                // Expand and Collapse run only on an actual change. Setting true on an expanded
                // node, or false on a collapsed one, does nothing.
                if (value && !instrumentSelectorCategory.Item.IsExpanded)
                {
                    instrumentSelectorCategory.Item.Expand();
                    return;
                }
                if (!value && instrumentSelectorCategory.Item.IsExpanded)
                {
                    instrumentSelectorCategory.Item.Collapse();
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the category.
        /// </summary>
        string IInstrumentSelectorCategoryInternal.Name
        {
            get { return instrumentSelectorCategory.Name; }
            // Writes straight to the category; this class makes no check of its own on the new
            // name.
            set { instrumentSelectorCategory.Name = value; }
        }

        /// <summary>
        /// Returns the InstrumentSelectorCategory <see cref="InstrumentSelectorCategory"/>.
        /// </summary>
        internal InstrumentSelectorCategory InstrumentSelectorCategory
        {
            get
            {
                return instrumentSelectorCategory;
            }
        }

        /// <summary>
        /// Called if a item was added to the category.
        /// </summary>
        /// <param name="item">The item which was added.</param>
        void IInstrumentSelectorCategoryInternal.Add(object item)
        {
            // The category's AddInternal receives the raw object and decides how to treat it; this
            // method triggers no redraw itself.
            instrumentSelectorCategory.AddInternal(item);
        }

        /// <summary>
        /// Clear all items in collection <see cref="InstrumentSelectorCategoryAutomation"/>.
        /// </summary>
        void IInstrumentSelectorCategoryInternal.Clear()
        {
            // Removes every child node, sub-categories included, then redraws. ToolBox is cast
            // directly here, so it has to be an InstrumentSelector for the redraw to run.
            instrumentSelectorCategory.Item.Nodes.Clear();
            ((InstrumentSelector)instrumentSelectorCategory.Item.ToolBox).UpdateRedraw();
        }

        /// <summary>
        /// Returns whether the collection <see cref="InstrumentSelectorCategoryAutomation"/> contains an instrument selector item with <paramref name="index"/>.
        /// </summary>
        /// <param name="index">The index of the searched <see cref="InstrumentSelectorItem"/>.</param>
        bool IInstrumentSelectorCategoryInternal.Contains(object index)
        {
            return instrumentSelectorCategory.Contains(index);
        }

        /// <summary>
        /// Returns the enumerator for the instrument selector items in <see cref="InstrumentSelectorCategoryAutomation"/>.
        /// </summary>
        IEnumerator IInstrumentSelectorCategoryInternal.GetEnumerator()
        {
            // The enumerator gets this object as IInstrumentSelectorCategoriesInternal, whose
            // Count and Item forward to the internal members. It therefore visits direct children
            // at indexes 0 to Count - 1.
            return new InstrumentSelectorCategoriesAutomationEnumerator(this);
        }

        /// <summary>
        /// Import an instrument description file.
        /// </summary>
        /// <param name="path">Name of the import-file.</param>
        void IInstrumentSelectorCategoryInternal.Import(string path)
        {
            (instrumentSelectorCategory.Item.ToolBox as InstrumentSelector)?.Import(path, true, instrumentSelectorCategory.Item);
        }

        /// <summary>
        /// Indexer for the collection <see cref="InstrumentSelectorCategoryAutomation"/>.
        /// </summary>
        /// <param name="index">Numeric index of the required item.</param>
        object IInstrumentSelectorCategoryInternal.Item(object index)
        {
            object automObj = null;
            InstrumentSelectorCategoryBase category;
            InstrumentSelectorItem instrument;

            // Index must be a boxed int: unboxing a boxed long, a short or a string throws
            // InvalidCastException before any lookup.
            var node = instrumentSelectorCategory.Item.Nodes[(int)index];
            if (node != null)
            {
                // Sub-categories are tested first, then instruments. Any other node type, or a
                // null node, yields null. For example, with children [category, instrument], index
                // 1 returns the instrument's AutomationObject.
                category = node as InstrumentSelectorCategoryBase;
                if (category != null)
                {
                    automObj = category.AutomationObject;
                }
                else
                {
                    instrument = node as InstrumentSelectorItem;
                    if (instrument != null)
                    {
                        automObj = instrument.AutomationObject;
                    }
                }
            }

            return automObj;
        }

        /// <summary>
        /// Moves category one position down.
        /// </summary>
        void IInstrumentSelectorCategoryInternal.MoveDown()
        {
            // All four move operations do nothing unless the node's ToolBox is an
            // InstrumentSelector.
            var instrumentSelector = instrumentSelectorCategory.Item.ToolBox as InstrumentSelector;
            if (instrumentSelector != null)
            {
                var parentCategory = instrumentSelectorCategory.Item.Parent;
                // With a single child there is no other position, so nothing is moved or redrawn.
                if (parentCategory.Nodes.Count > 1)
                {
                    // The index is read before Remove, so it is this node's position in the full
                    // list.
                    int itemIndex = parentCategory.Nodes.IndexOf(instrumentSelectorCategory.Item);
                    instrumentSelectorCategory.Item.Remove();
                    // After Remove the list is one shorter. An index equal to the new Count means
                    // the node was last, and -1 makes the insert below go to 0, wrapping it to the
                    // top. For example, moving C in [A, B, C] gives itemIndex 2, then Count 2,
                    // then -1, and the result is [C, A, B].
                    if (itemIndex == (parentCategory.Nodes.Count))
                    {
                        itemIndex = -1;
                    }
                    // In the normal case, inserting one past the old index swaps the node with its
                    // next sibling. For example, moving B in [A, B, C] removes it to give [A, C],
                    // then inserts at 2 to give [A, C, B].
                    parentCategory.Nodes.Insert(itemIndex + 1, instrumentSelectorCategory.Item);
                    instrumentSelectorCategory.Item.Parent = parentCategory;
                    // Both moves refresh the automation category list and then repaint, so
                    // automation and the view show the new order.
                    instrumentSelector.AutomationObject.UpdateAutomationCategories();
                    instrumentSelector.UpdateRedraw();
                }
            }
        }

        /// <summary>
        /// Moves category to the bottom.
        /// </summary>
        void IInstrumentSelectorCategoryInternal.MoveToBottom()
        {
            var instrumentSelector = instrumentSelectorCategory.Item.ToolBox as InstrumentSelector;
            if (instrumentSelector != null)
            {
                var parentCategory = instrumentSelectorCategory.Item.Parent;
                // Skipped when there is only one child or the node is already last, so a no-op
                // move causes no redraw.
                if ((parentCategory.Nodes.Count > 1) && (parentCategory.Nodes.IndexOf(instrumentSelectorCategory.Item) != (parentCategory.Nodes.Count - 1)))
                {
                    instrumentSelectorCategory.Item.Remove();
                    // After Remove, Nodes.Count is the first free slot, so the insert appends. For
                    // example, moving A in [A, B, C] gives [B, C, A].
                    parentCategory.Nodes.Insert(parentCategory.Nodes.Count, instrumentSelectorCategory.Item);
                    instrumentSelectorCategory.Item.Parent = parentCategory;
                    instrumentSelector.AutomationObject.UpdateAutomationCategories();
                    instrumentSelector.UpdateRedraw();
                }
            }
        }

        /// <summary>
        /// Moves category to the top.
        /// </summary>
        void IInstrumentSelectorCategoryInternal.MoveToTop()
        {
            var instrumentSelector = instrumentSelectorCategory.Item.ToolBox as InstrumentSelector;
            if (instrumentSelector != null)
            {
                var parentCategory = instrumentSelectorCategory.Item.Parent;

                // Skipped when there is only one child or the node is already first.
                if ((parentCategory.Nodes.Count > 1) && (parentCategory.Nodes.IndexOf(instrumentSelectorCategory.Item) != 0))
                {
                    instrumentSelectorCategory.Item.Remove();
                    parentCategory.Nodes.Insert(0, instrumentSelectorCategory.Item);
                    instrumentSelectorCategory.Item.Parent = parentCategory;
                    instrumentSelector.AutomationObject.UpdateAutomationCategories();
                    instrumentSelector.UpdateRedraw();
                }
            }
        }

        /// <summary>
        /// Moves category one position up.
        /// </summary>
        void IInstrumentSelectorCategoryInternal.MoveUp()
        {
            var instrumentSelector = instrumentSelectorCategory.Item.ToolBox as InstrumentSelector;
            if (instrumentSelector != null)
            {
                var parentCategory = instrumentSelectorCategory.Item.Parent;
                // Contains guards the IndexOf below, so a node that is not listed under its parent
                // is left where it is.
                if (parentCategory.Nodes.Count > 1 && parentCategory.Nodes.Contains(instrumentSelectorCategory.Item))
                {
                    int itemIndex = parentCategory.Nodes.IndexOf(instrumentSelectorCategory.Item);
                    instrumentSelectorCategory.Item.Remove();
                    // A node already at index 0 wraps to the bottom. Setting itemIndex to Count +
                    // 1 makes the insert position equal to Count. For example, moving A in [A, B,
                    // C] leaves [B, C] with Count 2, inserts at 2, and gives [B, C, A].
                    if (itemIndex == 0)
                    {
                        itemIndex = parentCategory.Nodes.Count + 1;
                    }
                    // In the normal case, inserting one before the old index swaps the node with
                    // its previous sibling. For example, moving B in [A, B, C] gives [B, A, C].
                    parentCategory.Nodes.Insert(itemIndex - 1, instrumentSelectorCategory.Item);
                    instrumentSelectorCategory.Item.Parent = parentCategory;
                    instrumentSelector.AutomationObject.UpdateAutomationCategories();
                    instrumentSelector.UpdateRedraw();
                }
            }
        }

        /// <summary>
        /// Removes the <see cref="InstrumentSelectorCategoryAutomation"/>.
        /// </summary>
        void IInstrumentSelectorCategoryInternal.Remove()
        {
            // Removal is left entirely to the category's RemoveInternal; nothing here redraws or
            // refreshes automation categories.
            instrumentSelectorCategory.RemoveInternal();
        }

        /// <summary>
        /// Number of items, as <see cref="InstrumentSelectorCategoriesAutomationEnumerator"/> reads it.
        /// </summary>
        int IInstrumentSelectorCategoriesInternal.Count
        {
            // Lets the enumerator see the same child count as the public Count.
            get { return ((IInstrumentSelectorCategoryInternal)this).Count; }
        }

        /// <summary>
        /// Item by index, as <see cref="InstrumentSelectorCategoriesAutomationEnumerator"/> reads it.
        /// </summary>
        object IInstrumentSelectorCategoriesInternal.Item(object index)
        {
            // Lets the enumerator receive the same automation objects as the public Item,
            // including null for unrecognised nodes.
            return ((IInstrumentSelectorCategoryInternal)this).Item(index);
        }

        #endregion
    }
}
