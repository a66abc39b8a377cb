// A small working replacement for Geekees.Common.Controls.ASTreeView, written from its callers
// (z-admin's MultiLevelMenus). It renders the tree as nested lists with the node icons and keeps the
// tree and the selected value in a hidden field (JSON), so both survive postbacks. Clicking a node
// selects it and posts back (OnSelectedNodeChanged). A node dragged onto another node becomes its
// last child, dropped on the upper or lower edge of a node it moves before or after it; the script
// then rewrites the hidden field and runs OnNodeDragAndDropCompletedScript. On the next postback
// the control rebuilds RootNode from the posted tree before the page's events run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Geekees.Common.Controls
{
    public class ASTreeView : WebControl, IPostBackDataHandler, IPostBackEventHandler
    {
        private ASTreeViewNode rootNode = new ASTreeViewNode("", "", "");
        private string selectedValue = "";

        public ASTreeView() : base(HtmlTextWriterTag.Div)
        {
            CssClass = "astv";
        }

        public event ASTreeViewNodeSelectedEventHandler OnSelectedNodeChanged;

        public ASTreeViewNode RootNode
        {
            get { return rootNode; }
        }

        public string RootNodeValue
        {
            get { return rootNode.NodeValue; }
            set { rootNode.NodeValue = value; }
        }

        public string OnNodeDragAndDropCompletedScript { get; set; }

        public ASTreeViewNode GetSelectedNode()
        {
            return Find(rootNode, selectedValue);
        }

        public void SelectNode(string value)
        {
            selectedValue = value;
        }

        private static ASTreeViewNode Find(ASTreeViewNode node, string value)
        {
            foreach (ASTreeViewNode n in node.ChildNodes)
            {
                if (n.NodeValue == value)
                    return n;
                ASTreeViewNode found = Find(n, value);
                if (found != null)
                    return found;
            }
            return null;
        }

        #region state

        private static Dictionary<string, object> Write(ASTreeViewNode node)
        {
            Dictionary<string, object> d = new Dictionary<string, object>();
            d["t"] = node.NodeText;
            d["v"] = node.NodeValue;
            d["i"] = node.NodeIcon;
            List<object> children = new List<object>();
            foreach (ASTreeViewNode n in node.ChildNodes)
                children.Add(Write(n));
            d["c"] = children;
            return d;
        }

        private static string Text(IDictionary d, string key)
        {
            return d.Contains(key) && d[key] != null ? d[key].ToString() : "";
        }

        private static ASTreeViewNode Read(IDictionary d)
        {
            ASTreeViewNode node = new ASTreeViewNode(Text(d, "t"), Text(d, "v"), Text(d, "i"));
            IList children = d.Contains("c") ? d["c"] as IList : null;
            if (children != null)
                foreach (object c in children)
                    if (c is IDictionary)
                        node.AppendChild(Read((IDictionary)c));
            return node;
        }

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            IDictionary state = new JavaScriptSerializer().DeserializeObject(postCollection[postDataKey]) as IDictionary;
            if (state == null)
                return false;
            rootNode = Read(state);
            selectedValue = Text(state, "s");
            return false;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
        }

        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            if (OnSelectedNodeChanged != null)
                OnSelectedNodeChanged(this, new ASTreeViewNodeSelectedEventArgs(GetSelectedNode()));
        }

        #endregion

        #region render

        private string selectScript;

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            selectScript = Page.ClientScript.GetPostBackEventReference(this, "select");
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            Dictionary<string, object> state = Write(rootNode);
            state["s"] = selectedValue;
            writer.Write("<input type=\"hidden\" id=\"" + ClientID + "_state\" name=\"" + UniqueID + "\" value=\"" +
                HttpUtility.HtmlEncode(new JavaScriptSerializer().Serialize(state)) + "\" />");
            RenderNodes(writer, rootNode);
            writer.Write("<style>" + Css + "</style><script type=\"text/javascript\">" + Script + "astvInit('" + ClientID +
                "', function () { " + selectScript + "; }, function () { " +
                OnNodeDragAndDropCompletedScript + " });</script>");
        }

        private void RenderNodes(HtmlTextWriter writer, ASTreeViewNode node)
        {
            writer.Write("<ul>");
            foreach (ASTreeViewNode n in node.ChildNodes)
            {
                writer.Write("<li draggable=\"true\" data-t=\"" + HttpUtility.HtmlEncode(n.NodeText) + "\" data-v=\"" +
                    HttpUtility.HtmlEncode(n.NodeValue) + "\" data-i=\"" + HttpUtility.HtmlEncode(n.NodeIcon) + "\">");
                writer.Write("<span class=\"astv-node" + (n.NodeValue == selectedValue ? " astv-selected" : "") + "\">");
                if (!string.IsNullOrEmpty(n.NodeIcon))
                    writer.Write("<img src=\"" + HttpUtility.HtmlEncode(ResolveUrl(n.NodeIcon)) + "\" alt=\"\" draggable=\"false\" /> ");
                writer.Write(HttpUtility.HtmlEncode(n.NodeText) + "</span>");
                if (n.ChildNodes.Count > 0)
                    RenderNodes(writer, n);
                writer.Write("</li>");
            }
            writer.Write("</ul>");
        }

        private const string Css =
            ".astv ul { list-style: none; margin: 0; padding-left: 18px; } .astv > ul { padding-left: 0; }" +
            ".astv-node { display: inline-block; padding: 1px 4px; cursor: pointer; }" +
            ".astv-node img { width: 16px; height: 16px; vertical-align: middle; }" +
            ".astv-selected { background: #1b5a9e; color: #fff; } .astv-child { outline: 2px dashed #1b5a9e; }" +
            ".astv-before { box-shadow: inset 0 2px 0 #1b5a9e; } .astv-after { box-shadow: inset 0 -2px 0 #1b5a9e; }";

        private const string Script = @"
if (!window.astvInit) window.astvInit = function (id, select, done) {
    var box = document.getElementById(id), field = document.getElementById(id + '_state'), dragged = null;
    function child(li) { for (var i = 0; i < li.children.length; i++) if (li.children[i].tagName == 'UL') return li.children[i]; return null; }
    function read(ul) {
        var a = [];
        for (var i = 0; i < ul.children.length; i++) {
            var li = ul.children[i], sub = child(li);
            a.push({ t: li.getAttribute('data-t'), v: li.getAttribute('data-v'), i: li.getAttribute('data-i'), c: sub ? read(sub) : [] });
        }
        return a;
    }
    function save(selected) {
        var s = JSON.parse(field.value);
        s.c = read(child(box));
        if (selected != null) s.s = selected;
        field.value = JSON.stringify(s);
    }
    function clear() {
        var s = box.querySelectorAll('.astv-node');
        for (var i = 0; i < s.length; i++) s[i].classList.remove('astv-before', 'astv-after', 'astv-child');
    }
    function target(e) {
        var span = e.target.closest ? e.target.closest('.astv-node') : null;
        if (!span || !dragged || dragged.contains(span)) return null;
        var r = span.getBoundingClientRect(), y = (e.clientY - r.top) / r.height;
        return { li: span.parentNode, span: span, pos: y < 0.3 ? 'before' : y > 0.7 ? 'after' : 'child' };
    }
    box.addEventListener('click', function (e) {
        var span = e.target.closest('.astv-node');
        if (!span) return;
        save(span.parentNode.getAttribute('data-v'));
        select();
    });
    box.addEventListener('dragstart', function (e) {
        dragged = e.target.closest('li');
        e.dataTransfer.effectAllowed = 'move';
        e.dataTransfer.setData('text/plain', dragged.getAttribute('data-v'));
    });
    box.addEventListener('dragend', function () { dragged = null; clear(); });
    box.addEventListener('dragover', function (e) {
        var t = target(e);
        clear();
        if (!t) return;
        e.preventDefault();
        t.span.classList.add('astv-' + t.pos);
    });
    box.addEventListener('drop', function (e) {
        var t = target(e);
        clear();
        if (!t) return;
        e.preventDefault();
        if (t.pos == 'child') {
            var ul = child(t.li);
            if (!ul) { ul = document.createElement('ul'); t.li.appendChild(ul); }
            ul.appendChild(dragged);
        }
        else t.li.parentNode.insertBefore(dragged, t.pos == 'before' ? t.li : t.li.nextSibling);
        dragged = null;
        save(null);
        done();
    });
};
";

        #endregion
    }
}
