/*
 * Keeps a list of views in which DisplayedName acts as a key: adding a view whose name equals a
 * stored view's name replaces that entry. Each successful add raises AddedView. Every read and
 * write locks on the instance itself.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TD.SandDock;
using Cohiba.Core.UI;
using System.ComponentModel;

namespace RalnoVan.UI
{
    public class ViewCollection : IEnumerable<IChanalyzerView>
    {
        public event EventHandler<AddingNewEventArgs> AddedView;

        public int Count
        {
            get { lock (this) { return _viewList.Count; } }
        }

        public IChanalyzerView this[int index]
        {
            get { lock (this) { return _viewList[index]; } }
        }

        public IEnumerator<IChanalyzerView> GetEnumerator()
        {
            // A copy taken under the lock, so an Add or Remove elsewhere cannot break the enumeration.
            lock (this) { return new List<IChanalyzerView>(_viewList).GetEnumerator(); }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #region Public Methods

        public bool Add(IChanalyzerView view)
        {
            bool returnValue = false;
            lock (this)
            {
                //see if there's ane existing view with this view's name
                IChanalyzerView exists = _viewList.Find(
                    delegate(IChanalyzerView point)
                    {
                        return point.DisplayedName.Equals(view.DisplayedName);
                    });

                //remove the existing view
                if (null != exists)
                {
                    // The replaced view is dropped without any event, and the new view is
                    // appended, so a replacement moves to the end of the list rather than taking
                    // the old position.
                    _viewList.Remove(exists);
                }

                //add the new view
                _viewList.Add(view);
                // Add has no path that returns false.
                returnValue = true;
                // Raised while the lock is still held: a handler calling back into this collection
                // on the same thread proceeds because the lock is reentrant, but other threads
                // wait until every handler returns.
                OnAddedNew(view);
            }
            return returnValue;

        }

        public bool Remove(IChanalyzerView view)
        {
            // Matches by the list's default equality on the view, not by DisplayedName.
            lock (this) { return _viewList.Remove(view); }
        }

        public IChanalyzerView Find(Predicate<IChanalyzerView> matchFunction)
        {
            lock (this) { return _viewList.Find(matchFunction); }
        }

        public bool Contains(IChanalyzerView view)
        {
            lock (this) { return _viewList.Contains(view); }
        }

        #endregion

        private void OnAddedNew(IChanalyzerView view)
        {
            if (null != AddedView)
                AddedView(this, new AddingNewEventArgs(view));
        }

        #region Data - private

        private List<IChanalyzerView> _viewList = new List<IChanalyzerView>();

        #endregion

    }
}
