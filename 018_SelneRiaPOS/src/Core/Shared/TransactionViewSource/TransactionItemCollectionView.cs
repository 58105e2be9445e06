/*
 * WPF collection view for transaction items, whose sorting always goes through
 * TransactionItemComparer. GetDefaultView keeps one view per list in a static dictionary. Each
 * view owns its own SortDescriptionCollection and hands it to the comparer, so sort fields added
 * to the view are the ones the comparer reads. Refresh and RefreshOverride reinstall the comparer
 * as CustomSort and ActiveComparer before refreshing.
 */
namespace SelneRia.POS.Core.Shared.TransactionViewSource
{
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::System.Diagnostics;
    using global::System.Linq;
    using global::System.Windows;
    using global::System.Windows.Data;
    using global::System.Windows.Media;
    using Contracts.Models;

    public class TransactionItemCollectionView : ListCollectionView
    {
        /// <summary>
        /// Keyed by the list instance, and entries are only ever added, so every later call with
        /// the same list gets the same view.
        /// </summary>
        static Dictionary<IList, TransactionItemCollectionView> defaultViews = new Dictionary<IList, TransactionItemCollectionView>();
        SortDescriptionCollection sortDescriptions;

        private TransactionItemCollectionView(IList list)
            : base(list)
        {
            // With live sorting off, changes to item properties do not reorder the view until it
            // is refreshed.
            IsLiveSorting = false;
            sortDescriptions = new SortDescriptionCollection();
            // sortDescriptions must be assigned before this line, because SortDescriptions returns
            // it and the comparer would otherwise receive null.
            this.Comparer = new TransactionItemComparer(SortDescriptions);
        }


        public override System.Collections.IComparer Comparer
        {
            get;
        }

        public override SortDescriptionCollection SortDescriptions
        {
            get { return this.sortDescriptions; }
        }

        /// <summary>
        /// Reads and writes the direction held by the comparer. It matters only while
        /// SortDescriptions is empty, and it starts as Ascending, the enum's zero value.
        /// </summary>
        public ListSortDirection DefaultKeySortDirection
        {
            get
            {
                return (this.Comparer as TransactionItemComparer).DefaultKeySortDirection;
            }
            set
            {
                (this.Comparer as TransactionItemComparer).DefaultKeySortDirection = value;
            }
        }

        public static TransactionItemCollectionView GetDefaultView(IList list)
        {
            if (!defaultViews.ContainsKey(list))
            {
                defaultViews.Add(list, new TransactionItemCollectionView(list));
            }
            return defaultViews[list];
        }

        /// <summary>
        /// Puts the comparer back if CustomSort was changed from outside, and sets ActiveComparer
        /// so the base refresh sorts with it.
        /// </summary>
        public override void Refresh()
        {
            if (this.CustomSort != this.Comparer)
            {
                this.CustomSort = this.Comparer;
            }
            this.ActiveComparer = this.Comparer;
            base.Refresh();
        }

        protected override void RefreshOverride()
        {
            if (this.CustomSort != this.Comparer)
            {
                this.CustomSort = this.Comparer;
            }
            this.ActiveComparer = this.Comparer;
            base.RefreshOverride();
        }
    }

    internal class TransactionItemComparer : SortFieldComparer
    {
        public TransactionItemComparer(SortDescriptionCollection sortFields)
            : base(sortFields, null)
        {
        }



        public ListSortDirection DefaultKeySortDirection { get; set; }
            
        /// <summary>
        /// A parent sorts before its TagAlongItem, and an item with ParentTagAlongItem sorts as its
        /// parent does. Ties fall to Key; items with equal sort fields and keys are reported equal.
        /// </summary>
        public override int Compare(object o1, object o2)
        {
            ITransactionItem item1 = o1 as ITransactionItem;
            ITransactionItem item2 = o2 as ITransactionItem;

            int result = 0;
            if (item1 != null && item2 != null)
            {
                if (item1.TagAlongItem == item2)
                {
                    return -1;
                }
                else if (item2.TagAlongItem == item1)
                {
                    return 1;
                }
                else
                {

                    // Each side is replaced by its parent and compared again, so a tag-along item
                    // takes its parent's position. The parents then go through the direct-link
                    // checks or the sort fields.
                    if (item1.ParentTagAlongItem != null || item2.ParentTagAlongItem != null)
                    {
                        item1 = item1.ParentTagAlongItem ?? item1;
                        item2 = item2.ParentTagAlongItem ?? item2;
                        result = this.Compare(item1, item2);
                    }
                    else
                    {
                        result = base.Compare(item1, item2);
                    }
                }
                // Tie-break, using the parents' keys after a parent swap. With no sort fields,
                // keys 5 and 3 give CompareTo 1 (5 sorts after 3), and Descending flips this to
                // -1. With sort fields set, the Key order is always ascending.
                if (result == 0)
                {
                    result = item1.Key.CompareTo(item2.Key);

                    if (this.SortFields.Count == 0)
                    {
                        result = this.DefaultKeySortDirection == ListSortDirection.Ascending ? result : -result;
                    }
                }
                return result;
            }
            else
            {
                // Unless both sides are ITransactionItem, the comparison is left to the base
                // sort-field comparer.
                return base.Compare(o1, o2);
            }
        }
    }
}
