// Stand-in for Actipro's WizardPageCollection (ActiproSoftware.Wizard.WinForms), written from the
// add-in's calls: the pages of a Wizard in navigation order. Adding a page makes it a child of
// the wizard; the first page added is selected.
using System;
using System.Collections;
using System.Collections.Generic;

namespace ActiproSoftware.Wizard
{
    public class WizardPageCollection : IEnumerable
    {
        private readonly Wizard owner;
        private readonly List<WizardPage> pages = new List<WizardPage>();

        internal WizardPageCollection(Wizard owner)
        {
            this.owner = owner;
        }

        internal int Count
        {
            get { return pages.Count; }
        }

        internal WizardPage this[int index]
        {
            get { return pages[index]; }
        }

        internal int IndexOf(WizardPage page)
        {
            return pages.IndexOf(page);
        }

        internal void Add(WizardPage page)
        {
            if (page == null)
                throw new ArgumentNullException("page");
            if (pages.Contains(page))
                return;
            pages.Add(page);
            owner.OnPageAdded(page);
        }

        public void AddRange(WizardPage[] pages)
        {
            foreach (WizardPage page in pages)
                Add(page);
        }

        public void Remove(WizardPage page)
        {
            int index = pages.IndexOf(page);
            if (index >= 0)
                RemoveAt(index);
        }

        public void RemoveAt(int index)
        {
            WizardPage page = pages[index];
            pages.RemoveAt(index);
            owner.OnPageRemoved(page, index);
        }

        public IEnumerator GetEnumerator()
        {
            return pages.ToArray().GetEnumerator();
        }
    }
}
