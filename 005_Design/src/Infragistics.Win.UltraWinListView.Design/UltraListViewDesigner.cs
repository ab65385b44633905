/*
 * Adds design-time tooling to the UltraListView control: a designer verb that opens a modal
 * designer form, and a smart-tag action list for a few view and item settings. The verb is
 * appended to the base verb collection behind a one-time flag, and its handler builds the form
 * from this designer and the control. Two internal members expose the protected
 * change-notification switch and GetService to other code in the assembly. The action list reads
 * and writes settings by name, and it picks which check-box setting to offer from the current
 * View.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.Design;
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win.UltraWinListView.Design
{
	#region UltraListViewDesigner
	/// <summary>
	/// Designer for the UltraListView control.
	/// </summary>
	public class UltraListViewDesigner : UltraControlDesigner
	{
		#region Variables declaration
		/// <summary>
		/// Set after the first time Verbs extends the base collection, so later reads skip the add
		/// and do not put a second copy of the designer verb into a collection the base may hand
		/// back again.
		/// </summary>
		private bool verbsAdded = false;
		#endregion Variables declaration
		#region Base class overrides
		public override DesignerVerbCollection Verbs
		{
			get
			{
				DesignerVerbCollection verbs = base.Verbs;

				// The flag is set even when the component is not an UltraListView, so the type
				// test runs only on the first read.
				if (!this.verbsAdded && verbs != null)
				{
					if (this.Component as UltraListView != null)
					{
						verbs.Add(new DesignerVerb(SR.GetString("ListViewDesigner_UltraListViewDesignerVerb"), new EventHandler(ShowDesigner)));
					}


					this.verbsAdded = true;
				}

				return verbs;
			}
		}

		/// <summary>
		/// Runs when the designer verb is chosen and shows the designer form modally for the
		/// current control.
		/// </summary>
		private void ShowDesigner(object sender, EventArgs e)
		{
			UltraListView ultraListView = this.Component as UltraListView;

			UltraListViewDesignerForm ultraListViewDesignerForm = null;

			try
			{


				ultraListViewDesignerForm = new UltraListViewDesignerForm(this, ultraListView);

				// When the host offers IUIService, the dialog is shown through it; without that
				// service the form falls back to its own ShowDialog.
				IUIService ui = this.GetService(typeof(IUIService)) as IUIService;

				if (ui != null)
					ui.ShowDialog(ultraListViewDesignerForm);
				else
					ultraListViewDesignerForm.ShowDialog();
			}
			finally
			{
				// The finally block disposes the form whether the dialog closes normally or
				// throws.
				if (ultraListViewDesignerForm != null)
					ultraListViewDesignerForm.Dispose();

				ultraListViewDesignerForm = null;
			}
		}

		/// <summary>
		/// Lets internal callers switch the protected DesignerChangeNotificationsDisabled setting
		/// on and off.
		/// </summary>
		internal bool InternalDesignerChangeNotificationsDisabled
		{
			get { return this.DesignerChangeNotificationsDisabled; }
			set { this.DesignerChangeNotificationsDisabled = value; }
		}

		internal object InternalGetService(System.Type serviceType)
		{
			return this.GetService(serviceType);
		}

		private DesignerActionListCollection actionLists;

		public override DesignerActionListCollection ActionLists
		{
			get
			{
				// The collection is built on first read and cached, so every later read returns
				// the same instance.
				if (this.actionLists == null)
				{
					this.actionLists = new DesignerActionListCollection();
					// If the control is not an UltraListView, the cast yields null and the list is
					// built with a null product.
					this.actionLists.Add(new UltraListViewDesigner.UltraListViewActionList(this.Control as UltraListView));
				}
				return this.actionLists;
			}
		}

		#endregion // Base class overrides

		public class UltraListViewActionList : UltraActionListBase<UltraListView>
		{
			public UltraListViewActionList(UltraListView product)
				: base(product)
			{
			}

			#region View
			/// <summary>
			/// Each property name here must match the name passed to AddActionPropertyItem in
			/// CreateActionItems, because the action item is bound to it by name.
			/// </summary>
			public UltraListViewStyle View
			{
				get
				{
					return this.GetValueTypeValue<UltraListViewStyle>("View");
				}
				set
				{
					this.SetValue("View", value, true);
				}
			}
			#endregion //View

			#region ItemSettings_AllowEdit
			public DefaultableBoolean ItemSettings_AllowEdit
			{
				get
				{
					return this.GetValueTypeValue<DefaultableBoolean>("ItemSettings_AllowEdit");
				}
				set
				{
					this.SetValue("ItemSettings_AllowEdit", value);
				}
			}
			#endregion //ItemSettings_AllowEdit

			#region ItemSettings_HotTracking
			public bool ItemSettings_HotTracking
			{
				get
				{
					return this.GetValueTypeValue<bool>("ItemSettings_HotTracking");
				}
				set
				{
					this.SetValue("ItemSettings_HotTracking", value);
				}
			}
			#endregion //ItemSettings_HotTracking

			#region ViewSettingsDetails_CheckBoxStyle
			public Infragistics.Win.UltraWinListView.CheckBoxStyle ViewSettingsDetails_CheckBoxStyle
			{
				get
				{
					return this.GetValueTypeValue<Infragistics.Win.UltraWinListView.CheckBoxStyle>("ViewSettingsDetails_CheckBoxStyle");
				}
				set
				{
					this.SetValue("ViewSettingsDetails_CheckBoxStyle", value);
				}
			}
			#endregion //ViewSettingsDetails_CheckBoxStyle

			#region ViewSettingsList_CheckBoxStyle
			public Infragistics.Win.UltraWinListView.CheckBoxStyle ViewSettingsList_CheckBoxStyle
			{
				get
				{
					return this.GetValueTypeValue<Infragistics.Win.UltraWinListView.CheckBoxStyle>("ViewSettingsList_CheckBoxStyle");
				}
				set
				{
					this.SetValue("ViewSettingsList_CheckBoxStyle", value);
				}
			}
			#endregion //ViewSettingsList_CheckBoxStyle

			protected override void CreateActionItems(DesignerActionItemCollection actionItems)
			{
				// Items are listed in a fixed order: View first, then at most one check-box style,
				// then the two item settings.
				this.AddActionPropertyItem(actionItems, "View", SR.GetString("UltraListViewActionList_P_Value_View"), "View");

				// Only Details and List get a check-box item, each from its own settings object.
				// With any other style only three items are listed: View, AllowEdit and
				// HotTracking.
				switch (this.View)
				{
					case UltraListViewStyle.Details:
						this.AddActionPropertyItem(actionItems, "ViewSettingsDetails_CheckBoxStyle", SR.GetString("UltraListViewActionList_P_CheckBoxStyle"), "ViewSettingsDetails", "ViewSettingsDetails_CheckBoxStyle");
						break;
					case UltraListViewStyle.List:
						this.AddActionPropertyItem(actionItems, "ViewSettingsList_CheckBoxStyle", SR.GetString("UltraListViewActionList_P_CheckBoxStyle"), "ViewSettingsList", "ViewSettingsList_CheckBoxStyle");
						break;
				}
				this.AddActionPropertyItem(actionItems, "ItemSettings_AllowEdit", SR.GetString("UltraListViewActionList_P_ItemSettings_AllowEdit"), "ItemSettings", "ItemSettings_AllowEdit");
				this.AddActionPropertyItem(actionItems, "ItemSettings_HotTracking", SR.GetString("UltraListViewActionList_P_ItemSettings_HotTracking"), "ItemSettings", "ItemSettings_HotTracking");


			}
		}
	} 
	#endregion UltraListViewDesigner
}
