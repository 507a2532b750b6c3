using System;
using System.Linq;

namespace dalbeNia.wpf.Controls.Wizard.ListControl
{
    /// <summary>
    /// Event arguments for events that involve adding a list control page.
    /// </summary>
    /// <typeparam name="T">A type that derives from <see cref="ListControlPageViewModelBase"/></typeparam>
    /// <param name="page">Page that was added</param>
    public class PageAddedEventArgs<T>(T page) : EventArgs
        where T : ListControlPageViewModelBase
    {
        /// <summary>
        /// The page that was added.
        /// </summary>
        public T Page => page;
    }

    /// <summary>
    /// Event arguments that involve deleting a list control page.
    /// </summary>
    /// <typeparam name="T">A type that derives from <see cref="ListControlPageViewModelBase"/></typeparam>
    /// <param name="deletedPage">The page that was deleted</param>
    public class PageDeletedEventArgs<T>(T deletedPage) : EventArgs
        where T : ListControlPageViewModelBase
    {
        /// <summary>
        /// The page that was deleted
        /// </summary>
        public T DeletedPage => deletedPage;
    }

    /// <summary>
    /// Event arguments that involve duplicating a list control page.
    /// </summary>
    public class PageDuplicatedEventArgs<T>(T target, T source) : EventArgs
    {

        /// <summary>
        /// The page that is being copied to
        /// </summary>
        public T Target { get; set; } = target;
        /// <summary>
        /// The source (original) page being copied.
        /// </summary>
        public T Source { get; set; } = source;
    }
}
