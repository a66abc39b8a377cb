CREATE TABLE configuration ("key" TEXT PRIMARY KEY, "value" TEXT);
INSERT INTO configuration ("key", "value") VALUES
 ('meta_author', ''), ('meta_keywords', ''), ('meta_desc', ''), ('meta_refresh', ''),
 ('include_scripts', ''), ('include_styles', ''), ('disable_script_cache', 'False'), ('disable_style_cache', 'False'),
 ('embed_script', ''), ('title_prefix', ''), ('minimize_viewstate', 'False'), ('friendly_url', 'False'),
 ('user_css', ''), ('startpage_title', 'Welcome'), ('startpage_text', ''), ('startpage_showtitle', '1'),
 ('app_theme', 'Default'), ('app_default_template', 'Main');

CREATE TABLE template_part_modules (id INTEGER PRIMARY KEY AUTOINCREMENT, theme TEXT, template TEXT, holder TEXT, module_name TEXT);
CREATE TABLE template_overrides (theme TEXT, template TEXT, page TEXT);
CREATE TABLE modules (name TEXT);
CREATE TABLE galleries (name TEXT);
CREATE TABLE download_paths (path_name TEXT);
CREATE TABLE comment_descriptors (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT);
CREATE TABLE youtube_playlists (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT);
CREATE TABLE html_snippets (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT);
CREATE TABLE wrappers (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT);
CREATE TABLE random_images (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT);
CREATE TABLE tweets_widgets (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT);
CREATE TABLE rss_feeds (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT);
CREATE TABLE articles_lists (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT);
CREATE TABLE contacts_lists (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT);
CREATE TABLE contacts (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, alias TEXT, category INTEGER, published BIT,
 image TEXT, position TEXT, email TEXT, semail BIT, address TEXT, city TEXT, state TEXT, postal TEXT, country TEXT,
 telephone TEXT, fax TEXT, skype TEXT, twitter TEXT, facebook TEXT, linkedin TEXT, website TEXT, sform BIT, other TEXT,
 sort1 TEXT, sort2 TEXT, sort3 TEXT, date DATETIME);
CREATE TABLE contact_categories (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, email TEXT, formatemail BIT,
 address TEXT, city TEXT, state TEXT, postal TEXT, country TEXT, telephone TEXT, fax TEXT, website TEXT, formatwebsite BIT);
CREATE TABLE contact_form (id INTEGER PRIMARY KEY, name TEXT, email TEXT, subject TEXT, message TEXT, button TEXT,
 bansubjects TEXT, banemails TEXT, banmessages TEXT, emailcheck BIT);
CREATE TABLE columns (id INTEGER PRIMARY KEY, description TEXT);
INSERT INTO columns (id, description) VALUES (1, 'Main column'), (2, 'Side column');
CREATE TABLE users (id INTEGER PRIMARY KEY, username TEXT);
INSERT INTO users (username) VALUES ('admin');
CREATE TABLE articles (id INTEGER PRIMARY KEY, column_id INTEGER, title TEXT, heading TEXT, text TEXT,
 thumbnail TEXT, image TEXT, date DATETIME, key1 TEXT, key2 TEXT, key3 TEXT, key4 TEXT, key5 TEXT,
 value1 TEXT, value2 TEXT, value3 TEXT, value4 TEXT, value5 TEXT, author TEXT, author_alias TEXT,
 published BIT, summary TEXT, show_title BIT, title_linkable BIT, show_author BIT, show_date BIT, readmore_text TEXT);
CREATE TABLE news (id INTEGER PRIMARY KEY, title TEXT, date DATETIME, text TEXT);
CREATE TABLE xml_content (xml_name TEXT PRIMARY KEY, xmlfile TEXT, xslfile TEXT, xmlUrl TEXT, isXmlUrl BIT);
CREATE TABLE custom_items (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, caching INTEGER,
 header TEXT, footer TEXT, item TEXT, altitem TEXT, separator TEXT, "using" TEXT, code TEXT);
CREATE TABLE dynamic_text (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, caching INTEGER, code TEXT);
CREATE TABLE pages (page_id TEXT PRIMARY KEY, title TEXT, text TEXT, order_id INTEGER, long_title TEXT, template TEXT,
 parent TEXT, enable_click BIT, permission INTEGER, enable_redirect BIT, redirect_url TEXT);
CREATE TABLE custom_pages (id INTEGER PRIMARY KEY AUTOINCREMENT, alias TEXT, title TEXT, text TEXT, order_id INTEGER,
 group_name TEXT, show_title BIT, template TEXT, permission INTEGER);
CREATE TABLE web_users_groups (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT);
INSERT INTO web_users_groups (name) VALUES ('Members');
