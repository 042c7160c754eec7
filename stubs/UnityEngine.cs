// Stand-in for the Unity engine's API (UnityEngine): only the types and members that the game's
// scripts use, and the few fields through which the player (player/Program.cs) plays the engine's
// part. Nothing is rendered and no physics is simulated; the maths is real.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Here only null is false; in Unity an object that was destroyed is false too.
		/// </summary>
		public static implicit operator bool (Object o)
		{
			return o != null;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// This makes a shallow copy of the one object, and position and rotation are only
			// printed. Unity copies the whole object with its children and places the copy at that
			// position and rotation.
			Object copy = (Object)original.MemberwiseClone();
			copy.name = original.name + " (Clone)";
			Console.WriteLine("Instantiate " + copy.name + " at " + position);
			return copy;
		}
	}

	public class Component : Object
	{
		/// <summary>
		/// Here each component gets a Transform of its own, while in Unity the components of one
		/// game object share its Transform.
		/// </summary>
		public Transform transform = new Transform();
		public Rigidbody rigidbody;
		public AudioSource audio;
	}

	public class MonoBehaviour : Component {}
	public class GameObject : Object {}
	public class Texture2D : Object {}
	public class Camera : Component {}
	public class GUIText : Component {}
	public class Collider : Component {}

	public class GUITexture : Component
	{
		public Texture2D texture;
		public Rect pixelInset;
	}

	public class Transform : Object
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint (Vector3 point)
		{
			return position + rotation * point;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 centerOfMass;
		public Vector3 velocity;
		public float drag;

		/// <summary>
		/// This does nothing here; in Unity it pushes the body.
		/// </summary>
		public void AddForceAtPosition (Vector3 force, Vector3 position) {}
	}

	public class AudioSource : Component
	{
		public float pitch = 1;
	}

	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius, suspensionDistance, motorTorque, brakeTorque, steerAngle;
		// Set by the player: how fast the wheel turns and the sideways slip of its ground contact.
		public float rpm, sidewaysSlip;

		/// <summary>
		/// Ground contact comes from one ray against the plane y = 0 rather than from Unity's
		/// physics, and the hit carries only the point and the slip the player set.
		/// </summary>
		public bool GetGroundHit (out WheelHit hit)
		{
			hit = new WheelHit();
			RaycastHit ground;
			if (!Physics.Raycast(transform.TransformPoint(center), -transform.up, out ground, suspensionDistance + radius))
				return false;
			hit.point = ground.point;
			hit.sidewaysSlip = sidewaysSlip;
			return true;
		}
	}

	public struct WheelHit
	{
		public Vector3 point;
		public float sidewaysSlip;
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		// Only the ground plane y = 0 is there to be hit.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			if (direction.y >= 0 || origin.y < 0)
				return false;
			float along = origin.y / -direction.y;
			hitInfo.point = origin + direction * along;
			return along * direction.magnitude <= distance;
		}
	}

	public class Collision
	{
		public ContactPoint[] contacts;
	}

	public struct ContactPoint
	{
		public Collider otherCollider;
	}

	public class WaitForSeconds
	{
		/// <summary>
		/// The seconds are ignored here; in Unity, yielding this from a coroutine makes it wait
		/// that long.
		/// </summary>
		public WaitForSeconds (float seconds) {}
	}

	public enum FontStyle { Normal, Bold }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None = 0, Escape = 27 }
	public enum AndroidActivityIndicatorStyle { Large }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r; this.g = g; this.b = b; this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x; this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 up { get { return new Vector2(0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator / (Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }

		// The unsigned angle between the two directions, in degrees from 0 to 180.
		public static float Angle (Vector2 from, Vector2 to)
		{
			return (float)(Math.Atan2(Math.Abs(from.x * to.y - from.y * to.x), from.x * to.x + from.y * to.y) * 180 / Math.PI);
		}

		public static float Distance (Vector2 a, Vector2 b)
		{
			return (a - b).magnitude;
		}

		public override string ToString ()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 Cross (Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public override string ToString ()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x; this.y = y; this.z = z; this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// Degrees around z first, then x, then y, as the engine turns them.
		public static Quaternion Euler (float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));
		}

		static Quaternion AngleAxis (float degrees, Vector3 axis)
		{
			double half = degrees * Math.PI / 360;
			Vector3 v = axis * (float)Math.Sin(half);
			return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
		}

		// The angles that Euler takes, each from 0 to 360.
		public Vector3 eulerAngles
		{
			get
			{
				double sinX = -2 * (y * z - w * x);
				return new Vector3(Degrees(Math.Asin(Math.Clamp(sinX, -1, 1))),
					Degrees(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
					Degrees(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
			}
		}

		static float Degrees (double radians)
		{
			return (float)((radians * 180 / Math.PI + 360) % 360);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x; this.y = y; this.width = width; this.height = height;
		}

		public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }

		public bool Contains (Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	// Stand-in: the GUI matrix holds only the rotation, in degrees, that RotateAroundPivot puts in it.
	public struct Matrix4x4
	{
		public float rotation;
	}

	public static class Mathf
	{
		public static float Abs (float f) { return Math.Abs(f); }
		public static int Min (int a, int b) { return Math.Min(a, b); }

		public static bool Approximately (float a, float b)
		{
			return Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8);
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public int fontSize;
		public FontStyle fontStyle;
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
	}

	// Draws nothing: each call is recorded as a line of what the frame drew.
	public static class GUI
	{
		public static Matrix4x4 matrix;
		// Set by the player: the click of this frame, in GUI space, until a button takes it.
		public static Vector2? click;
		public static List<string> drawn = new List<string>();

		public static void DrawTexture (Rect position, Texture2D image)
		{
			if (image == null)
				throw new ArgumentNullException(nameof(image), "DrawTexture with no texture");
			Record("texture " + image.name, position);
		}

		public static bool Button (Rect position, string text, GUIStyle style)
		{
			return Button(position, text == "" ? style.normal.background : null, text, style);
		}

		public static bool Button (Rect position, Texture2D image, GUIStyle style)
		{
			return Button(position, image, "", style);
		}

		static bool Button (Rect position, Texture2D image, string text, GUIStyle style)
		{
			Record("button " + (image ? image.name : text), position);
			if (click == null || !position.Contains(click.Value))
				return false;
			click = null;
			return true;
		}

		public static void Label (Rect position, string text, GUIStyle style)
		{
			Record("label " + text, position);
		}

		static void Record (string what, Rect r)
		{
			string line = string.Format(CultureInfo.InvariantCulture, "{0} {1:0} {2:0} {3:0} {4:0}", what, r.x, r.y, r.width, r.height);
			drawn.Add(matrix.rotation == 0 ? line : line + " rotated " + matrix.rotation.ToString("0.###", CultureInfo.InvariantCulture));
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot (float angle, Vector2 pivotPoint)
		{
			// Here the angle is only added up and the pivot is ignored; Unity turns the GUI matrix
			// around the pivot point.
			GUI.matrix.rotation += angle;
		}
	}

	public static class Resources
	{
		// A picture named by its path where Resources/<path>.png lies beside the program, else null.
		public static Object Load (string path)
		{
			return File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Texture2D { name = path } : null;
		}
	}

	public static class Screen
	{
		public static int width, height;
	}

	public static class Time
	{
		public static float deltaTime, timeSinceLevelLoad, timeScale = 1;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		// Set by the player: the key that goes down in this frame.
		public static KeyCode keyDown;

		public static bool GetKeyDown (KeyCode key)
		{
			return key == keyDown;
		}
	}

	public static class PlayerPrefs
	{
		// Kept in memory for the run.
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt (string key, int defaultValue = 0)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) { ints[key] = value; }
		/// <summary>
		/// This does nothing here; Unity writes the saved values to disk.
		/// </summary>
		public static void Save () {}
		public static void DeleteAll () { ints.Clear(); }
	}

	public static class Application
	{
		public static int loadedLevel;
		// The scene (build index or name) that LoadLevel asked for; the player loads it when the frame ends.
		public static object levelToLoad;

		public static void LoadLevel (int index) { levelToLoad = index; }
		public static void LoadLevel (string name) { levelToLoad = name; }
		public static void OpenURL (string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class Handheld
	{
		public static void SetActivityIndicatorStyle (AndroidActivityIndicatorStyle style)
		{
			Console.WriteLine("Handheld.SetActivityIndicatorStyle " + style);
		}

		public static void StartActivityIndicator ()
		{
			Console.WriteLine("Handheld.StartActivityIndicator");
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine(message);
		}
	}
}
