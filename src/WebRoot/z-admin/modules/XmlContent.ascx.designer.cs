public partial class z_admin_modules_XmlContent {
    protected global::System.Web.UI.WebControls.DropDownList ddlPaths;
    protected global::System.Web.UI.WebControls.TextBox tbPathName;
    protected global::System.Web.UI.WebControls.DropDownList ddlXml;
    protected global::System.Web.UI.WebControls.TextBox tbXmlFile;
    protected global::System.Web.UI.WebControls.Literal litXMLFile;
    protected global::System.Web.UI.WebControls.TextBox tbEditXML;
    protected global::System.Web.UI.WebControls.DropDownList ddlXslt;
    protected global::System.Web.UI.WebControls.TextBox tbXslFile;
    protected global::System.Web.UI.WebControls.Literal litXSL;
    protected global::System.Web.UI.WebControls.TextBox tbEditXsl;
    protected global::System.Web.UI.WebControls.FileUpload fuXML;
    protected global::System.Web.UI.WebControls.FileUpload fuXsl;
    protected global::System.Web.UI.WebControls.TextBox tbXmlURL;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ifrPreview;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ifrCode;
}
