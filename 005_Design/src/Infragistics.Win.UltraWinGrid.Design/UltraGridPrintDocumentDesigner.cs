using System.Text;
using System.ComponentModel.Design;
using Infragistics.Shared;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Design;

namespace Infragistics.Win.UltraWinGrid.Design
{
	/// <summary>
	/// Design time class for UltraGridPrintDocument component.
	/// Provides custom action lists for property setup.
	/// </summary>
	public class UltraGridPrintDocumentDesigner : UltraComponentDesigner
	{
		#region Overrides
		/// <summary>
		/// Built on first access and cached, so every later call returns the same collection
		/// holding a single action list.
		/// </summary>
		private DesignerActionListCollection actionLists;

		public override DesignerActionListCollection ActionLists
		{
			get
			{
				if (this.actionLists == null)
				{
					this.actionLists = new DesignerActionListCollection();
					// If the component is not an UltraGridPrintDocument, the cast yields null and
					// the action list is built with a null product.
					this.actionLists.Add(new UltraGridPrintDocumentDesigner.UltraGridPrintDocumentActionList(this.Component as UltraGridPrintDocument));
				}
				return this.actionLists;
			}
		}//ActionLists
		#endregion	// Overrides


		/// <summary>
		/// Provides an action list for the designer.
		/// It exposes the most common settings of the document:
		/// the document name and the grid to print.
		/// </summary>
		public class UltraGridPrintDocumentActionList : UltraActionListBase<UltraGridPrintDocument>
		{

			#region Design-Time Properties
			
			/// <summary>
			/// Values are read and written by property name, so the string must match the property
			/// name on UltraGridPrintDocument.
			/// </summary>
			public string DocumentName
			{
				get
				{
					return GetReferenceTypeValue<string>("DocumentName");
				}
				set
				{
					this.SetValue("DocumentName", value);
				}
			}//DocumentName

			public UltraGrid Grid
			{
				get
				{
					return GetReferenceTypeValue<UltraGrid>("Grid");
				}
				set
				{
					this.SetValue("Grid", value);
				}
			}//Grid
			#endregion	// Design-Time Properties

			#region Constructor
			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="product">The print document the action list applies to.</param>
			public UltraGridPrintDocumentActionList(UltraGridPrintDocument product)
				: base(product)
			{
			}
			#endregion	// Constructor
			


			#region Base Overrides
			/// <summary>
			/// Items appear in the order they are added. Each member name must match a property on
			/// this action list.
			/// </summary>
			protected override void CreateActionItems(DesignerActionItemCollection actionItems)
			{
				// DocumentName
				actionItems.Add(
					new DesignerActionPropertyItem("DocumentName", SR.GetString("UltraGridPrintDocumentActionList_P_DocumentName_DisplayName"),
					this.GetCategory("DocumentName"), this.GetDescription("DocumentName")));

				// Grid
				actionItems.Add(
					new DesignerActionPropertyItem("Grid", SR.GetString("UltraGridPrintDocumentActionList_P_Grid_DisplayName"),
					this.GetCategory("Grid"), this.GetDescription("Grid")));
			}//CreateActionItems
			#endregion	// Base Overrides
		}
	}
}
