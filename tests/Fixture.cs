using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using torneTec.Common.Automation;
using torneTec.Visualization.Automation;
using Xunit;

// Windows Forms under Mono wants one control-creating test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace torneTec.Visualization.Layouter.Tests
{
    /// <summary>
    /// A selector built as a host builds it, on a library manager whose custom library file and idf
    /// files lie in a temporary folder.
    /// </summary>
    internal sealed class Fixture : IDisposable, ILibraryConfiguration
    {
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private int m_Files;

        /// <summary>
        /// Mono sends the calls of every WindowsFormsSynchronizationContext to a control of the first
        /// thread that made a control; so that this is the interface thread, it starts before any
        /// test makes one, and its form's message loop runs for the whole test run.
        /// </summary>
        static Fixture()
        {
            var shown = new ManualResetEventSlim();
            Form form = null;
            var thread = new Thread(() =>
            {
                form = new Form();
                form.Shown += (sender, e) => shown.Set();
                Application.Run(form);
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            shown.Wait();
            InterfaceForm = form;
        }

        public Fixture()
        {
            Directory.CreateDirectory(m_Folder);
            CustomLibraryFile = Path.Combine(m_Folder, "custom.xml");
            LibraryManager = new LibraryManager(CustomLibraryFile);
            Selector = new InstrumentSelector(LibraryManager) { LibraryConfiguration = this };
        }

        /// <summary>
        /// The form on the interface thread.
        /// </summary>
        public static Form InterfaceForm { get; private set; }

        public string CustomLibraryFile { get; private set; }

        public LibraryManager LibraryManager { get; private set; }

        public InstrumentSelector Selector { get; private set; }

        /// <summary>
        /// Each Save the selector made: the thread it ran on and whether the automation flag was set.
        /// </summary>
        public List<Tuple<int, bool>> Saves { get; } = new List<Tuple<int, bool>>();

        public void Save(IInstrumentSelector instrumentSelector)
        {
            Assert.Same(Selector, instrumentSelector);
            Saves.Add(Tuple.Create(Environment.CurrentManagedThreadId, AutomationFlag.IsAutomationCall));
        }

        public IViInstrumentSelectorCategory AddCategory(string name)
        {
            return Selector.AddCategory(name).Item.AutomationObject;
        }

        /// <summary>
        /// Writes an instrument description file and returns its path.
        /// </summary>
        public string Idf(string name, string attributes = "")
        {
            string path = Path.Combine(m_Folder, ++m_Files + ".idf");
            File.WriteAllText(path, "<Instrument Name=\"" + name + "\" " + attributes + " />");
            return path;
        }

        /// <summary>
        /// The names of the selector's automation category list, in its order.
        /// </summary>
        public string TopCategories()
        {
            var names = new List<string>();
            for (int i = 0; i < Selector.AutomationObject.Count; i++)
            {
                names.Add(((IViInstrumentSelectorCategory)Selector.AutomationObject.Item(i)).Name);
            }
            return string.Join(",", names);
        }

        public void Dispose()
        {
            Selector.Dispose();
            Directory.Delete(m_Folder, true);
        }
    }
}
