/*
 * Materializes a query into a list, rerunning it after each SQL Server error with a fixed pause,
 * and wraps the last error once the attempt budget is spent.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace System.Linq
{
    public static class SystemLinqExtensions
    {
        public static System.Collections.Generic.List<T> ToListWithSqlRetry<T>( this IQueryable<T> Q, int TryCount = 1, int Delay = 1000 ) where T : class
        {
            var trycount = 0;

            while ( true )
            {
                try
                {
                    return Q.ToList();
                }
                catch ( SqlException SqlEx )
                {
                    trycount++;

                    // TryCount counts attempts: the default 1 throws on the first SqlException,
                    // and 3 sleeps twice and throws on the third failure.
                    if ( trycount >= TryCount )
                    {
                        PreserveStackTrace( SqlEx );

                        throw new Exception( string.Format( "ToListWithSqlRetry fail after {0} retries", TryCount ), SqlEx );
                    }
                }

                // Reached only after a caught SqlException; any other exception escapes at once
                // without a retry.
                Thread.Sleep( Delay );
            }
        }

        private static void PreserveStackTrace( Exception ex )
        {
            // Invokes the non-public InternalPreserveStackTrace on the exception by reflection.
            MethodInfo preserveStackTrace = typeof(Exception).GetMethod( "InternalPreserveStackTrace", BindingFlags.Instance | BindingFlags.NonPublic );

            preserveStackTrace.Invoke( ex, null );
        }
    }
}
