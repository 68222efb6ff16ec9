using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace G2Map
{
    static class Program
    {
        /// <summary>
        /// The texts of the window and messages, from XML\Localization.xml beside the executable.
        /// </summary>
        public static Localizer Localize { get; set; }

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Localize = new Localizer(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"XML\Localization.xml"));
            Application.Run(new MainForm());
        }
    }
}
