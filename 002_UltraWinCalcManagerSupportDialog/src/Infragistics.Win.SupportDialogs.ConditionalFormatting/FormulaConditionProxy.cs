/*
 * Wraps a FormulaCondition in the calc engine's formula-provider interface. Formula reads and
 * writes go straight to the condition. The calc manager, participant and reference come from the
 * condition's FormulaProvider.
 */
using System;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.SupportDialogs.ConditionalFormatting
{
    internal class FormulaConditionProxy : IFormulaProviderEx
    {
        #region Private Members

        private FormulaCondition condition;

        #endregion // Private Members

        #region Constructor

        public FormulaConditionProxy(FormulaCondition condition)
        {
            // Rejecting null here means later members can use the condition without checking it.
            if (condition == null)
                throw new ArgumentNullException("condition");

            this.condition = condition;
        }

        #endregion // Constructor

        #region IFormulaProvider Members

        public IUltraCalcManager CalcManager
        {
            get { return condition.FormulaProvider.CalcManager; }
        }

        public string Formula
        {
            get
            {
                return condition.Formula;
            }
            set
            {
                condition.Formula = value;
            }
        }

        public IUltraCalcParticipant Participant
        {
            get { return condition.FormulaProvider.Participant; }
        }

        public IUltraCalcReference Reference
        {
            get { return condition.FormulaProvider.Reference; }
        }

        #endregion

        #region IFormulaProviderEx Members

        public ReferenceNode FormulaDialogReferenceNode
        {
            get 
            {
                // A new ReferenceNode is built on every read, using the condition's
                // ReferenceProvider and a null second argument.
                return new ReferenceNode(condition.ReferenceProvider, null, true);
            }
        }

        public IUltraCalcReference GetReferenceFromContext(object context)
        {
            // Always returns null, whatever context is passed in.
            return null;
        }

        #endregion
    }
}
