/*
 * Base control for editing one composite value object of type T. Value binds two-way by default.
 * Whenever a property on the current T raises PropertyChanged, the editor calls UpdateSource on
 * its binding, so the bound source is written again even though the Value reference did not
 * change. The change callback moves that subscription from the old value to the new one. If
 * nothing was set by Loaded, a new T is created. Derived editors only supply T.
 */
using SelneRia.CustomExtension.Framework.MVVM;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace SelneRia.Loyalty.Common.UI.Controls
{
	public abstract class MultiValueEditor<T> : Control where T : NotifyPropertyChangedBase, new()
	{
		public static readonly DependencyProperty ValueProperty;

		static MultiValueEditor()
		{
			// A static constructor runs once for each closed generic type, so every T gets its own
			// ValueProperty and default style key.
			ValueProperty = DependencyProperty.Register("Value", typeof(T), typeof(MultiValueEditor<T>), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValuePropertyChanged));
			DefaultStyleKeyProperty.OverrideMetadata(typeof(MultiValueEditor<T>), new FrameworkPropertyMetadata(typeof(MultiValueEditor<T>)));
		}

		public MultiValueEditor()
		{
			Loaded += new RoutedEventHandler(MultiValueEditor_Loaded);
		}

		public T Value
		{
			get
			{
				return (T)GetValue(ValueProperty);
			}
			set
			{
				SetValue(ValueProperty, value);
			}
		}

		private static void OnValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
		{
			var obj = sender as MultiValueEditor<T>;
			var oldValue = arg.OldValue as NotifyPropertyChangedBase;

			// Unsubscribing here stops a replaced object from pushing updates through this editor.
			if (oldValue != null)
				oldValue.PropertyChanged -= obj.Value_PropertyChanged;

			var newValue = arg.NewValue as NotifyPropertyChangedBase;

			if (newValue != null)
				newValue.PropertyChanged += obj.Value_PropertyChanged;
		}

		void Value_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// When Value has no binding, nothing happens. Otherwise, the same instance is written
			// back to the source property.
			var bindingExpression = BindingOperations.GetBindingExpression(this, ValueProperty);

			if (bindingExpression != null)
				bindingExpression.UpdateSource();
		}

		void MultiValueEditor_Loaded(object sender, RoutedEventArgs e)
		{
			// When no value was bound or set before loading, Value gets a fresh T.
			// Removing before adding keeps exactly one subscription.
			if (Value == null)
				Value = Activator.CreateInstance<T>();

			if (Value != null)
			{
				Value.PropertyChanged -= Value_PropertyChanged;
				Value.PropertyChanged += Value_PropertyChanged;
			}
		}

		void MultiValueEditor_Unloaded(object sender, RoutedEventArgs e)
		{
			if (Value != null)
				Value.PropertyChanged -= Value_PropertyChanged;
		}
	}
}
