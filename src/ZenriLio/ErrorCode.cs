/*
 * Numbers every outcome the license manager reports, from OK through command, connection,
 * per-operation and service failures. The numbers travel as the integer in ERROR:n<EOF> replies
 * and ErrorCodeParser casts them straight back, so an existing value must keep its number. Values
 * run without gaps from 0 to 90.
 */
namespace ZenriLio
{
    public enum ErrorCode
    {
        /// <summary>
        /// Zero is also what ErrorCodeParser.FromString returns for "OK" and for any text that is
        /// not in the ERROR:n layout, so such text decodes as OK.
        /// </summary>
        OK = 0,
        // Common errors
        MissingEOF = 1, 
        InvalidCommandInRestrictedMode = 2,
        FirstCommandIsNotSL = 3,
        SLIsNotFirstCommand = 4,
        UnknownCommand = 5,
        InvalidLicense = 6,
        Corrupted = 7,
        InvalidProductOrVersion = 8,
        InvalidPageCount = 9,
        // Command specific error
        DownloadingLicenseFailed = 10,
        RemovingLicenseFailed = 11, 
        ActivatingLicenseFailed = 12,
        DeactivatingLicenseFailed = 13,
        ImportingLicenseFailed = 14,
        SettingLicenseFailed = 15,
        InvalidCommunicationVersion = 16,
        UnknownError = 17,
        // Common connection error
        DNSError = 18,
        /// <summary>
        /// Values 18 to 35 are the targets of WebErrorConverter's WebExceptionStatus table;
        /// DownloadingLicenseFailed (10) is used there for unlisted statuses and for UnknownError
        /// and RequestProhibitedByProxy.
        /// </summary>
        ConnectionError = 19,
        ReceiveFailure = 20,
        SendFailure = 21,
        PipelineFailure = 22,
        RequestCancelled = 23,
        ProtocolError = 24,
        ConnectionClosedTooEarly = 25,
        CertificateError = 26,
        SSLStartError = 27,
        HTTPError = 28,
        ConnectionTimeOut = 29,
        KeepAliveFailure = 30,
        PendingRequest = 31,
        ProxyDNSError = 32,
        TooLongMessageError = 33,
        CacheEntryNotFoundError = 34,
        CachePolicyError = 35,
        // Downloading
        InvalidSerial = 36,
        CouldntReadLicenseFile = 37,
        BlackListCorruption = 38,
        SerialBlackened = 39,
        DownloadThrows = 40,
        SerialNotDownloaded = 41,
        CouldntRemoveLicense = 42,
        CouldntDeleteLicenseFile = 43,
        LicenseFileInvalidExtension = 44,
        NotAllLicensesReadable = 45,
        // Activation
        AlreadyActivated = 46,
        ActivatingThrows = 47,
        ActivationInvalidServerResponse = 48,
        ActivatedLicenseFileCorrupt = 49,
        ActivatedLicenseFileInvalidSignature = 50,
        ActivatedLicenseFileInvalidFingerprint = 51,
        ActivatedLicenseFileCouldntSave = 52,
        // Deactivation
        NotYetActivated = 53,
        LicenseFileNotReadable = 54,
        NotDeactivable = 55,
        ServerCouldntDeactivate = 56,
        ServerDidntDeactivate = 57,
        // Importing
        CouldntLoadLicense = 58,
        ImportedLicenseFileCorrupt = 59,
        ImportedLicenseInvalidSignature = 60,
        ImportedLicenseEmpty = 61,
        ImportedLicenseAlreadyInStore = 62,
        ImportedLicenseNotCorrectlyActivated = 63,
        ImportedLicenseFileAlreadyInStore = 64,
        ImportedLicenseFileCouldntSave = 65,
        ImportedLicenseCouldntAddToStore = 66,
        // Test connection
        CouldntReadProxySettings = 67,
        CouldntSaveProxySettings = 68,
        CouldntSetProxySettings = 69,
        InvalidKey = 70,
        TestConnectionFailed = 71,
        TestConnectionThrows = 72,
        // Service model exceptions
        UnknownServiceModelError = 73,
        /// <summary>
        /// Values 74 to 84 are chosen by WebErrorConverter from the exception type;
        /// UnknownServiceModelError (73) is its result when no registered type matches.
        /// </summary>
        ServiceActionNotSupported = 74,
        CommunicationObjectAborted = 75,
        CommunicationObjectFaulted = 76,
        EndPointNotFound = 77,
        SoapFaultError = 78,
        ServiceProtocolError = 79,
        MessageHeaderError = 80,
        MessageSecurityError = 81,
        SecurityAccessDenied = 82,
        ServerTooBusy = 83,
        CannotActivateService = 84,
        //Notifications
        InitializationFailed = 85,
        PortAlreadyInUse = 86,
        // Moving licences
        NoError = 87,
        RequestReactivationPackage = 88,
        ErrorPackageType = 89,
        /// <summary>
        /// The last value; a new code placed after it with the next number, 91, leaves every
        /// existing number unchanged.
        /// </summary>
        ErrorCorruptLicensePackage = 90,
    }
}
