using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Text;
using System.Drawing.Design;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Design;

namespace Infragistics.Win.FormattedLinkLabel.Design
{
    /// <summary>
    /// UITypeEditor for editing formatted text
    /// </summary>
	public class FormattedTextUITypeEditor : System.Drawing.Design.UITypeEditor			
	{		
		/// <summary>
		/// Modal makes the property grid show an ellipsis button that opens the editor form.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			return UITypeEditorEditStyle.Modal;
		}

		/// <summary>
		/// Without a provider or an editor service the value is returned unchanged. A null context
		/// still opens the form, with a null control.
		/// </summary>
		public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value )
		{						
			if ( provider != null )
			{
				System.Windows.Forms.Design.IWindowsFormsEditorService svc = provider.GetService( typeof(System.Windows.Forms.Design.IWindowsFormsEditorService) ) as System.Windows.Forms.Design.IWindowsFormsEditorService;
				if ( svc != null )
				{
					UltraFormattedTextEditorBase control = context == null ? null : context.Instance as UltraFormattedTextEditorBase;

					using ( Infragistics.Win.SupportDialogs.FormattedTextEditor.FormattedTextUIEditorForm fm = new Infragistics.Win.SupportDialogs.FormattedTextEditor.FormattedTextUIEditorForm(control) )
					{						
						// The form starts from the current value, so cancelling returns exactly
						// what came in.
						fm.Value=value;
						if ( svc.ShowDialog( fm ) == DialogResult.OK )
						{
							value = fm.Value;
							// When the edited property is declared as string, the form's result is
							// turned into its string so the setter gets the type it expects.
							if ( context != null && context.PropertyDescriptor !=null && typeof(string) == context.PropertyDescriptor.PropertyType )
							{
								value = value.ToString();
							}
						}
					}
				}				
			}
			return value;
		}

	}


    /// <summary>
    /// Shared base of the link label and text editor designers. The link label differs only where
    /// the code checks for UltraFormattedLinkLabel.
    /// </summary>
    public abstract class UltraFormattedTextEditorDesignerBase : UltraControlDesigner
    {		
		/// <summary>
		/// Built on first request and reused for the designer's lifetime.
		/// </summary>
		private DesignerActionListCollection actionLists;

		/// <summary>
        /// Class constructor.
        /// </summary>
        public UltraFormattedTextEditorDesignerBase()
        {			
		}
        
        /// <summary>
        /// Gets the selection rules that describe the behavior of a control component when it is being moved, sized, or dragged.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// The value returned by this property is based off any combination of the <see cref="SelectionRules"/> enumeration values.
        /// </p>
        /// <p class="body">
        /// When the FormattedLinkLabel's <see cref="FormattedLinkLabel.AutoSize"/> is set to true the designer will 
        /// prevent it from being resized by modifying the value of this property. For the UltraFormattedLinkLabel the designer will only 
        /// provide the ability to move the control in it's designer when AutoSize is true.
        /// </p>
        /// </remarks>
        public override System.Windows.Forms.Design.SelectionRules SelectionRules
        {
            get
            {
                // When the control is not an UltraFormattedTextEditorBase, the base rules are
                // returned unchanged.
                UltraFormattedTextEditorBase editor = this.Control as UltraFormattedTextEditorBase;

                System.Windows.Forms.Design.SelectionRules selectionRules = base.SelectionRules;

                // With AutoSize the height follows the content. For example,
                // Visible|Moveable|AllSizeable becomes Visible|Moveable|LeftSizeable|RightSizeable
                // for the text editor and Visible|Moveable for the link label.
                if (editor != null && editor.AutoSize)
                {
                    // Instead of blocking all sizing just block vertical sizing.
                    selectionRules &= ~(System.Windows.Forms.Design.SelectionRules.TopSizeable | System.Windows.Forms.Design.SelectionRules.BottomSizeable);
                    
                    // The link label also sizes its width to the text, so it can only be moved.
                    if (editor is UltraFormattedLinkLabel)
                        selectionRules &= ~(System.Windows.Forms.Design.SelectionRules.LeftSizeable | System.Windows.Forms.Design.SelectionRules.RightSizeable);
                }

                return selectionRules;
            }
        }
        
		/// <summary>
		/// Invoked when a new component is being instantiated.
		/// </summary>		
        /// <param name="defaultValues">An IDictionary of name value pairs that represent property default values.</param>
        public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
		{
			// The base call runs first so the new control already has its name and defaults before
			// the text is copied from it.
			base.InitializeNewComponent (defaultValues);

			UltraFormattedTextEditorBase editor = this.Control as UltraFormattedTextEditorBase;
			if (editor != null)
			{
                // Only a control with no text gets a default, so text from defaultValues or the
                // base is kept.
                if (editor.Text == null || editor.Text.Length == 0)
				{
                    if (editor.Name != null)
					{
                        // A new control shows its own name, so it is visible on the design
                        // surface.
                        editor.Text = editor.Name;
                        
                        // Value is set through its PropertyDescriptor so the designer is told of
                        // the change. When the control has no Value property this step is skipped.
                        PropertyDescriptorCollection props = System.ComponentModel.TypeDescriptor.GetProperties(editor);
                        PropertyDescriptor prop = props != null ? props.Find("Value", false) : null;
                        if (prop != null)
                            prop.SetValue(editor, editor.Name);
					}
				}
			}
		}

        /// <summary>
        /// Gets the action list collection that is used to fill the SmartTag. 
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// Use this property to add additional UI elements to the SmartTag. We are using DesignerActionLists to enable easy editing
        /// within Visual Studio. <i>Normally</i> all managed controls would show the 'default' SmartTag options provided by the 
        /// framework. Theoretically anyone building their own control could provide these types of options (modify designers, include 
        /// DesignerActionLists), but we wanted to provide a nice behavior that is instantly useful out of the box (which is common with
        /// our controls).
        /// </p>
        /// </remarks>
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // The product is null when the control is not an UltraFormattedTextEditorBase, and
                // the list is still created.
                if (this.actionLists == null)
                {
                    this.actionLists = new DesignerActionListCollection();
                    this.actionLists.Add(new UltraFormattedTextEditorActionList(this.Control as UltraFormattedTextEditorBase));                   
                }
                
                return this.actionLists;
            }
        }

        /// <summary>
        /// Indicates the text base line for the ultra formatted linklabel used for snaplines
        /// </summary>
        protected override DefaultableInteger GetTextBaseLine()
        {
            // Controls without the design-info interface report the default baseline, so no text
            // snapline is offered.
            IFormattedTextEditorDesignInfoBase iEditorControl = this.Control as IFormattedTextEditorDesignInfoBase;
            
            if (null == iEditorControl)
                return DefaultableInteger.Default;

            return iEditorControl.GetTextBaseLine();
        }

		#region UltraFormattedTextEditorActionList
		/// <summary>
		/// The class that defines what UI entry points we provide out of the box for the FormettedLinkLabel.
		/// </summary>
        /// <remarks>
        /// <p class="body">
        /// These smart action lists provide users with a more intuitive means of modifying the properties that relate to a component.
        /// You'll notice that certain properties do not show up in the control's properties window. This is because by choosing
        /// to follow the MS suggested implementation of DefaultValueAttribute they use DefaultValues
        /// to instruct the Designer how to use SerializeProperty.
        /// </p>
        /// </remarks>
		public class UltraFormattedTextEditorActionList : UltraActionListBase<UltraFormattedTextEditorBase>
		{
            public UltraFormattedTextEditorActionList( UltraFormattedTextEditorBase product )
                : base( product )
            {
            }

            /// <summary>
            /// Overridden. Called in the constructor to build the action list items.
            /// </summary>
            /// <param name="actionItems">The DesignerActionItemCollection add items to.</param>
            protected override void CreateActionItems(DesignerActionItemCollection actionItems)
            {
                // Each name must match a public property of this action list, because the smart
                // tag binds to it by name. Items appear in the order they are added.
                this.AddActionPropertyItem(actionItems,
                    "Value", // property name
                    SR.GetString("UltraFormattedLinkLabelActionList_P_Value_DisplayName"),
                    "Value" // category
                    );

                this.AddActionPropertyItem(actionItems,
                    "Appearance_TextHAlign", // property name
                    SR.GetString("UltraFormattedLinkLabelActionList_P_TextHAlign_DisplayName"),
                    "Appearance",
                    "Appearance_TextHAlign" // category
                    );

                this.AddActionPropertyItem(actionItems,
                    "Appearance_TextVAlign", // property name
                    SR.GetString("UltraFormattedLinkLabelActionList_P_TextVAlign_DisplayName"),
                    "Appearance",
                    "Appearance_TextVAlign" // category
                    );
                
                this.AddActionPropertyItem(actionItems,
                    "BorderStyle", // property name
                    SR.GetString("UltraFormattedLinkLabelActionList_P_BorderStyle_DisplayName"),
                    "BorderStyle" // category
                    );

                // AutoSize is offered only for the link label, matching the width check in
                // SelectionRules.
                if (this.Component is UltraFormattedLinkLabel)
                    this.AddActionPropertyItem(actionItems,
                        "AutoSize", // property name
                        SR.GetString("UltraFormattedLinkLabelActionList_P_AutoSize_DisplayName"),
                        "AutoSize" // category
                        );

                this.AddActionPropertyItem(actionItems,
                    "WrapText", // property name
                    SR.GetString("UltraFormattedLinkLabelActionList_P_WrapText_DisplayName"),
                    "WrapText" // category
                    );

                // Add the hidden actions after the other groups
                this.AddActionMethodItem(actionItems,
                    this, // the instance to invoke the method on 
                    "EditButtonsLeft", // The method to invoke.
                    SR.GetString("UltraFormattedLinkLabelActionList_M_EditButtonsLeft_DisplayName"), // the displayed text
                    this.GetCategory("ButtonsLeft"), // the designeractionitemcollection category heading text
                    SR.GetString("UltraFormattedLinkLabelActionList_M_EditButtonsLeft_Description")  // the description text which can show up in tooltip or property grid
                    );

                // Method items are invoked by name, so these strings must match the public method
                // names EditButtonsLeft and EditButtonsRight.
                this.AddActionMethodItem(actionItems,
                    this, // the instance to invoke the method on 
                    "EditButtonsRight", // The method to invoke.
                    SR.GetString("UltraFormattedLinkLabelActionList_M_EditButtonsRight_DisplayName"), // the displayed text
                    this.GetCategory("ButtonsRight"), // the designeractionitemcollection category heading text
                    SR.GetString("UltraFormattedLinkLabelActionList_M_EditButtonsRight_Description")  // the description text which can show up in tooltip or property grid
                    );
            }

            #region Properties
            /// <summary>
            /// Sets the text of the control
            /// </summary>
            [System.ComponentModel.Editor(typeof(FormattedTextUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
			[System.ComponentModel.TypeConverter(typeof(Infragistics.Shared.PrimitiveTypeConverter))]
            public object Value
            {
                // Reads and writes the product's property named "Value". The string must match
                // that property's name on the control.
                get { return base.GetReferenceTypeValue<object>("Value"); }
                set { this.SetValue("Value", value); }
            }

            /// <summary>
            /// Gets/sets the horizontal alignment of the text
            /// </summary>
            public Infragistics.Win.HAlign Appearance_TextHAlign
            {
                // Value-typed properties use GetValueTypeValue, and the reference-typed Value uses
                // GetReferenceTypeValue.
                get { return this.GetValueTypeValue<Infragistics.Win.HAlign>("Appearance_TextHAlign"); }
                set { this.SetValue("Appearance_TextHAlign", value); }
            }

            /// <summary>
            /// Gets/sets the vertical alignment of the text
            /// </summary>
            public Infragistics.Win.VAlign Appearance_TextVAlign
            {
                get { return this.GetValueTypeValue<Infragistics.Win.VAlign>("Appearance_TextVAlign"); }
                set { this.SetValue("Appearance_TextVAlign", value); }
            }

            /// <summary>
            /// Gets/sets the border style used to draw the border of the control
            /// </summary>
            public Infragistics.Win.UIElementBorderStyle BorderStyle
            {
                get { return this.GetValueTypeValue<Infragistics.Win.UIElementBorderStyle>("BorderStyle"); }
                set { this.SetValue("BorderStyle", value); }
            }

            /// <summary>
            /// Sets whether to automatically size the control to fit the text
            /// </summary>
            public bool AutoSize
            {
                get { return this.GetValueTypeValue<bool>("AutoSize"); }
                set { this.SetValue("AutoSize", value, true); }
            }

            /// <summary>
            /// Indicates if the text should wrap on multiple lines if need be or get 
            /// truncated if it doesn't fit in one line
            /// </summary>
            public bool WrapText
            {
                get { return this.GetValueTypeValue<bool>("WrapText"); }
                set { this.SetValue("WrapText", value, true); }
            }
            #endregion //Properties

            #region Methods
            /// <summary>
            /// Method which will open the UIEditor for the ButtonsLeft property of the UltraFormattedLinkLabel
            /// </summary>
            public void EditButtonsLeft()
            {
                // Opens the editor of the control's ButtonsLeft property, found by that name.
                this.ShowUITypeEditor("ButtonsLeft");
            }
            
            /// <summary>
            /// Method which will open the UIEditor for the ButtonsRight property of the UltraFormattedLinkLabel
            /// </summary>
            public void EditButtonsRight()
            {
                // Opens the editor of the control's ButtonsRight property, found by that name.
                this.ShowUITypeEditor("ButtonsRight");
            }
            #endregion //Methods
        }
		#endregion
    }

    /// <summary>
    /// Form designer for the UltraFormattedLinkLabel
    /// </summary>
    public class UltraFormattedLinkLabelDesigner : UltraFormattedTextEditorDesignerBase
    {
    	/// <summary>
        /// Class constructor.
        /// </summary>
        public UltraFormattedLinkLabelDesigner() 
        {
		}     
    }

    /// <summary>
    /// Form designer for the UltraFormattedTextEditor
    /// </summary>
    public class UltraFormattedTextEditorDesigner : UltraFormattedTextEditorDesignerBase
    {
    	/// <summary>
        /// Class constructor.
        /// </summary>
        public UltraFormattedTextEditorDesigner() 
        {
		}     
    }
}
