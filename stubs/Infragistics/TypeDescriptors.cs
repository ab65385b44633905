// Stands in for Infragistics.Shared.CustomTypeDescriptorAdapter and PrimitiveTypeConverter: a type descriptor that
// describes a wrapped object (its properties filtered by ShouldIncludeProperty, their owner the wrapped object), and
// a converter of primitive values that reads text as text.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Infragistics.Shared
{
	public class CustomTypeDescriptorAdapter : ICustomTypeDescriptor
	{
		private object wrapped;

		public CustomTypeDescriptorAdapter(object wrapped)
		{
			this.wrapped = wrapped;
		}

		public virtual PropertyDescriptorCollection GetProperties()
		{
			return this.GetProperties(null);
		}

		public virtual PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			PropertyDescriptorCollection all = attributes == null ? TypeDescriptor.GetProperties(this.wrapped) : TypeDescriptor.GetProperties(this.wrapped, attributes);
			return new PropertyDescriptorCollection(all.Cast<PropertyDescriptor>().Where(p => this.ShouldIncludeProperty(p, attributes)).ToArray());
		}

		protected virtual bool ShouldIncludeProperty(PropertyDescriptor propertyDescriptor, Attribute[] attributes)
		{
			return true;
		}

		public object GetPropertyOwner(PropertyDescriptor pd) { return this.wrapped; }
		public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this.wrapped); }
		public string GetClassName() { return TypeDescriptor.GetClassName(this.wrapped); }
		public string GetComponentName() { return TypeDescriptor.GetComponentName(this.wrapped); }
		public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this.wrapped); }
		public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this.wrapped); }
		public PropertyDescriptor GetDefaultProperty() { return TypeDescriptor.GetDefaultProperty(this.wrapped); }
		public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this.wrapped, editorBaseType); }
		public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this.wrapped); }
		public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this.wrapped, attributes); }
	}

	public class PrimitiveTypeConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			return value is string ? value : base.ConvertFrom(context, culture, value);
		}
	}
}
