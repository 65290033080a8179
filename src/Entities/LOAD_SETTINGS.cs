/*
 * Typed view of a stored ZENDATRA.LOAD_SETTINGS row: Name and CreateData read the attributes named
 * by their steps, giving the type's default value when one is absent.
 */
using System;
using GEst.Common;

namespace ZENDATRA.Entities
{
	/// <summary>
	/// Настройки загрузки (хранимая сущность ZENDATRA.LOAD_SETTINGS).
	/// </summary>
	public class LOAD_SETTINGS : BusinessObject
	{
		public const string storedEntity = "ZENDATRA.LOAD_SETTINGS";
		public static readonly Step siaName = new Step("Name"), siaCreateData = new Step("CreateData");

		public AttributeValue<string> Name => Get<string>(siaName);
		public AttributeValue<DateTime> CreateData => Get<DateTime>(siaCreateData);
	}
}
