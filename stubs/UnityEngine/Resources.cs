// Stand-in for the Unity engine's Resources folder, read from Resources/ beside the program:
// *.prefab.json gives a prefab (an asset outside the scene), *.asset.json a data asset, .txt/.json a
// TextAsset, .png a blank Texture2D, .mat a Material (a one-line shader name). Unknown path: null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			if (!loaded.TryGetValue(path, out asset))
			{
				asset = Read(Path.Combine(AppContext.BaseDirectory, "Resources", path));
				if (asset == null) return null;
				asset.name = Path.GetFileName(path);
				loaded[path] = asset;
			}
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (var pair in new List<KeyValuePair<string, Object>>(loaded))
			{
				if (pair.Value == assetToUnload) loaded.Remove(pair.Key);
			}
		}

		/// <summary>
		/// Drops every cached asset, in use or not, and returns nothing to wait on; Unity's version
		/// returns an AsyncOperation and frees only assets that nothing references. Here a later
		/// Load of the same path builds a new object even while the old one is still held.
		/// </summary>
		public static void UnloadUnusedAssets()
		{
			loaded.Clear();
		}

		static Object Read(string file)
		{
			if (File.Exists(file + ".prefab.json"))
			{
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file + ".prefab.json")))
				{
					var late = new List<Action>();
					GameObject root = Build(doc.RootElement, null, late, null);
					foreach (Action fill in late) fill();
					return root;
				}
			}
			if (File.Exists(file + ".asset.json"))
			{
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file + ".asset.json")))
				{
					foreach (JsonProperty p in doc.RootElement.EnumerateObject())
					{
						var asset = (Object)Activator.CreateInstance(TypeNamed(p.Name), true);
						Fill(asset, p.Value, null);
						return asset;
					}
				}
			}
			foreach (string ext in new[] { ".txt", ".json" })
			{
				if (File.Exists(file + ext)) return new TextAsset { text = File.ReadAllText(file + ext) };
			}
			if (File.Exists(file + ".png")) return new Texture2D();
			if (File.Exists(file + ".mat")) return new Material(Shader.Find(File.ReadAllText(file + ".mat").Trim()));
			return null;
		}

		// One GameObject: name, active, components (type name to fields) and children. Fields are
		// filled once the whole tree exists, so that paths can point anywhere inside it.
		static GameObject Build(JsonElement e, Transform parent, List<Action> late, GameObject root)
		{
			JsonElement v;
			var go = new GameObject(e.GetProperty("name").GetString(), false);
			root = root ?? go;
			if (e.TryGetProperty("active", out v)) go.activeSelf = v.GetBoolean();
			if (parent != null) go.transform.SetParent(parent);
			if (e.TryGetProperty("components", out v))
			{
				foreach (JsonProperty p in v.EnumerateObject())
				{
					Type t = TypeNamed(p.Name);
					Component c = t == typeof(Transform) ? go.transform : go.Attach(t);
					JsonElement fields = p.Value.Clone();
					GameObject top = root;
					late.Add(() => Fill(c, fields, top));
				}
			}
			if (e.TryGetProperty("children", out v))
			{
				foreach (JsonElement child in v.EnumerateArray()) Build(child, go.transform, late, root);
			}
			return go;
		}

		static void Fill(object target, JsonElement fields, GameObject root)
		{
			foreach (JsonProperty p in fields.EnumerateObject())
			{
				FieldInfo f = null;
				foreach (FieldInfo s in Object.SerializedFields(target.GetType()))
				{
					if (s.Name == p.Name) f = s;
				}
				// A JSON key that names no serialized field throws here, whereas Unity skips
				// serialized data for a field the script no longer has.
				if (f == null) throw new ArgumentException(target.GetType().Name + " has no field " + p.Name);
				f.SetValue(target, Value(p.Value, f.FieldType, root));
			}
		}

		static object Value(JsonElement v, Type t, GameObject root)
		{
			if (v.ValueKind == JsonValueKind.Null) return null;
			if (t == typeof(string)) return v.ToString();
			if (t == typeof(bool)) return v.GetBoolean();
			if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt32());
			if (t.IsPrimitive) return Convert.ChangeType(v.GetDouble(), t);
			if (t == typeof(Vector3) || t == typeof(Color))
			{
				var n = new List<float>();
				foreach (JsonElement x in v.EnumerateArray()) n.Add(x.GetSingle());
				while (n.Count < 4) n.Add(t == typeof(Color) ? 1 : 0);
				if (t == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
				return new Color(n[0], n[1], n[2], n[3]);
			}
			if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type item = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
				foreach (JsonElement x in v.EnumerateArray()) list.Add(Value(x, item, root));
				if (!t.IsArray) return list;
				Array a = Array.CreateInstance(item, list.Count);
				list.CopyTo(a, 0);
				return a;
			}
			if (typeof(Object).IsAssignableFrom(t))
			{
				string path = v.GetString();
				Object o = path.StartsWith("@") ? Resources.Load(path.Substring(1)) : Child(root, path);
				GameObject go = o as GameObject;
				return go != null && t != typeof(GameObject) && t != typeof(Object) ? go.GetComponent(t) : o;
			}
			object instance = Activator.CreateInstance(t, true);
			Fill(instance, v, root);
			return instance;
		}

		// "." is the prefab's root; "Panel/Name" a path of child names below it.
		static GameObject Child(GameObject root, string path)
		{
			GameObject go = root;
			if (path == ".") return go;
			foreach (string part in path.Split('/'))
			{
				Transform next = go.transform.children.Find(t => t.gameObject.name == part);
				if (next == null) throw new ArgumentException("No object " + path + " in " + root.name);
				go = next.gameObject;
			}
			return go;
		}

		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		static Type TypeNamed(string name)
		{
			Type found;
			if (types.TryGetValue(name, out found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (a.IsDynamic) continue;
				foreach (Type t in a.GetTypes())
				{
					if (t.FullName == name || (t.Name == name && found == null && typeof(Object).IsAssignableFrom(t))) found = t;
				}
			}
			if (found == null) throw new ArgumentException("Unknown type " + name);
			return types[name] = found;
		}
	}
}
