namespace MELDADEX.APP.Forms
{
    using Infragistics.Win;
    using MELDADEX.APP.Common;
    using System;

    /// <summary>
    /// Fills value lists from delimited text or string arrays. By default the array index of each
    /// entry becomes the item value.
    /// </summary>
    public static class FormOptionText
    {
        #region Public Methods

        /// <summary>
        /// ValueListItemsCollection =  converts a delimited | string into a ValueListItemsCollection (values are integer type) (items can be null so check before use)
        /// </summary>
        public static void StringToValueListCollection(ValueListItemsCollection list, string items)
        {
            // Clears the list and takes every entry from index 0 to the end.
            StringToValueListCollection(list, items, true, 0);
        }

        /// <summary>
        /// ValueListItemsCollection =  converts a delimited | string into a ValueListItemsCollection (values are integer type) (items can be null so check before use)
        /// </summary>
        public static void StringToValueListCollection(ValueListItemsCollection list, string items, bool clear, int start)
        {
            StringToValueListCollection(list, items, clear, start, -1);
        }

        /// <summary>
        /// ValueListItemsCollection =  converts a delimited | string into a ValueListItemsCollection (values are integer type) (items can be null so check before use)
        /// </summary>
        public static void StringToValueListCollection(ValueListItemsCollection list, string items, bool clear, int start, int stop)
        {
            ArrayToValueListCollection(list, OptionText.GetList(items), clear, start, stop);
        }

        /// <summary>
        /// Clears the list and takes every entry of the array.
        /// </summary>
        public static void ArrayToValueListCollection(ValueListItemsCollection list, string[] items)
        {
            ArrayToValueListCollection(list, items, true, 0, -1);
        }

        /// <summary>
        /// ValueListItemsCollection =  converts a delimited | string into a ValueListItemsCollection (values are integer type) (items can be null so check before use)
        /// </summary>
        public static void ArrayToValueListCollection(ValueListItemsCollection list, string[] items, bool clear, int start, int stop)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            if (clear)
            {
                list.Clear();
            }

            if (items == null)
            {
                return;
            }

            // if exceed bound
            if (stop < 0 || stop >= items.Length)
            {
                stop = items.Length - 1;
            }

            // foreach item
            string dis;

            for (int i = start; i <= stop; i++)
            {
                // Entries must not be null. The length test runs before trimming, so a
                // whitespace-only entry still adds an item with empty text.
                if (items[i].Length > 0)
                {
                    // init
                    dis = items[i].Trim();

                    //set to space or empty
                    if (dis == "#")
                    {
                        // bindable list needs to be some text to select when tabbed
                        if (list.ValueList is BindableValueList)
                            dis = " ";
                        else //other lists
                            dis = string.Empty;
                    }

                    //set item
                    list.Add(i, dis);
                }
            }
        }

        /// <summary>
        /// ValueListItemsCollection =  converts a delimited | string into a ValueListItemsCollection (values are specified type) (items can be null so check before use)
        /// </summary>
        public static void StringToValueListCollection(Type type, ValueListItemsCollection list, string items)
        {
            StringToValueListCollection(type, list, items, true, 0);
        }

        /// <summary>
        /// ValueListItemsCollection =  converts a delimited | string into a ValueListItemsCollection (values are specified type) (items can be null so check before use)
        /// </summary>
        public static void StringToValueListCollection(Type type, ValueListItemsCollection list, string items, bool clear, object start)
        {
            StringToValueListCollection(type, list, items, clear, start, -1);
        }

        /// <summary>
        /// Gives int arguments this overload rather than the object one, and fixes stop at -1 so
        /// all entries to the end are read.
        /// </summary>
        public static void StringToValueListCollection(Type type, ValueListItemsCollection list, string items, bool clear, int start)
        {
            StringToValueListCollection(type, list, items, clear, Convert.ToInt32(start), -1);
        }

        /// <summary>
        /// ValueListItemsCollection =  converts a delimited | string into a ValueListItemsCollection (values are specified type) (items can be null so check before use)
        /// </summary>
        public static void StringToValueListCollection(Type type, ValueListItemsCollection list, string items, bool clear, object start, object stop)
        {
            // Convert.ToInt32 turns a null start or stop into 0. A null stop therefore reads only
            // up to the first entry.
            ArrayToValueListCollection(type, list, OptionText.GetList(items), clear, Convert.ToInt32(start), Convert.ToInt32(stop));
        }

        /// <summary>
        /// ValueListItemsCollection =  converts a delimited | string into a ValueListItemsCollection (values are specified type) (items can be null so check before use)
        /// </summary>
        public static void StringToValueListCollection(Type type, ValueListItemsCollection list, string items, bool clear, int start, int stop)
        {
            ArrayToValueListCollection(type, list, OptionText.GetList(items), clear, start, stop);
        }

        /// <summary>
        /// ValueListItemsCollection =  converts a delimited | string into a ValueListItemsCollection (values are specified type) (items can be null so check before use)
        /// </summary>
        public static void ArrayToValueListCollection(Type type, ValueListItemsCollection list, string[] items, bool clear, int start, int stop)
        {
            // init
            ConvertExt.CheckEnumType(type);

            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            if (clear)
            {
                list.Clear();
            }

            if (items == null)
            {
                return;
            }

            // if exceed bound
            if (stop < 0 || stop >= items.Length)
            {
                stop = items.Length - 1;
            }

            // foreach item
            object val;
            string dis;

            for (int i = start; i <= stop; i++)
            {
                if (items[i].Length > 0)
                {
                    #region convert

                    // init
                    val = Convert.ChangeType(i, Enum.GetUnderlyingType(type));

                    // exit if illegal
                    if (!Enum.IsDefined(type, val))
                        continue;

                    // init
                    dis = items[i].Trim();

                    //set to space or empty
                    if (dis == "#")
                    {
                        // bindable list needs to be some text to select when tabbed
                        if (list.ValueList is BindableValueList)
                            dis = " ";
                        else //other lists
                            dis = string.Empty;
                    }
                    #endregion convert

                    //set item
                    list.Add(Enum.ToObject(type, val), dis);
                }
            }
        }

        /// <summary>
        /// ValueListItemsCollection =  converts mutliple delimited : strings (items can be null so check before use)
        /// </summary>
        public static void ConvertToValueListCollection(ValueListItemsCollection list, params string[] items)
        {
            // Runs before the null check, so a null argument still empties the list.
            list.Clear();

            if (items != null)
            {
                // init
                string[] foo;

                // for each string
                for (int i = 0; i < items.Length; i++)
                {
                    if (items[i].Length > 0)
                    {
                        // split into value and text
                        foo = items[i].Split(new char[] { ':' });

                        // set from casade seperator or item number
                        if (foo.Length > 1)
                        {
                            list.Add(foo[0], foo[1]);
                        }
                        else
                        {
                            list.Add(i, items[i]);
                        }
                    }
                }
            }
        }

        #endregion Public Methods
    }
}
