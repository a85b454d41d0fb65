// Stand-in for Actipro's HighlightingStyleCollection (ActiproSoftware.SyntaxEditor.WinForms),
// written from the add-in's calls: the styles of a language, in the order its definition lists
// them.
using System.Collections.Generic;

namespace ActiproSoftware.SyntaxEditor
{
    public class HighlightingStyleCollection
    {
        private readonly List<HighlightingStyle> styles = new List<HighlightingStyle>();

        internal HighlightingStyleCollection()
        {
        }

        public HighlightingStyle this[int index]
        {
            get { return styles[index]; }
        }

        internal int Count
        {
            get { return styles.Count; }
        }

        internal void Add(HighlightingStyle style)
        {
            styles.Add(style);
        }
    }
}
