/*
 * Reads, adds, updates and deletes xml_content rows, each pairing an XML file or URL and an
 * isXmlUrl flag with an XSL file. Updates and deletes find rows by xml_name alone.
 */
using System;
using System.Data;

namespace ZAdmin
{
    public static class XmlContent
    {
        public static DataTable GetXmlContents()
        {
            return Database.GetTable("SELECT xml_name, xmlfile, xslfile, xmlUrl, isXmlUrl FROM xml_content ORDER BY xml_name");
        }

        public static void AddXmlContent(string name, string xml_file, string xsl_file, string xmlUrl, bool isXmlUrl)
        {
            Database.Execute("INSERT INTO xml_content (xml_name, xmlfile, xslfile, xmlUrl, isXmlUrl) VALUES (@p0, @p1, @p2, @p3, @p4)",
                name, xml_file, xsl_file, xmlUrl, isXmlUrl);
        }

        public static void ChangeXmlContent(string new_name, string xml_file, string xsl_file, string old_name, string xmlUrl, bool isXmlUrl)
        {
            // The placeholders follow the argument order, so old_name, passed fourth, fills @p3
            // and finds the row by its current name, while @p0 can rename it.
            Database.Execute("UPDATE xml_content SET xml_name = @p0, xmlfile = @p1, xslfile = @p2, xmlUrl = @p4, isXmlUrl = @p5 WHERE xml_name = @p3",
                new_name, xml_file, xsl_file, old_name, xmlUrl, isXmlUrl);
        }

        public static void DeleteXmlContent(string name)
        {
            Database.Execute("DELETE FROM xml_content WHERE xml_name = @p0", name);
        }
    }
}
