using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Infragistics.Shared;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Design;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinDataSource.Design;
using System.Reflection;
using Infragistics.Win.Design.Grid_Designer;

namespace Infragistics.Win.UltraWinGrid.Design
{
	/// <summary>
	/// Static utility class that exposes methods for use by the UltraGrid Design time components.
	/// </summary>
	internal class Utility
	{
		#region Constructor
		// private because this class is a static utility class
		private Utility()
		{
		} // Utility
		#endregion	// Constructor

		#region Methods (Public, Internal)

		/// <summary>
		/// Only Checked maps to true; Indeterminate and Unchecked both give false.
		/// </summary>
		internal static bool BoolFromCheckState( CheckState checkState )
		{
			if( checkState == CheckState.Checked )
				return true;
			else
				return false;
		}//end BoolFromCheckState
		
		internal static CheckState CheckStateFromBool( bool fromBool )
		{
			if(! fromBool )
				return System.Windows.Forms.CheckState.Unchecked;
			else
				return System.Windows.Forms.CheckState.Checked;
		}//end CheckStateFromBool

		/// <summary>
		/// Copies the display layout out of one ultragrid and into another.
		/// </summary>
		/// <param name="fromGrid">The UltraGridBase to copy from.</param>
		/// <param name="toGrid">The UltraGridBase to copy to.</param>
		/// <param name="propertyCategories">The type of settings to copy.</param>
		internal static void CopyDisplayLayout( UltraWinGrid.UltraGridBase fromGrid, UltraWinGrid.UltraGridBase toGrid,
			Infragistics.Win.UltraWinGrid.PropertyCategories propertyCategories  )
		{
			// Each preset property is copied by name through reflection. A property missing from
			// either grid's runtime type is skipped, so grids of different derived types can still
			// be copied.
			foreach ( string prop in ((Infragistics.Win.ISupportPresets)fromGrid).GetPresetProperties(PresetType.All) )
			{
				// DisplayLayout will be copied at the end
				if (prop == "DisplayLayout")
					continue;

				PropertyInfo fromProp = fromGrid.GetType().GetProperty(prop);
				PropertyInfo toProp = toGrid.GetType().GetProperty(prop);

				if ( fromProp != null && toProp != null )
				{
					// From the from-grid, get the value of the property
					object val = fromProp.GetValue(fromGrid, null);
					// Set the to-grid's property value
					toProp.SetValue(toGrid, val, null);
				}
			}

			// Copy the display layout through a stream
			{
				// DisplayLayout is copied here, after the other properties, with Save and Load so
				// that only the requested propertyCategories are transferred.
				MemoryStream ms = new MemoryStream();
				fromGrid.DisplayLayout.Save(ms, propertyCategories);
				// Save leaves the stream at its end, and Load reads from the current position, so
				// the position must be rewound first.
				ms.Position = 0;
				toGrid.DisplayLayout.Load(ms, propertyCategories);
				ms.Close();
				ms = null;
			}
		}//CopyDisplayLayout

		/// <summary>
		/// Copies the schema of one UltraDataSource into another. 
		/// </summary>
		/// <param name="fromDataSource">The UltraDataSource to copy from.</param>
		/// <param name="toDataSource">The UltraDataSource to copy to.</param>
		internal static void CopySchemaBetweenUltraDataSources( UltraDataSource fromDataSource, UltraDataSource toDataSource )
		{
			// The schema goes through a binary round-trip in memory. The position is rewound so
			// LoadFromBinary starts at the first byte that was written.
			MemoryStream memoryStream = new MemoryStream();
			fromDataSource.SaveAsBinary(memoryStream);
			memoryStream.Position = 0;
			toDataSource.LoadFromBinary(memoryStream);
			memoryStream.Close();
			memoryStream = null;			
		}//CopySchemaBetweenUltraDataSources

		/// <summary>
		/// Determines if the UltraGridBase passed in has some type of datasource structure.
		/// </summary>
		/// <param name="grid">The UltraGridBase to evaluate.</param>
		/// <returns>True if the grid has a dataset structure defined.</returns>
		internal static bool DoesGridHaveDataStructure( UltraWinGrid.UltraGridBase grid )
		{
			// A grid counts as structured if it has two or more bands, even when the first band
			// has no columns. A single band counts only if it has at least one column.
			if( null == grid ) 
				return false;
			else if( grid.DisplayLayout.Bands.Count < 1 )
				return false;
			else if( grid.DisplayLayout.Bands.Count == 1 && grid.DisplayLayout.Bands[0].Columns.Count < 1 )
				return false;
			else
				return true;
		}//EndDoesGridHaveDataStructure

		/// <summary>
		/// Formats the band for display in designers.
		/// </summary>
		/// <param name="band">The Band to index and name.</param>
		internal static string FormatBandDisplayName( UltraGridBand band )
		{
			return SR.GetString( "UltraGridDesignerFormattedBandName", band.Index, band.Header.Caption );
		}//EndFormatBandDisplayName

		/// <summary>
		/// Formats the column for display in designers.
		/// </summary>
		/// <param name="column">The UltraGridColumn to index and name.</param>
		internal static string FormatColumnDisplayName( UltraGridColumn column )
		{
			return SR.GetString( "UltraGridDesignerFormattedColumnName", column.Key, column.Header.Caption );
		}//EndFormatColumnDisplayName

		/// <summary>
		/// Creates and returns a generic UltraDataSource.
		/// </summary>
		/// <param name="totalNestedBands">The number of nested bands, between 1 and 10.</param>
		/// <param name="totalColumnsPerBand">The number of columns in each band, between 1 and 50.</param>
		/// <returns>The new UltraDataSource.</returns>
		internal static UltraDataSource GetDummyUltraDataSource( int totalNestedBands, int totalColumnsPerBand )
		{
			UltraDataSource uds = new UltraDataSource();
			
			// Both counts are clamped rather than rejected. For example, (0, 75) gives 1 band of
			// 50 columns, and (12, 3) gives 10 bands of 3 columns.
			if(totalNestedBands < 1)
				totalNestedBands = 1;
			else if(totalNestedBands > 10)
				totalNestedBands = 10;

			if(totalColumnsPerBand < 1)
				totalColumnsPerBand = 1;
			else if(totalColumnsPerBand > 50)
				totalColumnsPerBand = 50;

			uds.Band.Key = "DummyBand 1";

			for(int i = 0; i < totalColumnsPerBand; i++)
				uds.Band.Columns.Add(SR.GetString("UltraGridDesignerManagePresets_DummyColumnCaption", i.ToString()), typeof(string));

			// The root band is already built, so it counts as the first band. Each further band is
			// added as a child of the previous one, which makes a chain rather than siblings. For
			// (3, 2) the chain is "DummyBand 1" > "DummyBand 2" > "DummyBand 3", each band with
			// captions built from indexes 0 and 1.
			totalNestedBands--;
			int counter = 2;
			UltraDataBand parentUdb = uds.Band;
			UltraDataBand udb;

			while(totalNestedBands > 0)
			{
				udb = parentUdb.ChildBands.Add("DummyBand " + counter.ToString());
				
				for(int i = 0; i < totalColumnsPerBand; i++)
					udb.Columns.Add(SR.GetString("UltraGridDesignerManagePresets_DummyColumnCaption", i.ToString()), typeof(string));

				parentUdb = udb;
				totalNestedBands--;
				counter++;
			}

			return uds;
		} // GetDummyUltraDataSource

		/// <summary>
		/// Sets up a grid for preview via data, column collection and display layout.
		/// </summary>
		/// <param name="previewGrid">The grid to be used for preview.</param>
		/// <param name="fromGrid">The grid structure and display layout are copied from.</param>
		/// <param name="createDummyDataIfNoStructure">Pass in true to create a preview grid with sample columns if fromGrid is empty.</param>
		internal static bool SetupPreviewGridFromGrid( UltraGridBase previewGrid, UltraGridBase fromGrid, bool createDummyDataIfNoStructure )
		{
			// Any exception during setup makes this return false instead of propagating, and the
			// preview grid may then be partly set up.
			try
			{
				// do we have to make a structure to preview
				if ( Utility.DoesGridHaveDataStructure( fromGrid ) )
				{
					UltraDataSource uds = new UltraDataSource();
					UltraDataSourceDesignerControl designerControl = new UltraDataSourceDesignerControl( uds, fromGrid );
					IGridDesignInfo gridDesignInfo = previewGrid as IGridDesignInfo;
					gridDesignInfo.ExtractDataStructure( uds, string.Empty );
					designerControl.Dispose();
					designerControl = null;
					uds.Dispose();
					uds = null;
				}
				else
				{
					if( createDummyDataIfNoStructure )
					{
						// The fallback preview is one band with three sample string columns.
						UltraDataSource uds = GetDummyUltraDataSource( 1, 3 );
						IGridDesignInfo gridDesignInfo = previewGrid as IGridDesignInfo;
						gridDesignInfo.ExtractDataStructure( uds, string.Empty );
						uds.Dispose();
						uds = null;
					}
				} // end do we make a filler
					
				// now transfer the display layout
				Utility.CopyDisplayLayout( fromGrid, previewGrid, Infragistics.Win.UltraWinGrid.PropertyCategories.All );
				return true;
			}
			catch
			{
				return false;
			}
		} // SetupPreviewGridFromGrid

		#endregion // Methods (Public, Internal)

	} // Utility
} // Infragistics.Win.UltraWinGrid.Design
