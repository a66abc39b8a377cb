public partial class z_admin_Default {
    protected global::System.Web.UI.WebControls.Literal litMenu;
    protected global::System.Web.UI.WebControls.PlaceHolder phModule;
}
