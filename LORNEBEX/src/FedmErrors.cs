namespace LORNEBEX
{
    /// <summary>
    /// Result code of the ISO table item accessors.
    /// </summary>
    public static class FedmError
    {
        public const int FEDM_ERROR_NO_ERROR = 0;
    }

    /// <summary>
    /// Result code of the BRM table item accessors.
    /// </summary>
    public static class FedmErrors
    {
        public const int FEDM_OK = 0;
    }

    /// <summary>
    /// Result code of the reader module.
    /// </summary>
    public static class FEDM_ISC_ERRORCODE
    {
        public const int RDR_OK = 0;
    }
}
