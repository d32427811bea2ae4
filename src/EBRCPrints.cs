using System.Windows.Forms;

namespace DalleZo
{
    /// <summary>Follows EBRCFormView's prints: told after each one whether it was saved.</summary>
    public class EBRCPrints
    {
        public void moveNext(bool printed)
        {
            if (!printed)
                MessageBox.Show("Print failed");
        }
    }
}
