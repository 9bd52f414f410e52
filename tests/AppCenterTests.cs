/*
 * xUnit tests that get the tracker from a basic locator, start it with a key and check what the
 * console-writing SDK stubs print. xUnit builds a fresh instance per test, but the stubs' started
 * services and enabled flags are static and carry over between tests.
 */
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.MetaInformation;
using Xunit;

namespace RENBEVIA.Foundation.Logger.AppCenter;

public class AppCenterTests
{
	readonly BasicLocator locator = new();
	readonly StringWriter console = new();
	readonly IAppCenterTracker tracker;

	public AppCenterTests()
	{
		AppCenter.Init(locator, locator);
		tracker = locator.Resolve<IAppCenterTracker>();
		tracker.StartAppCenter("key");
		// Redirected only after starting, so the constructor's start line stays out of Sent.
		Console.SetOut(console);
	}

	string Sent => console.ToString();

	[Fact]
	public void TrackerIsASingleton() => Assert.Same(tracker, locator.Resolve<IAppCenterTracker>());

	[Fact]
	public void StartNeedsAKey()
	{
		tracker.StartAppCenter("");
		Assert.Empty(Sent);
		tracker.StartAppCenter("key");
		// The stub prints "Started with key key: Analytics, Crashes", so the empty-key call must
		// have printed nothing.
		Assert.Contains("key: Analytics, Crashes", Sent);
	}

	[Fact]
	public async Task SwitchedOffSendsNothing()
	{
		tracker.DisableAnalytics();
		tracker.DisableCrashLogs();
		Assert.False(await tracker.IsAnalyticsEnabled() || await tracker.IsCrashLogsEnabled());
		tracker.TrackEvents("e");
		tracker.TrackHandledException(new Exception());
		Assert.Empty(Sent);
		tracker.EnableAnalytics();
		tracker.EnableCrashLogs();
		// Re-enabling restores the shared static flags for later tests.
		Assert.True(await tracker.IsAnalyticsEnabled() && await tracker.IsCrashLogsEnabled());
	}

	[Fact]
	public void TrackEventsSendsNull()
	{
		tracker.TrackEvents("Opened", new Dictionary<string, string> { ["User"] = null });
		// KeyValuePair prints as [key, value], so a null value must reach the stub as the text
		// null.
		Assert.Contains("[Analytics] Opened [User, null]", Sent);
	}

	[Fact]
	public void TrackEventFromLogMessage()
	{
		tracker.TrackEventFromLogMessage(new LogMessage { Type = "Info", Content = "Saved" });
		// The unset Timestamp is the default DateTime, sent as Time ahead of Type and Content.
		Assert.Contains($"[Analytics] Saved [Time, {new DateTime()}] [Type, Info] [Content, Saved]", Sent);
	}

	[Fact]
	public void TrackHandledException()
	{
		tracker.TrackHandledException(new Exception("Failed"), new Dictionary<string, string> { ["Step"] = "Save" });
		Assert.Contains("[Crashes] Failed [Step, Save]", Sent);
	}

	[Fact]
	public void TrackEventsRules()
	{
		Assert.True(tracker.TrackEvents(new string('n', 255)));
		Assert.False(tracker.TrackEvents(new string('n', 256)));
		Assert.False(tracker.TrackEvents(""));
		Assert.False(tracker.TrackEvents("e", new Dictionary<string, string> { [new string('k', 125)] = "" }));
		Assert.False(tracker.TrackEvents("e", new Dictionary<string, string> { [""] = new string('v', 125) }));
	}

	[Fact]
	public void InitializeRegistersMetaInformationOnce()
	{
		locator.RegisterSingleton<IMetaInformationManager, MetaInformationManager>();
		locator.Initialize();
		locator.Initialize();
		// Splitting on the marker gives one more piece than matches, so 2 means a single
		// registration across both calls.
		Assert.Equal(2, Sent.Split("[MetaInformation]").Length);
	}

	[Fact]
	public void InitializeWithoutManagerWritesError()
	{
		locator.Initialize();
		Assert.Contains("IMetaInformationManager", Sent);
	}
}
