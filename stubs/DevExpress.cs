// Stand-in for the DevExpress XtraEditors types that EBRCFormView and the date control set:
// plain Windows Forms controls with the few properties those forms assign.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.Utils
{
    public enum FormatType { DateTime, Custom }

    public class FormatInfo
    {
        public string FormatString { get; set; }
        public FormatType FormatType { get; set; }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
    }

    public class AppearanceObject
    {
        public Font Font { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color ForeColor { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None }

    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Combo }

    public class EditorButton
    {
        public EditorButton() { }
        /// <summary>
        /// The kind is dropped here; in DevExpress the button takes it as its Kind, which picks the
        /// button's predefined look.
        /// </summary>
        public EditorButton(ButtonPredefines kind) { }
    }

    public class EditorButtonCollection : List<EditorButton> { }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemButtonEdit : ISupportInitialize
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public virtual void BeginInit() { }
        public virtual void EndInit() { }
    }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        internal DateEdit owner;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public MaskProperties Mask { get; } = new MaskProperties();
        public RepositoryItemButtonEdit VistaTimeProperties { get; } = new RepositoryItemButtonEdit();

        // The editor shows its date in the display format once the properties are set.
        public override void EndInit()
        {
            owner.CustomFormat = DisplayFormat.FormatString;
        }
    }
}

namespace DevExpress.XtraEditors
{
    using DevExpress.XtraEditors.Repository;

    public class SimpleButton : Button { }

    public class LabelControl : Label
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    /// <summary>A date picker whose EditValue is its date.</summary>
    public class DateEdit : DateTimePicker
    {
        public DateEdit()
        {
            Format = DateTimePickerFormat.Custom;
            Properties = new RepositoryItemDateEdit { owner = this };
        }

        public RepositoryItemDateEdit Properties { get; }

        public object EditValue
        {
            get { return Value; }
            // Setting null throws here, since it cannot be unboxed to a DateTime, and reading
            // never gives null; the DevExpress DateEdit accepts null as an empty date.
            set { Value = (System.DateTime)value; }
        }
    }
}
