/*
 * Hands out ILogger instances in three ways: a fresh silent or console logger on each read, one
 * cached file logger per named property, and one cached file logger per name through two
 * string-keyed caches. Each named property passes its own static backing field by reference,
 * together with a creation lambda, to GetLogger. GetLogger fills the field only while it is still
 * null, so later reads return the stored instance without locking. The two name-keyed methods use
 * the same check, lock, check sequence on ConcurrentDictionary. All of these paths share the one
 * sync object.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace WELTERIX.JA.Logger
{
    /// <summary>
    /// Hands out named file loggers. Each instance is created once and then shared.
    /// </summary>
    public class LogFactory
    {
        /// <summary>
        /// Returns a new silent instance on each read.
        /// </summary>
        public static ILogger NoLogger
        {
            // Nothing is stored, so two reads give two distinct objects and reference comparison
            // between them fails.
            get
            {
                return new NoLogger();
            }
        }
        /// <summary>
        /// Like NoLogger, this builds a new ConsoleLogger on each read; callers that want one
        /// instance must keep it themselves.
        /// </summary>
        public static ILogger ConsoleLogger
        {
            get
            {
                return new ConsoleLogger();
            }
        }

        // synchronization object
        static object sync = new object();

        /// <summary>
        /// Double-checked creation under the shared lock, so create runs at most once per field
        /// even when several threads race.
        /// </summary>
        static ILogger GetLogger(ref ILogger logger, Func<ILogger> create)
        {
            // Fast path: once the field has been set, this returns at once without taking the
            // lock.
            if(logger==null)
            {
                // The single sync object is shared by every lazy field and both dictionaries, so
                // creating any one logger waits for any other creation in progress.
                lock(sync)
                {
                    // A thread that waited on the lock finds the field already set by the thread
                    // ahead of it, so it skips create and does not build a second FileLogger.
                    if (logger == null)
                    {
                        // The assignment goes through ref, so it sets the static backing field
                        // itself and not a local copy.
                        logger = create();
                    }
                }
            }
            // After the first call this is the same object for the life of the process; the field
            // is never reset to null here.
            return logger;
        }

        /// <summary>
        /// The file name is sanitized to "__BUG__Logger", written in a daily folder.
        /// </summary>
        static ILogger _BugLogger;
        public static ILogger BugLogger
        {
            get
            {
                // The lambda runs at most once, only on the call that finds _BugLogger still null.
                return GetLogger(ref _BugLogger, () =>
                {
                    // The literal is passed to FileLogger as given; Day is the kind used by all
                    // named properties except MasterReportLogger.
                    return new FileLogger("__BUG__Logger_", FileLoggerEntryKind.Day);
                });
            }
        }

        static ILogger _DespecLogger;
        public static ILogger DespecLogger
        {
            get
            {
                // Each property has its own backing field, so the first reads of DespecLogger and
                // BugLogger each create a separate logger.
                return GetLogger(ref _DespecLogger, () =>
                {
                    return new FileLogger("__Despec__Logger_", FileLoggerEntryKind.Day);
                });
            }
        }

        static ILogger _ReportingLogger;
        public static ILogger ReportingLogger
        {
            get
            {
                return GetLogger(ref _ReportingLogger, () =>
                {
                    return new FileLogger("__Reporting__Logger_", FileLoggerEntryKind.Day);
                });
            }
        }


        static ILogger _CacheLogger;
        public static ILogger CacheLogger
        {
            get
            {
                return GetLogger(ref _CacheLogger, () =>
                {
                    return new FileLogger("__Cache__Logger_", FileLoggerEntryKind.Day);
                });
            }
        }


        static ILogger _TraceLogger;
        public static ILogger TraceLogger
        {
            get
            {
                return GetLogger(ref _TraceLogger, () =>
                {
                    return new FileLogger("__Trace__Logger_", FileLoggerEntryKind.Day);
                });
            }
        }


        /// <summary>
        /// The dictionary is read before the lock; it is a ConcurrentDictionary, so a read may run
        /// during another thread's add. The name becomes part of the file name after character
        /// filtering, and a null name throws.
        /// </summary>
        public static ILogger ReportingLoggerForDB(string name)
        {
            // ContainsKey throws ArgumentNullException for a null key before any lock is taken.
            // Keys use the default ordinal comparer, so "Sales" and "sales" get two different
            // loggers.
            if (!_ReportingLoggerForDB.ContainsKey(name))
            {
                lock (sync)
                {
                    // Re-checking under the lock keeps two racing callers from each building a
                    // FileLogger for the same name.
                    if (!_ReportingLoggerForDB.ContainsKey(name))
                    {
                        // For example, the name "Sales" gives a logger built with
                        // "__Reporting__Logger_Sales". Because the add happens only inside the
                        // lock after the re-check, TryAdd cannot lose to another add here.
                        _ReportingLoggerForDB.TryAdd(name, new FileLogger("__Reporting__Logger_" + name, FileLoggerEntryKind.Day));
                    }
                }
            }
            // No method of this class removes entries, so after the add above this indexer always
            // finds the key.
            return _ReportingLoggerForDB[name];
        }

        static ILogger _LfpTransferLogger;
        /// <summary>
        /// Like the other named properties, its first read creates the logger through GetLogger and
        /// every later read returns the cached one.
        /// </summary>
        public static ILogger LfpTransferLogger
        {
            get
            {
                return GetLogger(ref _LfpTransferLogger, () =>
                {
                    return new FileLogger("__LfpTransfer__Logger_", FileLoggerEntryKind.Day);
                });
            }
        }

        static ILogger _SubscriptionLogger;
        public static ILogger SubscriptionLogger
        {
            get
            {
                return GetLogger(ref _SubscriptionLogger, () =>
                {
                    return new FileLogger("__Subscription__Logger_", FileLoggerEntryKind.Day);
                });
            }
        }

        static ILogger _JacCollectorLogger;
        public static ILogger JacCollectorLogger
        {
            get
            {
                return GetLogger(ref _JacCollectorLogger, () =>
                {
                    return new FileLogger("__JacCollector__Logger_", FileLoggerEntryKind.Day);
                });
            }
        }

        static ILogger _LfpWebApiLogger;
        public static ILogger LfpWebApiLogger
        {
            get
            {
                return GetLogger(ref _LfpWebApiLogger, () =>
                {
                    return new FileLogger("__LfpWebApi__Logger_", FileLoggerEntryKind.Day);
                });
            }
        }

        static ILogger _BrotherSupplyLogger;
        public static ILogger BrotherSupplyLogger
        {
            get
            {
                return GetLogger(ref _BrotherSupplyLogger, () =>
                {
                    return new FileLogger("__BrotherSupply__Logger_", FileLoggerEntryKind.Day);
                });
            }
        }

        static ILogger _WebAppLogger;
        public static ILogger WebAppLogger
        {
            get
            {
                return GetLogger(ref _WebAppLogger, () =>
                {
                    return new FileLogger("__WebApp__Logger_", FileLoggerEntryKind.Day);
                });
            }
        }

        static ILogger _StorageLogger;
        public static ILogger StorageLogger
        {
            get
            {
                return GetLogger(ref _StorageLogger, () =>
                {
                    return new FileLogger("__Storage__Logger_", FileLoggerEntryKind.Day);
                });
            }
        }


        /// <summary>
        /// Every per-name logger stays in memory for the life of the process.
        /// </summary>
        static ConcurrentDictionary<string, ILogger> _ReportingLoggerForDB = new ConcurrentDictionary<string, ILogger>();

        static ILogger _ReplyLogger;
        public static ILogger ReplyLogger
        {
            get
            {
                return GetLogger(ref _ReplyLogger, () =>
                {
                    return new FileLogger("__Reply__Logger_", FileLoggerEntryKind.Day);
                });
            }
        }

        static ILogger _DeviceActivityLogger;
        public static ILogger DeviceActivityLogger
        {
            get
            {
                return GetLogger(ref _DeviceActivityLogger, () =>
                {
                    // These newer names drop the "__Logger_" ending, and each literal is used
                    // exactly as written, with no shared suffix added.
                    return new FileLogger("__DeviceActivityLogger_", FileLoggerEntryKind.Day);
                });
            }
        }

        static ILogger _MasterReportLogger;
        public static ILogger MasterReportLogger
        {
            get
            {
                return GetLogger(ref _MasterReportLogger, () =>
                {
                    // The only factory logger using Ever, so all entries go to one file directly
                    // under the base path.
                    return new FileLogger("__MasterReportLogger_", FileLoggerEntryKind.Ever);
                });
            }
        }

        /// <summary>
        /// Day kind, like its neighbours; only MasterReportLogger differs.
        /// </summary>
        static ILogger _DeviceTypeChangeLogger;
        public static ILogger DeviceTypeChangeLogger
        {
            get
            {
                return GetLogger(ref _DeviceTypeChangeLogger, () =>
                {
                    return new FileLogger("__DeviceTypeChange_", FileLoggerEntryKind.Day);
                });
            }
        }

        static ILogger _ClientLogLogger;
        public static ILogger ClientLogLogger
        {
            get
            {
                return GetLogger(ref _ClientLogLogger, () =>
                {
                    return new FileLogger("__ClientLog_", FileLoggerEntryKind.Day);
                });
            }
        }

        static ILogger _SupplyFailLogger;
        public static ILogger SupplyFailLogger
        {
            get
            {
                return GetLogger(ref _SupplyFailLogger, () =>
                {
                    // The property name and the literal differ; only the literal is handed to
                    // FileLogger.
                    return new FileLogger("__SaveSupplyFail_", FileLoggerEntryKind.Day);
                });
            }
        }


        /// <summary>
        /// Returns a new wrapper on every call; nothing is cached.
        /// </summary>
        public static ILogger PrefixLogger(ILogger logger, string prefix)
        {
            // Both arguments go straight to the wrapper, and this method checks neither for null.
            return new PrefixLogger(logger, prefix);
        }

        /// <summary>
        /// This cache is separate from _ReportingLoggerForDB, so one name can have both a reporting
        /// logger and a client-data logger.
        /// </summary>
        static ConcurrentDictionary<string, ILogger> _ClientDataLogger = new ConcurrentDictionary<string, ILogger>();
        /// <summary>
        /// Same lazy pattern as ReportingLoggerForDB, keyed by database name.
        /// </summary>
        public static ILogger ClientDataLogger(string dbName)
        {
            // A null dbName throws here, as in ReportingLoggerForDB.
            if (!_ClientDataLogger.ContainsKey(dbName))
            {
                lock(sync)
                {
                    if(!_ClientDataLogger.ContainsKey(dbName))
                    {
                        // For example, "Sales" gives "__ClientData_Sales". This prefix differs
                        // from the reporting one, so the loggers for the two caches stay distinct.
                        _ClientDataLogger.TryAdd(dbName, new FileLogger("__ClientData_"+ dbName, FileLoggerEntryKind.Day));
                    }
                }
            }
            // The key now exists, since entries are only ever added, so the indexer returns the
            // single cached instance for this name.
            return _ClientDataLogger[dbName];
        }
    }
}
