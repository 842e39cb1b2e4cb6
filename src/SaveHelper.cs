using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine;

/// <summary>
/// Writes each saveable's model as JSON to the persistent data path and reads it back.
/// </summary>
public static class SaveHelper
{
	private const string cFileExtension = ".json";

	private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
	{
		ContractResolver = new SerializedFieldsResolver()
	};

	public static void Save<T>(ISaveable<T> saveable) where T : SaveableModel
	{
		T model = saveable.model;
		model.isChangeResistant = saveable.isChangeResistant;
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(GetPath(saveable.GetSaveFileName()), JsonConvert.SerializeObject(model, settings));
	}

	/// <summary>
	/// A saveable without a save file gets a new model.
	/// </summary>
	public static T Load<T>(ISaveable<T> saveable) where T : SaveableModel, new()
	{
		string path = GetPath(saveable.GetSaveFileName());
		T model = new T();
		if (File.Exists(path))
		{
			JsonConvert.PopulateObject(File.ReadAllText(path), model, settings);
		}
		return model;
	}

	/// <summary>
	/// Removes every save but those of change resistant saveables (options, tutorial, items).
	/// </summary>
	public static void WipeAllSaves()
	{
		if (!Directory.Exists(Application.persistentDataPath))
		{
			return;
		}

		foreach (string path in Directory.GetFiles(Application.persistentDataPath, "*" + cFileExtension))
		{
			SaveableModel model = JsonConvert.DeserializeObject<SaveableModel>(File.ReadAllText(path));
			if (!model.isChangeResistant)
			{
				File.Delete(path);
			}
		}
	}

	private static string GetPath(string saveFileName)
	{
		return Path.Combine(Application.persistentDataPath, saveFileName + cFileExtension);
	}

	/// <summary>
	/// Serializes what Unity serializes: public fields and [SerializeField] fields, no properties and
	/// nothing marked [NonSerialized].
	/// </summary>
	private class SerializedFieldsResolver : DefaultContractResolver
	{
		protected override List<MemberInfo> GetSerializableMembers(Type objectType)
		{
			List<MemberInfo> members = new List<MemberInfo>();
			for (Type type = objectType; type != null && type != typeof(object); type = type.BaseType)
			{
				members.AddRange(type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(field => (field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsDefined(typeof(NonSerializedAttribute))));
			}
			return members;
		}

		protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
		{
			JsonProperty property = base.CreateProperty(member, memberSerialization);
			property.Readable = true;
			property.Writable = true;
			return property;
		}
	}
}
