/*
 * Defines the error codes and two exceptions that each carry one. By default the message is the
 * code's name, so HUX60003 gives the message "HUX60003". Only the integration exception accepts a
 * different message.
 */
using System;

namespace VALNEVIK.Huxley.API
{
    public enum ExceptionCodes
    {
        HUX60001,
        HUX60003,
        HUX60004,
        INVALID_PARAMETERS_FOR_CONSTRUCTOR,
        EXCEPTION_WHILE_ADD_CONTACT_TO_OUTLOOK,
        ErrorInExecuteOutlookTask
    }

    /// <summary>
    /// An application failure identified by its code.
    /// </summary>
    public class HuxleyApplicationException : Exception
    {
        public HuxleyApplicationException(ExceptionCodes code)
            : this(code, null)
        {
        }

        public HuxleyApplicationException(ExceptionCodes code, Exception inner)
            : base(code.ToString(), inner)
        {
            // The code can be set only here, so it keeps the value the exception was created with.
            Code = code;
        }

        public ExceptionCodes Code { get; private set; }
    }

    /// <summary>
    /// A failure while working with an integrated application such as Outlook.
    /// </summary>
    public class HuxleyIntegrationException : Exception
    {
        public HuxleyIntegrationException(ExceptionCodes code, Exception inner)
            : this(code, inner, code.ToString())
        {
        }

        public HuxleyIntegrationException(ExceptionCodes code, Exception inner, string message)
            : base(message, inner)
        {
            Code = code;
        }

        public ExceptionCodes Code { get; private set; }
    }
}
