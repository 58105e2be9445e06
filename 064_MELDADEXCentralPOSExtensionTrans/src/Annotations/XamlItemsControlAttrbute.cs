/*
 * Declares attributes that carry metadata only; none of them has behavior of its own. The
 * parameterless ones are plain markers whose presence is the whole message. The rest store their
 * constructor arguments in properties that can be read from outside but set only inside the class.
 * Each AttributeUsage limits where the attribute may be placed, and AllowMultiple lets one class
 * or assembly carry several copies with different arguments.
 */
using System;

namespace MELDADEX.Central.POS.Extension.Transaction.Annotations
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class XamlItemsControlAttribute : Attribute
	{
		public XamlItemsControlAttribute()
		{
		}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class XamlItemBindingOfItemsControlAttribute : Attribute
	{
		public XamlItemBindingOfItemsControlAttribute()
		{
		}
	}

	/// <summary>
	/// Allowed several times on one class, so each pairing of a tag name with a control type is a
	/// separate instance.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class AspChildControlTypeAttribute : Attribute
	{
		public AspChildControlTypeAttribute([NotNull] string tagName, [NotNull] Type controlType)
		{
			TagName = tagName;
			ControlType = controlType;
		}

		[NotNull]
		public string TagName { get; private set; }

		[NotNull]
		public Type ControlType { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
	public sealed class AspDataFieldAttribute : Attribute
	{
		public AspDataFieldAttribute()
		{
		}
	}

	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
	public sealed class AspDataFieldsAttribute : Attribute
	{
		public AspDataFieldsAttribute()
		{
		}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class AspMethodPropertyAttribute : Attribute
	{
		public AspMethodPropertyAttribute()
		{
		}
	}

	/// <summary>
	/// Repeatable on a class, so each required attribute name is its own instance holding one
	/// string.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class AspRequiredAttributeAttribute : Attribute
	{
		public AspRequiredAttributeAttribute([NotNull] string attribute)
		{
			Attribute = attribute;
		}

		[NotNull]
		public string Attribute { get; private set; }
	}

	/// <summary>
	/// The only attribute here that stores a flag rather than a string or a type; the value is
	/// fixed by the constructor argument.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class AspTypePropertyAttribute : Attribute
	{
		public bool CreateConstructorReferences { get; private set; }

		public AspTypePropertyAttribute(bool createConstructorReferences)
		{
			CreateConstructorReferences = createConstructorReferences;
		}
	}

	/// <summary>
	/// Placed at assembly level, one instance per namespace name; this and the next three Razor
	/// attributes all use the same assembly-wide, repeatable form.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class RazorImportNamespaceAttribute : Attribute
	{
		public RazorImportNamespaceAttribute([NotNull] string name)
		{
			Name = name;
		}

		[NotNull]
		public string Name { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class RazorInjectionAttribute : Attribute
	{
		/// <summary>
		/// Both strings are kept exactly as given; Type here is a type name held as text, not a
		/// System.Type like ControlType above.
		/// </summary>
		public RazorInjectionAttribute([NotNull] string type, [NotNull] string fieldName)
		{
			Type = type;
			FieldName = fieldName;
		}

		[NotNull]
		public string Type { get; private set; }

		[NotNull]
		public string FieldName { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class RazorDirectiveAttribute : Attribute
	{
		public RazorDirectiveAttribute([NotNull] string directive)
		{
			Directive = directive;
		}

		[NotNull]
		public string Directive { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class RazorPageBaseTypeAttribute : Attribute
	{
		/// <summary>
		/// Leaves PageName null; the two-argument overload sets it as well, which is why PageName
		/// is the only property here marked CanBeNull.
		/// </summary>
		public RazorPageBaseTypeAttribute([NotNull] string baseType)
		{
			BaseType = baseType;
		}

		public RazorPageBaseTypeAttribute([NotNull] string baseType, string pageName)
		{
			BaseType = baseType;
			PageName = pageName;
		}

		[NotNull]
		public string BaseType { get; private set; }

		[CanBeNull]
		public string PageName { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RazorHelperCommonAttribute : Attribute
	{
		public RazorHelperCommonAttribute()
		{
		}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class RazorLayoutAttribute : Attribute
	{
		public RazorLayoutAttribute()
		{
		}
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RazorWriteLiteralMethodAttribute : Attribute
	{
		public RazorWriteLiteralMethodAttribute()
		{
		}
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RazorWriteMethodAttribute : Attribute
	{
		public RazorWriteMethodAttribute()
		{
		}
	}

	/// <summary>
	/// Applies to parameters, unlike the two write-method markers before it, which apply to
	/// methods.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	public sealed class RazorWriteMethodParameterAttribute : Attribute
	{
		public RazorWriteMethodParameterAttribute()
		{
		}
	}
}
