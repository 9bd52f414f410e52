/*
 * Registers the App Center tracker as a singleton and defers adding this library's meta
 * information until the locator reports it is initialized. The callback deregisters itself before
 * resolving the meta-information manager. Any failure while registering is written to the console
 * and not rethrown.
 */
using System;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Logger.AppCenter.Internals;
using RENBEVIA.Foundation.MetaInformation;

namespace RENBEVIA.Foundation.Logger.AppCenter
{
	public static class AppCenter
	{
		#region Public Methods

		public static void Init(IBasicServiceCollection serviceCollection, IBasicLocator basicLocator)
		{
			serviceCollection.RegisterSingleton<IAppCenterTracker, AppCenterTracker>();
			// The meta-information manager is resolved inside this callback because the locator
			// must be initialized before it can resolve it.
			basicLocator.RegisterToLocatorIsInitialized(OnLocatorInitialized);

			void OnLocatorInitialized(IBasicLocator locator)
			{
				basicLocator.DeregisterFromLocatorIsInitialized(OnLocatorInitialized);
				RegisterMetaInformation(locator);
			}
		}

		#endregion Public Methods

		#region Private Methods

		private static void RegisterMetaInformation(IBasicLocator locator)
		{
			try
			{
				Console.WriteLine("[Locator] Adding Logger.AppCenter To Meta Information.");
				var metaInformationManager = locator.Resolve<IMetaInformationManager>();
				// The meta information is built from this static class's type.
				var metaInfo = MetaInformationData.FromType(typeof(AppCenter));
				metaInformationManager.RegisterInformation(metaInfo);
			}
			catch (Exception exc)
			{
				Console.WriteLine($"{exc.Message}\n{exc.StackTrace}");
			}
		}

		#endregion Private Methods
	}
}
