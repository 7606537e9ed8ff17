using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace torneTec.Visualization.Layouter.XGrid
{
    /// <summary>
    /// A palette that shows a tree of <see cref="ToolBoxItem"/> nodes one row each, the children of
    /// an expanded node indented beneath it.
    /// </summary>
    public class ToolBox : Control
    {
        #region Fields

        /// <summary>
        /// Indentation of one tree level, in pixels.
        /// </summary>
        private const int Indent = 16;

        private ToolBoxItem m_SelectedItem;

        #endregion

        #region Constructors

        public ToolBox()
        {
            Root = new ToolBoxItem(this);
            DoubleBuffered = true;
            BackColor = SystemColors.Window;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The invisible root node; its Nodes are the top-level rows.
        /// </summary>
        public ToolBoxItem Root { get; private set; }

        /// <summary>
        /// The highlighted row.
        /// </summary>
        public ToolBoxItem SelectedItem
        {
            get { return m_SelectedItem; }
            set
            {
                if (value != m_SelectedItem)
                {
                    m_SelectedItem = value;
                    Invalidate();
                    OnSelectedItemChanged(EventArgs.Empty);
                }
            }
        }

        private int RowHeight
        {
            get { return Font.Height + 4; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called when another row is selected.
        /// </summary>
        protected virtual void OnSelectedItemChanged(EventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int top = 0;
            foreach (var row in VisibleRows())
            {
                var item = row.Key;
                var bounds = new Rectangle(0, top, Width, RowHeight);
                bool selected = item == SelectedItem;
                if (selected)
                {
                    e.Graphics.FillRectangle(SystemBrushes.Highlight, bounds);
                }
                string sign = item.Nodes.Count == 0 ? "   " : item.IsExpanded ? "- " : "+ ";
                TextRenderer.DrawText(e.Graphics, sign + item.Text, Font, new Point(row.Value * Indent, top + 2),
                    selected ? SystemColors.HighlightText : ForeColor);
                top += RowHeight;
            }
        }

        /// <summary>
        /// Selects the row under the mouse; a left press also expands or collapses it.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            var rows = VisibleRows();
            int index = e.Y / RowHeight;
            if (e.Y >= 0 && index < rows.Count)
            {
                var item = rows[index].Key;
                SelectedItem = item;
                if (e.Button == MouseButtons.Left && item.Nodes.Count > 0)
                {
                    if (item.IsExpanded)
                    {
                        item.Collapse();
                    }
                    else
                    {
                        item.Expand();
                    }
                }
            }
        }

        /// <summary>
        /// The shown rows from top to bottom, each with its indentation level.
        /// </summary>
        private List<KeyValuePair<ToolBoxItem, int>> VisibleRows()
        {
            var rows = new List<KeyValuePair<ToolBoxItem, int>>();
            AddVisibleRows(Root, 0, rows);
            return rows;
        }

        private static void AddVisibleRows(ToolBoxItem parent, int level, List<KeyValuePair<ToolBoxItem, int>> rows)
        {
            foreach (var item in parent.Nodes)
            {
                rows.Add(new KeyValuePair<ToolBoxItem, int>(item, level));
                if (item.IsExpanded)
                {
                    AddVisibleRows(item, level + 1, rows);
                }
            }
        }

        #endregion
    }
}
