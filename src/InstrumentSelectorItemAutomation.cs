/*
 * Exposes one InstrumentSelectorItem to COM automation and to managed callers. Public
 * IViInstrumentSelectorItem members run their call through the STAInvoker when InvokeRequired is
 * set. Otherwise they forward, inside an AutomationFlag scope, to explicit
 * IInstrumentSelectorItemInternal members that act on the item and its LibraryElement. Favorite is
 * changed through AddToFavorites or RemoveFromFavorites, and Instrument returns the library
 * element's automation object. Renaming is allowed only for custom items with a name not already
 * known to the library manager, and it saves the element's owner and the selector configuration.
 */
using torneTec.Common.Automation;
using torneTec.Visualization.Automation;
using torneTec.Visualization.Automation.Internal;
using torneTec.Visualization.Layouter;
using System;
using System.Runtime.InteropServices;
using InstrumentSelector.Properties;
using System.ComponentModel;

namespace torneTec.Visualization.Layouter
{
    /// <summary>
    /// As with the category wrapper, COM clients reach this object only through
    /// IViInstrumentSelectorItem.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IViInstrumentSelectorItem))]
    [ComVisible(true)]
    public class InstrumentSelectorItemAutomation : IViInstrumentSelectorItem, IInstrumentSelectorItemInternal
    {
        #region Fields

        /// <summary>
        /// STA-Invoker.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// The instrument selector item
        /// </summary>
        private readonly InstrumentSelectorItem instrumentSelectorItem;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for class <see cref="InstrumentSelectorItemAutomation"/>.
        /// </summary>
        /// <param name="instrumentSelectorItem">The instrument selector item.</param>
        public InstrumentSelectorItemAutomation(InstrumentSelectorItem instrumentSelectorItem)
        {
            // The item is fixed for the life of this object; every internal member reads it at
            // call time.
            this.instrumentSelectorItem = instrumentSelectorItem;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Read-Write properties of the favorite state in <see cref="IInstrumentSelectorItemInternal"/>.
        /// </summary>
        bool IViInstrumentSelectorItem.Favorite
        {
            get
            {
                // Same marshal-or-forward pattern as the category wrapper: the wrapped call
                // re-enters this getter through the invoker.
                if (m_STAInvoker.InvokeRequired)
                {
                    var function = new STAInvoker.STACallWrapper<bool>(() => ((IViInstrumentSelectorItem)this).Favorite);
                    return m_STAInvoker.Call(function);
                }

                using (new AutomationFlag(true))
                {
                    return ((IInstrumentSelectorItemInternal)this).Favorite;
                }
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The new value is handed to Call as the argument and arrives in the lambda as
                    // p.
                    var action = new STAInvoker.STACallWrapperVoid<bool>(p => ((IViInstrumentSelectorItem)this).Favorite = p);
                    m_STAInvoker.Call(action, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    ((IInstrumentSelectorItemInternal)this).Favorite = value;
                }
            }
        }

        /// <summary>
        /// Read-Only properties for the instrument in <see cref="IInstrumentSelectorItemInternal"/>.
        /// </summary>
        IViInstrumentType IViInstrumentSelectorItem.Instrument
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Read-only; marshalled the same way and returns the library element's
                    // automation object.
                    var function = new STAInvoker.STACallWrapper<IViInstrumentType>(() => ((IViInstrumentSelectorItem)this).Instrument);
                    return m_STAInvoker.Call(function);
                }

                using (new AutomationFlag(true))
                {
                    return ((IInstrumentSelectorItemInternal)this).Instrument;
                }
            }
        }

        /// <summary>
        /// Read-Write properties of the name in <see cref="IInstrumentSelectorItemInternal"/>.
        /// </summary>
        string IViInstrumentSelectorItem.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var function = new STAInvoker.STACallWrapper<string>(() => ((IViInstrumentSelectorItem)this).Name);
                    return m_STAInvoker.Call(function);
                }

                using (new AutomationFlag(true))
                {
                    return ((IInstrumentSelectorItemInternal)this).Name;
                }
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // A rename attempted from another thread still reaches the internal checks
                    // below, so its exceptions come out of the invoker call.
                    var action = new STAInvoker.STACallWrapperVoid<string>(p => ((IViInstrumentSelectorItem)this).Name = p);
                    m_STAInvoker.Call(action, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    ((IInstrumentSelectorItemInternal)this).Name = value;
                }
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Removes a custom item from the instrument selector.
        /// </summary>
        void IViInstrumentSelectorItem.Remove()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var action = new STAInvoker.STACallWrapperVoid(() => ((IViInstrumentSelectorItem)this).Remove());
                m_STAInvoker.Call(action);
                return;
            }

            using (new AutomationFlag(true))
            {
                ((IInstrumentSelectorItemInternal)this).Remove();
            }
        }

        #endregion

        #region Internal functions

        /// <summary>
        /// If the favorite is true, the item is marked as favorite item.
        /// </summary>
        /// <value>Is the instrument a favorite?</value>
        bool IInstrumentSelectorItemInternal.Favorite
        {
            get { return instrumentSelectorItem.IsLibraryElementFavorite; }
            set
            {
                // AddToFavorites runs only when turning favorite on for an item that is not yet
                // one.
                if (!(instrumentSelectorItem.IsLibraryElementFavorite) && (value))
                {
                    instrumentSelectorItem.AddToFavorites();
                    return;
                }
                // RemoveFromFavorites runs only when turning favorite off for an item that is one.
                // Setting the current state does nothing.
                if (instrumentSelectorItem.IsLibraryElementFavorite && !(value))
                {
                    instrumentSelectorItem.RemoveFromFavorites();
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the instrument <see cref="IInstrumentSelectorItemInternal"/>.
        /// </summary>
        IViInstrumentType IInstrumentSelectorItemInternal.Instrument
        {
            get { return instrumentSelectorItem.LibraryElement.AutomationObject; }
        }

        /// <summary>
        /// If the name of the instrument in the InstrumentSelector represents the display name and is not the specified name which is generated with the xml-configuration,
        /// the name of the instrument in the InstrumentSelector changes.
        /// </summary>
        string IInstrumentSelectorItemInternal.Name
        {
            // Reads the node Text, which a successful rename sets to the same value as Name and
            // DisplayName.
            get { return instrumentSelectorItem.Text; }
            set
            {
                // Only custom items can be renamed; any other item reaches the
                // NotSupportedException below.
                if (instrumentSelectorItem.IsCustom)
                {
                    // ToolBox is cast directly, so a custom item must belong to an
                    // InstrumentSelector.
                    var instrumentSelector = (InstrumentSelector)instrumentSelectorItem.ToolBox;
                    if (instrumentSelector.LibraryManagerInternal.InstrumentNameExists(value))
                    {
                        // Thrown before any field is touched, so a rejected name leaves the item
                        // and its element unchanged.
                        throw new Exception(Resources.ExceptionInstrumentNameExists);
                    }

                    if (!(instrumentSelector.LibraryManagerInternal.InstrumentNameExists(value)))
                    {
                        // Only a CustomLibraryElement is renamed and saved. For any other element
                        // type nothing is written, and only the redraw below runs.
                        var customLibraryElement = instrumentSelectorItem.LibraryElement as CustomLibraryElement;
                        if (customLibraryElement != null)
                        {
                            // Element and node names are set to one value, so later reads of Text,
                            // Name or DisplayName agree.
                            customLibraryElement.Name = value;
                            customLibraryElement.DisplayName = value;
                            instrumentSelectorItem.Name = value;
                            instrumentSelectorItem.Text = value;
                            instrumentSelectorItem.DisplayName = value;
                            // With an Owner, the owner is marked dirty and saved before the
                            // selector configuration is saved; without one, only the configuration
                            // is saved.
                            if (customLibraryElement.Owner != null)
                            {
                                customLibraryElement.Owner.IsDirty = true;
                                customLibraryElement.Owner.Save();
                            }
                            instrumentSelector.SaveConfiguration();
                        }
                        instrumentSelector.UpdateRedraw();
                    }
                }
                else
                {
                    // Thrown for every non-custom item, whatever the value.
                    throw new NotSupportedException();
                }
            }
        }

        /// <summary>
        /// Returns the LibraryElement <see cref="LibraryElement"/>.
        /// </summary>
        internal LibraryElement LibraryElement
        {
            get
            {
                return instrumentSelectorItem.LibraryElement;
            }
        }

        /// <summary>
        /// Returns the InstrumentSelectorItem <see cref="InstrumentSelectorItem"/>.
        /// </summary>
        internal InstrumentSelectorItem InstrumentSelectorItem
        {
            get
            {
                return instrumentSelectorItem;
            }
        }

        /// <summary>
        /// Removes a custom item from the instrument selector.
        /// </summary>
        void IInstrumentSelectorItemInternal.Remove()
        {
            // ToolBox is read and cast directly after the node is removed, then used for the
            // redraw; no uniqueness or custom check is made here.
            instrumentSelectorItem.Remove();
            ((InstrumentSelector)instrumentSelectorItem.ToolBox).UpdateRedraw();
        }

        #endregion
    }
}
