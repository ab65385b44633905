/*
 * Wraps an UltraDataBand in a type descriptor whose two GetProperties overloads, with or without
 * an attribute filter, return the band's properties minus ChildBands and Columns.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinDataSource.Design
{
	/// <summary>
	/// Summary description for UltraDataBandSurrogate.
	/// </summary>
	internal class UltraDataBandSurrogate : Infragistics.Shared.CustomTypeDescriptorAdapter
	{
		internal UltraDataBandSurrogate( Infragistics.Win.UltraWinDataSource.UltraDataBand band ):base( band )
		{
		}

		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes) 
		{
			PropertyDescriptorCollection props = base.GetProperties (attributes);
			return FilterProperties( props );
		}

		public override PropertyDescriptorCollection GetProperties() 
		{
			PropertyDescriptorCollection props = base.GetProperties();
			return FilterProperties( props );
		}

		private PropertyDescriptorCollection FilterProperties( PropertyDescriptorCollection pds )
		{
			ArrayList al = new ArrayList();
			foreach ( PropertyDescriptor pd in pds )
			{
				// Names are compared exactly and case-sensitively; every other property passes
				// through in its original order.
				if ( "ChildBands" != pd.Name && "Columns" != pd.Name )
					al.Add( pd );
			}
			return new PropertyDescriptorCollection( (PropertyDescriptor[])al.ToArray( typeof( PropertyDescriptor ) ) );
		}
	}
}
