CREATE TABLE configuration ("key" TEXT PRIMARY KEY, "value" TEXT);
INSERT INTO configuration ("key", "value") VALUES
 ('meta_author', ''), ('meta_keywords', ''), ('meta_desc', ''), ('meta_refresh', ''),
 ('include_scripts', ''), ('include_styles', ''), ('disable_script_cache', 'False'), ('disable_style_cache', 'False'),
 ('embed_script', ''), ('title_prefix', ''), ('minimize_viewstate', 'False'), ('friendly_url', 'False'),
 ('user_css', ''), ('startpage_title', 'Welcome'), ('startpage_text', ''), ('startpage_showtitle', '1'),
 ('app_theme', 'Default'), ('app_default_template', 'Main');

CREATE TABLE custom_items (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, caching INTEGER,
 header TEXT, footer TEXT, item TEXT, altitem TEXT, separator TEXT, "using" TEXT, code TEXT);
CREATE TABLE dynamic_text (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, caching INTEGER, code TEXT);
