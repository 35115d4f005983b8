/*
 * Adds inclusive minimum and maximum checks to DevExpress decimal and time editors. Each class
 * keeps two bounds that start at the extremes of their type, so nothing is rejected until they are
 * narrowed. The parameterless constructor subscribes the range handler to Validating, and the
 * bounded constructor chains to it, so the handler is attached exactly once. On validation the
 * handler parses the editor text, then cancels and sets ErrorText when the text does not parse or
 * falls outside the bounds.
 */
using System;

namespace LORRIVEX.Utils.ConfigManager2 {
    /// <summary>
    /// This repository item validates decimal input; the handler acts only when the sender is a
    /// TextEdit and otherwise returns without cancelling.
    /// </summary>
    public class RepositoryItemDecimalRange : DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit {
        #region properties

        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }

        #endregion properties

        #region constructors

        public RepositoryItemDecimalRange() {
            this.MinValue = Decimal.MinValue;
            this.MaxValue = Decimal.MaxValue;
            this.Validating += DecimalRangeValidation;
        }

        /// <summary>
        /// Chaining to this() attaches the handler first, and then the given bounds replace the
        /// defaults.
        /// </summary>
        public RepositoryItemDecimalRange(decimal minValue, decimal maxValue) : this() {
            this.MinValue = minValue;
            this.MaxValue = maxValue;
        }

        #endregion constructors

        #region methods

        /// <summary>
        /// The bounds are inclusive. For example, with MinValue 0 and MaxValue 10, the text "10"
        /// passes, "10.5" is cancelled with the maximum message, and "abc" gets the invalid-decimal
        /// message. decimal.TryParse uses the current culture's number format.
        /// </summary>
        private void DecimalRangeValidation(object sender, System.ComponentModel.CancelEventArgs e) {
            DevExpress.XtraEditors.TextEdit editCntrl = sender as DevExpress.XtraEditors.TextEdit;
            if (editCntrl == null) return;
            decimal value;
            if (decimal.TryParse(editCntrl.Text, out value)) {
                if (value < this.MinValue) {
                    e.Cancel = true;
                    editCntrl.ErrorText = "The value is smaller than the Minimum Value";
                }
                // Checking !e.Cancel keeps the minimum message when that check has already failed,
                // so at most one bound message is set.
                if (value > this.MaxValue && !e.Cancel) {
                    e.Cancel = true;
                    editCntrl.ErrorText = "The value is bigger than the Maximum Value";
                }
            }
            else {
                e.Cancel = true;
                editCntrl.ErrorText = "The value is not a valid decimal";
            }
        }

        #endregion methods
    }

    /// <summary>
    /// This is the TimeSpan counterpart of the decimal item, defaulting to TimeSpan.MinValue and
    /// MaxValue.
    /// </summary>
    public class RepositoryItemTimeRange : DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit {
        #region properties

        public TimeSpan MinValue { get; set; }
        public TimeSpan MaxValue { get; set; }
		
        #endregion properties

        #region constructors

        public RepositoryItemTimeRange() {
            this.MinValue = TimeSpan.MinValue;
            this.MaxValue = TimeSpan.MaxValue;
            this.Validating += TimeRangeValidation;
        }

        public RepositoryItemTimeRange(TimeSpan minValue, TimeSpan maxValue) : this() {
            this.MinValue = minValue;
            this.MaxValue = maxValue;
        }

        #endregion constructors

        #region methods

        /// <summary>
        /// With bounds 08:00 and 17:00, the text "18:00" parses to 18 hours and is rejected as too
        /// big. Text TimeSpan.TryParse cannot read gets the not-a-TimeSpan message.
        /// </summary>
        private void TimeRangeValidation(object sender, System.ComponentModel.CancelEventArgs e) {
            DevExpress.XtraEditors.TextEdit editCntrl = sender as DevExpress.XtraEditors.TextEdit;
            if (editCntrl == null) return;
            TimeSpan value;
            if (TimeSpan.TryParse(editCntrl.Text, out value)) {
                if (value < this.MinValue) {
                    e.Cancel = true;
                    editCntrl.ErrorText = "The selected time is smaller than the Minimum Value";
                }
                if (value > this.MaxValue && !e.Cancel) {
                    e.Cancel = true;
                    editCntrl.ErrorText = "The selected time is bigger than the Maximum Value";
                }
            }
            else {
                e.Cancel = true;
                editCntrl.ErrorText = "The value is not a TimeSpan";
            }
        }
        #endregion methods
    }

    /// <summary>
    /// Unlike the repository items, this is the time editor control itself, so it handles its own
    /// Validating event with the same range logic.
    /// </summary>
    public class TimeRangeEdit : DevExpress.XtraEditors.TimeEdit {
        #region properties

        public TimeSpan MinValue { get; set; }
        public TimeSpan MaxValue { get; set; }

        #endregion properties

        #region constructors

        public TimeRangeEdit() {
            this.MinValue = TimeSpan.MinValue;
            this.MaxValue = TimeSpan.MaxValue;
            this.Validating += TimeRangeValidation;
        }

        public TimeRangeEdit(TimeSpan minValue, TimeSpan maxValue) : this() {
            this.MinValue = minValue;
            this.MaxValue = maxValue;
        }

        #endregion constructors

        #region methods

        private void TimeRangeValidation(object sender, System.ComponentModel.CancelEventArgs e) {
            DevExpress.XtraEditors.TextEdit editCntrl = sender as DevExpress.XtraEditors.TextEdit;
            if (editCntrl == null) return;
            TimeSpan value;
            if (TimeSpan.TryParse(editCntrl.Text, out value)) {
                if (value < this.MinValue) {
                    e.Cancel = true;
                    editCntrl.ErrorText = "The selected time is smaller than the Minimum Value";
                }
                if (value > this.MaxValue && !e.Cancel) {
                    e.Cancel = true;
                    editCntrl.ErrorText = "The selected time is bigger than the Maximum Value";
                }
            }
            else {
                e.Cancel = true;
                editCntrl.ErrorText = "The value is not a TimeSpan";
            }
        }
        #endregion methods
    }
}
