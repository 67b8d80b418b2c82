/*
 * Translates network failures from System.Net and WCF into an ErrorCode and a readable sentence
 * about the license server connection. Two static tables pair each code with its text. A
 * WebException is looked up by its Status, and a CommunicationException by its runtime type,
 * falling back to registered base types. The code and text methods for each exception kind use the
 * same lookup, so calling both for one exception yields a matching pair. Unregistered statuses and
 * types get a generic code and message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;

namespace ZenriLio
{
    public static class WebErrorConverter
    {
        /// <summary>
        /// Pairs one error code with its message so both tables keep them together.
        /// </summary>
        struct WebErrorInfo
        {
            public ErrorCode ErrorCode;
            public string ErrorString;

            public WebErrorInfo(ErrorCode errorCode, string errorString)
            {
                ErrorCode = errorCode;
                ErrorString = errorString;
            }
        }

        /// <summary>
        /// Several entries share "Connection error.", and UnknownError and RequestProhibitedByProxy
        /// map to DownloadingLicenseFailed, which is also the fallback code for unlisted statuses.
        /// </summary>
        private static Dictionary<WebExceptionStatus, WebErrorInfo> ErrorMap = new Dictionary<WebExceptionStatus, WebErrorInfo>()
        {
            { WebExceptionStatus.NameResolutionFailure, new WebErrorInfo(ErrorCode.DNSError, "The name resolver service can't resolve the license server's name.") },
            { WebExceptionStatus.ConnectFailure, new WebErrorInfo(ErrorCode.ConnectionError, "The license server cannot be connected.") },
            { WebExceptionStatus.ReceiveFailure, new WebErrorInfo(ErrorCode.ReceiveFailure, "License server response was corrupted.") },
            { WebExceptionStatus.SendFailure, new WebErrorInfo(ErrorCode.SendFailure, "Can't send a message to the license server.") },
            { WebExceptionStatus.PipelineFailure, new WebErrorInfo(ErrorCode.PipelineFailure, "The connection to the license server prematurely closed.") },
            { WebExceptionStatus.RequestCanceled, new WebErrorInfo(ErrorCode.RequestCancelled, "The connection request to the license server cancelled by an error.") },
            { WebExceptionStatus.ProtocolError, new WebErrorInfo(ErrorCode.ProtocolError, "License server response was a protocol error.") },
            { WebExceptionStatus.ConnectionClosed, new WebErrorInfo(ErrorCode.ConnectionClosedTooEarly, "The connection to the license server was prematurely closed.") },
            { WebExceptionStatus.TrustFailure, new WebErrorInfo(ErrorCode.CertificateError, "The certificate of the license server cannot be validated.") },
            { WebExceptionStatus.SecureChannelFailure, new WebErrorInfo(ErrorCode.SSLStartError, "Can't establish an SSL channel to the license server.") },
            { WebExceptionStatus.ServerProtocolViolation, new WebErrorInfo(ErrorCode.HTTPError, "License server response was an invalid HTTP protocol.") },
            { WebExceptionStatus.KeepAliveFailure, new WebErrorInfo(ErrorCode.KeepAliveFailure, "Connection error.") },
            { WebExceptionStatus.Pending, new WebErrorInfo(ErrorCode.PendingRequest, "Connection error.") },
            { WebExceptionStatus.Timeout, new WebErrorInfo(ErrorCode.ConnectionTimeOut, "Time out period expired while trying to communicate with the license server.") },
            { WebExceptionStatus.ProxyNameResolutionFailure, new WebErrorInfo(ErrorCode.ProxyDNSError, "The name resolver service can't resolve the proxy name.") },
            { WebExceptionStatus.UnknownError, new WebErrorInfo(ErrorCode.DownloadingLicenseFailed, "Connection error.") },
            { WebExceptionStatus.MessageLengthLimitExceeded, new WebErrorInfo(ErrorCode.TooLongMessageError, "Connection error.") },
            { WebExceptionStatus.CacheEntryNotFound, new WebErrorInfo(ErrorCode.CacheEntryNotFoundError, "Connection error.") },
            { WebExceptionStatus.RequestProhibitedByCachePolicy, new WebErrorInfo(ErrorCode.CachePolicyError, "Connection error.") },
            { WebExceptionStatus.RequestProhibitedByProxy, new WebErrorInfo(ErrorCode.DownloadingLicenseFailed, "The connection request to the license server was not permitted by the proxy.") }
        };

        /// <summary>
        /// Keys are exception types, and an entry for a base type also catches derived types
        /// through the walk in the lookup methods below; a generic FaultException&lt;T&gt; has no
        /// entry of its own and resolves to SoapFaultError.
        /// </summary>
        private static Dictionary<Type, WebErrorInfo> ServiceModelErrorMap = new Dictionary<Type, WebErrorInfo>()
        {
            { typeof(ActionNotSupportedException), new WebErrorInfo(ErrorCode.ServiceActionNotSupported, "Connection error.")},
            { typeof(CommunicationObjectAbortedException), new WebErrorInfo(ErrorCode.CommunicationObjectAborted, "Connection error.")},
            { typeof(CommunicationObjectFaultedException), new WebErrorInfo(ErrorCode.CommunicationObjectFaulted, "Connection error.")},
            { typeof(EndpointNotFoundException), new WebErrorInfo(ErrorCode.EndPointNotFound, "The connection's end point not found.")},
            { typeof(FaultException), new WebErrorInfo(ErrorCode.SoapFaultError, "Connection error.")},
            { typeof(ProtocolException), new WebErrorInfo(ErrorCode.ServiceProtocolError, "Connection error.")},
            { typeof(MessageHeaderException), new WebErrorInfo(ErrorCode.MessageHeaderError, "Connection error.")},
            { typeof(System.ServiceModel.Security.MessageSecurityException), new WebErrorInfo(ErrorCode.MessageSecurityError, "Connection error.")},
            { typeof(System.ServiceModel.Security.SecurityAccessDeniedException), new WebErrorInfo(ErrorCode.SecurityAccessDenied, "Connection error.")},
            { typeof(ServerTooBusyException), new WebErrorInfo(ErrorCode.ServerTooBusy, "Server too busy.")},
            { typeof(ServiceActivationException), new WebErrorInfo(ErrorCode.CannotActivateService, "Connection error.")}
        };

        public static ErrorCode GetErrorCodeFromException(WebException e)
        {
            // The ContainsKey check keeps a missing status from reaching the indexer, which would
            // otherwise throw KeyNotFoundException.
            if (ErrorMap.ContainsKey(e.Status))
                return ErrorMap[e.Status].ErrorCode;

            // Statuses absent from the table, such as WebExceptionStatus.Success, end here with
            // the same code the table gives UnknownError.
            return ErrorCode.DownloadingLicenseFailed;
        }

        public static ErrorCode GetErrorCodeFromException(CommunicationException e)
        {
            // At first get exact match.
            if (ServiceModelErrorMap.ContainsKey(e.GetType()))
                return ServiceModelErrorMap[e.GetType()].ErrorCode;

            // Walk through the registered exception and create a result from the matching one.
            foreach (KeyValuePair<Type, WebErrorInfo> error in ServiceModelErrorMap)
            {
                // Reached only when the exact type has no entry, and the first matching base type
                // in the dictionary's enumeration order wins; a plain CommunicationException
                // derives from none of the keys, so it falls through to UnknownServiceModelError.
                if (e.GetType().IsSubclassOf(error.Key))
                    return error.Value.ErrorCode;
            }

            return ErrorCode.UnknownServiceModelError;
        }

        public static string GetPublicErrorStringFromException(WebException e)
        {
            if (ErrorMap.ContainsKey(e.Status))
                return ErrorMap[e.Status].ErrorString;

            // The numeric status is shown because the table has no text for it;
            // WebExceptionStatus.Success, value 0, gives "Unknown connection error (0)."
            return string.Format("Unknown connection error ({0}).", (int)e.Status);
        }

        public static string GetPublicErrorStringFromException(CommunicationException e)
        {
            // At first get exact match.
            if (ServiceModelErrorMap.ContainsKey(e.GetType()))
                return ServiceModelErrorMap[e.GetType()].ErrorString;

            // Walk through the registered exception and create a result from the matching one.
            foreach (KeyValuePair<Type, WebErrorInfo> error in ServiceModelErrorMap)
            {
                // Same walk as in GetErrorCodeFromException, so the text comes from the same entry
                // as the code.
                if (e.GetType().IsSubclassOf(error.Key))
                    return error.Value.ErrorString;
            }

            // Matches the text of most table entries and is returned in exactly the cases where
            // the code method returns UnknownServiceModelError.
            return "Connection error.";
        }
    }
}
