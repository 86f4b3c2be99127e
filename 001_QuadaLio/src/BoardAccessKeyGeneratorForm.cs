using System;
using System.Windows.Forms;

namespace QuadaLio
{
    /// <summary>
    /// Toolbar "Access Key" window. This tool holds no key scheme and generates no board access
    /// key; the window only says so.
    /// </summary>
    public partial class BoardAccessKeyGeneratorForm : Form
    {
        #region FUNCTIONS-----------------------------------------------
        public BoardAccessKeyGeneratorForm(ProductionTestForm Parent, ref ConfigurationSettings ConfigSettings)
        {
            InitializeComponent();
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion
    }
}
