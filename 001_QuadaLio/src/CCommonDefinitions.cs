using System.Linq;


//
// --------------  COMMON ITEMS --------------------
//
namespace QuadaLio
{
    /// <summary>
    /// Selects which voltage source instrument model the tool drives.
    /// </summary>
    public enum eVOLTAGE_SOURCE_MODEL
    {
        HP3245A,
        FLUKE5440BAF,
        ADR6161,
    }

    /// <summary>
    /// The type of connections available for us to connect with
    /// </summary>
    public enum eConnectionType
    {
        /// <summary>
        /// Zero means no board is connected; SetupAnalogInputs checks for the Falcon value to pick
        /// the switch-bit mapping.
        /// </summary>
        CONNECTED_NONE = 0,
        CONNECTED_PHOENIX_AM = 1,
        CONNECTED_FALCON = 2,
        CONNECTED_AM2 = 3,
    }

    /// <summary>
    /// This is a struct for moving progress around from an inner call target in calibration
    /// and  the generic outer wrapper thread.
    /// </summary>
    public struct PRODUCTION_TEST_PROG_STAT
    {
        public string strProgress;
        public string strStatus;
        public string strDiagnostic;
        public string strVerification;
        public string strLinearization;
        public ProductionTestControlsLib.e_OUTPUT_HIGHLIGHT_LEVEL Level;
        public object OptArgs;
    }



}
