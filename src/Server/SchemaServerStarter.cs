using GEst.Common;
using VCLib.Common;
using ZENDATRA.Server.Handler;
using ZENDATRA.Entities;

namespace ZENDATRA.Server
{

	/// <summary>
	/// Starter серверной части схемы GEST и сопутствующих компонентов.
	/// </summary>
	public class SchemaServerStarter : SchemaStarter
	{
		/// <summary>
		/// Конструктор.
		/// </summary>
		public SchemaServerStarter(Starter starter) : base(starter)
		{
		}

		public override string Name
		{
			get {
				return "ZENDATRA";
			}
		}

		/// <summary>
		/// Создает компоненты (экземпляры) и связи между ними.
		/// </summary>
		public override void BeforeStart()
		{
			// Entity types are registered in BeforeStart so they exist before Start adds the
			// holder.
			SchemaEntities.RegisterObjectTypes(starter);
		}
		
		public override void Start()
		{
			// The returned object is discarded. The call runs only for the handler's side effects,
			// before the holder is registered.
			System.Configuration.ConfigurationManager.GetSection("ZENDATRA.Server");
			starter.AddComponent(new ComponentKey(Name, "LoadSettingsHolder"), typeof(LoadSettingsHolder));
		}
	}
}
