/*
 * Hands out the form's single ProductionTest under interface types, so callers reach calibration,
 * board identity, board test and flash operations without the concrete class; five getters return
 * that object itself and two return one of its members. Each getter reads TheProductionTest at the
 * moment it is called.
 */
using System.Security.Cryptography;
using System.Windows.Forms;


namespace QuadaLio
{
    public partial class ProductionTestForm 
    {
        #region Members
        private string strTestFileFolder;
        private uint uiTestSerialNumber;
        #endregion // Members

        #region Interfaces

        public ICalibration CalibrationInterface
        {
            get
            {
                return TheProductionTest;
            }
        }

        public IDigitalCalibration DigitalCalInterface
        {
            get
            {
                return TheProductionTest;
            }
        }

        public IVoltageSource VoltageSourceInterface
        {
            get
            {
                // Unlike the direct returns, this getter and PhoenixDevice dereference
                // TheProductionTest, so calling them before the constructor assigns it throws
                // NullReferenceException.
                return TheProductionTest.VoltageSourceInterface;
            }
        }

        public IBoardIdentity BoardIdentityInterface
        {
            get
            {
                return TheProductionTest;
            }
        }

        public IBoardTest BoardTestInterface
        {
            get
            {
                return TheProductionTest;
            }
        }

        public IDeviceInterface PhoenixDevice
        {
            get
            {
                return TheProductionTest.TheConnectedDevice;
            }
        }

        public IFlashFile FlashFileInterface
        {
            get
            {
                return TheProductionTest;
            }
        }

        #endregion // Interfaces
    }
}
