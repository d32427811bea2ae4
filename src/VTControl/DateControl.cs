/*
 * Bundles a date editor with a caption label and a second label in one user control; Caption and
 * EditValue pass straight through to the caption label and the editor, so callers can read and set
 * the date without reaching into the child controls.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace VTControl
{
    public static class VTModule
    {
        public enum DTextCase { Normal }
    }
}

namespace VTControl.Controls
{
    /// <summary>A captioned date editor.</summary>
    public class DateControl : UserControl
    {
        public LabelControl DLable = new LabelControl();
        public LabelControl DExtraLable = new LabelControl();
        public DateEdit DControl = new DateEdit();
        public LabelControl lblCaption;
        public LabelControl lblExtraCap;
        public object Column;
        public object f;
        public object Grid;
        public object LayoutItem;
        public object ListQuery;
        public string ListItems;
        public Font FontLable;
        public bool IsCompulsory;
        public VTModule.DTextCase TextCase;

        public DateControl()
        {
            Controls.Add(DControl);
            Controls.Add(DExtraLable);
            Controls.Add(DLable);
        }

        public string Caption
        {
            get { return DLable.Text; }
            set { DLable.Text = value; }
        }

        public object EditValue
        {
            // The value is handed to the DateEdit as it is, so that editor's own setter decides
            // what it accepts.
            get { return DControl.EditValue; }
            set { DControl.EditValue = value; }
        }
    }
}
