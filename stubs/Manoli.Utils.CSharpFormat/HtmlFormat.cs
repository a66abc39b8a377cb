// A small working replacement for Manoli's CSharpFormat HtmlFormat, written from its callers
// (z-admin's XmlContent module): FormatCode gives HTML/XML source encoded for display, with
// tags, attributes, values and comments wrapped in the spans of the original style sheet.
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Net;

namespace Manoli.Utils.CSharpFormat
{
    public class HtmlFormat
    {
        private static readonly Regex markup = new Regex(
            "(<!--.*?-->)|(</?[\\w:.-]+)((?:\\s+[\\w:.-]+(?:\\s*=\\s*(?:\"[^\"]*\"|'[^']*'|[^\\s>]+))?)*)(\\s*/?>)|(<[?!][^>]*>)",
            RegexOptions.Singleline);
        private static readonly Regex attribute = new Regex(
            "(\\s+)([\\w:.-]+)(?:(\\s*=\\s*)(\"[^\"]*\"|'[^']*'|[^\\s>]+))?");

        /// <summary>
        /// These three flags are only stored here, and FormatCode ignores them. Manoli's
        /// SourceFormat uses them to add line numbers, embed CssString in a style element and shade
        /// alternate lines.
        /// </summary>
        public bool LineNumbers { get; set; }
        public bool EmbedStyleSheet { get; set; }
        public bool Alternate { get; set; }

        public static string CssString
        {
            get
            {
                return ".csharpcode, .csharpcode pre { font-size: small; color: black; font-family: consolas, \"Courier New\", courier, monospace; background-color: #ffffff; }\n" +
                    ".csharpcode pre { margin: 0em; }\n.csharpcode .rem { color: #008000; }\n.csharpcode .kwrd { color: #0000ff; }\n" +
                    ".csharpcode .html { color: #800000; }\n.csharpcode .attr { color: #ff0000; }\n.csharpcode .str { color: #0000ff; }\n";
            }
        }

        private static string Span(string css, string text)
        {
            return "<span class=\"" + css + "\">" + WebUtility.HtmlEncode(text) + "</span>";
        }

        private static string Tag(Match m)
        {
            if (m.Groups[1].Success)
                return Span("rem", m.Value);
            if (m.Groups[5].Success)
                return Span("kwrd", m.Value);

            StringBuilder sb = new StringBuilder();
            string name = m.Groups[2].Value;
            int open = name.StartsWith("</") ? 2 : 1;
            sb.Append(Span("kwrd", name.Substring(0, open))).Append(Span("html", name.Substring(open)));
            foreach (Match a in attribute.Matches(m.Groups[3].Value))
            {
                sb.Append(a.Groups[1].Value).Append(Span("attr", a.Groups[2].Value));
                if (a.Groups[3].Success)
                    sb.Append(WebUtility.HtmlEncode(a.Groups[3].Value)).Append(Span("str", a.Groups[4].Value));
            }
            sb.Append(Span("kwrd", m.Groups[4].Value));
            return sb.ToString();
        }

        public string FormatCode(string source)
        {
            StringBuilder code = new StringBuilder();
            int last = 0;
            foreach (Match m in markup.Matches(source))
            {
                code.Append(WebUtility.HtmlEncode(source.Substring(last, m.Index - last))).Append(Tag(m));
                last = m.Index + m.Length;
            }
            code.Append(WebUtility.HtmlEncode(source.Substring(last)));

            return "<pre class=\"csharpcode\">\n" + code + "</pre>";
        }
    }
}
