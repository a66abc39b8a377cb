using System;
using System.Web.UI;

// A multi-line text box that the browser turns into CKEditor (initCkEditor).
public partial class z_admin_modules_RichTextBox : UserControl
{
    public string Text
    {
        get { return tbText.Text; }
        set { tbText.Text = value; }
    }
}
