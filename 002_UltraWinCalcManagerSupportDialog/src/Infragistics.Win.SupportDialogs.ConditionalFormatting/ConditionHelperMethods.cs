/*
 * Builds the operator picker for conditional formatting: a value list holding one item for each
 * ConditionOperator enum value, shown as localized text plus an icon when the assembly has one. It
 * also exposes two fixed colours.
 */
using System;
using System.Text;
using System.IO;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.SupportDialogs.ConditionalFormatting
{
    /// <summary>
    /// Miscellaneous Methods for the <see cref="ConditionalFormatting"/> namespace.
    /// </summary>
    internal class ConditionHelperMethods
    {
        #region Const Fields
        /// <summary>
        /// Joined with the operator name to form the string resource key, e.g. EqualTo becomes
        /// "ConditionalFormatting_Operator_EqualTo".
        /// </summary>
        private const string LocalizedPrefix = "ConditionalFormatting_Operator_";
        /// <summary>
        /// The operator name fills {0}, e.g. "Images.FilterOp_EqualTo.png".
        /// </summary>
        private const string ImageFormatString = "Images.FilterOp_{0}.png";
        #endregion // Const Fields

        #region Static Colors
        internal static Color GreenSquare = Color.FromArgb(0, 255, 128);
        internal static Color BlueSquare = Color.FromArgb(0, 128, 255);
        #endregion // Static Colors

        #region Static Methods
        /// <summary>
        /// Returns a <see cref="ValueList"/> with the possible <see cref="ConditionOperator"/>'s and appropiate icons.
        /// </summary>
        /// <returns>A <see cref="ValueList"/> with the possible <see cref="ConditionOperator"/>'s.</returns>
        public static ValueList GetOperatorsValueList()
        {
            // Its namespace is the scope used when looking up the embedded images below.
            Type type = typeof(ConditionHelperMethods);

            ValueList retVal = new ValueList();
            retVal.SortStyle = ValueListSortStyle.Ascending;
            retVal.DisplayStyle = ValueListDisplayStyle.DisplayTextAndPicture;

            // Enum.GetValues returns every declared operator, so a new enum member shows up here
            // without other changes.
            ConditionOperator[] ops = (ConditionOperator[])Enum.GetValues(typeof(ConditionOperator));

            foreach (ConditionOperator op in ops)
            {
                string opString = op.ToString();

                string locString = SR.GetString(LocalizedPrefix + opString);

                // The operator itself is the item's data value, and the localized string is what
                // the user sees.
                ValueListItem vli = retVal.ValueListItems.Add(op, locString);

                string imageResource = String.Format(ImageFormatString, opString);

                // This overload puts the type's namespace in front of the name, so the full
                // resource is
                // "Infragistics.Win.SupportDialogs.ConditionalFormatting.Images.FilterOp_EqualTo.png".
                Stream str = type.Module.Assembly.GetManifestResourceStream(type, imageResource);

                // If there is no matching image the stream is null, and the item is still listed
                // but has text only.
                if (str != null)
                    vli.Appearance.Image = Image.FromStream(str);
            }

            return retVal;
        }
        #endregion // Static Methods
    }
}
