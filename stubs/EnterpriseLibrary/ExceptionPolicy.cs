// Stand-in for Enterprise Library's ExceptionPolicy (Exception Handling Application Block): only
// HandleException, the one member the project calls. Every policy logs and swallows.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling
{
    public static class ExceptionPolicy
    {
        /// <summary>
        /// Writes the policy, Data["mensagem"] and the exception (type, message, stack) to stderr.
        /// Returns false (the caller does not rethrow) for every policy name.
        /// </summary>
        public static bool HandleException(Exception exceptionToHandle, string policyName)
        {
            Console.Error.WriteLine("[{0}] {1} {2}", policyName, exceptionToHandle.Data["mensagem"], exceptionToHandle);
            return false;
        }
    }
}
