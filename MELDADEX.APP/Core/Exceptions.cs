/*
 * Defines a message exception that carries an optional integer Result and two string parameters
 * alongside its message, plus subclasses whose FaultType override returns a fixed FAULT string.
 * The base returns null for FaultType. GetObjectData stores the three extra values under named
 * keys and the serialization constructor reads them back, so they survive serialization;
 * subclasses only pass through to the base for this. LoginFailedException reports the same
 * FaultType as PermissionException, so FaultType alone does not tell those two apart. Each
 * subclass offers a subset of the base constructors, and only ValidationException offers all six.
 */
namespace MELDADEX.APP.Core
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class MessageException : ApplicationException
    {
        /// <summary>
        /// Stays 0 when a constructor does not set it; the string parameters likewise stay null.
        /// </summary>
        private int _result;
        private string _param;
        private string _param2;

        public MessageException(string message)
            : base(message)
        {
        }

        public MessageException(string message, int val)
            : base(message)
        {
            _result = val;
        }

        public MessageException(string message, string param)
            : base(message)
        {
            _param = param;
        }

        public MessageException(string message, string param, string param2)
            : base(message)
        {
            _param = param;
            _param2 = param2;
        }

        public MessageException(string message, int val, string param)
            : base(message)
        {
            _result = val;
            _param = param;
        }

        public MessageException(string message, int val, string param,
            string param2)
            : base(message)
        {
            _result = val;
            _param = param;
            _param2 = param2;
        }

        /// <summary>
        /// Rebuilds an instance from serialized data. Each key must match a key written in
        /// GetObjectData, or the read throws because the entry is missing.
        /// </summary>
        public MessageException(SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
            _result = (int)info.GetInt32("Result");
            _param = (string)info.GetString("Param");
            _param2 = (string)info.GetString("Param2");
        }

        public int Result
        {
            get { return _result; }
        }

        public string Param
        {
            get { return _param; }
        }

        public string Param2
        {
            get { return _param2; }
        }

        /// <summary>
        /// Virtual so each subclass can return its FAULT constant; the base returns null.
        /// </summary>
        public virtual string FaultType
        {
            get { return null; }
        }

        /// <summary>
        /// Adds the three extra fields under the keys the serialization constructor reads, then
        /// lets the base add the message and other standard exception data.
        /// </summary>
        public override void GetObjectData(SerializationInfo info,
            StreamingContext context)
        {
            info.AddValue("Result", _result, typeof(int));
            info.AddValue("Param", _param, typeof(string));
            info.AddValue("Param2", _param2, typeof(string));
            base.GetObjectData(info, context);
        }
    }

    [Serializable]
    public class CancelException : MessageException
    {
        /// <summary>
        /// Value returned by FaultType, available without an instance.
        /// </summary>
        public const string FAULT = "Cancel";

        public CancelException(SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Passes a null message, so Message falls back to the runtime's default text for the
        /// exception type.
        /// </summary>
        public CancelException()
            : base(null)
        {
        }

        public CancelException(string message)
            : base(message)
        {
        }

        public CancelException(string message, int val)
            : base(message, val)
        {
        }

        public CancelException(string message, int val, string param,
            string param2)
            : base(message, val, param, param2)
        {
        }

        public override string FaultType
        {
            get { return FAULT; }
        }
    }

    [Serializable]
    public class PermissionException : MessageException
    {
        public const string FAULT = "Permission";

        public PermissionException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }

        public PermissionException(string message)
            : base(message)
        {
        }

        public PermissionException(string message, int val, string param,
            string param2)
            : base(message, val, param, param2)
        {
        }

        public override string FaultType
        {
            get { return FAULT; }
        }
    }

    [Serializable]
    public class LoginFailedException : MessageException
    {
        /// <summary>
        /// Same value as PermissionException.FAULT.
        /// </summary>
        public const string FAULT = "Permission";

        public LoginFailedException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }

        public LoginFailedException(string message)
            : base(message)
        {
        }

        public LoginFailedException(string message, int val, string param,
            string param2)
            : base(message, val, param, param2)
        {
        }

        public override string FaultType
        {
            get { return FAULT; }
        }
    }

    [Serializable]
    public class DatabaseException : MessageException
    {
        /// <summary>
        /// Value returned by FaultType for database failures.
        /// </summary>
        public const string FAULT = "Database";

        public DatabaseException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }

        public DatabaseException(string message)
            : base(message)
        {
        }

        public DatabaseException(string message, int val, string param,
            string param2)
            : base(message, val, param, param2)
        {
        }

        public override string FaultType
        {
            get { return FAULT; }
        }
    }

    [Serializable]
    public class ValidationException : MessageException
    {
        /// <summary>
        /// Value returned by FaultType for validation failures.
        /// </summary>
        public const string FAULT = "Validation";

        public ValidationException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// These constructors mirror each of the base overloads, letting a validation error carry
        /// any mix of Result, Param and Param2.
        /// </summary>
        public ValidationException(string message)
            : base(message)
        {
        }

        public ValidationException(string message, int val)
            : base(message, val)
        {
        }

        public ValidationException(string message, string param)
            : base(message, param)
        {
        }

        public ValidationException(string message, string param,
            string param2)
            : base(message, param, param2)
        {
        }

        public ValidationException(string message, int val, string param)
            : base(message, val, param)
        {
        }

        public ValidationException(string message, int val, string param,
            string param2)
            : base(message, val, param, param2)
        {
        }

        public override string FaultType
        {
            get { return FAULT; }
        }
    }
}
