/*
 * Wraps App Center's static Analytics and Crashes services behind IAppCenterTracker. It starts the
 * SDK with both services, toggles and queries each one, and forwards events and handled
 * exceptions. The enable and disable methods start the SDK's asynchronous call without awaiting
 * it. TrackEvents checks its input first and returns false instead of sending anything invalid.
 */
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace RENBEVIA.Foundation.Logger.AppCenter.Internals
{
	internal class AppCenterTracker : IAppCenterTracker
	{
		#region Public Methods

		public void DisableAnalytics()
		{
			Analytics.SetEnabledAsync(false);
		}

		public void DisableCrashLogs()
		{
			Crashes.SetEnabledAsync(false);
		}

		public void EnableAnalytics()
		{
			Analytics.SetEnabledAsync(true);
		}

		public void EnableCrashLogs()
		{
			Crashes.SetEnabledAsync(true);
		}

		public async Task<bool> IsAnalyticsEnabled()
		{
			return await Analytics.IsEnabledAsync();
		}

		public async Task<bool> IsCrashLogsEnabled()
		{
			return await Crashes.IsEnabledAsync();
		}

		public void StartAppCenter(string key)
		{
			// A null or empty key leaves the SDK unstarted, and no error is raised.
			if (String.IsNullOrEmpty(key))
			{
				return;
			}
			Microsoft.AppCenter.AppCenter.Start(key, typeof(Analytics), typeof(Crashes));
		}

		public void TrackEventFromLogMessage(LogMessage logMessage)
		{
			// A null Content gives an empty event name, while the Content property keeps the raw
			// value.
			string eventName = logMessage.Content ?? String.Empty;
			var properties = new Dictionary<string, string>
			{
				{ "Time", logMessage.Timestamp.ToString() },
				{ "Type", logMessage.Type },
				{ "Content", logMessage.Content }
			};

			Analytics.TrackEvent(eventName, properties);
		}

		public bool TrackEvents(string eventName, IDictionary<string, string> eventProperties = null)
		{
			// Names of 256 or more characters are rejected, so a 255-character name is still sent.
			if (String.IsNullOrEmpty(eventName) || eventName.Length >= 256)
			{
				return false;
			}

			IDictionary<string, string> internalProperties = null;
			if (eventProperties != null)
			{
				// One key or value of 125 or more characters rejects the whole event. A null value
				// passes, because the lifted comparison with null is false.
				if (eventProperties.Any(item => item.Key.Length >= 125 || item.Value?.Length >= 125))
				{
					return false;
				}

				// The input is copied into a new dictionary, and each null value becomes the
				// literal string "null".
				internalProperties = new Dictionary<string, string>();
				foreach (var item in eventProperties)
				{
					internalProperties.Add(item.Key, item.Value ?? "null");
				}
			}

			Analytics.TrackEvent(eventName, internalProperties);
			return true;
		}

		public void TrackHandledException(Exception exception, IDictionary<string, string> properties = null)
		{
			Crashes.TrackError(exception, properties);
		}

		#endregion Public Methods
	}
}
