// A small working replacement for Geekees.Common.Controls.ASTreeViewNode, written from its callers
// (z-admin's MultiLevelMenus): a node with text, value and icon, its parent and its children.
using System.Collections.Generic;

namespace Geekees.Common.Controls
{
    public class ASTreeViewNode
    {
        private readonly List<ASTreeViewNode> childNodes = new List<ASTreeViewNode>();

        public ASTreeViewNode(string nodeText, string nodeValue, string nodeIcon)
        {
            NodeText = nodeText;
            NodeValue = nodeValue;
            NodeIcon = nodeIcon;
        }

        public string NodeText { get; private set; }
        public string NodeValue { get; set; }
        public string NodeIcon { get; private set; }
        public ASTreeViewNode ParentNode { get; private set; }

        public List<ASTreeViewNode> ChildNodes
        {
            get { return childNodes; }
        }

        public void AppendChild(ASTreeViewNode node)
        {
            node.ParentNode = this;
            childNodes.Add(node);
        }

        public int IndexOf(ASTreeViewNode node)
        {
            return childNodes.IndexOf(node);
        }
    }

    public class ASTreeViewNodeSelectedEventArgs : System.EventArgs
    {
        public ASTreeViewNodeSelectedEventArgs(ASTreeViewNode node)
        {
            Node = node;
        }

        public ASTreeViewNode Node { get; private set; }
    }

    public delegate void ASTreeViewNodeSelectedEventHandler(object src, ASTreeViewNodeSelectedEventArgs e);
}
