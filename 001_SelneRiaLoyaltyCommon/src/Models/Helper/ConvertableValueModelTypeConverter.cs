/*
 * Lets the component model turn saved strings into ConvertableValueModel subclasses and back,
 * handing the parsing and formatting to the model itself.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace SelneRia.Loyalty.Common.Models.Helper
{
	public class ConvertableValueModelTypeConverter<T> : TypeConverter where T : ConvertableValueModel, new()
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}
			return false;
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				return true;
			}
			return false;
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// A non-string input yields a default T; a string is parsed through ConvertFrom, which
			// may return a fresh default instance when the text is bad.
			var result = Activator.CreateInstance<T>();
			if (value is string)
			{
				var strValue = value as String;
				return result.ConvertFrom(strValue);
			}
			return result;
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				var model = value as T;

				// A value that is not a T, including null, converts to an empty string.
				return model == null ? string.Empty : model.ConvertTo();
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
