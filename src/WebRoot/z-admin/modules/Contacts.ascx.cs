/*
 * Admin control for three kinds of data: contact records, contact categories, and the settings of
 * the public contact form. Three buttons switch between their panels. bindData loads contacts and
 * categories through ZAdmin.Contacts and keeps both DataTables in ViewState. It fills the
 * dropdowns, including an image list read from ~/assets/contacts, and then runs the two selection
 * handlers so the edit fields show the selected rows. The Save, Add and Delete handlers validate
 * where they need to, write through ZAdmin.Contacts, call bindData again and reselect the item
 * they changed. The selection handlers read only the ViewState tables, so those tables must be
 * refreshed after every write.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MethodExtensions;

public partial class z_admin_modules_Contacts : System.Web.UI.UserControl
{
    /// <summary>
    /// Checks string for bad characters.
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    private bool badName(string name)
    {
        // Returns true as soon as one character, after upper-casing, is outside A–Z and 0–9. For
        // example, "Bob_1" fails at "_" and "bob1" passes. An empty string returns false, which is
        // why callers check the length first.
        string goodChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

        // Upper-casing lets lowercase letters match the uppercase-only list.
        foreach (char c in name.ToUpper())
        {
            string character = c.ToString();

            if (goodChars.Contains(character) == false)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// saveExisting true means the selected contact is being edited, so a name equal to its own
    /// dropdown entry is allowed. False means a new contact is being added, and any matching entry
    /// counts as a duplicate. The method shows an alert for the first rule that fails and returns
    /// false.
    /// </summary>
    private bool validateDataForContacts(bool saveExisting)
    {
        if (saveExisting == true)
        {
            // A DropDownList reports -1 only when it has no items. The current index is needed
            // later to exempt the contact's own entry from the duplicate check.
            if (ddlContact.SelectedIndex == -1)
            {
                Utils.JavaScript.Alert("Please select Contact you wish to save.", this.Page);
                return false;
            }

            int currentIndex = ddlContact.SelectedIndex;

            string name = tbName.Text.Trim();

            if (name.Length == 0)
            {
                Utils.JavaScript.Alert("Please enter Contact name.", this.Page);
                return false;
            }

            if (badName(name))
            {
                Utils.JavaScript.Alert("Name must contain only English alphabet letters and numbers (use Alias to enter real Contact name).", this.Page);
                return false;
            }

            // The comparison trims and ignores case. Editing the entry at index 0 from "Bob" to
            // "BOB" passes, but if another entry "bob" sits at index 2, the save is refused.
            for (int i = 0; i < ddlContact.Items.Count; i++)
            {
                string listValue = ddlContact.Items[i].Text.Trim();

                if (listValue.ToLower() == name.ToLower())
                {
                    if (i != currentIndex)
                    {
                        Utils.JavaScript.Alert("This Contact name already exists.", this.Page);
                        return false;
                    }
                }
            }
        }
        else
        {
            string name = tbName.Text.Trim();

            if (name.Length == 0)
            {
                Utils.JavaScript.Alert("Please enter Contact name.", this.Page);
                return false;
            }

            if (badName(name))
            {
                Utils.JavaScript.Alert("Name must contain only English alphabet letters and numbers (use Alias to enter real Contact name).", this.Page);
                return false;
            }

            // In add mode no entry is exempt, so any case-insensitive match blocks the new name.
            for (int i = 0; i < ddlContact.Items.Count; i++)
            {
                string listValue = ddlContact.Items[i].Text.Trim();

                if (listValue.ToLower() == name.ToLower())
                {

                    Utils.JavaScript.Alert("This Contact name already exists.", this.Page);
                    return false;

                }
            }
        }

        return true;
    }

    /// <summary>
    /// Same rules as the contact check, applied to the category list and its name box.
    /// ddlCatCategory holds only real categories, without the "Uncategorized" entry.
    /// </summary>
    private bool validateDataForCategories(bool saveExisting)
    {
        if (saveExisting == true)
        {
            if (ddlCatCategory.SelectedIndex == -1)
            {
                Utils.JavaScript.Alert("Please select Category you wish to save.", this.Page);
                return false;
            }

            int currentIndex = ddlCatCategory.SelectedIndex;

            string name = tbCatName.Text.Trim();

            if (name.Length == 0)
            {
                Utils.JavaScript.Alert("Please enter Category name.", this.Page);
                return false;
            }

            if (badName(name))
            {
                Utils.JavaScript.Alert("Name must contain only English alphabet letters and numbers.", this.Page);
                return false;
            }

            for (int i = 0; i < ddlCatCategory.Items.Count; i++)
            {
                string listValue = ddlCatCategory.Items[i].Text.Trim();

                if (listValue.ToLower() == name.ToLower())
                {
                    if (i != currentIndex)
                    {
                        Utils.JavaScript.Alert("This Category name already exists.", this.Page);
                        return false;
                    }
                }
            }
        }
        else
        {
            string name = tbCatName.Text.Trim();

            if (name.Length == 0)
            {
                Utils.JavaScript.Alert("Please enter Category name.", this.Page);
                return false;
            }

            if (badName(name))
            {
                Utils.JavaScript.Alert("Name must contain only English alphabet letters and numbers.", this.Page);
                return false;
            }

            for (int i = 0; i < ddlCatCategory.Items.Count; i++)
            {
                string listValue = ddlCatCategory.Items[i].Text.Trim();

                if (listValue.ToLower() == name.ToLower())
                {
                    Utils.JavaScript.Alert("This Category name already exists.", this.Page);
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Fills controls with data.
    /// </summary>
    private void bindData()
    {
        // Called on the first load and again after every write, so the dropdown contents and the
        // cached tables always come from a fresh read.
        DataTable dtc = ZAdmin.Contacts.GetContacts();
        DataTable dtg = ZAdmin.Contacts.GetCategories();

        ddlContact.DataSource = dtc;
        ddlContact.DataTextField = "name";
        ddlContact.DataValueField = "ID";
        ddlContact.DataBind();

        // The selection handlers fill the edit fields from these cached tables on later postbacks
        // without querying again.
        this.ViewState["contacts"] = dtc;
        this.ViewState["categories"] = dtg;

        // These lists are built by hand, not by DataBind. Without clearing them, each rebind after
        // a save would append duplicate entries.
        ddlCategory.Items.Clear();
        ddlCatCategory.Items.Clear();

        // The value "-1" stands for no category. A contact whose stored category matches no entry
        // falls back to this first item.
        ddlCategory.Items.Add(new ListItem("Uncategorized", "-1"));

        foreach (DataRow dr in dtg.Rows)
        {
            string catName = dr["name"].ToString().Trim();
            string catValue = dr["ID"].ToString().Trim();

            // Every category goes into both lists: ddlCatCategory for editing categories, and
            // ddlCategory for assigning one to a contact.
            ddlCatCategory.Items.Add(new ListItem(catName, catValue));
            ddlCategory.Items.Add(new ListItem(catName, catValue));
        }

        ddlImage.Items.Clear();
        // The empty value is what gets stored as the contact's image when "No Image" is chosen.
        ddlImage.Items.Add(new ListItem("No Image", ""));

        // Only files with an image extension are listed, by bare file name. A contact's image
        // column is matched against these names when the contact is shown.
        string[] files = System.IO.Directory.GetFiles(Server.MapPath("~/assets/contacts"));

        foreach (string fName in files)
        {
            if (Utils.Imaging.IsImageExtension(fName))
            {
                string onlyName = System.IO.Path.GetFileName(fName);
                ddlImage.Items.Add(new ListItem(onlyName, onlyName));

            }
        }

        // contact form data

        tbCFName.Text = "";
        // The fields are reset first, so if GetContactFormData returns null they stay blank and
        // the email check stays ticked.
        tbCFEmail.Text = "";
        tbCFSubject.Text = "";
        tbCFMessage.Text = "";
        tbCFButton.Text = "";
        tbCFBannedSubjects.Text = "";
        tbCFBannedEmails.Text = "";
        tbCFBannedMessages.Text = "";

        cbEmailCheck.Checked = true;

        DataRow drc = ZAdmin.Contacts.GetContactFormData();

        if (drc != null)
        {
            tbCFName.Text = drc["name"].ToString().Trim();
            tbCFEmail.Text = drc["email"].ToString().Trim();
            tbCFSubject.Text = drc["subject"].ToString().Trim();
            tbCFMessage.Text = drc["message"].ToString().Trim();
            tbCFButton.Text = drc["button"].ToString().Trim();
            tbCFBannedSubjects.Text = drc["bansubjects"].ToString().Trim();
            tbCFBannedEmails.Text = drc["banemails"].ToString().Trim();
            tbCFBannedMessages.Text = drc["banmessages"].ToString().Trim();
            
            cbEmailCheck.Checked = drc["emailcheck"].NullToTrueValue();
        }

        // call index change methods for dropdown lists

        ddlContact_SelectedIndexChanged(null, null);
        // Passing null sender and args reuses the handlers to load the edit fields for whatever is
        // selected after the rebind. That is the first item, or nothing if a list is empty.
        ddlCatCategory_SelectedIndexChanged(null, null);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // On postback the controls and ViewState already hold the state. Rebinding here would
        // discard the user's selection and edits.
        if (IsPostBack == true)
            return;

        // The contacts panel is the one shown first.
        phCategories.Visible = false;
        phContactForm.Visible = false;
        phContacts.Visible = true;

        bindData();
    }

    /// <summary>
    /// Every field is reset to its default before the lookup. An empty list therefore leaves a
    /// blank form ready for Add, and a stale value from the previous contact never survives.
    /// </summary>
    protected void ddlContact_SelectedIndexChanged(object sender, EventArgs e)
    {

        // clear all values

        tbName.Text = "";
        tbAlias.Text = "";

        ddlCategory.SelectedIndex = 0;
        cbPublished.Checked = true;

        ddlImage.SelectedIndex = 0;
        tbPosition.Text = "";
        tbEmail.Text = "";
        cbShowEmail.Checked = false;

        tbAddress.Text = "";
        tbCity.Text = "";
        tbState.Text = "";
        tbPostal.Text = "";
        tbCountry.Text = "";

        tbTelephone.Text = "";
        tbFax.Text = "";

        tbSkype.Text = "";
        tbTwitter.Text = "";
        tbFacebook.Text = "";
        tbLinkedin.Text = "";

        tbWebsite.Text = "";

        cbContactForm.Checked = true;

        tbOther.Text = "";

        tbSort1.Text = "";
        tbSort2.Text = "";
        tbSort3.Text = "";

        tbDate.Text = "";

        // return if no selection or empty dropdown
        if (ddlContact.SelectedIndex == -1)
            return;

        // The row is found in the cached table by comparing its trimmed id text with the selected
        // dropdown value.
        DataTable dt = this.ViewState["contacts"] as DataTable;

        string selecteValue = ddlContact.SelectedValue.Trim();

        foreach (DataRow dr in dt.Rows)
        {
            string id = dr["id"].ToString().Trim();
            string name = dr["name"].ToString().Trim();
            string alias = dr["alias"].ToString().Trim();
            string category = dr["category"].ToString().Trim();
            bool published = dr["published"].NullToTrueValue();
            string image = dr["image"].ToString().Trim();
            string position = dr["position"].ToString().Trim();
            string email = dr["email"].ToString().Trim();
            bool showEmail = dr["semail"].NullToFalseValue();
            string address = dr["address"].ToString().Trim();
            string city = dr["city"].ToString().Trim();
            string state = dr["state"].ToString().Trim();
            string postal = dr["postal"].ToString().Trim();
            string country = dr["country"].ToString().Trim();
            string telephone = dr["telephone"].ToString().Trim();
            string fax = dr["fax"].ToString().Trim();
            string skype = dr["skype"].ToString().Trim();
            string twitter = dr["twitter"].ToString().Trim();
            string facebook = dr["facebook"].ToString().Trim();
            string linkedin = dr["linkedin"].ToString().Trim();
            string website = dr["website"].ToString().Trim();
            bool contactForm = dr["sform"].NullToTrueValue();
            string other = dr["other"].ToString().Trim();
            string sort1 = dr["sort1"].ToString().Trim();
            string sort2 = dr["sort2"].ToString().Trim();
            string sort3 = dr["sort3"].ToString().Trim();
            DateTime date = Convert.ToDateTime(dr["date"]);

            if (id == selecteValue)
            {
                tbName.Text = name;
                tbAlias.Text = alias;

                // If the stored category is no longer in the list, for example after the category
                // was deleted, the selection falls back to "Uncategorized".
                if (ddlCategory.Items.FindByValue(category) != null)
                {
                    // The selection is cleared before an item's Selected flag is set. Otherwise
                    // two items would be selected, which a DropDownList does not allow when it
                    // renders.
                    ddlCategory.SelectedIndex = -1;
                    ddlCategory.Items.FindByValue(category).Selected = true;
                }
                else
                {
                    ddlCategory.SelectedIndex = 0;
                }
                cbPublished.Checked = published;
                
                if (ddlImage.Items.FindByValue(image) != null)
                {
                    ddlImage.SelectedIndex = -1;
                    ddlImage.Items.FindByValue(image).Selected = true;
                }
                else
                {
                    ddlImage.SelectedIndex = 0;
                }

                tbPosition.Text = position;
                tbEmail.Text = email;
                cbShowEmail.Checked = showEmail;

                tbAddress.Text = address;
                tbCity.Text = city;
                tbState.Text = state;
                tbPostal.Text = postal;
                tbCountry.Text = country;

                tbTelephone.Text = telephone;
                tbFax.Text = fax;

                tbSkype.Text = skype;
                tbTwitter.Text = twitter;
                tbFacebook.Text = facebook;
                tbLinkedin.Text = linkedin;

                tbWebsite.Text = website;

                cbContactForm.Checked = contactForm;

                tbOther.Text = other;

                tbSort1.Text = sort1;
                tbSort2.Text = sort2;
                tbSort3.Text = sort3;

                // 1901-01-01 is the value Save and Add store when no valid date is entered. It is
                // shown as an empty box, so a blank date survives a save-and-reload cycle.
                if (date.Year == 1901 && date.Month == 1 && date.Day == 1)
                {
                    tbDate.Text = "";
                }
                else
                {
                    tbDate.Text = date.ToShortDateString();
                }

                break;
            }
        }
    }
    /// <summary>
    /// Updates the selected contact by its id, then rebinds and shows the same contact again.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (validateDataForContacts(true) == false)
            return;

        int Contactid = ddlContact.SelectedValue.Trim().ToInt32();

        string name = tbName.Text.Trim();
        string alias = tbAlias.Text.Trim();

        int category = ddlCategory.SelectedValue.Trim().ToInt32();
        bool published = cbPublished.Checked;

        string image = ddlImage.SelectedValue.Trim();
        string position = tbPosition.Text.Trim();
        string email = tbEmail.Text.Trim();
        bool showEmail = cbShowEmail.Checked;

        string address = tbAddress.Text.Trim();
        string city = tbCity.Text.Trim();
        string state = tbState.Text.Trim();
        string postal = tbPostal.Text.Trim();
        string country = tbCountry.Text.Trim();

        string telephone = tbTelephone.Text.Trim();
        string fax = tbFax.Text.Trim();

        string skype = tbSkype.Text.Trim();
        string twitter = tbTwitter.Text.Trim();
        string facebook = tbFacebook.Text.Trim();
        string linkedin = tbLinkedin.Text.Trim();

        string website = tbWebsite.Text.Trim();

        bool contactForm = cbContactForm.Checked;

        string other = tbOther.Text.Trim();

        string sort1 = tbSort1.Text.Trim();
        string sort2 = tbSort2.Text.Trim();
        string sort3 = tbSort3.Text.Trim();

        // This default is kept unless the text passes IsDate. For example, an empty or unparsable
        // date box stores 1901-01-01.
        DateTime date = new DateTime(1901, 1, 1);
        string dateStr = tbDate.Text.Trim();

        if (dateStr.IsDate() == true)
        {
            date = dateStr.ToDateTime();
        }

        ZAdmin.Contacts.SaveContact(Contactid, name, alias, category, published, image,
            position, email, address, city, state, postal, country, telephone, fax, website,
            other, contactForm, sort1, sort2, sort3, date, showEmail, skype, twitter, facebook,
            linkedin);

        // bindData rebuilds the list and resets the selection to the first item. The saved contact
        // is reselected by id and its fields are reloaded from the fresh table.
        bindData();

        ddlContact.SelectedIndex = -1;
        ddlContact.Items.FindByValue(Contactid.ToString()).Selected = true;

        ddlContact_SelectedIndexChanged(null, null);

        Utils.JavaScript.Alert("Contact Saved!", this.Page);
    }
    /// <summary>
    /// Adds a new contact from the form fields, then rebinds and selects the new entry.
    /// </summary>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        if (validateDataForContacts(false) == false)
            return;

        string name = tbName.Text.Trim();
        string alias = tbAlias.Text.Trim();

        int category = ddlCategory.SelectedValue.Trim().ToInt32();
        bool published = cbPublished.Checked;

        string image = ddlImage.SelectedValue.Trim();
        string position = tbPosition.Text.Trim();
        string email = tbEmail.Text.Trim();
        bool showEmail = cbShowEmail.Checked;

        string address = tbAddress.Text.Trim();
        string city = tbCity.Text.Trim();
        string state = tbState.Text.Trim();
        string postal = tbPostal.Text.Trim();
        string country = tbCountry.Text.Trim();

        string telephone = tbTelephone.Text.Trim();
        string fax = tbFax.Text.Trim();

        string skype = tbSkype.Text.Trim();
        string twitter = tbTwitter.Text.Trim();
        string facebook = tbFacebook.Text.Trim();
        string linkedin = tbLinkedin.Text.Trim();

        string website = tbWebsite.Text.Trim();

        bool contactForm = cbContactForm.Checked;

        string other = tbOther.Text.Trim();

        string sort1 = tbSort1.Text.Trim();
        string sort2 = tbSort2.Text.Trim();
        string sort3 = tbSort3.Text.Trim();

        DateTime date = new DateTime(1901, 1, 1);
        string dateStr = tbDate.Text.Trim();

        if (dateStr.IsDate() == true)
        {
            date = dateStr.ToDateTime();
        }

        ZAdmin.Contacts.AddContact(name, alias, category, published, image,
            position, email, address, city, state, postal, country, telephone, fax, website,
            other, contactForm, sort1, sort2, sort3, date, showEmail, skype, twitter, facebook,
            linkedin);

        bindData();

        // select newly added contact item

        for (int i = 0; i < ddlContact.Items.Count; i++)
        {
            // The new contact is found by exact name match. Validation has already rejected any
            // name equal to an existing one ignoring case, so at most one entry can match.
            string listValue = ddlContact.Items[i].Text.Trim();
            
            if (listValue == name)
            {
                ddlContact.SelectedIndex = -1;
                ddlContact.Items[i].Selected = true;

                ddlContact_SelectedIndexChanged(null, null);

                break;
            }
        }

        Utils.JavaScript.Alert("Contact Added!", this.Page);
    }
    /// <summary>
    /// After the delete, bindData selects and loads the first remaining contact, or blanks the form
    /// if none remain.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        if (ddlContact.SelectedIndex == -1)
        {
            Utils.JavaScript.Alert("Please select Contact you wish to delete.", this.Page);
            return;
        }

        int Contactid = ddlContact.SelectedValue.Trim().ToInt32();

        ZAdmin.Contacts.DeleteContact(Contactid);

        bindData();

        Utils.JavaScript.Alert("Contact deleted!", this.Page);
    }
    /// <summary>
    /// Exactly one of the three panels is visible after each of these buttons.
    /// </summary>
    protected void btnCategories_Click(object sender, EventArgs e)
    {
        phContacts.Visible = false;
        phCategories.Visible = true;
        phContactForm.Visible = false;
    }
    protected void btnContacts_Click(object sender, EventArgs e)
    {
        phContacts.Visible = true;
        phCategories.Visible = false;
        phContactForm.Visible = false;
    }
    protected void btnContactForm_Click(object sender, EventArgs e)
    {
        phContacts.Visible = false;
        phCategories.Visible = false;
        phContactForm.Visible = true;
    }
    /// <summary>
    /// Same pattern as the contact handler: reset the category fields, then fill them from the
    /// cached categories table if an item is selected.
    /// </summary>
    protected void ddlCatCategory_SelectedIndexChanged(object sender, EventArgs e)
    {

        tbCatName.Text = "";
        tbCatEmail.Text = "";
        // Both format checkboxes default to ticked when no category is loaded.
        cbFormatEmail.Checked = true;

        tbCatAddress.Text = "";
        tbCatCity.Text = "";
        tbCatState.Text = "";
        tbCatPostal.Text = "";
        tbCatCountry.Text = "";

        tbCatPhone.Text = "";
        tbCatFax.Text = "";

        tbCatWebsite.Text = "";
        cbFormatWebsite.Checked = true;

        if (ddlCatCategory.SelectedIndex == -1)
            return;

        string selectedValue = ddlCatCategory.SelectedValue.Trim();

        DataTable dt = this.ViewState["categories"] as DataTable;

        foreach (DataRow dr in dt.Rows)
        {

            string id = dr["id"].ToString().Trim();
            string name = dr["name"].ToString().Trim();
            string email = dr["email"].ToString().Trim();
            bool formatEmail = dr["formatemail"].NullToTrueValue();
            string address = dr["address"].ToString().Trim();
            string city = dr["city"].ToString().Trim();
            string state = dr["state"].ToString().Trim();
            string postal = dr["postal"].ToString().Trim();
            string country = dr["country"].ToString().Trim();
            string telephone = dr["telephone"].ToString().Trim();
            string fax = dr["fax"].ToString().Trim();
            string website = dr["website"].ToString().Trim();
            bool formatWesbite = dr["formatwebsite"].NullToTrueValue();
            
            if (id == selectedValue)
            {
                tbCatName.Text = name;
                tbCatEmail.Text = email;
                cbFormatEmail.Checked = formatEmail;
                tbCatCity.Text = city;
                tbCatAddress.Text = address;
                tbCatState.Text = state;
                tbCatPostal.Text = postal;
                tbCatCountry.Text = country;
                tbCatPhone.Text = telephone;
                tbCatFax.Text = fax;
                tbCatWebsite.Text = website;
                cbFormatWebsite.Checked = formatWesbite;
                break;
            }
        }
    }
    /// <summary>
    /// Updates the selected category by id. The rebind also refreshes ddlCategory on the contacts
    /// panel and reloads the contact fields from the fresh contacts table.
    /// </summary>
    protected void btnSaveCategory_Click(object sender, EventArgs e)
    {
        if (validateDataForCategories(true) == false)
            return;

        int categoryID = ddlCatCategory.SelectedValue.Trim().ToInt32();

        string name = tbCatName.Text.Trim();

        string email = tbCatEmail.Text.Trim();
        bool formatEmail = cbFormatEmail.Checked;

        string city = tbCatCity.Text.Trim();
        string address = tbCatAddress.Text.Trim();
        string state = tbCatState.Text.Trim();
        string postal = tbCatPostal.Text.Trim();
        string country = tbCatCountry.Text.Trim();

        string phone = tbCatPhone.Text.Trim();
        string fax = tbCatFax.Text.Trim();

        string website = tbCatWebsite.Text.Trim();
        bool formatWebsite = cbFormatWebsite.Checked;

        ZAdmin.Contacts.SaveCategory(categoryID, name, email, formatEmail, city, address,
            state, postal, country, phone, fax, website, formatWebsite);

        bindData();

        ddlCatCategory.SelectedIndex = -1;
        ddlCatCategory.Items.FindByValue(categoryID.ToString()).Selected = true;

        ddlCatCategory_SelectedIndexChanged(null, null);

        Utils.JavaScript.Alert("Category Saved!", this.Page);
    }
    protected void btnAddCategory_Click(object sender, EventArgs e)
    {
        if (validateDataForCategories(false) == false)
            return;

        string name = tbCatName.Text.Trim();

        string email = tbCatEmail.Text.Trim();
        bool formatEmail = cbFormatEmail.Checked;

        string city = tbCatCity.Text.Trim();
        string address = tbCatAddress.Text.Trim();
        string state = tbCatState.Text.Trim();
        string postal = tbCatPostal.Text.Trim();
        string country = tbCatCountry.Text.Trim();

        string phone = tbCatPhone.Text.Trim();
        string fax = tbCatFax.Text.Trim();

        string website = tbCatWebsite.Text.Trim();
        bool formatWebsite = cbFormatWebsite.Checked;

        ZAdmin.Contacts.AddCategory(name, email, formatEmail, city, address,
            state, postal, country, phone, fax, website, formatWebsite);

        bindData();

        ddlCatCategory.SelectedIndex = -1;
        // The new category is reselected by name, since no id is available here. Validation
        // ensures no other entry has the same name ignoring case.
        ddlCatCategory.Items.FindByText(name).Selected = true;

        ddlCatCategory_SelectedIndexChanged(null, null);

        Utils.JavaScript.Alert("Category Added!", this.Page);
    }
    protected void btnDeleteCategory_Click(object sender, EventArgs e)
    {
        if (ddlCatCategory.SelectedIndex == -1)
        {
            Utils.JavaScript.Alert("Please choose Category you wish to delete.", this.Page);
            return;
        }

        int categoryID = ddlCatCategory.SelectedValue.Trim().ToInt32();

        ZAdmin.Contacts.DeleteCategory(categoryID);

        bindData();

        Utils.JavaScript.Alert("Category Deleted!", this.Page);
    }
    /// <summary>
    /// Stores the contact form settings exactly as entered, after trimming, with no validation. No
    /// rebind is needed, because these boxes already show what was saved.
    /// </summary>
    protected void btnSaveContactForm_Click(object sender, EventArgs e)
    {
        string name = tbCFName.Text.Trim();
        string email = tbCFEmail.Text.Trim();
        string subject = tbCFSubject.Text.Trim();
        string message = tbCFMessage.Text.Trim();
        string button = tbCFButton.Text.Trim();

        string bannedEmails = tbCFBannedEmails.Text.Trim();
        string bannedSubjects = tbCFBannedSubjects.Text.Trim();
        string bannedMessages = tbCFBannedMessages.Text.Trim();
        bool emailCheck = cbEmailCheck.Checked;

        ZAdmin.Contacts.SaveContactFormData(name, email, subject, message, button,
            bannedEmails, bannedSubjects, bannedMessages, emailCheck);

        Utils.JavaScript.Alert("Contact Form definition saved!", this.Page);
    }
}
