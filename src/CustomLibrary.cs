using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace torneTec.Visualization.Layouter
{
    /// <summary>
    /// The user's own instruments, stored in one file as a &lt;Library&gt; of &lt;Instrument&gt; lines.
    /// </summary>
    public class CustomLibrary
    {
        #region Fields

        private readonly string m_FileName;

        #endregion

        #region Constructors

        public CustomLibrary(string fileName)
        {
            m_FileName = fileName;
            Elements = new List<CustomLibraryElement>();
        }

        #endregion

        #region Properties

        public List<CustomLibraryElement> Elements { get; private set; }

        /// <summary>
        /// True when the file does not hold the elements as they are.
        /// </summary>
        public bool IsDirty { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the elements to the file when the library is dirty.
        /// </summary>
        public void Save()
        {
            if (IsDirty)
            {
                new XElement("Library", Elements.Select(element => new XElement("Instrument",
                    new XAttribute("Name", element.Name),
                    new XAttribute("DisplayName", element.DisplayName),
                    new XAttribute("HelpID", element.HelpID)))).Save(m_FileName);
                IsDirty = false;
            }
        }

        #endregion
    }
}
