/*
 * Builds the About dialog's captions from the executing assembly: the product name from its
 * AssemblyProductAttribute, or "QuadaLio" when that attribute is absent or empty, and the version
 * from its assembly name.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace QuadaLio
{
    /// <summary>
    /// Help > About: shows the program's name and version.
    /// </summary>
    public partial class AboutBox : Form
    {
        #region FUNCTIONS-----------------------------------------------
        public AboutBox()
        {
            InitializeComponent();

            Assembly ThisAssembly = Assembly.GetExecutingAssembly();
            string strProduct = "QuadaLio";
            object[] Attributes = ThisAssembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
            // Both checks are needed: with no attribute, Attributes[0] would throw, and an empty
            // Product would leave a blank title.
            if (Attributes.Length > 0 && ((AssemblyProductAttribute)Attributes[0]).Product.Length > 0)
            {
                strProduct = ((AssemblyProductAttribute)Attributes[0]).Product;
            }
            Text = String.Format("About {0}", strProduct);
            ProductNameLabel.Text = strProduct;
            VersionLabel.Text = String.Format("Version {0}", ThisAssembly.GetName().Version);
        }
        #endregion
    }
}
