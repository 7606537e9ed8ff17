using System;
using System.Threading;
using System.Windows.Forms;
using torneTec.Visualization.Automation;

namespace torneTec.Visualization.Layouter.Example
{
    /// <summary>
    /// Shows the instrument selector in a form and fills its category from a second thread, as a
    /// script would. Arguments: the custom library file, then the idf files to import.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            var selector = new InstrumentSelector(new LibraryManager(args[0])) { Dock = DockStyle.Fill, AllowSelfLocatedHelp = true };
            var category = (IViInstrumentSelectorCategory)selector.AddCategory("Instruments").Item.AutomationObject;
            selector.DisplayHelpEvent += help => Console.WriteLine("Help ID: " + help.HelpID);
            selector.SelectionChanged += (sender, e) => Console.WriteLine("Pinned: " + ((SelectionEventArgs)e).IsPinned);

            var form = new Form { Text = "Instrument selector" };
            form.Controls.Add(selector);
            form.Shown += (sender, e) => new Thread(() =>
            {
                for (int i = 1; i < args.Length; i++)
                {
                    category.Import(args[i]);
                }
                category.Expanded = true;
                foreach (IViInstrumentSelectorItem item in category)
                {
                    Console.WriteLine(item.Name);
                }
            }) { IsBackground = true }.Start();
            Application.Run(form);
        }
    }
}
