// Stand-in for Unity's engine, which can't run here and is not rebuilt: its values, input, screen, GUI, audio,
// particles and saved prefs, with only what the scripts call. Nothing is rendered or played.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		
		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}
		
		public float sqrMagnitude { get { return x * x + y * y; } }
		public float magnitude { get { return (float)System.Math.Sqrt(sqrMagnitude); } }
		/// <summary>
		/// Gives zero only at exactly zero length; Unity's gives zero below a small epsilon.
		/// </summary>
		public Vector2 normalized { get { return magnitude > 0 ? this * (1 / magnitude) : new Vector2(); } }
		
		public static Vector2 operator -(Vector2 a, Vector2 b){
			return new Vector2(a.x - b.x, a.y - b.y);
		}
		public static Vector2 operator *(Vector2 a, float d){
			return new Vector2(a.x * d, a.y * d);
		}
	}
	
	public struct Vector3 {
		public float x, y, z;
		
		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}
		
		public static Vector3 operator +(Vector3 a, Vector3 b){
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}
	
	public struct Color {
		public float r, g, b, a;
		
		public Color(float r, float g, float b, float a){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}
	
	public struct Rect {
		public float x, y, width, height;
		
		public Rect(float x, float y, float width, float height){
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
	
	public static class Mathf {
		public static float Clamp(float value, float min, float max){
			return value < min ? min : value > max ? max : value;
		}
		public static float Min(float a, float b){
			return a < b ? a : b;
		}
	}
	
	public static class Debug {
		public static void LogError(object message){
			System.Console.Error.WriteLine(message);
		}
	}
	
	public class HideInInspector : System.Attribute {
	}
	
	public class Texture2D : Object {
		public int width, height;
		
		public Texture2D(int width, int height){
			this.width = width;
			this.height = height;
		}
	}
	
	// Draws nothing: it keeps what was drawn last this frame.
	public static class GUI {
		public static Rect drawnRect;
		public static Texture2D drawnTexture;
		
		public static void DrawTexture(Rect position, Texture2D image){
			drawnRect = position;
			drawnTexture = image;
		}
	}
	
	public class Event {
		public static Event current = new Event();
		public Vector2 mousePosition;
	}
	
	public static class Screen {
		public static bool showCursor = true;
		public static int width = 1024, height = 768;
	}
	
	public class GUITexture : Behaviour {
		public Color color;
	}
	
	public class BoxCollider : Component {
		public Vector3 size;
		public bool enabled = true;
	}
	
	// Alive for duration seconds of frame time.
	public class ParticleSystem : Component {
		public float duration = 5.0f;
		private float time;
		
		void Update(){
			time += Time.deltaTime;
		}
		
		/// <summary>
		/// Depends only on elapsed frame time; Unity's IsAlive depends on whether particles remain
		/// or are still being emitted.
		/// </summary>
		public bool IsAlive(){
			return time < duration;
		}
	}
	
	public class AudioClip : Object {
	}
	
	public class AudioSource : Behaviour {
		public bool loop, isPlaying;
		public AudioClip clip;
		
		/// <summary>
		/// Only sets a flag, which stays true until Stop; Unity's isPlaying also turns false when a
		/// non-looping clip ends.
		/// </summary>
		public void Play(){
			isPlaying = true;
		}
		public void Stop(){
			isPlaying = false;
		}
	}
	
	// Kept in a text file in the working folder, a line a key, so that one run's values are there in the next.
	public static class PlayerPrefs {
		private const string file = "PlayerPrefs.txt";
		private static Dictionary<string, string> prefs;
		
		private static Dictionary<string, string> Prefs {
			get {
				if(prefs == null){
					prefs = new Dictionary<string, string>();
					if(File.Exists(file)) foreach(string line in File.ReadAllLines(file)){
						string[] pair = line.Split('\t');
						prefs[pair[0]] = pair[1];
					}
				}
				return prefs;
			}
		}
		
		/// <summary>
		/// Rewrites the file on every set, where Unity writes on PlayerPrefs.Save or on quit.
		/// </summary>
		private static void Set(string key, string value){
			Prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(pair => pair.Key + "\t" + pair.Value));
		}
		
		public static void SetInt(string key, int value){
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}
		public static void SetFloat(string key, float value){
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}
		public static int GetInt(string key){
			return HasKey(key) ? int.Parse(prefs[key], CultureInfo.InvariantCulture) : 0;
		}
		public static float GetFloat(string key){
			return HasKey(key) ? float.Parse(prefs[key], CultureInfo.InvariantCulture) : 0.0f;
		}
		public static bool HasKey(string key){
			return Prefs.ContainsKey(key);
		}
	}
}
