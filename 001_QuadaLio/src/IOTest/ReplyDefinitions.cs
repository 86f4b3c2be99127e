namespace QuadaLio.IOTest
{
    /// <summary>
    /// Command type of the I/O test actions; the same code as UDP_PRODTEST_TEST_ACTION.
    /// </summary>
    public enum ePTCMD_TYPE
    {
        PTCMD_RWAction = 0x54,
    }

    /// <summary>
    /// Offsets into a raw board reply.
    /// </summary>
    public enum eRT_REPLY_OFFSETS
    {
        RT_REPLY_MT_INDEX = 0,
    }
}
