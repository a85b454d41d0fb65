// Stand-in for Actipro's SyntaxLanguage (ActiproSoftware.SyntaxEditor.WinForms), written from the
// add-in's calls: the language a document is edited in, read by Document.LoadLanguageFromXml from
// a definition file of this stand-in's own plain form:
//   <SyntaxLanguage Key="...">
//     <Style Key="DefaultStyle" ForeColor="WindowText" BackColor="Window" />   (any number, in order)
//     <Trigger Key="MemberListTrigger" Character="." />                           (any number)
//   </SyntaxLanguage>
// Colours are names or #RRGGBB; a missing colour leaves the editor's own.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace ActiproSoftware.SyntaxEditor
{
    public class SyntaxLanguage
    {
        private readonly HighlightingStyleCollection highlightingStyles = new HighlightingStyleCollection();
        private readonly List<Trigger> triggers = new List<Trigger>();

        internal SyntaxLanguage()
        {
        }

        public HighlightingStyleCollection HighlightingStyles
        {
            get { return highlightingStyles; }
        }

        internal IList<Trigger> Triggers
        {
            get { return triggers; }
        }

        /// <summary>Raised when a style's colours change.</summary>
        internal event EventHandler StylesChanged;

        internal static SyntaxLanguage Load(string path)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(path);
            SyntaxLanguage language = new SyntaxLanguage();
            foreach (XmlElement element in xml.GetElementsByTagName("Style"))
            {
                HighlightingStyle style = new HighlightingStyle(element.GetAttribute("Key"),
                    ReadColor(element, "ForeColor"), ReadColor(element, "BackColor"));
                style.Changed += language.OnStyleChanged;
                language.highlightingStyles.Add(style);
            }
            foreach (XmlElement element in xml.GetElementsByTagName("Trigger"))
            {
                string character = element.GetAttribute("Character");
                if (character.Length == 1)
                    language.triggers.Add(new Trigger(element.GetAttribute("Key"), character[0]));
            }
            return language;
        }

        private static Color ReadColor(XmlElement element, string name)
        {
            string value = element.GetAttribute(name);
            return value.Length == 0 ? Color.Empty : ColorTranslator.FromHtml(value);
        }

        private void OnStyleChanged(object sender, EventArgs e)
        {
            EventHandler handler = StylesChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
