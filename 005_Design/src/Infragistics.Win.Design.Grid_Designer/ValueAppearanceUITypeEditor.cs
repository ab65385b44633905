using System;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.SupportDialogs.ConditionalFormatting;

namespace Infragistics.Win.Design.Grid_Designer
{
	/// <summary>
	/// <see cref="UITypeEditor"/> used to edit the conditional value appearance of an <see cref="UltraGridColumn"/>.
	/// </summary>
	public class ValueAppearanceUITypeEditor : UITypeEditor
	{
		#region Base Class Overriden Methods

		/// <summary>
		/// Gets the editor style used by the <see cref="ValueAppearanceUITypeEditor"/>
		/// </summary>
		/// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
		/// <returns>Returns the <see cref="UITypeEditorEditStyle"/>.</returns>
		public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		/// <summary>
		/// Edits the specified object's value using the editor style indicated by GetEditStyle.
		/// </summary>
		/// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
		/// <param name="provider">An <see cref="IServiceProvider"/> that this editor can use to obtain services.</param>
		/// <param name="value">The object to edit.</param>
		/// <returns>The new value of the object. If the value of the object has not changed, this should return the same object it was passed.</returns>
		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// With no provider, no editor service, or no grid column in the context, the value
			// passed in is returned unchanged.
			if (null != provider)
			{
				IWindowsFormsEditorService objEditorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

				if (null != objEditorService)
				{	
					// Editing is only possible from a property of an UltraGridColumn. Any other
					// owner leaves the value as it is.
					UltraGridColumn objColumn = 
						null != context ? context.Instance as UltraGridColumn : null;

					if (null != objColumn)
					{
						ConditionValueAppearanceForm objForm = new ConditionValueAppearanceForm(objColumn);

						// Any result other than OK keeps the original value.
						if (objEditorService.ShowDialog(objForm) == System.Windows.Forms.DialogResult.OK)
						{
							value = objForm.ConditionValueAppearance;
						}

						// Disposed only after ConditionValueAppearance has been read from the
						// form.
						objForm.Dispose();
					}
				}
			}

			return value;
		}

		#endregion	// Base Class Overriden Methods
	}
}
