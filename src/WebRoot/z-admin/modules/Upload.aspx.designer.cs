public partial class z_admin_modules_Upload {
    protected global::System.Web.UI.WebControls.FileUpload fuFile;
    protected global::System.Web.UI.WebControls.Button btnUpload;
}
