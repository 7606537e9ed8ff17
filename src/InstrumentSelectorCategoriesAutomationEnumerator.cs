/*
 * Walks an IInstrumentSelectorCategoriesInternal collection by index for automation clients.
 * MoveNext advances a cursor and compares it against Count, Current reads Item at that cursor, and
 * Reset puts the cursor back before the first element. Each member first checks InvokeRequired
 * and, if it is set, hands a call to itself to its own STAInvoker; otherwise it runs inside an
 * AutomationFlag scope.
 */
using System;
using System.Collections;
using torneTec.Common.Automation;
using torneTec.Visualization.Automation.Internal;
using torneTec.Visualization.Layouter;

namespace torneTec.Visualization.Layouter
{
#pragma warning disable CA1710
    public class InstrumentSelectorCategoriesAutomationEnumerator : IEnumerator
#pragma warning restore CA1710
    {
        #region Fields

        private readonly IInstrumentSelectorCategoriesInternal instrumentSelectorCategories;
        private readonly STAInvoker staInvoker = new STAInvoker();
        /// <summary>
        /// Starts at -1 so the first MoveNext lands on index 0; Reset restores this value.
        /// </summary>
        private int currentIndex = -1;

        #endregion

        #region Constructors

        public InstrumentSelectorCategoriesAutomationEnumerator(IInstrumentSelectorCategoriesInternal instrumentSelectorCategories)
        {
            this.instrumentSelectorCategories = instrumentSelectorCategories;
        }

        #endregion

        #region Properties

        public object Current
        {
            get
            {
                if (staInvoker.InvokeRequired)
                {
                    // The wrapper re-enters this same getter through the invoker instead of
                    // reading the collection on the calling thread.
                    var function = new STAInvoker.STACallWrapper<object>(() => Current);
                    return staInvoker.Call(function);
                }

                using (new AutomationFlag(true))
                {
                    // The int cursor is boxed to object here, matching the object-typed Item
                    // signature.
                    return instrumentSelectorCategories.Item(currentIndex);
                }
            }
        }

        #endregion

        #region Methods

        public bool MoveNext()
        {
            if (staInvoker.InvokeRequired)
            {
                var function = new STAInvoker.STACallWrapper<bool>(MoveNext);
                return staInvoker.Call(function);
            }

            using (new AutomationFlag(true))
            {
                // Increments before testing, so an empty collection (Count 0) returns false on the
                // first call with the cursor at 0.
                currentIndex++;
                return (currentIndex < instrumentSelectorCategories.Count);
            }
        }

        public void Reset()
        {
            if (staInvoker.InvokeRequired)
            {
                var action = new STAInvoker.STACallWrapperVoid(Reset);
                staInvoker.Call(action);
                return;
            }

            using (new AutomationFlag(true))
            {
                currentIndex = -1;
            }
        }

        #endregion
    }
}
