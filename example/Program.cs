// Stands in for the GEst host: stores settings, starts the ZENDATRA schema and runs its jobs.
using System;
using System.Collections.Generic;
using GEst.Common;
using GEst.Expression;
using VCLib.Common;
using ZENDATRA.Entities;
using ZENDATRA.Server;
using ZENDATRA.Server.Handler;

// Stores one LOAD_SETTINGS row per name argument, all with the same date, then starts the schema
// through Starter and prints three Configuration values. It then reports whether the settings
// holder finds each name-date key, and lists the settings whose names match the first argument as
// a regular expression.
if (args.Length == 0)
{
	Console.WriteLine("usage: dotnet run --project example -- REGEX NAME...");
	return;
}
// Every row gets this one date, and the same date goes into each lookup key below, so those keys
// can match the stored rows.
DateTime date = new DateTime(2026, 1, 1);
// Starts at 1 because args[0] is the pattern, not a name.
for (int i = 1; i < args.Length; i++)
	ObjectStorage.Add(LOAD_SETTINGS.storedEntity, new Dictionary<string, object> { [LOAD_SETTINGS.siaName.Name] = args[i], [LOAD_SETTINGS.siaCreateData.Name] = date });
Starter starter = new Starter();
starter.Start(new SchemaServerStarter(starter));
Console.WriteLine($"ServerPollInterval={Configuration.ServerPollInterval} MessageTimeout={Configuration.MessageTimeout} ClientSendTimeout={Configuration.ClientSendTimeout}");
for (int i = 1; i < args.Length; i++)
	Console.WriteLine($"{args[i]}: {(LoadSettingsHolder.CurrentHolder.Get($"{args[i]}-{date}") != null ? "found" : "not found")}");
foreach (LOAD_SETTINGS settings in LoadSettingsHolder.CurrentHolder.FindByRegex(new ConstOperand(args[0])))
	Console.WriteLine($"matches {args[0]}: {settings.Name.Value}");
