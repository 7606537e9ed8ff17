using System;

namespace torneTec.Common.Automation
{
    /// <summary>
    /// Marks the current thread's calls as coming from automation for the lifetime of an instance;
    /// Dispose restores the mark that was there before.
    /// </summary>
    public sealed class AutomationFlag : IDisposable
    {
        #region Fields

        [ThreadStatic]
        private static bool s_IsAutomationCall;

        /// <summary>
        /// The value to restore on Dispose.
        /// </summary>
        private readonly bool m_Previous;

        #endregion

        #region Constructors

        public AutomationFlag(bool isAutomationCall)
        {
            m_Previous = s_IsAutomationCall;
            s_IsAutomationCall = isAutomationCall;
        }

        #endregion

        #region Properties

        /// <summary>
        /// True while the current thread runs a call that comes from automation.
        /// </summary>
        public static bool IsAutomationCall
        {
            get { return s_IsAutomationCall; }
        }

        #endregion

        #region Methods

        public void Dispose()
        {
            s_IsAutomationCall = m_Previous;
        }

        #endregion
    }
}
