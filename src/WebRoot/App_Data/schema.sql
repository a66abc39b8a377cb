CREATE TABLE configuration ("key" TEXT PRIMARY KEY, "value" TEXT);
INSERT INTO configuration ("key", "value") VALUES
 ('meta_author', ''), ('meta_keywords', ''), ('meta_desc', ''), ('meta_refresh', ''),
 ('include_scripts', ''), ('include_styles', ''), ('disable_script_cache', 'False'), ('disable_style_cache', 'False'),
 ('embed_script', ''), ('title_prefix', ''), ('minimize_viewstate', 'False'), ('friendly_url', 'False'),
 ('user_css', ''), ('startpage_title', 'Welcome'), ('startpage_text', ''), ('startpage_showtitle', '1'),
 ('app_theme', 'Default'), ('app_default_template', 'Main');

CREATE TABLE contacts (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, alias TEXT, category INTEGER, published BIT,
 image TEXT, position TEXT, email TEXT, semail BIT, address TEXT, city TEXT, state TEXT, postal TEXT, country TEXT,
 telephone TEXT, fax TEXT, skype TEXT, twitter TEXT, facebook TEXT, linkedin TEXT, website TEXT, sform BIT, other TEXT,
 sort1 TEXT, sort2 TEXT, sort3 TEXT, date DATETIME);
CREATE TABLE contact_categories (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, email TEXT, formatemail BIT,
 address TEXT, city TEXT, state TEXT, postal TEXT, country TEXT, telephone TEXT, fax TEXT, website TEXT, formatwebsite BIT);
CREATE TABLE contact_form (id INTEGER PRIMARY KEY, name TEXT, email TEXT, subject TEXT, message TEXT, button TEXT,
 bansubjects TEXT, banemails TEXT, banmessages TEXT, emailcheck BIT);
