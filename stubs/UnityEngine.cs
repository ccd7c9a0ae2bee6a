// A plain stand-in for the Unity engine: only the members that src/ and example/ call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object { public string name; }
	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Camera camera => GetComponent<Camera>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}
	public class Behaviour : Component {}
	public class MonoBehaviour : Behaviour {}
	public class Camera : Behaviour { public float fieldOfView = 60; }
	public class GUITexture : Behaviour { public Rect pixelInset; public bool HitTest(Vector2 p) => pixelInset.Contains(p); }
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = rotation * Vector3.forward, r = rotation * new Vector3(1, 0, 0), u = rotation * new Vector3(0, 1, 0);
				return new Vector3(Deg(Math.Asin(-f.y)), Deg(Math.Atan2(f.x, f.z)), Deg(Math.Atan2(r.y, u.y)));
			}
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}
		static float Deg(double a) => (float)((a * 180 / Math.PI + 360) % 360);
	}
	public class GameObject : Object
	{
		public Transform transform;
		List<Component> components = new();
		public GameObject(string name) { this.name = name; transform = new Transform { gameObject = this }; }
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		// Calls the named message (Awake, Start, FixedUpdate, Update, OnGUI) on each component that has it.
		public void SendMessage(string message)
		{
			// A component without the method is skipped silently, unlike Unity, whose SendMessage
			// by default logs an error when nothing receives it.
			foreach (var c in components)
				c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
		}
	}
	public class RequireComponent : Attribute { public RequireComponent(Type t) {} }
	public class HideInInspector : Attribute {}

	public struct Vector2 { public float x, y; public Vector2(float x, float y) { this.x = x; this.y = y; } }
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}
	public struct Quaternion
	{
		N.Quaternion q;
		const float rad = (float)Math.PI / 180;
		public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };
		// Turns z degrees around z, then x around x, then y around y.
		public static Quaternion Euler(float x, float y, float z) =>
			new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad) };
		public static Vector3 operator *(Quaternion r, Vector3 v)
		{
			var t = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), r.q);
			return new Vector3(t.X, t.Y, t.Z);
		}
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion { q = N.Quaternion.Lerp(a.q, b.q, Mathf.Clamp(t, 0, 1)) };
	}
	/// <summary>
	/// Only the scale is kept, unlike Unity's TRS, which also holds the translation and rotation.
	/// </summary>
	public struct Matrix4x4 { public Vector3 scale; public static Matrix4x4 TRS(Vector3 t, Quaternion r, Vector3 s) => new Matrix4x4 { scale = s }; }
	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}
	public struct LayerMask { public int value; public static implicit operator LayerMask(int v) => new LayerMask { value = v }; }
	public struct RaycastHit { public float distance; }
	public static class Physics
	{
		// Walls are planes through a point, facing along their normal, on a layer.
		public static List<(Vector3 point, Vector3 normal, int layer)> walls = new();
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (var w in walls)
			{
				float d = Vector3.Dot(w.point + -origin, w.normal) / Vector3.Dot(direction, w.normal);
				if ((layerMask & 1 << w.layer) != 0 && d >= 0 && d <= maxDistance && d < hitInfo.distance)
					hitInfo.distance = d;
			}
			return hitInfo.distance <= maxDistance;
		}
	}
	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
		public static int RoundToInt(float f) => (int)Math.Round(f);
		// Turns the shorter way round toward target, closing in over about smoothTime.
		public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime)
		{
			// The velocity passed in is ignored and overwritten. Each step closes deltaTime /
			// smoothTime of the shortest angular gap, unlike Unity's spring-damper easing.
			currentVelocity = ((target - current) % 360 + 540) % 360 - 180;
			currentVelocity /= Math.Max(smoothTime, Time.deltaTime);
			return current + currentVelocity * Time.deltaTime;
		}
	}
	public enum TouchPhase { Began, Moved, Stationary }
	public enum KeyCode { C, R }
	public struct Touch { public Vector2 position; public TouchPhase phase; }
	public static class Input
	{
		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static KeyCode? key; // the key pressed this frame
		public static bool GetKeyDown(KeyCode k) => key == k;
	}
	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// This is a fixed 0.02 s step scaled by timeScale, unlike Unity, where deltaTime is the
		/// measured frame time.
		/// </summary>
		public static float deltaTime => 0.02f * timeScale;
	}
	public static class Screen { public static int width, height; }
	public static class AudioListener { public static float volume = 1; }
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> Read() => (File.Exists(file) ? File.ReadAllLines(file) : new string[0])
			.Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
		public static bool HasKey(string key) => Read().ContainsKey(key);
		public static int GetInt(string key) => Read().GetValueOrDefault(key);
		public static void SetInt(string key, int value)
		{
			var prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}
	public static class Application
	{
		public static string[] levels = { "GamePlay" };
		public static int loadedLevel;
		public static Action<string> load; // set by the example, which builds the scene anew
		public static void LoadLevel(int index) => LoadLevel(levels[index]);
		public static void LoadLevel(string name) { loadedLevel = Array.IndexOf(levels, name); load(name); }
	}
	public class Texture2D : Object {}
	public class GUIStyle {}
	public class GUISkin { public GUIStyle label = new GUIStyle(); public GUIStyle[] customStyles; }
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
		public static Vector2? tap; // a tap this frame, in screen pixels
		public static List<string> drawn = new();
		public static bool Button(Rect position, Texture2D image, string style)
		{
			drawn.Add(image.name);
			return tap is Vector2 p && position.Contains(new Vector2(p.x / matrix.scale.x, p.y / matrix.scale.y));
		}
		public static void Label(Rect position, string text, GUIStyle style) => drawn.Add(text);
		/// <summary>
		/// Draws and records nothing, unlike Unity's Box, so box text never shows up in drawn.
		/// </summary>
		public static void Box(Rect position, string text) {}
	}
}
