/*
 * Converts an ErrorCode to and from the ERROR:n<EOF> reply text, and the two round-trip:
 * ErrorCode.InvalidLicense gives "ERROR:6<EOF>", which parses back to 6.
 */
using System;

namespace ZenriLio
{
    public static class ErrorCodeExtension
    {
        public static string ToErrorString(this ErrorCode errorCode)
        {
            return string.Format("ERROR:{0}<EOF>",(int)errorCode);
        }
    }

    public static class ErrorCodeParser
    {
        public static ErrorCode FromString(string s)
        {
            if (s.ToLower().EndsWith("<eof>"))
                s = s.Substring(0, s.Length-"<eof>".Length);
            if (s.ToLower() == "ok")
                return ErrorCode.OK;
            if (!s.ToLower().StartsWith("error:"))
                return ErrorCode.OK;
            int ec;
            // Numbers outside the enum are cast through unchanged, so "ERROR:99" yields ErrorCode
            // value 99.
            if (!int.TryParse(s.Substring("error:".Length), out ec))
                return ErrorCode.OK;
            return (ErrorCode)ec;
        }
    }
}
