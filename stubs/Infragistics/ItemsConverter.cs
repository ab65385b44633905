// Stands in for the type converters the product gives its collections in a property grid: a collection expands to
// its items, each under its key (or index), and an object to its properties.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using Infragistics.Shared;

namespace Infragistics.Win
{
	public class ItemsConverter : ExpandableObjectConverter
	{
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			PropertyDescriptorCollection items = new PropertyDescriptorCollection(null);
			int index = 0;
			foreach (object item in (IEnumerable)value)
			{
				KeyedSubObjectBase keyed = item as KeyedSubObjectBase;
				items.Add(new ItemDescriptor(keyed == null || string.IsNullOrEmpty(keyed.Key) ? "[" + index + "]" : keyed.Key, item));
				index++;
			}
			return items;
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			return destinationType == typeof(string) ? "(Collection)" : base.ConvertTo(context, culture, value, destinationType);
		}

		private class ItemDescriptor : SimplePropertyDescriptor
		{
			private object item;

			public ItemDescriptor(string name, object item) : base(typeof(IEnumerable), name, item.GetType(), new Attribute[] { new TypeConverterAttribute(typeof(ExpandableObjectConverter)) })
			{
				this.item = item;
			}

			public override bool IsReadOnly { get { return true; } }

			public override object GetValue(object component)
			{
				return this.item;
			}

			public override void SetValue(object component, object value)
			{
			}
		}
	}
}
