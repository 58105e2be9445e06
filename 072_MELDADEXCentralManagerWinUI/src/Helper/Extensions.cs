using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Linq;
using System.Data;

namespace MELDADEX.Central.Manager.WinUI.Helper
{
    public static class Extensions
    {
        public static T CastTo<T>(this Object objectToCast)
        {
            return (T)objectToCast;
        }

        public static void RemoveEvents<T>(this Control target, string Event)
        {
            // Event must name a private static key field declared on Control itself, since fields
            // on derived types are not found. A wrong name throws NullReferenceException here.
            object objEvents = typeof(Control).GetField(Event, BindingFlags.NonPublic | BindingFlags.Static).GetValue(target.CastTo<T>());
            EventHandlerList eventHandlers = (EventHandlerList)target.CastTo<T>().GetType().GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target.CastTo<T>(), null);
            // Removes the whole delegate stored under that key, so every handler for the event
            // goes, not just one.
            eventHandlers.RemoveHandler(objEvents, eventHandlers[objEvents]);
        }

        /// <summary>
        /// Clears the event invocation list of the specified object.
        /// </summary>
        /// <param name="obj">The object containing the event invocation list.</param>
        /// <param name="eventName">The name of the event.</param>
        public static void ClearEventInvocations(this object obj, string eventName)
        {
            FieldInfo fi = GetEventField(obj.GetType(), eventName);
            // A non-delegate field is the static key of an add/remove event, whose handlers live
            // in the instance's Events list.
            if (fi != null && !typeof(MulticastDelegate).IsAssignableFrom(fi.FieldType))
            {
                object key = fi.GetValue(obj);
                EventHandlerList eventHandlers = (EventHandlerList)obj.GetType().GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj, null);
                eventHandlers.RemoveHandler(key, eventHandlers[key]);
                return;
            }
            // Nulling the backing field drops every subscriber. If no field matches, fi is null
            // and SetValue throws.
            fi.SetValue(obj, null);
        }

        /// <summary>
        /// Gets the event invocation list.
        /// </summary>
        /// <param name="type">The type containing the event.</param>
        /// <param name="eventName">The name of the event.</param>
        /// <returns></returns>
        private static FieldInfo GetEventField(this Type type, string eventName)
        {
            FieldInfo field = null;
            // Walks up the hierarchy because GetField on a derived type does not return private
            // fields of its base types.
            while (type != null)
            {
                // Find events defined as field
                field = type.GetField(eventName, BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic);
                if (field != null && (field.FieldType == typeof(MulticastDelegate) || field.FieldType.IsSubclassOf(typeof(MulticastDelegate))))
                    break;

                // Find events defined as property { add; remove; }
                field = type.GetField("EVENT_" + eventName.ToUpper(), BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic);
                if (field != null)
                    break;
                type = type.BaseType;
            }
            // Null when neither form exists on any type in the chain.
            return field;
        }

        /// <summary>
        /// Convert To DataTable To GenericList
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="table"></param>
        /// <returns></returns>
        public static List<T> ToList<T>(this DataTable table) where T : new()
        {
            // Every public property of T needs a column of the same name, or reading the row
            // throws ArgumentException.
            IList<PropertyInfo> properties = typeof(T).GetProperties().ToList();
            List<T> result = new List<T>();

            foreach (var row in table.Rows)
            {
                var item = CreateItemFromRow<T>((DataRow)row, properties);
                result.Add(item);
            }

            return result;
        }

        /// <summary>
        /// Convert To DataTable From Generic List
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="row"></param>
        /// <param name="properties"></param>
        /// <returns></returns>
        private static T CreateItemFromRow<T>(DataRow row, IList<PropertyInfo> properties) where T : new()
        {
            T item = new T();
            foreach (var property in properties)
            {
                if (property.PropertyType == typeof(System.DayOfWeek))
                {
                    // Parsed from the cell text, so a name such as "Monday" or a number such as
                    // "1" both work.
                    DayOfWeek day = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), row[property.Name].ToString());
                    property.SetValue(item, day, null);
                }
                else if (property.CanWrite)
                {
                    if (row[property.Name] == DBNull.Value)
                    {
                        property.SetValue(item, null, null);
                    }
                    else
                    {
                        // Values are assigned without conversion, so each column type must match
                        // its property type.
                        property.SetValue(item, row[property.Name], null);
                    }
                }
            }
            return item;
        }

        public static DataSet ToDataSet<T>(this IList<T> list)
        {
            Type elementType = typeof(T);
            DataSet ds = new DataSet();
            DataTable t = new DataTable();
            // The table is unnamed and is the only one in the set. An empty list gives columns
            // with no rows.
            ds.Tables.Add(t);

            //add a column to table for each public property on T
            foreach (var propInfo in elementType.GetProperties())
            {
                // Nullable properties become columns of the underlying type, and null values are
                // stored as DBNull below.
                Type ColType = Nullable.GetUnderlyingType(propInfo.PropertyType) ?? propInfo.PropertyType;

                t.Columns.Add(propInfo.Name, ColType);
            }

            //go through each property on T and add each value to the table
            foreach (T item in list)
            {
                DataRow row = t.NewRow();

                foreach (var propInfo in elementType.GetProperties())
                {
                    row[propInfo.Name] = propInfo.GetValue(item, null) ?? DBNull.Value;
                }

                t.Rows.Add(row);
            }

            return ds;
        }
    }
}
