// Stand-in for the LicenseSpring licence-server client library: the exceptions the callers tell apart.
using System;

namespace LicenseSpring
{
    public class LicenseSpringException : Exception
    {
        public LicenseSpringException(string message = null) : base(message)
        {
        }
    }

    public class LicenseServerException : LicenseSpringException { }

    public class NetworkException : LicenseSpringException { }

    public class MaxFloatingReachedException : LicenseSpringException { }

    public class LicenseDisabledException : LicenseSpringException { }

    public class LicenseInactiveException : LicenseSpringException { }

    public class LicenseDeletedException : LicenseSpringException { }

    public class TrialLicenseExpiredException : LicenseSpringException { }
}
