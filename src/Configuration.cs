/*
 * Persists the user's settings in a Nini XML file kept in a product-named folder under the
 * per-user application data folder. The static constructor runs once, before any member is first
 * used, and creates the folder, the file and the single "Main" section, in that order, so every
 * property can use that section without a null check. Each property reads its own key with a
 * fallback default and writes through the same section. With AutoSave on, each set is written to
 * disk straight away.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Nini.Config;

namespace G2Map {
    static class Configuration {
        /// <summary>
        /// Used both as the section name and as the file's base name, giving Main.xml.
        /// </summary>
        static readonly string ConfigName = "Main";
        static string configPath;
        static string configFilename;
        static IConfigSource source;

        public static string FullConfigFilename { get { return Path.Combine(configPath, configFilename); } }

        /// <summary>
        /// PrepareConfig must come first: it sets the path fields that FullConfigFilename depends
        /// on and creates the file that XmlConfigSource then loads.
        /// </summary>
        static Configuration() {
            PrepareConfig();
            source = new XmlConfigSource(FullConfigFilename);
            source.AutoSave = true;
            CreateConfigSections();
        }

        /// <summary>
        /// Runs after loading, so a file that already has a Main section keeps it, and a newly
        /// created file gets an empty one.
        /// </summary>
        static void CreateConfigSections() {
            if (source.Configs[ConfigName] == null) {
                source.AddConfig(ConfigName);
            }
        }

        static void PrepareConfig() {
            configPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Application.ProductName);
            configFilename = string.Format("{0}.xml", ConfigName);
            Directory.CreateDirectory(configPath);
            // A missing file is seeded with an empty Nini root element so the XML source has a
            // valid document to load; an existing file is left as it is.
            if (!File.Exists(FullConfigFilename)) {
                File.WriteAllText(FullConfigFilename, "<Nini>\n</Nini>\n");
            }
        }

        public static int PaletteIndex {
            get { return source.Configs[ConfigName].GetInt("PaletteIndex", 1); }
            set { source.Configs[ConfigName].Set("PaletteIndex", value); }
        }
        
        public static int ZoomFactor {
            get { return source.Configs[ConfigName].GetInt("ZoomFactor", 2); }
            set { source.Configs[ConfigName].Set("ZoomFactor", value); }
        }

        public static string LastROM {
            get { return source.Configs[ConfigName].GetString("LastROM", string.Empty); }
            set { source.Configs[ConfigName].Set("LastROM", value); }
        }

        public static bool SortMapsAlpha {
            get { return source.Configs[ConfigName].GetBoolean("SortMapsAlpha", false); }
            set { source.Configs[ConfigName].Set("SortMapsAlpha", value); }
        }

        public static bool ShowMapsByArea {
            get { return source.Configs[ConfigName].GetBoolean("ShowMapsByArea", true); }
            set { source.Configs[ConfigName].Set("ShowMapsByArea", value); }
        }

        public static bool DockEventWnd {
            get { return source.Configs[ConfigName].GetBoolean("DockEventWnd", true); }
            set { source.Configs[ConfigName].Set("DockEventWnd", value); }
        }
        public static bool Verbose {
            get { return source.Configs[ConfigName].GetBoolean("Verbose", false); }
            set { source.Configs[ConfigName].Set("Verbose", value); }
        }
        public static string Culture {
            get { return source.Configs[ConfigName].GetString("Culture", "en-US"); }
            set { source.Configs[ConfigName].Set("Culture", value); }
        }
        public static int SplitContainerSplitterX {
            // Returns -1 while no value has been stored; the window width and height keys below
            // use the same fallback.
            get { return source.Configs[ConfigName].GetInt("SplitContainerSplitterX", -1); }
            set { source.Configs[ConfigName].Set("SplitContainerSplitterX", value); }
        }
        public static int WindowWidth {
            get { return source.Configs[ConfigName].GetInt("WindowWidth", -1); }
            set { source.Configs[ConfigName].Set("WindowWidth", value); }
        }
        public static int WindowHeight {
            get { return source.Configs[ConfigName].GetInt("WindowHeight", -1); }
            set { source.Configs[ConfigName].Set("WindowHeight", value); }
        }
        public static bool ShowGrids {
            get { return source.Configs[ConfigName].GetBoolean("ShowGrids", false); }
            set { source.Configs[ConfigName].Set("ShowGrids", value); }
        }
        public static string ScriptEditorPath {
            get { return source.Configs[ConfigName].GetString("ScriptEditorPath", string.Empty); }
            set { source.Configs[ConfigName].Set("ScriptEditorPath", value); }
        }
    }
}
