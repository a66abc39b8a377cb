/*
 * Code-behind for an admin control that manages named XML content entries, each pairing an XML
 * source with an XSLT stylesheet. The XML comes either from a file under App_Data/XMLContent/xml
 * or from a URL, and the stylesheet from App_Data/XMLContent/xslt. Entries are loaded through
 * ZAdmin.XmlContent and cached in ViewState, while the current source mode lives in
 * ViewState["xml_sel"] ("3" means URL, anything else means file) together with
 * ViewState["xml_url"]. Most handlers end in previewData, which loads the editors, runs the
 * transform and stores the result and its highlighted HTML in Session before pointing both preview
 * iframes at freshly keyed URLs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Manoli.Utils;
using Manoli.Utils.CSharpFormat;
using MethodExtensions;

public partial class z_admin_modules_XmlContent : System.Web.UI.UserControl
{
    /// <summary>
    /// Returns the source mode kept in ViewState, with "0" (file mode) on the first request or
    /// whenever no mode has been stored yet.
    /// </summary>
    public string GetSelectedXMLTab()
    {
        if (ViewState["xml_sel"] != null)
            return ViewState["xml_sel"].ToString();

        return "0";
    }

    /// <summary>
    /// Rebuilds one dropdown from file names without their extension: ddlXslt when xsl is true,
    /// otherwise ddlXml. Both directories are listed on every call, so a missing xml or xslt folder
    /// throws either way. Clearing the items drops the old selection, and DropDownList then reports
    /// index 0 whenever items exist.
    /// </summary>
    private void getFiles(bool xsl)
    {
        string xml_dir = MapPath("~/App_Data/XMLContent/xml");
        string xslt_dir = MapPath("~/App_Data/XMLContent/xslt");

        string[] xml_files = System.IO.Directory.GetFiles(xml_dir, "*.xml");
        string[] xslt_files = System.IO.Directory.GetFiles(xslt_dir, "*.xslt");

        if (xsl)
            ddlXslt.Items.Clear();
        else
            ddlXml.Items.Clear();
        string file_name;
        if (!xsl)
        {
            foreach (string xml_file in xml_files)
            {
                file_name = System.IO.Path.GetFileNameWithoutExtension(xml_file);
                ddlXml.Items.Add(file_name);
            }
        }
        if (xsl)
        {
            foreach (string xslt_file in xslt_files)
            {
                file_name = System.IO.Path.GetFileNameWithoutExtension(xslt_file);
                ddlXslt.Items.Add(file_name);
            }
        }
    }

    /// <summary>
    /// Loads every stored entry, keeps the table in ViewState so later postbacks can look rows up
    /// without a new query, and binds ddlPaths by xml_name. It then runs the selection handler so
    /// the file dropdowns, URL box and preview follow the first item.
    /// </summary>
    private void bindData()
    {
        DataTable dt = ZAdmin.XmlContent.GetXmlContents();
        ViewState["xml_content"]=dt;

        ddlPaths.DataTextField = "xml_name";
        ddlPaths.DataValueField= "xml_name";
        ddlPaths.DataSource = dt;
        ddlPaths.DataBind();

        ddlPaths_SelectedIndexChanged(null, null);
    }

    /// <summary>
    /// Runs only on the first request, because postbacks keep their state in ViewState. Both file
    /// lists must be filled before bindData, since the selection handler picks files by matching
    /// their text. ddlPaths_SelectedIndexChanged already previews, so the preview is built twice
    /// here.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack) return;
        getFiles(true);
        getFiles(false);
        bindData();

        previewData(null, null);
    }

    /// <summary>
    /// Builds the preview for the current mode. File mode transforms the selected XML file; URL
    /// mode transforms the document at ViewState["xml_url"] and only loads the XSLT editor. The
    /// early returns leave the Session values empty and skip the iframe refresh.
    /// </summary>
    protected void previewData(object sender, EventArgs e)
    {
        bool db = true;
        if (ViewState["xml_sel"] != null)
        {
            if (ViewState["xml_sel"].ToString() == "3")
                db = false;
        }

        if (db)
        {
            // Session values and editors are emptied first, so a missing selection leaves blank
            // output instead of the previous entry's content.
            Session["xmlcontent_preview"] = "";
            Session["xmlcontent_code"] = "";

            tbEditXML.Text = "";
            tbXmlFile.Text = "";
            litXMLFile.Text = "";
            tbEditXsl.Text = "";
            tbXslFile.Text = "";
            litXSL.Text = "";

            string isp = "~/App_Data/XMLContent/";
            if (ddlXml.SelectedIndex == -1 || ddlXslt.SelectedIndex == -1)
                return;
            string xml = ddlXml.SelectedItem.Text.Trim();
            string xsl = ddlXslt.SelectedItem.Text.Trim();

            litXMLFile.Text = "(" + xml + ".xml)";
            litXSL.Text = "(" + xsl + ".xslt)";
            tbXmlFile.Text = xml;
            tbEditXML.Text = System.IO.File.ReadAllText(Server.MapPath(isp + "xml/" + xml + ".xml"), System.Text.Encoding.UTF8);
            tbXslFile.Text = xsl;
            tbEditXsl.Text = System.IO.File.ReadAllText(Server.MapPath(isp + "xslt/" + xsl+ ".xslt"), System.Text.Encoding.UTF8);

            string tData;
            // The same mapped paths are given to the transform that were just read into the
            // editors, so the preview reflects the files on disk, not any unsaved edits.
            tData = Utils.XML.TransformXML(Server.MapPath(isp + "xml/" + xml + ".xml"), Server.MapPath(isp + "xslt/" + xsl + ".xslt"));

            // No line numbers, no embedded stylesheet and no alternating line backgrounds, so the
            // highlighted markup relies on styles supplied by the hosting page.
            HtmlFormat hf = new HtmlFormat();
            hf.LineNumbers = false;
            hf.EmbedStyleSheet = false;
            hf.Alternate = false;
            string tCode = hf.FormatCode(tData);
            Session["xmlcontent_code"] = tCode;
            Session["xmlcontent_preview"] = tData;

        }
        else
        {
            Session["xmlcontent_preview"] = "";
            Session["xmlcontent_code"] = "";

            if (ddlXslt.SelectedIndex == -1)
                return;
            string xsl = ddlXslt.SelectedItem.Text.Trim();
            string isp = "~/App_Data/XMLContent/";

            litXSL.Text = "(" + xsl + ".xslt)";
            tbXslFile.Text = xsl;
            tbEditXsl.Text = System.IO.File.ReadAllText(Server.MapPath(isp + "xslt/" + xsl + ".xslt"), System.Text.Encoding.UTF8);

            string tData;
            // ViewState["xml_url"] is set together with mode "3" by the selection handler and by
            // btnGetXMLUrl_Click, so it is present whenever this branch runs.
            tData = Utils.XML.TransformXML(ViewState["xml_url"].ToString(), Server.MapPath(isp + "xslt/" + xsl + ".xslt"));

            HtmlFormat hf = new HtmlFormat();
            hf.LineNumbers = false;
            hf.EmbedStyleSheet = false;
            hf.Alternate = false;
            string tCode = hf.FormatCode(tData);
            Session["xmlcontent_code"] = tCode;
            Session["xmlcontent_preview"] = tData;
        }


        // A new GUID without dashes makes each iframe URL unique, so the browser requests both
        // pages again after Session has been updated.
        ifrPreview.Attributes["src"] = "modules/XmlContentPreview.aspx?rfsh=" + Guid.NewGuid().ToString().Replace("-", "");
        ifrCode.Attributes["src"] = "modules/XmlContentCode.aspx?rfsh=" + Guid.NewGuid().ToString().Replace("-", "");
    }

    /// <summary>
    /// Copies the chosen entry into the form and sets the source mode from its isXmlUrl flag, then
    /// previews it. Every row is scanned without a break, so if two rows share a name the last one
    /// wins.
    /// </summary>
    protected void ddlPaths_SelectedIndexChanged(object sender, EventArgs e)
    {
        tbPathName.Text = "";
        if (ddlPaths.SelectedIndex == -1)
            return;

        string path_name = ddlPaths.SelectedItem.Text.Trim();
        tbPathName.Text = path_name;

        DataTable dt = (DataTable)ViewState["xml_content"];

        string xml_name, xml_file, xsl_file,xmlUrl;
        bool isXmlUrl;
        foreach (DataRow dr in dt.Rows)
        {
            xml_name = dr["xml_name"].ToString().Trim();
            xml_file = dr["xmlfile"].ToString().Trim();
            xsl_file = dr["xslfile"].ToString().Trim();
            xmlUrl = dr["xmlUrl"].ToString().Trim();
            isXmlUrl = dr["isXmlUrl"].NullToFalseValue();


            if (xml_name == path_name)
            {
                // If the stored file no longer exists in the list, the dropdown keeps whatever it
                // had selected before.
                if (ddlXml.Items.FindByText(xml_file) != null)
                {
                    // Clearing the selection first is needed because a DropDownList throws when
                    // more than one item is marked Selected.
                    ddlXml.SelectedIndex = -1;
                    ddlXml.Items.FindByText(xml_file).Selected = true;
                }
                if (ddlXslt.Items.FindByText(xsl_file) != null)
                {
                    ddlXslt.SelectedIndex = -1;
                    ddlXslt.Items.FindByText(xsl_file).Selected = true;
                }
                tbXmlURL.Text=xmlUrl;
                // Switches the preview to URL mode, so previewData transforms the remote document
                // instead of the file.
                if (isXmlUrl)
                {
                    ViewState["xml_sel"] = "3";
                    ViewState["xml_url"] = xmlUrl;
                }
                else { 
                    ViewState["xml_sel"] = "0";
                    ViewState["xml_url"] = string.Empty;
                }
            }
        }

        previewData(null, null);
    }

    /// <summary>
    /// Deletes the entry by its displayed name and rebinds, which selects and previews the new
    /// first entry.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        if (ddlPaths.SelectedIndex == -1)
        {
            Utils.JavaScript.Alert("Select Content you wish to delete.", Page);
            return;
        }
        string path_name = ddlPaths.SelectedItem.Text.Trim();
        ZAdmin.XmlContent.DeleteXmlContent(path_name);
        bindData();
        Utils.JavaScript.Alert("XML Content deleted!", Page);
        
    }

    /// <summary>
    /// Creates an entry from the name box and the current selections. The URL comes from ViewState,
    /// not the text box, so it counts only after it was fetched or loaded from an entry.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        string xmlUrl = getXmlUrl();
        bool isXmlUrl = xmlUrl.Length > 0;

        string path_name = tbPathName.Text.Trim();
        if (path_name.Length == 0)
        {
            Utils.JavaScript.Alert("Please enter name of new XML content.", Page);
            return;
        }

        // File mode needs both files. In URL mode the XML and XSLT dropdowns may be empty, and
        // missing selections are stored as empty strings.
        if (!isXmlUrl)
        {
            if (ddlXml.SelectedIndex == -1 || ddlXslt.SelectedIndex == -1)
            {
                Utils.JavaScript.Alert("XML and XSLT files are needed.", Page);
                return;
            }
        }


        string xml_file = ddlXml.SelectedIndex == -1 ? string.Empty : ddlXml.SelectedItem.Text.Trim();
        string xsl_file = ddlXslt.SelectedIndex == -1 ? string.Empty : ddlXslt.SelectedItem.Text.Trim();
        string cur_name;
        // The uniqueness check compares trimmed names and is case-sensitive, so "News" and "news"
        // count as different.
        foreach (ListItem li in ddlPaths.Items)
        {
            cur_name = li.Text.Trim();
            if (cur_name == path_name)
            {
                Utils.JavaScript.Alert("Name of new XML content must be unique.", Page);
                return;
            }
        }

        ZAdmin.XmlContent.AddXmlContent(path_name, xml_file, xsl_file, xmlUrl, isXmlUrl);
        // Rebinding moves the selection to the first entry, so the loop finds the new name and
        // reselects it, which also refreshes the preview.
        bindData();

        for (int i = 0; i < ddlPaths.Items.Count; i++)
        {
            cur_name = ddlPaths.Items[i].Text.Trim();
            if (cur_name == path_name)
            {
                ddlPaths.SelectedIndex = i;
                ddlPaths_SelectedIndexChanged(null, null);
                break;
            }
        }

        Utils.JavaScript.Alert("XML Content added!", Page);
    }

    /// <summary>
    /// Updates the selected entry and can rename it. The old name from ddlPaths identifies the row,
    /// and the name box gives the new one. Unlike adding, both files must be selected even in URL
    /// mode.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (ddlPaths.SelectedIndex == -1)
        {
            Utils.JavaScript.Alert("Select Content you wish to change.", Page);
            return;
        }

        string path_name = tbPathName.Text.Trim();
        if (path_name.Length == 0)
        {
            Utils.JavaScript.Alert("Please enter name of new XML content.", Page);
            return;
        }
        if (ddlXml.SelectedIndex == -1 || ddlXslt.SelectedIndex == -1)
        {
            Utils.JavaScript.Alert("XML and XSLT files are needed.", Page);
            return;
        }

        string xml_file = ddlXml.SelectedItem.Text.Trim();
        string xsl_file = ddlXslt.SelectedItem.Text.Trim();

        string cur_name;
        // Uniqueness is checked only when the name changes, since keeping the old name would
        // otherwise match the entry itself.
        if (path_name != ddlPaths.SelectedItem.Text.Trim())
        {
            foreach (ListItem li in ddlPaths.Items)
            {
                cur_name = li.Text.Trim();
                if (cur_name == path_name)
                {
                    Utils.JavaScript.Alert("Name of new XML content must be unique.", Page);
                    return;
                }
            }
        }

        string xmlUrl = getXmlUrl();
        bool isXmlUrl = xmlUrl.Length > 0;

        ZAdmin.XmlContent.ChangeXmlContent(path_name, xml_file, xsl_file, ddlPaths.SelectedItem.Text.Trim(), xmlUrl, isXmlUrl);
        bindData();

        for (int i = 0; i < ddlPaths.Items.Count; i++)
        {
            cur_name = ddlPaths.Items[i].Text.Trim();
            if (cur_name == path_name)
            {
                ddlPaths.SelectedIndex = i;
                ddlPaths_SelectedIndexChanged(null, null);
                break;
            }
        }

        Utils.JavaScript.Alert("XML Content saved!", Page);
    }

    /// <summary>
    /// Gives the stored URL only in URL mode ("3"), and otherwise an empty string, which callers
    /// read as "use files".
    /// </summary>
    private string getXmlUrl()
    {
        if (ViewState["xml_sel"] == null)
            return string.Empty;
     
        if (ViewState["xml_sel"].ToString()!="3")
            return string.Empty;

        return ViewState["xml_url"].ToString();
    }

    /// <summary>
    /// Writes the XML editor text under the name in tbXmlFile, creating a new file if the name is
    /// new. Any exception from writing, listing or previewing ends in the same alert.
    /// </summary>
    protected void btnSaveXML_Click(object sender, EventArgs e)
    {
        string data = tbEditXML.Text;
        string file_name = tbXmlFile.Text.Trim();

        string isp = "~/App_Data/XMLContent/xml/" + file_name + ".xml";

        try
        {
            System.IO.File.WriteAllText(Server.MapPath(isp), data, System.Text.Encoding.UTF8);
            // The rebuilt list loses its selection, so the saved file is looked up by name and
            // reselected before previewing. If no item matches, no preview is built.
            getFiles(false);
            // Saving a file switches to file mode, so the preview shows the saved XML instead of a
            // URL source.
            ViewState["xml_sel"] = "0";

            for (int i = 0; i < ddlXml.Items.Count; i++)
            {
                string name = ddlXml.Items[i].Text.Trim();
                if (name == file_name)
                {
                    ddlXml.SelectedIndex = i;
                    previewData(null, null);
                    return;
                }
            }

        }
        catch
        {
            Utils.JavaScript.Alert("Error while trying to save file. Please ensure name of file is valid. Please check write permissions on App_Data directory", Page);
        }
    }

    /// <summary>
    /// Saves an uploaded file into the xml folder. The uploaded extension is dropped, and ".xml" is
    /// always used.
    /// </summary>
    protected void btnUploadXML_Click(object sender, EventArgs e)
    {
        if (!fuXML.HasFile)
            return;
        string file_name = fuXML.FileName.Trim();
        file_name = System.IO.Path.GetFileNameWithoutExtension(file_name);
        string save_map = Server.MapPath("~/App_Data/XMLContent/xml/" + file_name + ".xml");
        // Finds a free name by counting up. For example, if data.xml and data(1).xml exist, the
        // loop stops at i = 2 and the file is saved as data(2).xml, with file_name becoming
        // "data(2)" so it can be reselected.
        if (System.IO.File.Exists(save_map))
        {
            int i = 1;
            while (System.IO.File.Exists(Server.MapPath("~/App_Data/XMLContent/xml/" + file_name + "(" + i.ToString() + ").xml")))
            {
                i++;
            }
            save_map = Server.MapPath("~/App_Data/XMLContent/xml/" + file_name + "(" + i.ToString() + ").xml");
            file_name = file_name + "(" + i.ToString() + ")";
        }

        try
        {
            fuXML.PostedFile.SaveAs(save_map);
            // File mode is set only after a successful save. On failure the handler returns before
            // the list or preview change.
            ViewState["xml_sel"] = "0";
        }
        catch
        {
            Utils.JavaScript.Alert("Error while trying to save file. Please ensure name of file is valid. Please check write permissions on App_Data directory", Page);
            return;
        }
        getFiles(false);
        for (int i = 0; i < ddlXml.Items.Count; i++)
        {
            string name = ddlXml.Items[i].Text.Trim();
            if (name == file_name)
            {
                ddlXml.SelectedIndex = i;
            }
        }
        previewData(null, null);

    }

    /// <summary>
    /// Deletes the selected XML file and relists the folder. The first remaining file then counts
    /// as selected, so the preview moves to it, or clears if none is left.
    /// </summary>
    protected void btnDeleteXML_Click(object sender, EventArgs e)
    {
        if (ddlXml.SelectedIndex == -1)
            return;

        try
        {
            string xml = ddlXml.SelectedItem.Text.Trim();
            xml = xml + ".xml";
            xml = "~/App_Data/XMLContent/xml/" + xml;
            System.IO.File.Delete(Server.MapPath(xml));
            getFiles(false);

            previewData(null, null);
        }
        catch
        {
            Utils.JavaScript.Alert("Error while trying to delete file. Please check write permissions on App_Data directory", Page);
        }
    }



    /// <summary>
    /// Same as the XML save, but for the XSLT editor and folder. It leaves the source mode as it
    /// is, so a URL entry keeps using its URL with the saved stylesheet.
    /// </summary>
    protected void btnSaveXsl_Click(object sender, EventArgs e)
    {
        string data = tbEditXsl.Text;
        string file_name = tbXslFile.Text.Trim();

        string isp = "~/App_Data/XMLContent/xslt/" + file_name + ".xslt";

        try
        {
            System.IO.File.WriteAllText(Server.MapPath(isp), data, System.Text.Encoding.UTF8);
            getFiles(true);

            for (int i = 0; i < ddlXslt.Items.Count; i++)
            {
                string name = ddlXslt.Items[i].Text.Trim();
                if (name == file_name)
                {
                    ddlXslt.SelectedIndex = i;
                    previewData(null, null);
                    return;
                }
            }

        }
        catch
        {
            Utils.JavaScript.Alert("Error while trying to save file. Please ensure name of file is valid. Please check write permissions on App_Data directory", Page);
        }
    }

    /// <summary>
    /// Deletes the selected stylesheet. After relisting, the first remaining one is previewed, or
    /// the preview is cleared when the folder is empty.
    /// </summary>
    protected void btnDeleteXSL_Click(object sender, EventArgs e)
    {
        if (ddlXslt.SelectedIndex == -1)
            return;

        try
        {
            string xsl = ddlXslt.SelectedItem.Text.Trim();
            xsl = xsl + ".xslt";
            xsl = "~/App_Data/XMLContent/xslt/" + xsl;

            System.IO.File.Delete(Server.MapPath(xsl));
            getFiles(true);

            previewData(null, null);
        }
        catch
        {
            Utils.JavaScript.Alert("Error while trying to delete file. Please check write permissions on App_Data directory", Page);
        }
    }

    /// <summary>
    /// Same upload and counter naming as the XML upload, saved with ".xslt". It does not change the
    /// source mode.
    /// </summary>
    protected void btnUploadXSL_Click(object sender, EventArgs e)
    {
        if (!fuXsl.HasFile)
            return;
        string file_name = fuXsl.FileName.Trim();
        file_name = System.IO.Path.GetFileNameWithoutExtension(file_name);
        string save_map = Server.MapPath("~/App_Data/XMLContent/xslt/" + file_name + ".xslt");
        if (System.IO.File.Exists(save_map))
        {
            int i = 1;
            while (System.IO.File.Exists(Server.MapPath("~/App_Data/XMLContent/xslt/" + file_name + "(" + i.ToString() + ").xslt")))
            {
                i++;
            }
            save_map = Server.MapPath("~/App_Data/XMLContent/xslt/" + file_name + "(" + i.ToString() + ").xslt");
            file_name = file_name + "(" + i.ToString() + ")";
        }

        try
        {
            fuXsl.PostedFile.SaveAs(save_map);
        }
        catch
        {
            Utils.JavaScript.Alert("Error while trying to save file. Please ensure name of file is valid. Please check write permissions on App_Data directory", Page);
            return;
        }
        getFiles(true);
        for (int i = 0; i < ddlXslt.Items.Count; i++)
        {
            string name = ddlXslt.Items[i].Text.Trim();
            if (name == file_name)
                ddlXslt.SelectedIndex = i;
        }

        previewData(null,null);
    }


    /// <summary>
    /// Fetches the URL to check it returns non-empty, parseable XML, and only then switches to URL
    /// mode. The transform below receives the URL and not the downloaded text, so the document is
    /// requested again.
    /// </summary>
    protected void btnGetXMLUrl_Click(object sender, EventArgs e)
    {
        string url = tbXmlURL.Text.Trim();
        if (url.Length == 0)
        {
            Utils.JavaScript.Alert("Please enter Web Service URL location", Page);
            return;
        }

        string data=string.Empty;
        try
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            data = wc.DownloadString(url);
            if (data.Length==0)
            {
                Utils.JavaScript.Alert("Error, data is empty!", Page);
                return;
            }

            //parse XML
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // With no resolver, LoadXml resolves no external DTDs or entities while checking the
            // data.
            doc.XmlResolver = null;

            try
            {
                doc.LoadXml(data);
            }
            catch
            {
                // The inner catch gives a parse error its own message, and its return means the
                // outer catch handles only download failures.
                Utils.JavaScript.Alert("Error while parsing XML data. Please check Web Service returns valid XML data", Page);
                return;
            }
        }
        catch
        {
            Utils.JavaScript.Alert("Error while trying to get XML data. Please check URL", Page);
            return;
        }

        // Mode and URL are stored only after the checks pass, so a bad URL leaves the previous
        // mode unchanged.
        ViewState["xml_sel"] = "3";
        ViewState["xml_url"] = url;


        Session["xmlcontent_preview"] = "";
        Session["xmlcontent_code"] = "";

        // Unlike previewData, this path does not reload the XSLT editor, and with no stylesheet
        // selected it returns after clearing Session without refreshing the iframes.
        if (ddlXslt.SelectedIndex == -1)
            return;
        string xsl = ddlXslt.SelectedItem.Text.Trim();

        string isp = "~/App_Data/XMLContent/";

        string tData;
        tData = Utils.XML.TransformXML(url, Server.MapPath(isp + "xslt/" + xsl + ".xslt"));

        HtmlFormat hf = new HtmlFormat();
        hf.LineNumbers = false;
        hf.EmbedStyleSheet = false;
        hf.Alternate = false;
        string tCode = hf.FormatCode(tData);
        Session["xmlcontent_code"] = tCode;
        Session["xmlcontent_preview"] = tData;

        ifrPreview.Attributes["src"] = "modules/XmlContentPreview.aspx?rfsh=" + Guid.NewGuid().ToString().Replace("-", "");
        ifrCode.Attributes["src"] = "modules/XmlContentCode.aspx?rfsh=" + Guid.NewGuid().ToString().Replace("-", "");
    }


    /// <summary>
    /// Forces file mode and rebuilds the preview from the selected XML and XSLT files. This is the
    /// same work as the file branch of previewData, but it also switches an entry away from its
    /// URL.
    /// </summary>
    protected void previewXmlData(object sender, EventArgs e)
    {
        ViewState["xml_sel"] = "0";
      
        Session["xmlcontent_preview"] = "";
        Session["xmlcontent_code"] = "";

        tbEditXML.Text = "";
        tbXmlFile.Text = "";
        litXMLFile.Text = "";
        tbEditXsl.Text = "";
        tbXslFile.Text = "";
        litXSL.Text = "";

        string isp = "~/App_Data/XMLContent/";
        if (ddlXml.SelectedIndex == -1 || ddlXslt.SelectedIndex == -1)
            return;
        string xml = ddlXml.SelectedItem.Text.Trim();
        string xsl = ddlXslt.SelectedItem.Text.Trim();

        litXMLFile.Text = "(" + xml + ".xml)";
        litXSL.Text = "(" + xsl + ".xslt)";
        tbXmlFile.Text = xml;
        tbEditXML.Text = System.IO.File.ReadAllText(Server.MapPath(isp + "xml/" + xml + ".xml"), System.Text.Encoding.UTF8);
        tbXslFile.Text = xsl;
        tbEditXsl.Text = System.IO.File.ReadAllText(Server.MapPath(isp + "xslt/" + xsl + ".xslt"), System.Text.Encoding.UTF8);

        string tData;
        tData = Utils.XML.TransformXML(Server.MapPath(isp + "xml/" + xml + ".xml"), Server.MapPath(isp + "xslt/" + xsl + ".xslt"));

        HtmlFormat hf = new HtmlFormat();
        hf.LineNumbers = false;
        hf.EmbedStyleSheet = false;
        hf.Alternate = false;
        string tCode = hf.FormatCode(tData);
        Session["xmlcontent_code"] = tCode;
        Session["xmlcontent_preview"] = tData;


        ifrPreview.Attributes["src"] = "modules/XmlContentPreview.aspx?rfsh=" + Guid.NewGuid().ToString().Replace("-", "");
        ifrCode.Attributes["src"] = "modules/XmlContentCode.aspx?rfsh=" + Guid.NewGuid().ToString().Replace("-", "");
    }


}
