// Stand-in for Unity's engine, which can't run here and is not rebuilt: the objects, components and scene,
// with only what the scripts call, and Application.RunFrame, the frame loop that the host drives.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		
		public static implicit operator bool(Object o){
			return !ReferenceEquals(o, null) && !o.destroyed;
		}
		public static bool operator ==(Object x, Object y){
			if(ReferenceEquals(x, null)) return !y;
			if(ReferenceEquals(y, null)) return !x;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y){
			return !(x == y);
		}
		public override bool Equals(object o){
			return ReferenceEquals(this, o);
		}
		public override int GetHashCode(){
			return base.GetHashCode();
		}
		
		/// <summary>
		/// Takes only a GameObject here; Unity's Destroy also takes components.
		/// </summary>
		public static void Destroy(GameObject obj){
			GameObject.dying.Add(obj);
		}
		public static void DestroyObject(GameObject obj){
			Destroy(obj);
		}
		public static void DontDestroyOnLoad(GameObject target){
			target.keep = true;
		}
	}
	
	public sealed class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<GameObject> dying = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool keep;
		public string name;
		public Transform transform;
		
		public GameObject(string name){
			this.name = name;
			scene.Add(this);
			transform = AddComponent<Transform>();
		}
		
		/// <summary>
		/// Awake waits for the next RunFrame here; Unity calls it within AddComponent for an active
		/// object.
		/// </summary>
		public T AddComponent<T>() where T : Component {
			T component = (T)System.Activator.CreateInstance(typeof(T), true);
			component.gameObject = this;
			components.Add(component);
			return component;
		}
		
		public T GetComponent<T>() where T : Component {
			foreach(Component component in components) if(component is T) return (T)component;
			return null;
		}
		
		/// <summary>
		/// A message no component takes is dropped here; Unity logs an error by default.
		/// </summary>
		public void SendMessage(string methodName, object value = null){
			foreach(Component component in components.ToArray()) component.Call(methodName, value);
		}
		
		internal void Kill(){
			destroyed = true;
			foreach(Component component in components) component.destroyed = true;
			scene.Remove(this);
		}
	}
	
	public class Component : Object {
		public GameObject gameObject;
		internal bool awoken, started;
		
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		
		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
		
		// A message is the component's own method of that name, private ones too, called with the value where it takes one.
		internal void Call(string methodName, object value){
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method == null || destroyed) return;
			object[] parameters = method.GetParameters().Length == 0 ? null : new object[]{ value };
			method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, parameters, null);
		}
	}
	
	public class Behaviour : Component {
	}
	
	public class MonoBehaviour : Behaviour {
	}
	
	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}
	
	public static class Time {
		public static float deltaTime;
	}
	
	public static class Application {
		public static string loadedLevelName = string.Empty;
		
		public static void LoadLevel(string name){
			foreach(GameObject go in GameObject.scene.ToArray()) if(!go.keep) go.Kill();
			loadedLevelName = name;
			foreach(GameObject go in GameObject.scene.ToArray()) go.SendMessage("OnLevelWasLoaded");
		}
		
		// Not Unity's: one frame. Awake to every component not yet woken, then Start to every one not yet started,
		// then Update and OnGUI to all; what was destroyed during the frame goes at its end.
		public static void RunFrame(float deltaTime){
			Time.deltaTime = deltaTime;
			List<Component> all = new List<Component>();
			foreach(GameObject go in GameObject.scene) all.AddRange(go.components);
			foreach(Component component in all) if(!component.awoken){
				component.awoken = true;
				component.Call("Awake", null);
			}
			foreach(Component component in all) if(!component.started){
				component.started = true;
				component.Call("Start", null);
			}
			foreach(Component component in all) component.Call("Update", null);
			GUI.drawnTexture = null;
			foreach(Component component in all) component.Call("OnGUI", null);
			foreach(GameObject go in GameObject.dying) go.Kill();
			GameObject.dying.Clear();
		}
	}
}
