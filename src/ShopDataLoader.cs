using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

/// <summary>
/// Makes the shop's data assets from the lists in Data/ beside the program, one JSON array of
/// entries a file, enums by name.
/// </summary>
public static class ShopDataLoader
{
	static readonly JsonSerializerOptions _Options = new JsonSerializerOptions
	{
		IncludeFields = true,
		Converters = { new JsonStringEnumConverter() },
	};

	public static CostumeData Costumes() { return Load<CostumeData, Costume>("Costumes"); }
	public static PowersData Powers() { return Load<PowersData, Power>("Powers"); }
	public static LevelsData Levels() { return Load<LevelsData, Level>("Levels"); }
	public static PremiumData Premium() { return Load<PremiumData, Premium>("Premium"); }

	/// <summary>
	/// A new asset named name (the new-item tags key on it) holding the entries of Data/name.json.
	/// </summary>
	public static TData Load<TData, T>(string name) where TData : CommonScriptableData<T> where T : CommonStoreData
	{
		TData asset = ScriptableObject.CreateInstance<TData>();
		asset.name = name;
		string path = Path.Combine(AppContext.BaseDirectory, "Data", name + ".json");
		asset.Data = JsonSerializer.Deserialize<T[]>(File.ReadAllText(path), _Options);
		return asset;
	}
}
