public partial class z_admin_modules_XmlContentCode {
    protected global::System.Web.UI.WebControls.Literal litCode;
}
