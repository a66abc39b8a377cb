public partial class z_admin_modules_XmlContentPreview {
    protected global::System.Web.UI.WebControls.Literal litPreview;
}
