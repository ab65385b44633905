using System;
using System.Text;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinCalcManager;
using Infragistics.Shared;

namespace Infragistics.Win.SupportDialogs.ConditionalFormatting
{
    /// <summary>
    /// Draw filter that is set on the cell that cotains the edit button for <see cref="ConditionGroupAppearanceRow"/> 
    /// to draw the appropiate text across the entire cell as opposed to just the cells button.
    /// </summary>
    internal class EditButtonDrawFilter : IUIElementDrawFilter
    {
        #region Private Members

        /// <summary>
        /// Resolved once per filter instance, not on each paint.
        /// </summary>
        private readonly string EditConditionGroupText = SR.GetString("ConditionalFormatting_Edit_ConditionGroup");
        private readonly string EditFormulaConditionText = SR.GetString("ConditionalFormatting_Edit_FormulaCondition");
        #endregion // Private Members

        #region IUIElementDrawFilter Members

        /// <summary>
        /// Draws the appropiate text for <see cref="ConditionGroupAppearanceRow"/>.
        /// </summary>
        /// <param name="drawPhase">The draw phase being executed.</param>
        /// <param name="drawParams">Draw parameters for the element.</param>
        /// <returns>True if text is drawn, otherwise false.</returns>
        public bool DrawElement(Infragistics.Win.DrawPhase drawPhase, ref Infragistics.Win.UIElementDrawParams drawParams)
        {
            // Only phase requested by GetPhasesToFilter; drawing here puts the text over the
            // background already painted.
            if (drawPhase == DrawPhase.AfterDrawBackColor)
            {
                string editText = String.Empty;

                // Elements outside a row get no text and fall through to false.
                RowUIElement rowElement = drawParams.Element.GetAncestor(typeof(RowUIElement)) as RowUIElement;

                if (rowElement != null)
                {
                    UltraGridRow row = rowElement.Row;

                    // Determine draw text
                    if (row.ListObject is ConditionGroupAppearanceRow || row.ListObject is ConditionGroupRow)
                    {
                        editText = this.EditConditionGroupText;
                    }
                    else if (row.ListObject is FormulaAppearanceRow || row.ListObject is FormulaRow)
                    {
                        editText = this.EditFormulaConditionText;
                    }

                    // If we determined a text draw it.
                    if (editText != String.Empty)
                    {
                        // Prefer the text element's bounds so the caption lines up with the cell's
                        // text area; with no text element, the whole button rectangle is used.
                        DependentTextUIElement textElement = drawParams.Element.GetDescendant(typeof(DependentTextUIElement)) as DependentTextUIElement;

                        if (textElement != null)
                        {
                            drawParams.DrawString(textElement.Rect, editText, false, false);
                        }
                        else
                        {
                            drawParams.DrawString(drawParams.Element.Rect, editText, false, false);
                        }

                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the draw phases to filter.
        /// </summary>
        /// <param name="drawParams">Draw parameters for the element.</param>
        /// <returns>The phases to filter.</returns>
        public Infragistics.Win.DrawPhase GetPhasesToFilter(ref Infragistics.Win.UIElementDrawParams drawParams)
        {
            // Only cell buttons are filtered; every other element draws unchanged.
            if (drawParams.Element is CellButtonUIElement)
                return DrawPhase.AfterDrawBackColor;

            return DrawPhase.None;
        }

        #endregion
    }
}
