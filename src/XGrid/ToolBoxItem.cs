using System.Collections.Generic;

namespace torneTec.Visualization.Layouter.XGrid
{
    /// <summary>
    /// One node of a <see cref="ToolBox"/> palette; the top-level nodes are the Nodes of its Root.
    /// </summary>
    public class ToolBoxItem
    {
        #region Constructors

        /// <param name="toolBox">The palette this node belongs to, kept after the node is removed.</param>
        public ToolBoxItem(ToolBox toolBox)
        {
            ToolBox = toolBox;
            Nodes = new List<ToolBoxItem>();
        }

        #endregion

        #region Properties

        public ToolBox ToolBox { get; private set; }

        /// <summary>
        /// The child nodes; adding one does not set its Parent.
        /// </summary>
        public List<ToolBoxItem> Nodes { get; private set; }

        public ToolBoxItem Parent { get; set; }

        public string Name { get; set; }

        public string Text { get; set; }

        public bool IsExpanded { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the child nodes.
        /// </summary>
        public void Expand()
        {
            IsExpanded = true;
            ToolBox.Invalidate();
        }

        /// <summary>
        /// Hides the child nodes.
        /// </summary>
        public void Collapse()
        {
            IsExpanded = false;
            ToolBox.Invalidate();
        }

        /// <summary>
        /// Takes the node out of its parent.
        /// </summary>
        public void Remove()
        {
            if (Parent != null)
            {
                Parent.Nodes.Remove(this);
                Parent = null;
            }
        }

        #endregion
    }
}
