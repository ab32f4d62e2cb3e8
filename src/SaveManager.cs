/*
 * Keeps the whole game state in the shared m_data and moves it to and from per-slot JSON files
 * with System.Text.Json. Init builds a fresh state in memory, Load replaces m_data from a file,
 * and Save stamps the time and writes the file. Load and Save both set m_Slot, so OnGameSave
 * reuses the last slot touched; before either runs, m_Slot is 0 and OnGameSave writes slot 0.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

/// <summary>
/// ゲームファイル（スロット 0..9）. One JSON file a slot under Application.persistentDataPath.
/// m_data is null until Init or Load. OnGameSave writes to the slot last loaded or saved.
/// </summary>
public static class SaveManager
{
	/// <summary>
	/// 1スロット分のデータ. Arrays are indexed by student slot (0..127).
	/// </summary>
	public class GameData
	{
		public bool bFemale = true;			// プレイヤーが女子
		public string FemaleName = "Hina Aoki";
		public string MaleName = "Sora Aoki";
		public string SaveDataTime = "";

		public int Money;
		public int Score;
		public int ClubNo = -1;				// 部活（-1 = なし）
		public int LoverNo = -1;			// 恋人（-1 = なし）
		public int PlayTime;				// 分
		public int DayHour = 8;
		public int DayMinute;
		public int DayCount = 1;
		public int DayWeather;
		public int ChapterNo;

		public int Study_Literature;
		public int Study_Arts;
		public int Study_Physical;
		public int Study_Science;
		public int Study_Trivia;

		public int WeaponNo;

		// 他の生徒の制服 (1..4)
		public int OtherStudentsUniform_Female = 2;
		public int OtherStudentsUniform_Male = 2;

		// 女
		public int Female_HairNo;
		public int Female_FaceNo;
		public int Female_HairColor;
		public int Female_CostumeNo = 2;
		public int Female_AccFaceNo;
		public int Female_AccHeadNo = 8;
		public int Female_AccBodyNo = 21;

		// 男
		public int Male_HairNo;
		public int Male_FaceNo;
		public int Male_HairColor;
		public int Male_CostumeNo = 2;
		public int Male_AccFaceNo;
		public int Male_AccHeadNo = 8;
		public int Male_AccBodyNo = 21;

		// プレイヤー
		public Vector3 Position;
		public Quaternion Rotation;

		// 生徒
		public Vector3[] StudentPos = new Vector3[128];
		public Quaternion[] StudentRot = new Quaternion[128];
		public int[] StudentWeapon = new int[128];
		public int[] StudentCostumeFemale = new int[128];
		public int[] StudentCostumeMale = new int[128];
		public bool[] bKill = new bool[128];
		public bool[] bErasure = new bool[128];
		public bool[] bStudentHomeFlag = new bool[128];
	}

	public static GameData m_data;

	static int m_Slot;		// 最後に読んだ・書いたスロット

	/// <summary>
	/// IncludeFields is needed because GameData keeps its data in public fields, which
	/// System.Text.Json skips by default. The two converters write Vector3 and Quaternion as plain
	/// number arrays, not as objects with their properties.
	/// </summary>
	static readonly JsonSerializerOptions Options = new JsonSerializerOptions {
		IncludeFields = true,
		Converters = { new Vector3Json(), new QuaternionJson() }
	};

	/// <summary>
	/// 新規データ. The player and every student start at the spawn point; students carry the bag
	/// (weapon 1) and the default uniforms.
	/// </summary>
	public static void Init()
	{
		m_data = new GameData();
		m_data.Position = new Vector3(-52.15f, 0.68f, 8.28f);
		m_data.Rotation = Quaternion.identity;
		// The bound 128 matches the student array sizes. Each student's costumes copy
		// OtherStudentsUniform_Female and _Male, so changing those defaults changes the student
		// costumes of new games.
		for( int i = 0; i < 128; i++ )
		{
			m_data.StudentPos[i] = m_data.Position;
			m_data.StudentRot[i] = m_data.Rotation;
			m_data.StudentWeapon[i] = 1;
			m_data.StudentCostumeFemale[i] = m_data.OtherStudentsUniform_Female;
			m_data.StudentCostumeMale[i] = m_data.OtherStudentsUniform_Male;
		}
	}

	public static bool IsGameFile(int slot)
	{
		return File.Exists(FilePath(slot));
	}

	public static void Load(int slot)
	{
		// Deserialize runs GameData's constructor first, so any field missing from the file keeps
		// its initializer value. File.ReadAllText throws when the slot has no file, which callers
		// can check beforehand with IsGameFile.
		m_data = JsonSerializer.Deserialize<GameData>(File.ReadAllText(FilePath(slot)), Options);
		m_Slot = slot;
	}

	public static void Save(int slot)
	{
		m_Slot = slot;
		// InvariantCulture keeps the '/' and ':' separators literal whatever the device's locale;
		// the time is local time.
		m_data.SaveDataTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture);
		File.WriteAllText(FilePath(slot), JsonSerializer.Serialize(m_data, Options));
	}

	public static void RemoveGameFile(int slot)
	{
		// File.Delete does not throw when the file is already gone; m_data and m_Slot are left as
		// they are.
		File.Delete(FilePath(slot));
	}

	// 今のスロットに保存
	public static void OnGameSave()
	{
		Save(m_Slot);
	}

	static string FilePath(int slot)
	{
		// Example: slot 3 gives persistentDataPath/game3.json. Any int is accepted here, so
		// keeping to 0..9 is up to the callers.
		return Path.Combine(Application.persistentDataPath, "game" + slot + ".json");
	}

	// Vector3 / Quaternion は数の配列で書く
	class Vector3Json : JsonConverter<Vector3>
	{
		public override Vector3 Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options)
		{
			float[] v = JsonSerializer.Deserialize<float[]>(ref reader, options);
			// An array with fewer than three numbers throws IndexOutOfRangeException here; extra
			// numbers are ignored.
			return new Vector3(v[0], v[1], v[2]);
		}

		public override void Write(Utf8JsonWriter writer, Vector3 value, JsonSerializerOptions options)
		{
			JsonSerializer.Serialize(writer, new float[] { value.x, value.y, value.z }, options);
		}
	}

	class QuaternionJson : JsonConverter<Quaternion>
	{
		public override Quaternion Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options)
		{
			float[] v = JsonSerializer.Deserialize<float[]>(ref reader, options);
			// The order x, y, z, w matches Write and the Quaternion constructor, so a round trip
			// keeps the rotation.
			return new Quaternion(v[0], v[1], v[2], v[3]);
		}

		public override void Write(Utf8JsonWriter writer, Quaternion value, JsonSerializerOptions options)
		{
			JsonSerializer.Serialize(writer, new float[] { value.x, value.y, value.z, value.w }, options);
		}
	}
}
