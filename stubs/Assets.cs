// Stand-in of the Unity engine (not the engine): assets read from the Resources folder beside the program, and PlayerPrefs kept in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Sprite : Object
	{
		internal Vector2 size;
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
	}

	public class AudioClip : Object
	{
		internal float length;
	}

	public static class Resources
	{
		static readonly string[] textExtensions = { ".txt", ".xml", ".json", ".bytes" };
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static T Load<T>(string a_path) where T : Object { return (T)Load(a_path, typeof(T)); }

		/// <summary>
		/// A text file as a TextAsset, a PNG as a Sprite, a WAV as an AudioClip, a JSON file as a
		/// ScriptableObject of that type; null where there is no such file.
		/// </summary>
		public static Object Load(string a_path, Type a_type)
		{
			string key = a_type.Name + ":" + a_path;
			Object asset;
			if (loaded.TryGetValue(key, out asset))
				return asset;
			string file = Path.Combine(folder, a_path);
			if (a_type == typeof(Sprite) && File.Exists(file + ".png"))
			{
				Vector2 size = PngSize(file + ".png");
				asset = new Sprite { name = Path.GetFileName(a_path), size = size };
			}
			else if (a_type == typeof(AudioClip) && File.Exists(file + ".wav"))
			{
				byte[] wav = File.ReadAllBytes(file + ".wav");
				asset = new AudioClip { name = Path.GetFileName(a_path), length = (wav.Length - 44) / (float)BitConverter.ToInt32(wav, 28) };
			}
			else if (typeof(ScriptableObject).IsAssignableFrom(a_type) && File.Exists(file + ".json"))
			{
				JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
				options.Converters.Add(new JsonStringEnumConverter());
				asset = (Object)JsonSerializer.Deserialize(File.ReadAllText(file + ".json"), a_type, options);
				asset.name = Path.GetFileName(a_path);
			}
			else if (a_type == typeof(TextAsset))
			{
				string found = Array.Find(textExtensions, e => File.Exists(file + e));
				if (found != null)
					asset = new TextAsset { name = Path.GetFileName(a_path), text = File.ReadAllText(file + found) };
			}
			if (asset != null)
				loaded[key] = asset;
			return asset;
		}

		/// <summary>
		/// A sheet: one PNG of square cells side by side, cut by its height; cell i is named
		/// sheet_i.
		/// </summary>
		public static Object[] LoadAll(string a_path, Type a_type)
		{
			string key = "sheet:" + a_path;
			Object sheet;
			if (loaded.TryGetValue(key, out sheet))
				return ((SheetAsset)sheet).cells;
			string file = Path.Combine(folder, a_path) + ".png";
			if (a_type != typeof(Sprite) || !File.Exists(file))
				return new Object[0];
			Vector2 size = PngSize(file);
			Object[] cells = new Object[(int)(size.x / size.y)];
			for (int i = 0; i < cells.Length; i++)
				cells[i] = new Sprite { name = Path.GetFileName(a_path) + "_" + i, size = new Vector2(size.y, size.y) };
			loaded[key] = new SheetAsset { cells = cells };
			return cells;
		}

		/// <summary>
		/// Forgets the loaded assets; the next Load reads them again.
		/// </summary>
		public static void UnloadUnusedAssets() { loaded.Clear(); }

		static Vector2 PngSize(string a_file)
		{
			byte[] header = new byte[24];
			using (FileStream stream = File.OpenRead(a_file))
				stream.ReadExactly(header, 0, 24);
			return new Vector2(ReadBigEndian(header, 16), ReadBigEndian(header, 20));
		}

		static int ReadBigEndian(byte[] a_bytes, int a_offset)
		{
			return (a_bytes[a_offset] << 24) | (a_bytes[a_offset + 1] << 16) | (a_bytes[a_offset + 2] << 8) | a_bytes[a_offset + 3];
		}

		class SheetAsset : Object
		{
			public Object[] cells;
		}
	}

	/// <summary>
	/// Kept in a file, one key and value a line; setting path reads that file anew.
	/// </summary>
	public static class PlayerPrefs
	{
		static string filePath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, string> values;

		public static string path
		{
			get { return filePath; }
			set { filePath = value; values = null; }
		}

		static Dictionary<string, string> Values()
		{
			if (values == null)
			{
				values = new Dictionary<string, string>();
				if (File.Exists(filePath))
				{
					foreach (string line in File.ReadAllLines(filePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0)
							values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				}
			}
			return values;
		}

		public static string GetString(string a_key, string a_defaultValue)
		{
			string value;
			return Values().TryGetValue(a_key, out value) ? value : a_defaultValue;
		}

		public static void SetString(string a_key, string a_value)
		{
			Values()[a_key] = a_value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values)
				lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(filePath, lines);
		}
	}
}
