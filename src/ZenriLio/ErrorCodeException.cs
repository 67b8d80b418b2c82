/*
 * Carries an ErrorCode through exception handling, using its ERROR:n<EOF> wire text as the
 * message, e.g. "ERROR:12<EOF>"; Details stays null unless the second constructor supplies it.
 */
using System;

namespace ZenriLio
{
    [Serializable]
    public class ErrorCodeException : Exception
    {
        public ErrorCodeException(ErrorCode code):base(code.ToErrorString())
        {
            this.code_ = code;
        }

        public ErrorCodeException(ErrorCode code, string details):base(code.ToErrorString())
        {
            this.code_ = code;
            this.details_ = details;
        }

        public ErrorCode Code { get { return code_; } }
        public string Details { get { return details_; } }

        private ErrorCode code_;
        private string details_;
    }
}
