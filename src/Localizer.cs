/*
 * Loads UI translations from an XML file and applies them to forms, tool strips and combo boxes.
 * Each Language element yields a table of control texts keyed by form and control name, plus a
 * table of named strings. The en-US entry becomes the default and is placed first in the language
 * list, and it is topped up with the design-time texts of the program's forms, or, when asked,
 * those texts are written out as an XML file instead. GetString and LocalizeForm resolve a culture
 * name to a language, then fall back to the default key by key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Reflection;
using System.Globalization;
using System.Xml;

namespace G2Map
{
    public class Localizer
    {
        /// <summary>
        /// One parsed Language element; adding a duplicate key to either dictionary throws
        /// ArgumentException.
        /// </summary>
        private class Language
        {
            public CultureInfo Culture { get; private set; }
            public Dictionary<Tuple<string, string>, string> ControlData { get; private set; }
            public Dictionary<string, string> StringData { get; private set; }

            public Language(XElement langElement)
            {
                // Expects a Culture attribute, Form elements with Control children, and one
                // Strings element; without a Strings element, the Elements call below throws.
                this.Culture = new CultureInfo((string)langElement.Attribute("Culture"));

                this.ControlData = new Dictionary<Tuple<string, string>, string>();
                this.StringData = new Dictionary<string, string>();

                foreach (var formElement in langElement.Elements().Where(x => x.Name == "Form"))
                {
                    foreach (var controlElement in formElement.Elements().Where(x => x.Name == "Control"))
                    {
                        // Literal backslash-n sequences in the text become real line breaks.
                        ControlData.Add(new Tuple<string, string>((string)formElement.Attribute("Name"),
                            (string)controlElement.Attribute("Name")), controlElement.Value.Replace("\\n", "\n"));
                    }
                }

                foreach (var stringElement in langElement.Element("Strings").Elements().Where(x => x.Name == "String"))
                {
                    StringData.Add((string)stringElement.Attribute("Name"), stringElement.Value.Replace("\\n", "\n"));
                }
            }
        }

        List<Language> languages;
        /// <summary>
        /// The en-US language, which is GetLanguage's last resort and the fallback for missing
        /// keys.
        /// </summary>
        Language defaultLanguage;

        public Localizer(string fn, bool writeDefaultLanguage = false)
        {
            languages = new List<Language>();

            XDocument doc = XDocument.Load(fn, LoadOptions.PreserveWhitespace);

            foreach (var elem in doc.Root.Elements().Where(x => x.Name == "Language"))
            {
                Language lang = new Language(elem);

                // Only en-US is harvested from the forms; other languages keep just their file
                // entries.
                if (lang.Culture.Name == "en-US")
                {
                    if (writeDefaultLanguage)
                    {
                        // Builds Localization/Language, so FetchFormLocalization can hang forms
                        // and controls off the last-child chain.
                        XmlDocument outDoc = new XmlDocument();
                        outDoc.AppendChild(outDoc.CreateElement("Localization"));
                        XmlElement outXmlLang = outDoc.CreateElement("Language");
                        outXmlLang.SetAttribute("Culture", lang.Culture.Name);
                        outDoc.LastChild.AppendChild(outXmlLang);

                        FetchFormLocalization(outDoc, lang);

                        outDoc.Save(@"C:\temp\deflang.xml");
                    }
                    else
                    {
                        try
                        {
                            // Adds design-time texts to the en-US tables; the first key the file
                            // already defines throws, which ends the harvest at that point while
                            // earlier additions stay.
                            FetchFormLocalization(null, lang);
                        }
                        catch (ArgumentException)
                        {
                            // localization verification failed
                            // ArgumentExceptions will be thrown when verifying embedded string resources in a [localized] userfriendly program
                        }
                    }

                    this.defaultLanguage = lang;
                }
                else
                {
                    languages.Add(lang);
                }
            }

            // The default goes first, so it wins parent-culture matches that several languages
            // share; the file needs an en-US language, since without one this inserts null.
            this.languages.Insert(0, this.defaultLanguage);
        }

        /// <summary>
        /// Returns the cultures in list order, default first.
        /// </summary>
        public List<CultureInfo> GetKnownCultures()
        {
            List<CultureInfo> result = new List<CultureInfo>();

            foreach (Language lang in this.languages)
            {
                result.Add(lang.Culture);
            }

            return result;
        }

        /// <summary>
        /// Tries, in order: the exact name; the specific culture made from the name, so "de" looks
        /// for "de-DE"; any language sharing that culture's parent, such as "de-AT" for a request
        /// for "de-CH"; then the default. A request for "en-GB" gets en-US in the loop, because
        /// en-US comes first and has the parent "en".
        /// </summary>
        Language GetLanguage(string cultureName)
        {
            var lang = languages.FirstOrDefault(x => x.Culture.Name == cultureName);
            if (lang != null)
            {
                return lang;
            }

            // CreateSpecificCulture throws for culture names .NET does not know.
            CultureInfo cI = CultureInfo.CreateSpecificCulture(cultureName);
            if (cI != null)
            {
                lang = languages.FirstOrDefault(x => x.Culture.Name == cI.Name);
                if (lang != null)
                {
                    return lang;
                }
            }

            foreach (Language lang2 in languages)
            {
                if (lang2.Culture.TextInfo.CultureName == cultureName ||
                    lang2.Culture.Name == cI.Parent.Name ||
                    lang2.Culture.Parent.Name == cI.Parent.Name)
                {
                    return lang2;
                }
            }

            return defaultLanguage;
        }

        /// <summary>
        /// Looks in the resolved language, then in the default; a name found in neither throws
        /// ArgumentException.
        /// </summary>
        public string GetString(string cultureName, string name)
        {
            Language lang = GetLanguage(cultureName);

            if (lang.StringData.ContainsKey(name))
            {
                return lang.StringData[name];
            }
            else if (defaultLanguage.StringData.ContainsKey(name))
            {
                return defaultLanguage.StringData[name];
            }
            else
            {
                throw new ArgumentException();
            }
        }

        public void LocalizeForm(string cultureName, Form form)
        {
            Language lang = GetLanguage(cultureName);

            LocalizeForm(lang, form.Name, form.Controls);
        }

        /// <summary>
        /// Recurses into child controls before handling the control itself, so each nested control
        /// with a matching key gets its text.
        /// </summary>
        void LocalizeForm(Language language, string formName, Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                LocalizeForm(language, formName, control.Controls);

                ToolStripItemCollection items = null;

                if (control is MenuStrip)
                {
                    items = (control as MenuStrip).Items;
                }
                else if (control is ToolStrip)
                {
                    items = (control as ToolStrip).Items;
                }

                if (items != null)
                {
                    LocalizeToolStrip(language, formName, items);
                }

                if (control is ComboBox)
                {
                    ComboBox cB = (control as ComboBox);

                    // An empty combo box is filled from the table, while one that already has
                    // items only gets those items retranslated.
                    bool newStyle = cB.Items.Count == 0;

                    if (newStyle)
                    {
                        // Items become KeyValuePair<string,int> of text and index, so the box
                        // shows the text while the index stays available to code that reads
                        // SelectedItem.
                        cB.DisplayMember = "Key";
                    }

                    // After one call the box is no longer empty, so another call takes this path
                    // and replaces the pairs with plain strings.
                    if (!newStyle)
                    {
                        // Only "name:index" keys; the index must be inside the item list.
                        var comboDict = language.ControlData.Where(x => x.Key.Item1 == formName && x.Key.Item2.StartsWith(control.Name + ":"));

                        foreach (var comboElement in comboDict)
                        {
                            // A key such as "cbMode:2" sets item 2; only this language's entries
                            // are used, so untranslated items keep their current text.
                            string[] keyElems = comboElement.Key.Item2.Split(':');

                            int comboIndex = Int32.Parse(keyElems[1]);

                            cB.Items[comboIndex] = comboElement.Value;
                        }
                    }
                    else
                    {
                        var sortedList = LocalizeNewComboBox(language, formName, control);

                        // The list is already sorted by index, and sorting again keeps that order.
                        foreach (var kvp in sortedList.OrderBy(x => x.Value))
                        {
                            cB.Items.Add(kvp);
                        }
                    }
                }
                else
                {
                    // Combo boxes never take Text from the table; other controls take theirs from
                    // the language, then from the default, or else keep it.
                    Tuple<string, string> key = new Tuple<string, string>(formName, control.Name);

                    if (language.ControlData.ContainsKey(key))
                    {
                        control.Text = language.ControlData[key];
                    }
                    else if (defaultLanguage.ControlData.ContainsKey(key))
                    {
                        control.Text = defaultLanguage.ControlData[key];
                    }
                }
            }
        }

        /// <summary>
        /// Collects (text, index) pairs for one combo box, using the default only when this
        /// language has none for the box; a language with only cbMode:0 gives a one-item box even
        /// if the default has three.
        /// </summary>
        List<KeyValuePair<string, int>> LocalizeNewComboBox(Language language, string formName, Control control)
        {
            List<KeyValuePair<string, int>> ret = new List<KeyValuePair<string, int>>();

            foreach (var dictEnt in language.ControlData.Where(x => x.Key.Item1 == formName && x.Key.Item2.StartsWith(control.Name + ":")))
            {
                string[] keyElems = dictEnt.Key.Item2.Split(':');
                int comboIndex = Int32.Parse(keyElems[1]);

                ret.Add(new KeyValuePair<string, int>(dictEnt.Value, comboIndex));
            }

            if (ret.Count == 0 && language != defaultLanguage)
            {
                ret = LocalizeNewComboBox(defaultLanguage, formName, control);
            }

            return ret.OrderBy(x => x.Value).ToList();
        }

        /// <summary>
        /// Walks menu and split-button drop-downs depth first; items are keyed by form name and
        /// item name, as controls are.
        /// </summary>
        void LocalizeToolStrip(Language language, string formName, ToolStripItemCollection items)
        {
            foreach (ToolStripItem tsi in items)
            {
                if (tsi is ToolStripMenuItem)
                {
                    LocalizeToolStrip(language, formName, (tsi as ToolStripMenuItem).DropDownItems);
                }

                if (tsi is ToolStripSplitButton)
                {
                    LocalizeToolStrip(language, formName, (tsi as ToolStripSplitButton).DropDownItems);
                }

                Tuple<string, string> key = new Tuple<string, string>(formName, tsi.Name);

                if (language.ControlData.ContainsKey(key))
                {
                    tsi.Text = language.ControlData[key];
                }
                else if (defaultLanguage.ControlData.ContainsKey(key))
                {
                    tsi.Text = defaultLanguage.ControlData[key];
                }
            }
        }

        /// <summary>
        /// Instantiates each type whose direct base class is Form, reads its texts, then disposes
        /// it; subclasses of those forms are not visited.
        /// </summary>
        void FetchFormLocalization(XmlDocument doc, Language language)
        {
            foreach (Type t in Assembly.GetExecutingAssembly().GetTypes().Where(x => x.BaseType == typeof(Form)))
            {
                // A form without a parameterless constructor makes Activator throw.
                Form f = (Form)Activator.CreateInstance(t);

                if (doc != null)
                {
                    XmlElement xmlForm = doc.CreateElement("Form");
                    xmlForm.SetAttribute("Name", f.Name);
                    // Appended under the Language element so that this form's controls land under
                    // it as its last child.
                    doc.LastChild.LastChild.AppendChild(xmlForm);
                }

                FetchFormLocalization(doc, language, f.Name, f.Controls);
                f.Dispose();
            }
        }

        void FetchFormLocalization(XmlDocument doc, Language language, string formName, Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                FetchFormLocalization(doc, language, formName, control.Controls);

                // Controls without a name or text are skipped, while tool-strip items below are
                // taken regardless.
                if (control.Name != string.Empty && control.Text != string.Empty)
                {
                    if (doc == null)
                    {
                        language.ControlData.Add(new Tuple<string, string>(formName, control.Name), control.Text);
                    }
                    else
                    {
                        XmlElement xmlCont = doc.CreateElement("Control");
                        xmlCont.SetAttribute("Name", control.Name);
                        xmlCont.InnerText = control.Text;
                        // Three LastChild steps down is the Form element appended just before.
                        doc.LastChild.LastChild.LastChild.AppendChild(xmlCont);
                    }
                }

                ToolStripItemCollection items = null;

                if (control is MenuStrip)
                {
                    items = (control as MenuStrip).Items;
                }
                else if (control is ToolStrip)
                {
                    items = (control as ToolStrip).Items;
                }

                if (items != null)
                {
                    FetchToolStripLocalization(doc, language, formName, items);
                }

                if (control is ComboBox)
                {
                    ComboBox cB = (control as ComboBox);
                    for (int iC = 0; iC < cB.Items.Count; iC++)
                    {
                        string keyName = string.Format("{0}:{1}", control.Name, iC);
                        // Each item must be a string or the cast throws; keys follow the
                        // name:index form that LocalizeForm parses.
                        string comboText = (string)cB.Items[iC];

                        if (doc == null)
                        {
                            language.ControlData.Add(new Tuple<string, string>(formName, keyName), comboText);
                        }
                        else
                        {
                            XmlElement xmlCT = doc.CreateElement("Control");
                            xmlCT.SetAttribute("Name", keyName);
                            xmlCT.InnerText = comboText;
                            doc.LastChild.LastChild.LastChild.AppendChild(xmlCT);
                        }
                    }
                }
            }
        }

        void FetchToolStripLocalization(XmlDocument doc, Language language, string formName,
            ToolStripItemCollection items)
        {
            foreach (ToolStripItem tsi in items)
            {
                if (tsi is ToolStripMenuItem)
                {
                    FetchToolStripLocalization(doc, language, formName, (tsi as ToolStripMenuItem).DropDownItems);
                }

                if (tsi is ToolStripSplitButton)
                {
                    FetchToolStripLocalization(doc, language, formName, (tsi as ToolStripSplitButton).DropDownItems);
                }

                if (doc == null)
                {
                    // A duplicate item name on the same form throws ArgumentException here.
                    language.ControlData.Add(new Tuple<string, string>(formName, tsi.Name), tsi.Text);
                }
                else
                {
                    XmlElement xmlCont = doc.CreateElement("Control");
                    xmlCont.SetAttribute("Name", tsi.Name);
                    xmlCont.InnerText = tsi.Text;
                    doc.LastChild.LastChild.LastChild.AppendChild(xmlCont);
                }
            }
        }
    }
}
