/*
 * Exercises the selector control itself: mouse presses on rows, the context menu's help item,
 * handing the configuration to the host, painting of the selected row, and how an idf file is read
 * into a library element. Each test starts with one category Tools holding a Water tank entry with
 * help id 1200, so row 0 is the category and row 1, once expanded, the entry.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using torneTec.Visualization.Automation;
using Xunit;

namespace torneTec.Visualization.Layouter.Tests
{
    public sealed class SelectorTests : IDisposable
    {
        private readonly Fixture f = new Fixture();
        private readonly IViInstrumentSelectorCategory tools;

        public SelectorTests()
        {
            tools = f.AddCategory("Tools");
            tools.Add(f.Idf("Tank", "DisplayName=\"Water tank\" HelpID=\"1200\""));
        }

        public void Dispose()
        {
            f.Dispose();
        }

        /// <summary>
        /// A mouse press on the given row, as the control receives it.
        /// </summary>
        private void Press(MouseButtons button, int row)
        {
            // Rows are the font height plus 4 pixels tall; the press lands 1 pixel below a row's
            // top, so with a 13-pixel font row 1 is hit at y 18.
            int y = row * (f.Selector.Font.Height + 4) + 1;
            // OnMouseDown is protected, so reflection calls it as the control would on a real
            // press at x 5.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(f.Selector, new object[] { new MouseEventArgs(button, 1, 5, y, 0) });
        }

        [Fact]
        public void PressSelectsARowAndALeftPressExpandsOrCollapsesIt()
        {
            SelectionEventArgs selection = null;
            f.Selector.Pinned = true;
            f.Selector.SelectionChanged += (sender, e) => selection = (SelectionEventArgs)e;

            // A right press selects the category without expanding it; because Pinned is set, the
            // selection event reports pinned.
            Press(MouseButtons.Right, 0);
            Assert.Same(f.Selector.Root.Nodes[0], f.Selector.SelectedItem);
            Assert.True(selection.IsPinned);
            Assert.False(tools.Expanded);
            Press(MouseButtons.Left, 0);
            Assert.True(tools.Expanded);
            selection = null;
            // With Tools expanded, row 1 is the Water tank entry.
            Press(MouseButtons.Left, 1);
            Assert.IsType<InstrumentSelectorItem>(f.Selector.SelectedItem);
            Assert.NotNull(selection);
            Press(MouseButtons.Left, 0);
            Assert.False(tools.Expanded);
        }

        [Fact]
        public void ContextMenuHelpRaisesDisplayHelpWithTheHelpId()
        {
            using (var form = new Form())
            {
                form.Controls.Add(f.Selector);
                form.Show();
                int opened = 0;
                uint? helpId = null;
                f.Selector.BeforeShowContextMenu += (sender, e) => opened++;
                f.Selector.DisplayHelpEvent += helpObject => helpId = helpObject.HelpID;
                var menu = f.Selector.ContextMenuStrip;
                var help = menu.Items[0];

                f.Selector.AllowSelfLocatedHelp = true;
                f.Selector.SelectedItem = f.Selector.Root.Nodes[0];
                // Help stays disabled for a category even with self-located help allowed.
                menu.Show(f.Selector, Point.Empty);
                Assert.False(help.Enabled);
                menu.Close();
                f.Selector.SelectedItem = f.Selector.Root.Nodes[0].Nodes[0];
                f.Selector.AllowSelfLocatedHelp = false;
                // For an entry it is disabled while self-located help is not allowed.
                menu.Show(f.Selector, Point.Empty);
                Assert.False(help.Enabled);
                menu.Close();
                f.Selector.AllowSelfLocatedHelp = true;
                menu.Show(f.Selector, Point.Empty);
                // Only now is it enabled; clicking it raises DisplayHelpEvent with the entry's
                // help id.
                help.PerformClick();

                Assert.Equal(3, opened);
                Assert.Equal(1200u, helpId);
            }
        }

        [Fact]
        public void SaveConfigurationHandsTheSelectorToTheHost()
        {
            f.Saves.Clear();
            f.Selector.SaveConfiguration();
            Assert.Single(f.Saves);

            // Without a library configuration SaveConfiguration saves nothing.
            f.Selector.LibraryConfiguration = null;
            f.Selector.SaveConfiguration();
            Assert.Single(f.Saves);
        }

        [Fact]
        public void PaintShowsExpandedRowsAndHighlightsTheSelectedOne()
        {
            f.Selector.Size = new Size(200, 100);
            int rowHeight = f.Selector.Font.Height + 4;
            tools.Expanded = true;
            f.Selector.SelectedItem = f.Selector.Root.Nodes[0].Nodes[0];

            using (var bitmap = new Bitmap(200, 100))
            {
                f.Selector.DrawToBitmap(bitmap, new Rectangle(0, 0, 200, 100));

                // x 190 lies near the right edge of the 200-pixel bitmap; row 1, the selected
                // entry, is filled with the highlight colour, row 0 is not.
                Assert.Equal(SystemColors.Highlight.ToArgb(), bitmap.GetPixel(190, rowHeight + 1).ToArgb());
                Assert.NotEqual(SystemColors.Highlight.ToArgb(), bitmap.GetPixel(190, 1).ToArgb());
            }
        }

        [Fact]
        public void IdfDefaultsAndRequiresAName()
        {
            var element = new LibraryElement(f.Idf("Tank"));
            // Derives a second path next to a fresh idf file and writes an instrument without a
            // Name there.
            string nameless = f.Idf("Tank").Replace(".idf", "-nameless.idf");
            File.WriteAllText(nameless, "<Instrument DisplayName=\"Water tank\" />");

            // With no DisplayName or HelpID in the file, DisplayName falls back to Name and HelpID
            // to 0.
            Assert.Equal("Tank", element.DisplayName);
            Assert.Equal(0u, element.HelpID);
            Assert.Throws<InvalidDataException>(() => new LibraryElement(nameless));
        }
    }
}
