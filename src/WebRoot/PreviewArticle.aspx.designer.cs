public partial class PreviewArticle {
    protected global::System.Web.UI.WebControls.Literal litColumn;
    protected global::System.Web.UI.WebControls.Literal litTitle;
    protected global::System.Web.UI.WebControls.Literal litAuthor;
    protected global::System.Web.UI.WebControls.Literal litDate;
    protected global::System.Web.UI.WebControls.Literal litText;
}
