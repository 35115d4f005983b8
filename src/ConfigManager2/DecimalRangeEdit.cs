/*
 * Calculator editor that rejects values outside a decimal range during validation: its Validating
 * handler parses the text and cancels on unparsable or out-of-range input, setting an error
 * message for the range cases.
 */
using System.ComponentModel;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;

namespace LORRIVEX.Utils.ConfigManager2
{
	public class DecimalRangeEdit : DevExpress.XtraEditors.CalcEdit
    {
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }

        /// <summary>
        /// The bounds start at the full decimal range, so every parsable value passes until
        /// MinValue or MaxValue is set.
        /// </summary>
        public DecimalRangeEdit()
        {
            
            InitializeComponent();
            MinValue = decimal.MinValue;
            MaxValue = decimal.MaxValue;
            this.Validating += new System.ComponentModel.CancelEventHandler(DecimalRangeValidation);

        }

        /// <summary>
        /// The minimum is checked first, so if MinValue exceeds MaxValue the minimum's message is
        /// the one shown. Example: with Min 0 and Max 10, the text "12" parses, fails the maximum,
        /// sets that message and cancels; the text "abc" cancels with no message set. Parsing uses
        /// the current culture.
        /// </summary>
        void DecimalRangeValidation(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TextEdit textEdit = sender as TextEdit;
            bool isOutOfRange = false;
            if (textEdit != null)
            {
                decimal value;
                bool isValueConverted = decimal.TryParse(textEdit.Text, out value);
                if (isValueConverted)
                {
                    if (value < MinValue)
                    {
                        isOutOfRange = true;
                        textEdit.ErrorText = "The value is smaller than the Minimum Value";
                    }
                             
                    if (value > MaxValue && !isOutOfRange)
                    {
                        isOutOfRange = true;
                        textEdit.ErrorText = "The value is bigger than the Maximum Value";
                    }
                             
                }
                else
                {
                    e.Cancel = true;
                }
            }
            e.Cancel = e.Cancel || isOutOfRange;
            
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        // Required method for Designer support - do not modify 
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
