// Stand-ins for the App Center SDK (writing to the console) and the framework's types.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.AppCenter
{
	public static class AppCenter
	{
		internal static readonly HashSet<Type> Started = new HashSet<Type>();

		public static void Start(string appSecret, params Type[] services)
		{
			Started.UnionWith(services);
			Console.WriteLine($"[AppCenter] Started with key {appSecret}: {String.Join(", ", Array.ConvertAll(services, service => service.Name))}");
		}
	}

	public abstract class Service<T>
	{
		/// <summary>
		/// Held in memory only, so it resets with the process; the App Center SDK persists a
		/// service's enabled state across application launches.
		/// </summary>
		private static bool enabled = true;

		public static Task SetEnabledAsync(bool value) => Task.FromResult(enabled = value);
		public static Task<bool> IsEnabledAsync() => Task.FromResult(AppCenter.Started.Contains(typeof(T)) && enabled);

		protected static void Send(string text, IDictionary<string, string> properties)
		{
			if (IsEnabledAsync().Result)
			{
				Console.WriteLine($"[{typeof(T).Name}] {text} {String.Join(" ", properties ?? new Dictionary<string, string>())}");
			}
		}
	}
}

namespace Microsoft.AppCenter.Analytics
{
	public class Analytics : Service<Analytics>
	{
		public static void TrackEvent(string name, IDictionary<string, string> properties = null) => Send(name, properties);
	}
}

namespace Microsoft.AppCenter.Crashes
{
	public class Crashes : Service<Crashes>
	{
		/// <summary>
		/// Writes only the exception's message; the App Center SDK's TrackError reports the
		/// exception itself, with its type and stack trace.
		/// </summary>
		public static void TrackError(Exception exception, IDictionary<string, string> properties = null) => Send(exception.Message, properties);
	}
}

namespace RENBEVIA.Foundation.Locator.Basic
{
	public interface IBasicServiceCollection
	{
		void RegisterSingleton<TService, TImplementation>();
	}

	public interface IBasicLocator
	{
		T Resolve<T>();
		void RegisterToLocatorIsInitialized(Action<IBasicLocator> callback);
		void DeregisterFromLocatorIsInitialized(Action<IBasicLocator> callback);
	}

	public class BasicLocator : IBasicServiceCollection, IBasicLocator
	{
		private readonly Dictionary<Type, Lazy<object>> singletons = new Dictionary<Type, Lazy<object>>();
		private event Action<IBasicLocator> Initialized;

		public void RegisterSingleton<TService, TImplementation>() => singletons[typeof(TService)] = new Lazy<object>(() => Activator.CreateInstance<TImplementation>());
		public T Resolve<T>() => (T)singletons[typeof(T)].Value;
		public void RegisterToLocatorIsInitialized(Action<IBasicLocator> callback) => Initialized += callback;
		public void DeregisterFromLocatorIsInitialized(Action<IBasicLocator> callback) => Initialized -= callback;
		public void Initialize() => Initialized?.Invoke(this);
	}
}

namespace RENBEVIA.Foundation.MetaInformation
{
	public class MetaInformationData
	{
		public System.Reflection.AssemblyName Assembly { get; set; }
		public static MetaInformationData FromType(Type type) => new MetaInformationData { Assembly = type.Assembly.GetName() };
	}

	public interface IMetaInformationManager
	{
		void RegisterInformation(MetaInformationData information);
	}

	public class MetaInformationManager : IMetaInformationManager
	{
		public void RegisterInformation(MetaInformationData information) => Console.WriteLine($"[MetaInformation] {information.Assembly}");
	}
}

namespace RENBEVIA.Foundation.Logger
{
	public class LogMessage
	{
		public DateTime Timestamp { get; set; }
		public string Type { get; set; }
		public string Content { get; set; }
	}
}
