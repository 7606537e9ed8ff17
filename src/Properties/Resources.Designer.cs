namespace InstrumentSelector.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to the strings of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        /// <summary>
        /// The resource manager of this assembly's Properties.Resources.
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("InstrumentSelector.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The culture used for lookups; null means the current UI culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Text of the context menu entry that asks for help: Help.
        /// </summary>
        internal static string ContextMenuHelp
        {
            get { return ResourceManager.GetString("ContextMenuHelp", Culture); }
        }

        /// <summary>
        /// Message for a name that another instrument already has.
        /// </summary>
        internal static string ExceptionInstrumentNameExists
        {
            get { return ResourceManager.GetString("ExceptionInstrumentNameExists", Culture); }
        }
    }
}
