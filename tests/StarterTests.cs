/*
 * Runs xUnit tests of the ZENDATRA schema start-up. Rows are stored in memory, and Start points
 * the app configuration at the test assembly's .config file and starts SchemaServerStarter through
 * Starter. The tests then check the configuration values read from that file, lookup of settings
 * by a name-date key, reload after a new row is stored, and regex search.
 */
using System;
using System.Collections.Generic;
using GEst.Common;
using GEst.Expression;
using VCLib.Common;
using Xunit;
using ZENDATRA.Entities;
using ZENDATRA.Server;
using ZENDATRA.Server.Handler;

public class StarterTests
{
	static readonly DateTime date = new DateTime(2026, 1, 2);

	/// <summary>
	/// The storage is static and shared by every test, so each test stores its own distinct names
	/// to avoid matching rows left by other tests.
	/// </summary>
	static void Store(string name) => ObjectStorage.Add(LOAD_SETTINGS.storedEntity, new Dictionary<string, object> { [LOAD_SETTINGS.siaName.Name] = name, [LOAD_SETTINGS.siaCreateData.Name] = date });

	static void Start()
	{
		// Set before the schema starts, since the first test expects its values to come from this
		// file.
		AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", typeof(StarterTests).Assembly.Location + ".config");
		Starter starter = new Starter();
		starter.Start(new SchemaServerStarter(starter));
	}

	[Fact]
	public void StartReadsConfigurationSection()
	{
		Start();
		Assert.Equal(1000, Configuration.ServerPollInterval);
		Assert.Equal(30 * 1000, Configuration.ClientSendTimeout);
		Assert.Equal(180 * 1000, Configuration.ServerTotalTimeout);
	}

	[Fact]
	public void HolderGivesSettingsByKeyAndReloadsOnChange()
	{
		Store("Holder");
		Start();
		LoadSettingsHolder holder = LoadSettingsHolder.CurrentHolder;
		Assert.Equal(date, holder.Get($"Holder-{date}").CreateData.Value);
		Assert.Null(holder.Get($"Later-{date}"));
		// Stored after the first lookup, so the next Get only finds it if the holder reloads after
		// the change.
		Store("Later");
		Assert.Equal("Later", holder.Get($"Later-{date}").Name.Value);
	}

	[Fact]
	public void FindByRegexGivesMatchingNamesOnly()
	{
		Store("RegexDaily");
		Store("RegexWeekly");
		Start();
		List<LOAD_SETTINGS> found = LoadSettingsHolder.CurrentHolder.FindByRegex(new ConstOperand("^RegexD"));
		Assert.Equal("RegexDaily", Assert.Single(found).Name.Value);
		// The result is expected to carry only the Name attribute, not CreateData.
		Assert.Equal(new[] { LOAD_SETTINGS.siaName.Name }, found[0].Attributes.Keys);
	}
}
