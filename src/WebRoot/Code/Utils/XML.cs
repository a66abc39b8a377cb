using System;
using System.IO;
using System.Xml.Xsl;

namespace Utils
{
    public static class XML
    {
        // xml: a file path or a URL; xslt: the stylesheet's file path
        public static string TransformXML(string xml, string xslt)
        {
            XslCompiledTransform transform = new XslCompiledTransform();
            transform.Load(xslt);
            using (StringWriter sw = new StringWriter())
            {
                transform.Transform(xml, null, sw);
                return sw.ToString();
            }
        }
    }
}
