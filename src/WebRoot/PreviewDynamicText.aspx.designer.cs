public partial class PreviewDynamicText {
    protected global::System.Web.UI.WebControls.PlaceHolder phPreview;
}
