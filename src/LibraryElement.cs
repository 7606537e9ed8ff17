using System.IO;
using System.Xml.Linq;
using torneTec.Visualization.Automation;

namespace torneTec.Visualization.Layouter
{
    /// <summary>
    /// An instrument of the library, read from its instrument description file:
    /// <c>&lt;Instrument Name="Tank" DisplayName="Water tank" HelpID="1200" /&gt;</c>.
    /// </summary>
    public class LibraryElement : IViInstrumentType
    {
        #region Constructors

        /// <param name="path">The instrument description file; DisplayName defaults to Name, HelpID to 0.</param>
        public LibraryElement(string path)
        {
            var instrument = XElement.Load(path);
            Name = (string)instrument.Attribute("Name");
            if (Name == null)
            {
                throw new InvalidDataException(path + ": the instrument has no Name.");
            }
            DisplayName = (string)instrument.Attribute("DisplayName") ?? Name;
            HelpID = (uint?)instrument.Attribute("HelpID") ?? 0;
        }

        #endregion

        #region Properties

        public string Name { get; set; }

        public string DisplayName { get; set; }

        public uint HelpID { get; private set; }

        /// <summary>
        /// The automation object of the instrument.
        /// </summary>
        public IViInstrumentType AutomationObject
        {
            get { return this; }
        }

        #endregion
    }
}
