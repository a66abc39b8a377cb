CREATE TABLE configuration ("key" TEXT PRIMARY KEY, "value" TEXT);
INSERT INTO configuration ("key", "value") VALUES
 ('meta_author', ''), ('meta_keywords', ''), ('meta_desc', ''), ('meta_refresh', ''),
 ('include_scripts', ''), ('include_styles', ''), ('disable_script_cache', 'False'), ('disable_style_cache', 'False'),
 ('embed_script', ''), ('title_prefix', ''), ('minimize_viewstate', 'False'), ('friendly_url', 'False'),
 ('user_css', ''), ('startpage_title', 'Welcome'), ('startpage_text', ''), ('startpage_showtitle', '1'),
 ('app_theme', 'Default'), ('app_default_template', 'Main');

CREATE TABLE pages (page_id TEXT PRIMARY KEY, title TEXT, text TEXT, order_id INTEGER, long_title TEXT, template TEXT,
 parent TEXT, enable_click BIT, permission INTEGER, enable_redirect BIT, redirect_url TEXT);
CREATE TABLE custom_pages (id INTEGER PRIMARY KEY AUTOINCREMENT, alias TEXT, title TEXT, text TEXT, order_id INTEGER,
 group_name TEXT, show_title BIT, template TEXT, permission INTEGER);
CREATE TABLE web_users_groups (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT);
INSERT INTO web_users_groups (name) VALUES ('Members');
