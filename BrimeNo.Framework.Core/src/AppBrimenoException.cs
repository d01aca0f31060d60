using System;

namespace BrimeNo.Framework.Core
{
    /// <summary>
    /// Error the application raises on purpose (a validation), as against an unexpected fault.
    /// </summary>
    public class AppBrimenoException : Exception
    {
    }
}
