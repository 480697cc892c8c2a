using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using EDokument.Tools;
using EDokument.Tools.UI.Common;
using System.Drawing;
using EDokument.Properties;
using System.ComponentModel;
using System.Diagnostics;


namespace EDokument.UI
{
    /// <summary>
    /// 
    /// Trieda poskytujúca základné funkcie pre prácu s používateľským interfacom.
    /// 
    /// </summary>
    static class UIHelper
    {
        /// <summary>
        /// 
        /// Base version of the chnnel.
        /// 
        /// </summary>
        public static string PnModuleVersion = string.Format("{0}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);

        /// <summary>
        /// 
        /// Current Windows Forms Scaling factor.
        /// 
        /// </summary>
        public static int FormScalingFactor = 100;

        /// <summary>
        /// Compared with the product name resources in GetDefaultIcon to pick the window icon.
        /// </summary>
        public static string HostProduct = "";

        /// <summary>
        /// Produkt hostitele (Resources.PRODUCT_NAME_FOR_*), nastavuje Starter.ProductName.
        /// </summary>
        public static string ProductName = "";

        /// <summary>
        /// Role uživatele (Resources.USER_*), nastavuje Starter.ProductName.
        /// </summary>
        public static string User = "";

        public static string IdDatabase = "";

        public static string IdAmbulance = "";

        /// <summary>
        /// Kontrola, že hostitel nastavil produkt a uživatele (Starter.ProductName) před prací s daty.
        /// </summary>
        public static void DataCheck()
        {
            if (string.IsNullOrEmpty(ProductName) || string.IsNullOrEmpty(User))
            {
                throw new ApplicationException("Není nastaven produkt a uživatel (ProductName).");
            }
        }


        /// <summary>
        /// 
        /// Aplikuje vizuálne detaily podľa verzie operačného systému.
        /// 
        /// </summary>
        public static void ApplyVisualSettings()
        {
            Application.EnableVisualStyles();
        }

        private static IUserPreferencesPersistor userPreferencesPersistor = null;

        /// <summary>
        /// Created on first call. If construction throws, the error is logged, null is returned and
        /// the next call tries again, so callers must handle null.
        /// </summary>
        public static IUserPreferencesPersistor GetUserPreferencesPersistor()
        {
            if (userPreferencesPersistor == null)
            {
                try
                {
                    userPreferencesPersistor = new UserPreferences("UserPreferencesEDokument.xml");
                }
                catch (Exception e)
                {
                    TraceHelper.WriteLine(null, "x", "stat UIhelper.UserPreferencesPersistor()", e);
                }
            }
            return userPreferencesPersistor;
        }

        /// <summary>
        /// Deletes the stored file and drops the cached instance, so the next
        /// GetUserPreferencesPersistor builds a new one with no entries. If anything throws, it is
        /// only logged and the cached instance stays.
        /// </summary>
        public static void DeleteUserPreferences()
        {
            try
            {
                if (userPreferencesPersistor == null)
                {
                    userPreferencesPersistor = new UserPreferences("UserPreferencesEDokument.xml");
                }
                userPreferencesPersistor.DeleteAll();
                userPreferencesPersistor = null;
            }
            catch (Exception e)
            {
                TraceHelper.WriteLine(null, "x", "stat UIhelper.DeleteUserPreferences", e);
            }
        }



        /// <summary>
        /// 
        /// Vráti okno (IWin32Window) zadané identifikátorom alebo null, ak nemá okno zadané handle.
        /// 
        /// </summary>
        /// <param name="handle">
        /// The handle.
        /// </param>
        /// <returns>
        /// The <see cref="IWin32Window"/>.
        /// </returns>
        public static IWin32Window WindowFromHandle(IntPtr handle)
        {
            // Control.FromHandle finds WinForms controls, NativeWindow.FromHandle finds handles
            // wrapped by a NativeWindow. A zero or unknown handle gives null.
            IWin32Window owner = null;
            if (handle != IntPtr.Zero)
            {
                owner = Control.FromHandle(handle);
                if (owner == null)
                {
                    owner = NativeWindow.FromHandle(handle);
                }
            }
            return owner;
        }
    }
}
