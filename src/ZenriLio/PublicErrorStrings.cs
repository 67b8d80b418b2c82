/*
 * Holds the user-facing message texts for each licensing operation and for service and connection
 * faults, grouped by operation. Most take string.Format arguments for a serial, file name or path.
 * Each operation has a Prefix constant that its UnknownError format receives as {0}. Several
 * constants share identical text, so distinct error codes can surface as the same message. The
 * last three constants are complete replies that already end in <EOF>, unlike the numbered
 * ERROR:n<EOF> replies built by ErrorCodeExtension.
 */
using System.Linq;

namespace ZenriLio
{
    public class PublicErrorStrings
    {
        public const string InvalidSerial = "Invalid serial '{0}'.";
        public const string CouldntReadLicenseFile = "License file '{0}' couldn't be read.";
        public const string SerialIsAlreadyActivated = "Serial '{0}' is already activated.";
        /// <summary>
        /// ExceptionWhileActivatingWithServer and ServerActivationReturnedNothing have the same
        /// text, so the message alone does not tell the two cases apart; only the error code does.
        /// </summary>
        public const string ExceptionWhileActivatingWithServer = "The server couldn't activate license '{0}'.";
        public const string ServerActivationReturnedNothing = "The server couldn't activate license '{0}'.";
        public const string ActivatedLicenseFileCorrupt = "Activated license file is corrupt.";
        public const string ActivatedLicenseInvalidSignature = "Activated license file is corrupt.";
        /// <summary>
        /// The corrupt, bad-signature and bad-fingerprint cases (codes 49, 50 and 51) all show this
        /// one sentence.
        /// </summary>
        public const string ActivatedLicenseInvalidHWFP = "Activated license file is corrupt.";
        public const string ActivatedLicenseCouldntSave = "The activated license file couldn't be saved to the path '{0}'.";
        public const string ActivateLicensePrefix = "Activate License: ";
        /// <summary>
        /// The prefix constants end with a space and this format puts none after {0}, so the prefix
        /// supplies the separator: formatting with ActivateLicensePrefix and serial A gives
        /// "Activate License: Unknown error. Couldn't activate license 'A'."
        /// </summary>
        public const string ActivateLicenseUnknownError = "{0}Unknown error. Couldn't activate license '{1}'.";

        public const string LicenseNotYetActivated = "Serial '{0}' is not yet activated.";
        /// <summary>
        /// One message covers both a file that is empty and one that cannot be accessed.
        /// </summary>
        public const string LicenseIsEmpty = "License file '{0}' is empty or not accessible.";
        public const string DontCallLicenseNotDeactivable = "License '{0}' is not a deactivable license.";
        public const string CantDeactiveByServer = "Server didn't deactivate the license '{0}'.";
        public const string ServerDidntDeactivateLicense = "Server didn't deactivate the license '{0}'.";
        public const string DeactivateLicensePrefix = "Deativate License: ";
        public const string DeactivateLicenseUnknownError = "{0}Unknown error. Couldn't deactivate license '{1}'.";

        public const string CouldntLoadLicense = "Couldn't load license.";
        public const string LicenseCorrupted = "License file is corrupted.";
        public const string ImportedLicenseInvalidSignature = "License signature is invalid or license file is corrupted.";
        public const string ImportedLicenseEmpty = "License Key in the license file is invalid.";
        public const string ImportedLicenseAlreadyInStore = "License is already in the store.";
        public const string ImportedLicenseNotCorrectlyActivated = "The license file is not activated correctly.";
        public const string ImportedLicenseFileAlreadyInPlace = "Couldn't save license file. There is a file already exists with the name '{0}'."; 
        public const string ImportedLicenseCouldntSave = "License file couldn't be saved to the store. Probably access right is missing.";
        public const string ImportedLicenseCouldntAddToStore = "License couldn't be added to the store.";
        public const string ImportLicensePrefix = "Import License: ";
        /// <summary>
        /// Takes only the prefix, since no serial is named: with ImportLicensePrefix it gives
        /// "Import License: Unknown error."
        /// </summary>
        public const string ImportLicenseUnknownError = "{0}Unknown error.";

        /// <summary>
        /// Unlike the prefix formats, this one has a space after {0}, so {0} should be a whole
        /// sentence without a trailing space: "Connection error." and A give "Connection error.
        /// Couldn't download license 'A'."
        /// </summary>
        public const string WebExceptionWhileDownloading = "{0} Couldn't download license '{1}'.";
        public const string ServiceModelExceptionWhileDownloading="{0} Couldn't download license '{1}'.";
        public const string ExceptionWhileDownloading = "Unknown error. Couldn't download license '{0}'.";
        public const string NoLicenseDownloaded = "Couldn't download license '{0}'.";
        public const string DownloadLicensePrefix = "Download License: ";
        public const string DownloadLicenseUnknownError = "{0}Unknown error. Couldn't download license '{1}'.";

        public const string CouldntRemoveLicense = "Couldn't remove license '{0}'.";
        public const string CouldntDeleteLicenseFile = "Couldn't delete license file '{0}'.";
        public const string RemoveLicensePrefix = "Remove License: ";
        public const string RemoveLicenseUnknownError = "{0}Unknown error. Couldn't remove license '{1}'.";

        public const string NotDontCallLicenseNotSettable="Invalid license '{0}'. This license can be used only with setting a product name and version.";
        public const string InvalidExtension="License file name '{0}' has wrong extension.";
        public const string NotAllLicensesAreLoadable="Couldn't read all licenses from license file '{0}'.";
        public const string SetLicensePrefix = "Set License: ";
        public const string SetLicenseAlreadyUsed = "{0}The licenses are already set.";
        public const string SetLicenseUnknownError = "{0}Unknown error.";

        /// <summary>
        /// Argument order is product first, then version.
        /// </summary>
        public const string InvalidProductVersion = "Invalid product '{0}' or version '{1}'.";
        public const string InvalidLicenseForProductVersion = "License validation hase been failed for product '{0}' version '{1}'.";

        public const string InfoDatCorrupted = "License manager service is corrupted. Please reinstall application.";
        public const string BlackListCorruption = "Communication to the license server is corrupted.";
        public const string SerialBlackened = "License validity is revoked by license server for serial '{0}'.";
        public const string EOFMissing = "Communication between the program and the license manager service is corrupted.";
        public const string NotAdministratorMode="License manager service is not running in elevated mode or from an administrator user account.";
        public const string UsedApplicationBeforeSL="The program called the license manager application before setting the license.";
        public const string UsedServiceBeforeSL="The program called the license manager service before setting the license.";
        public const string InvalidMessage="Invalid message sent by program to license manager service.";
        /// <summary>
        /// Takes one argument, shown inside the parentheses.
        /// </summary>
        public const string InvalidCommunicationVersion="The program tried to use an invalid communication version ({0}). Probably the license manager service is out of date.";
        public const string UnknownError="Unknown error.";
        public const string CouldntReadProxySettings="Couldn't read proxy settings from the registry. Try to set them again.";
        public const string CouldntSaveProxySettings="Couldn't save proxy settings to the registry. Probably the licensing service has no administrator rights.";
        public const string CouldntSetProxySettings="Couldn't set proxy settings.";

        /// <summary>
        /// Has the same text as UnknownError, so the message does not single out a page count
        /// failure.
        /// </summary>
        public const string InvalidPageCount="Unknown error.";
        public const string InvalidKey="Invalid key has been used.";

        /// <summary>
        /// Same layout as the download formats above: {0} is a complete sentence, followed by a
        /// space and the fixed text.
        /// </summary>
        public const string WebExceptionWhileTestingConnection = "{0} Testing connection failed.";
        public const string ServiceModelExceptionWhileTestingConnection="{0} Testing connection failed.";
        public const string ExceptionWhileTestingConnection = "Unknown error. Couldn't test connection.";
        public const string TestConnectionPrefix = "Test connection: ";
        public const string TestConnectionUnknownError = "{0}Unknown error.";

        // Old errorstrings
        public const string OldGeneralError = "ERROR<EOF>";
        /// <summary>
        /// Like OldGeneralError, these replies carry no number; ErrorCodeParser.FromString drops
        /// the &lt;EOF&gt;, finds no "error:" start and so returns ErrorCode.OK for each of them.
        /// </summary>
        public const string OldUnknownCommand = "UNKNOWN COMMAND<EOF>";
        public const string OldCorrupted = "CORRUPTED<EOF>";
    }
}
