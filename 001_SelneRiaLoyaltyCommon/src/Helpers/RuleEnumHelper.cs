/*
 * Reads the RuleAttribute on each member of enum T to answer rule questions and to build rule
 * lists. A member without the attribute behaves as a default attribute: bool value, single, not
 * mandatory, and in every collection type.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace SelneRia.Loyalty.Common.Helpers
{
	public static class RuleEnumHelper<T>
	{
		public static Type GetType(T rule)
		{
			return GetAttribue(rule).ValueType;
		}

		public static ObservableCollection<T> GetRules(int collectionType = 0)
		{
			var returnRuleList = new ObservableCollection<T>();
			foreach (T ruleItem in Enum.GetValues(typeof(T)))
			{
				var attribute = GetAttribue(ruleItem);

				// Type 0 marks a rule as belonging to every collection type.
				if (attribute.Types.Contains(0) || attribute.Types.Contains(collectionType))
				{
					if (attribute.IsMandatory)
					{
						// Mandatory rules go to index 1, right after whichever rule was added
						// first.
						returnRuleList.Insert(1, ruleItem);
					}
					else
					{
						returnRuleList.Add(ruleItem);
					}
				}
			}

			// When exactly two rules qualify, the first one is dropped, leaving a single rule.
			if (returnRuleList.Count == 2)
			{
				returnRuleList.RemoveAt(0);
			}

			return returnRuleList;
		}

		public static bool IsSingle(T rule)
		{
			var isMultiple = GetAttribue(rule).IsMultiple;

			return !isMultiple;
		}

		public static int Maximum(T rule)
		{
			var isMultiple = GetAttribue(rule).IsMultiple;
			var maximum = GetAttribue(rule).Maximum;

			if (!isMultiple)
			{
				return 1;
			}
			else
			{
				// For multiple rules a Maximum of 0 or 1 means unlimited: Maximum 0 gives
				// int.MaxValue, while Maximum 5 gives 5.
				if (maximum <= 1)
				{
					return int.MaxValue;
				}

				return maximum;
			}
		}

		public static bool IsMandatory(T rule)
		{
			return GetAttribue(rule).IsMandatory;
		}

		public static RuleAttribute GetAttribue(T rule)
		{
			var fieldInfo = typeof(T).GetField(rule.ToString());
			var attributes = fieldInfo.GetCustomAttributes(false);

			if (attributes.Length > 0)
			{
				var attribute = attributes.OfType<RuleAttribute>().FirstOrDefault();

				if (attribute != null)
				{
					return attribute;
				}
			}

			return new RuleAttribute();
		}
	}
}
