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
