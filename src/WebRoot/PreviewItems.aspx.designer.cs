public partial class PreviewItems {
    protected global::System.Web.UI.WebControls.PlaceHolder phPreview;
}
