/*
 * Declares the App Center tracker: switching analytics and crash logging on or off, querying each
 * state asynchronously, starting App Center with a key, and sending events, log messages and
 * handled exceptions with optional string properties.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RENBEVIA.Foundation.Logger.AppCenter
{
	/// <summary>
	/// Tracks events and handled exceptions with App Center.
	/// </summary>
	public interface IAppCenterTracker
	{
		#region Public Methods

		void DisableAnalytics();

		void DisableCrashLogs();

		void EnableAnalytics();

		void EnableCrashLogs();

		Task<bool> IsAnalyticsEnabled();

		Task<bool> IsCrashLogsEnabled();

		void StartAppCenter(string key);

		void TrackEventFromLogMessage(LogMessage logMessage);

		bool TrackEvents(string eventName, IDictionary<string, string> eventProperties = null);

		void TrackHandledException(Exception exception, IDictionary<string, string> properties = null);

		#endregion Public Methods
	}
}
