/*
 * Stores the contact directory through Database. Contacts and contact categories each have a list
 * call, an insert, an update by id and a delete by id. The contact form settings live in a single
 * row with id 1. Arguments bind by position to @p0, @p1, and so on, so each parameter list must
 * keep the order of the column names in its SQL. Several parameters are stored under shorter
 * column names.
 */
using System;
using System.Data;

namespace ZAdmin
{
    // Contacts, their categories and the one contact form definition.
    public static class Contacts
    {
        /// <summary>
        /// Returns every column of contacts, sorted by name.
        /// </summary>
        public static DataTable GetContacts()
        {
            return Database.GetTable("SELECT * FROM contacts ORDER BY name");
        }

        /// <summary>
        /// category is stored as given; this method does not check it against contact_categories.
        /// </summary>
        public static void AddContact(string name, string alias, int category, bool published, string image,
            string position, string email, string address, string city, string state, string postal, string country,
            string telephone, string fax, string website, string other, bool contactForm, string sort1, string sort2,
            string sort3, DateTime date, bool showEmail, string skype, string twitter, string facebook, string linkedin)
        {
            // Twenty-six values, @p0 to @p25, in the column order of the list. contactForm is
            // stored in sform and showEmail in semail.
            Database.Execute("INSERT INTO contacts (name, alias, category, published, image, position, email, address, " +
                "city, state, postal, country, telephone, fax, website, other, sform, sort1, sort2, sort3, date, semail, " +
                "skype, twitter, facebook, linkedin) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, " +
                "@p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18, @p19, @p20, @p21, @p22, @p23, @p24, @p25)",
                name, alias, category, published, image, position, email, address, city, state, postal, country,
                telephone, fax, website, other, contactForm, sort1, sort2, sort3, date, showEmail, skype, twitter,
                facebook, linkedin);
        }

        public static void SaveContact(int id, string name, string alias, int category, bool published, string image,
            string position, string email, string address, string city, string state, string postal, string country,
            string telephone, string fax, string website, string other, bool contactForm, string sort1, string sort2,
            string sort3, DateTime date, bool showEmail, string skype, string twitter, string facebook, string linkedin)
        {
            // id binds @p0 for the WHERE clause, so each later argument's placeholder is one
            // higher than in AddContact. All 26 columns are overwritten, so callers must pass
            // every field and not only the changed ones.
            Database.Execute("UPDATE contacts SET name = @p1, alias = @p2, category = @p3, published = @p4, image = @p5, " +
                "position = @p6, email = @p7, address = @p8, city = @p9, state = @p10, postal = @p11, country = @p12, " +
                "telephone = @p13, fax = @p14, website = @p15, other = @p16, sform = @p17, sort1 = @p18, sort2 = @p19, " +
                "sort3 = @p20, date = @p21, semail = @p22, skype = @p23, twitter = @p24, facebook = @p25, " +
                "linkedin = @p26 WHERE id = @p0",
                id, name, alias, category, published, image, position, email, address, city, state, postal, country,
                telephone, fax, website, other, contactForm, sort1, sort2, sort3, date, showEmail, skype, twitter,
                facebook, linkedin);
        }

        public static void DeleteContact(int id)
        {
            // An id that matches no row deletes nothing.
            Database.Execute("DELETE FROM contacts WHERE id = @p0", id);
        }

        public static DataTable GetCategories()
        {
            // Returns every column of contact_categories, sorted by name.
            return Database.GetTable("SELECT * FROM contact_categories ORDER BY name");
        }

        public static void AddCategory(string name, string email, bool formatEmail, string city, string address,
            string state, string postal, string country, string telephone, string fax, string website, bool formatWebsite)
        {
            // Here city comes before address, both in the column list and in the parameter list,
            // unlike in contacts. formatEmail is stored in formatemail and formatWebsite in
            // formatwebsite.
            Database.Execute("INSERT INTO contact_categories (name, email, formatemail, city, address, state, postal, " +
                "country, telephone, fax, website, formatwebsite) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, " +
                "@p9, @p10, @p11)",
                name, email, formatEmail, city, address, state, postal, country, telephone, fax, website, formatWebsite);
        }

        public static void SaveCategory(int id, string name, string email, bool formatEmail, string city, string address,
            string state, string postal, string country, string telephone, string fax, string website, bool formatWebsite)
        {
            // This uses the same shifted numbering as SaveContact: id is @p0, name is @p1 and so
            // on through formatWebsite at @p12.
            Database.Execute("UPDATE contact_categories SET name = @p1, email = @p2, formatemail = @p3, city = @p4, " +
                "address = @p5, state = @p6, postal = @p7, country = @p8, telephone = @p9, fax = @p10, website = @p11, " +
                "formatwebsite = @p12 WHERE id = @p0",
                id, name, email, formatEmail, city, address, state, postal, country, telephone, fax, website, formatWebsite);
        }

        public static void DeleteCategory(int id)
        {
            Database.Execute("DELETE FROM contact_categories WHERE id = @p0", id);
        }

        // the single row, or null before the first save
        public static DataRow GetContactFormData()
        {
            // Only id 1 is read, the fixed row that SaveContactFormData writes.
            DataTable dt = Database.GetTable("SELECT * FROM contact_form WHERE id = 1");
            // No row yet gives null instead of an empty row, so callers must test for null before
            // reading columns.
            if (dt.Rows.Count == 0)
                return null;
            return dt.Rows[0];
        }

        /// <summary>
        /// The banned lists are stored as the strings given, with no splitting or checking here.
        /// emailCheck is stored in emailcheck.
        /// </summary>
        public static void SaveContactFormData(string name, string email, string subject, string message, string button,
            string bannedEmails, string bannedSubjects, string bannedMessages, bool emailCheck)
        {
            // INSERT OR REPLACE with the fixed id 1 inserts the row on the first call and replaces
            // it on later calls. With id as the table's key there is one form row. The replace
            // rewrites the whole row, so any column not listed here returns to its default.
            Database.Execute("INSERT OR REPLACE INTO contact_form (id, name, email, subject, message, button, banemails, " +
                "bansubjects, banmessages, emailcheck) VALUES (1, @p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                name, email, subject, message, button, bannedEmails, bannedSubjects, bannedMessages, emailCheck);
        }
    }
}
