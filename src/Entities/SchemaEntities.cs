using VCLib.Common;

namespace ZENDATRA.Entities
{
	public static class SchemaEntities
	{
		/// <summary>
		/// Регистрирует типы объектов схемы для хранимых сущностей.
		/// </summary>
		public static void RegisterObjectTypes(Starter starter)
		{
			// Lets rows of the stored entity be created as LOAD_SETTINGS objects.
			starter.RegisterObjectType(LOAD_SETTINGS.storedEntity, typeof(LOAD_SETTINGS));
		}
	}
}
