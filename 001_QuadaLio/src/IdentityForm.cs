using System;
using System.Windows.Forms;

namespace QuadaLio
{
    /// <summary>
    /// Edits the expansion identity of one C3-VI board (serial number, ECO, PMN, production and
    /// modification dates). Save writes it to the board: DialogResult.Yes on success,
    /// DialogResult.Cancel on failure; the Cancel button closes with DialogResult.No.
    /// </summary>
    public partial class IdentityForm : Form
    {
        #region DEFINITIONS---------------------------------------------
        /// Expansion board type of a C3-VI board.
        private const uint C3_VI_BOARD_TYPE = 20u;
        #endregion

        #region PROPERTIES----------------------------------------------
        private ProductionTest TheProductionTest;
        /// C3-VI board number, 1-based, as chosen in the form's board list.
        private uint m_uiBoard;

        public BOARD_IDENTITY_EXPANSION_DATA IdentitySettings
        {
            set
            {
                SerialNumber.Value = value.SerialNumber;
                EngineeringChangeOrder.Value = value.EngineeringChangeOrder;
                ProductModificationNumber.Value = value.ProductModificationNumber;
                ProductionDate.Value = new DateTime(value.ProductionDate.Year, value.ProductionDate.Month, value.ProductionDate.Day);
                ModificationDate.Value = new DateTime(value.ProductionModDate.Year, value.ProductionModDate.Month, value.ProductionModDate.Day);
            }
        }
        #endregion

        #region FUNCTIONS-----------------------------------------------
        public IdentityForm(ProductionTest ProdTest, uint uiBoard)
        {
            InitializeComponent();
            TheProductionTest = ProdTest;
            m_uiBoard = uiBoard;
            Text = String.Format("C3-VI Board {0} Identity", uiBoard);
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            BOARD_IDENTITY_EXPANSION_DATA Identity = new BOARD_IDENTITY_EXPANSION_DATA();
            Identity.BoardType = C3_VI_BOARD_TYPE;
            Identity.SerialNumber = SerialNumber.Value;
            Identity.EngineeringChangeOrder = EngineeringChangeOrder.Value;
            Identity.ProductModificationNumber = ProductModificationNumber.Value;
            Identity.ProductionDate.Day = (ushort)ProductionDate.Value.Day;
            Identity.ProductionDate.Month = (ushort)ProductionDate.Value.Month;
            Identity.ProductionDate.Year = (ushort)ProductionDate.Value.Year;
            Identity.ProductionModDate.Day = (ushort)ModificationDate.Value.Day;
            Identity.ProductionModDate.Month = (ushort)ModificationDate.Value.Month;
            Identity.ProductionModDate.Year = (ushort)ModificationDate.Value.Year;

            // the caller reads the identity with GetBoardExpansionIdentity(20, board - 1, ...)
            if (TheProductionTest.SaveBoardExpansionIdentity(m_uiBoard - 1, Identity, false))
            {
                DialogResult = DialogResult.Yes;
            }
            else
            {
                MessageBox.Show(this, TheProductionTest.LastParseErrorMessage, "Error saving C3-VI Board Identity", MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.Cancel;
            }
        }
        #endregion
    }
}
