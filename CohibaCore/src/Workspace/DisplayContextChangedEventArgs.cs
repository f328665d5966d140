/*
 * Carries the new display context to DisplayContextChanged handlers; it is fixed at construction
 * and read-only afterwards.
 */
using System;
using Cohiba.Core.UI;

namespace Cohiba.Core.Workspace
{
    /// <summary>
    /// Carries the workspace's new display context.
    /// </summary>
    public class DisplayContextChangedEventArgs : EventArgs
    {
        private DisplayContext _context;

        public DisplayContextChangedEventArgs(DisplayContext context)
        {
            _context = context;
        }

        public DisplayContext Context
        {
            get { return _context; }
        }
    }
}
