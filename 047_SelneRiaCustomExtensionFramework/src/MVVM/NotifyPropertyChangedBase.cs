/*
 * Base implementation of INotifyPropertyChanged that raises PropertyChanged either by name or by a
 * lambda whose property name is read from the expression tree.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace SelneRia.CustomExtension.Framework.MVVM
{
    public abstract class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The property named by the expression, e.g. () => Name.
        /// </summary>
        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            // A body that is not a plain member access, such as a method call, fails this cast
            // with InvalidCastException.
            OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
        }
    }
}
