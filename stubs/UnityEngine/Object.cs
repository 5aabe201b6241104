// Stand-in for the Unity engine (UnityEngine), written for this project: not Unity's code.
// Objects, components and transforms; a destroyed object equals null, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class UnityException : Exception {
		public UnityException(string message) : base(message){}
	}

	public class Object {
		public virtual string name { get; set; }
		internal virtual bool dead { get { return false; } }
		public static bool operator ==(Object a, Object b){
			bool an = (object)a == null || a.dead, bn = (object)b == null || b.dead;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b){ return !(a == b); }
		public override bool Equals(object o){ return ReferenceEquals(this, o) || (o == null && dead); }
		public override int GetHashCode(){ return base.GetHashCode(); }

		public static Object Instantiate(Object original){ return Engine.Copy(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){ return Engine.Copy(original, position, rotation); }
		// removed with its children at the frame's end
		public static void Destroy(Object obj){ Engine.doomed.Add((GameObject)obj); }
		public static T[] FindObjectsOfType<T>(){
			List<T> l = new List<T>();
			foreach(GameObject g in Engine.Scene()) foreach(Component c in g.components) if(c is T t) l.Add(t);
			return l.ToArray();
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal bool active = true, destroyed, prefab;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public GameObject(string name) : this(name, true){}
		internal GameObject(string name, bool inScene){
			this.name = name;
			transform = (Transform)Add(typeof(Transform));
			if(inScene) Engine.roots.Add(this);
		}
		internal override bool dead { get { return destroyed; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// This only sets the flag. Unity also sends OnEnable or OnDisable to the object's scripts
		/// when the state changes.
		/// </summary>
		public void SetActive(bool value){ active = value; }
		// as in Unity, a tag that is not defined (none, or empty) throws
		public bool CompareTag(string t){
			if(string.IsNullOrEmpty(t)) throw new UnityException("Tag: " + t + " is not defined.");
			// Any other tag, defined or not, is simply compared here, whereas Unity throws for any
			// tag that is not defined.
			return tag == t;
		}
		/// <summary>
		/// Awake is not called inside AddComponent here, while Unity runs it at once on an active
		/// object.
		/// </summary>
		public T AddComponent<T>() where T : Component { return (T)Add(typeof(T)); }
		internal Component Add(Type t){
			Component c = (Component)Activator.CreateInstance(t, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T>(){
			foreach(Component c in components) if(c is T t) return t;
			return default(T);
		}
		public static GameObject Find(string name){
			foreach(GameObject g in Engine.Scene()) if(g.name == name) return g;
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		internal override bool dead { get { return gameObject.destroyed; } }
		public bool CompareTag(string t){ return gameObject.CompareTag(t); }
		public T GetComponent<T>(){ return gameObject.GetComponent<T>(); }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		public void Invoke(string methodName, float time){ Engine.Later(this, methodName, time); }
	}

	// Positions, angles (z) and scales relative to the parent; setting the parent keeps the world values.
	public class Transform : Component {
		Vector3 lp, ls = new Vector3(1, 1, 1);
		float lr;
		Transform p;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return new Quaternion { z = lr }; } set { lr = value.z; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		float angle { get { return p == null ? lr : p.angle + lr; } }
		public Quaternion rotation { get { return new Quaternion { z = angle }; } set { lr = value.z - (p == null ? 0 : p.angle); } }
		public Vector3 lossyScale { get { return p == null ? ls : Mul(p.lossyScale, ls); } }
		public Vector3 position { get { return p == null ? lp : p.Point(lp); } set { lp = p == null ? value : p.Local(value); } }
		public Transform root { get { return p == null ? this : p.root; } }
		public int childCount { get { return children.Count; } }

		public Transform parent {
			get { return p; }
			set {
				Vector3 w = position, s = lossyScale;
				float a = angle;
				Attach(value);
				position = w;
				lr = a - (p == null ? 0 : p.angle);
				ls = p == null ? s : Div(s, p.lossyScale);
			}
		}
		internal void Attach(Transform value){
			if(p != null) p.children.Remove(this);
			else Engine.roots.Remove(gameObject);
			p = value;
			if(p != null) p.children.Add(this);
			else if(!gameObject.prefab) Engine.roots.Add(gameObject);
		}
		internal void CopyLocal(Transform t){ lp = t.lp; lr = t.lr; ls = t.ls; }

		public Transform Find(string path){
			Transform t = this;
			foreach(string n in path.Split('/')){
				Transform found = null;
				foreach(Transform c in t.children) if(c.name == n){ found = c; break; }
				if(found == null) return null;
				t = found;
			}
			return t;
		}

		Vector3 Point(Vector3 v){ return Turn(Mul(v, lossyScale), angle) + position; }
		Vector3 Local(Vector3 w){ return Div(Turn(w - position, -angle), lossyScale); }
		static Vector3 Turn(Vector3 v, float deg){
			float c = Mathf.Cos(deg * Mathf.Deg2Rad), s = Mathf.Sin(deg * Mathf.Deg2Rad);
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}
		static Vector3 Mul(Vector3 a, Vector3 b){ return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static Vector3 Div(Vector3 a, Vector3 b){ return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }
	}
}
