using System;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace DalleZo
{
    static class Program
    {
        /// <summary>Opens the form that the first argument names (EBRCForm when none).</summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Dates are day first, as the portal and the forms write them.
            Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("en-IN");
            Application.Run(createForm(args.Length > 0 ? args[0] : "EBRCForm"));
        }

        public static Form createForm(string name)
        {
            Form frm = (Form)Activator.CreateInstance(Type.GetType("DalleZo." + name, true));
            if (frm is EBRCFormView view)
                view.cnn = SQLCon.GetNewConnection(SqlClientFactory.Instance);
            return frm;
        }
    }
}
