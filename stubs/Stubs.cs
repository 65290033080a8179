// Stand-in for the GEst and VCLib frameworks (not served by any registry): objects are kept in memory instead of GEst's database.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Xml;
using GEst.Common;
using GEst.Expression;

namespace VCLib.Common
{
	public record ComponentKey(string Schema, string Name);

	public class Starter
	{
		public static readonly Dictionary<string, Type> ObjectTypes = new Dictionary<string, Type>();
		readonly Dictionary<ComponentKey, Type> components = new Dictionary<ComponentKey, Type>();

		public void RegisterObjectType(string storedEntity, Type type) => ObjectTypes[storedEntity] = type;
		public void AddComponent(ComponentKey key, Type type) => components[key] = type;

		/// <summary>
		/// Запускает схемы, как хост: BeforeStart каждой, Start каждой, затем создает компоненты.
		/// </summary>
		public void Start(params SchemaStarter[] schemas)
		{
			foreach (SchemaStarter schema in schemas) schema.BeforeStart();
			foreach (SchemaStarter schema in schemas) schema.Start();
			foreach (Type type in components.Values) Activator.CreateInstance(type);
		}
	}
}

namespace GEst.Common
{
	public static class BooleanSwitchHolder
	{
		public static BooleanSwitch Create(string displayName, string description, string defaultSwitchValue, object owner) => new BooleanSwitch(displayName, description, defaultSwitchValue ?? "0");
	}

	public static class ConfigurationHelper
	{
		public static void GetInteger(XmlNode section, string name, ref int value)
		{
			if (int.TryParse(section?.Attributes?[name]?.Value, out int result)) value = result;
		}
	}

	public abstract class SchemaStarter
	{
		protected VCLib.Common.Starter starter;
		protected SchemaStarter(VCLib.Common.Starter starter) { this.starter = starter; }
		public abstract string Name { get; }
		public virtual void BeforeStart() { }
		public virtual void Start() { }
	}

	/// <summary>
	/// Хранилище объектов в памяти: строки атрибутов по хранимым сущностям.
	/// </summary>
	public static class ObjectStorage
	{
		public static readonly Dictionary<string, List<Dictionary<string, object>>> Rows = new Dictionary<string, List<Dictionary<string, object>>>();
		public static event Action<string> Changed;

		public static void Add(string storedEntity, Dictionary<string, object> row)
		{
			if (!Rows.TryGetValue(storedEntity, out var rows)) Rows[storedEntity] = rows = new List<Dictionary<string, object>>();
			rows.Add(row);
			Changed?.Invoke(storedEntity);
		}
	}

	public record AttributeValue<T>(T Value);

	public class BusinessObject
	{
		public readonly Dictionary<string, object> Attributes = new Dictionary<string, object>();
		protected AttributeValue<T> Get<T>(Step attribute) => new AttributeValue<T>((T)Attributes.GetValueOrDefault(attribute.Name, default(T)));
	}

	public record Step(string Name)
	{
		public static readonly Step All = new Step("*");
	}

	public record Path(Step Step);

	public class PathsCollection : List<Step>
	{
		public PathsCollection(params Step[] steps) : base(steps) { }
	}

	public record ProcessKey(string Name, string Value);

	public class Query
	{
		readonly string storedEntity;
		public PathsCollection ReturnAttributes;
		public Criterion Condition;

		public Query(string storedEntity) { this.storedEntity = storedEntity; }

		public IEnumerable<BusinessObject> Run()
		{
			foreach (var row in ObjectStorage.Rows.GetValueOrDefault(storedEntity) ?? new List<Dictionary<string, object>>())
			{
				if (Condition?.IsMet(row) == false) continue;
				var bo = (BusinessObject)Activator.CreateInstance(VCLib.Common.Starter.ObjectTypes[storedEntity]);
				foreach (var attribute in row)
					if (ReturnAttributes.Exists(s => s == Step.All || s.Name == attribute.Key)) bo.Attributes[attribute.Key] = attribute.Value;
				yield return bo;
			}
		}
	}
}

namespace GEst.Common.Holders
{
	public abstract class BaseObjectHolder<TKey, T> where T : BusinessObject
	{
		public string Description { get; set; }
		protected string storedEntity;
		Dictionary<TKey, T> objects;

		protected BaseObjectHolder()
		{
			ObjectStorage.Changed += entity => { if (GetProcessKeys().Exists(k => k.Value == entity)) objects = null; };
		}

		public virtual List<ProcessKey> GetProcessKeys() => GetNotifyKeys();
		public virtual List<ProcessKey> GetNotifyKeys() => new List<ProcessKey>();
		protected virtual PathsCollection GetRequiredAttributes() => new PathsCollection();
		protected abstract TKey GetHashKey(T bo);

		/// <summary>
		/// Объект по ключу; все объекты загружаются заново после изменения сущности из GetProcessKeys().
		/// </summary>
		public T Get(TKey key)
		{
			if (objects == null)
			{
				objects = new Dictionary<TKey, T>();
				foreach (T bo in new Query(storedEntity) { ReturnAttributes = GetRequiredAttributes() }.Run()) objects[GetHashKey(bo)] = bo;
			}
			return objects.GetValueOrDefault(key);
		}
	}
}

namespace GEst.Expression
{
	public enum CriterionOperator { REGEXP }

	public record ConstOperand(object Value);

	public record Criterion(Path Path, ConstOperand Operand, CriterionOperator Operator)
	{
		public bool IsMet(Dictionary<string, object> row) => Regex.IsMatch(Convert.ToString(row.GetValueOrDefault(Path.Step.Name)), Convert.ToString(Operand.Value));
	}
}
