/*
 * Metadata placed on rule enum members and read by RuleEnumHelper: which collection types a rule
 * belongs to, whether it is mandatory or may repeat, and its value type and default text.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using SelneRia.Loyalty.Resources;

namespace SelneRia.Loyalty.Common.Helpers
{
	public class RuleAttribute : Attribute
	{
		private Type valueType;
		public int[] Types { get; set; }

		public Type ValueType
		{
			get { return valueType; }
			// Changing ValueType resets DefaultValue to "True" for bool and to empty otherwise, so
			// a DefaultValue set before ValueType is overwritten.
			set
			{
				if (valueType != value)
				{
					valueType = value;

					if (valueType == typeof(bool))
					{
						DefaultValue = "True";
					}
					else
					{
						DefaultValue = string.Empty;
					}
				}
			}
		}

		public bool IsMultiple { get; set; }

		public int Maximum { get; set; }

		public string DefaultValue { get; set; }

		public RuleAttribute()
		{
			IsMultiple = false;
			IsMandatory = false;
			Maximum = 0;
			Types = new int[] { 0 };
			ValueType = typeof(bool);
		}

		public bool IsMandatory { get; set; }
	}
}
