// Stand-in for the Unity engine (UnityEngine), written for this project: not Unity's code.
// Plain 2D physics: falling bodies, axis-aligned boxes, line casts and the collision and trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1, gravityScale = 1;
		public bool isKinematic;
		Vector2 force;
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force){
			if(mode == ForceMode2D.Impulse) velocity += force * (1 / mass);
			else this.force += force;
		}
		internal void Move(float dt){
			velocity += (Physics2D.gravity * gravityScale + force * (1 / mass)) * dt;
			force = Vector2.zero;
			transform.position += (Vector3)(velocity * dt);
		}
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
		internal virtual void Box(out Vector2 centre, out Vector2 half){ centre = transform.position; half = Vector2.zero; }
		// the body it moves with: its own or its nearest parent's
		internal Rigidbody2D body {
			get {
				for(Transform t = transform; t != null; t = t.parent) if(t.rigidbody2D != null) return t.rigidbody2D;
				return null;
			}
		}
	}

	// an axis-aligned box, scaled by the transform's lossyScale
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1), offset;
		/// <summary>
		/// The transform's rotation is ignored, so a turned object keeps an upright box; Unity
		/// turns the box with the object.
		/// </summary>
		internal override void Box(out Vector2 centre, out Vector2 half){
			Vector3 s = transform.lossyScale;
			centre = (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
			half = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
		}
	}

	public class Collision2D {
		public GameObject gameObject;
		public Collider2D collider;
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public static implicit operator bool(RaycastHit2D hit){ return hit.collider != null; }
	}

	// the project's layer settings
	public static class LayerMask {
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ground" };
		public static int NameToLayer(string name){ return Array.IndexOf(layers, name); }
	}

	public static class Physics2D {
		public static Vector2 gravity = new Vector2(0, -9.81f);
		internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		const float friction = 0.4f, touch = 0.01f;

		static List<Collider2D> Colliders(){
			List<Collider2D> l = new List<Collider2D>();
			foreach(GameObject g in Engine.Scene()) foreach(Component c in g.components) if(c is Collider2D col && col.enabled) l.Add(col);
			return l;
		}

		// the nearest box on the mask's layers that the line crosses
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask){
			RaycastHit2D hit = new RaycastHit2D();
			float nearest = 2;
			foreach(Collider2D c in Colliders()){
				if((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector2 centre, half;
				c.Box(out centre, out half);
				float t0 = 0, t1 = 1;
				if(Slab(start.x, end.x - start.x, centre.x, half.x, ref t0, ref t1) && Slab(start.y, end.y - start.y, centre.y, half.y, ref t0, ref t1) && t0 < nearest){
					nearest = t0;
					hit.collider = c;
				}
			}
			return hit;
		}
		static bool Slab(float s, float d, float centre, float half, ref float t0, ref float t1){
			if(Math.Abs(d) < 1e-9f) return Math.Abs(s - centre) <= half;
			float a = (centre - half - s) / d, b = (centre + half - s) / d;
			t0 = Math.Max(t0, Math.Min(a, b));
			t1 = Math.Min(t1, Math.Max(a, b));
			return t0 <= t1;
		}

		// one fixed step: bodies fall and move, then the pairs that touch get their messages
		internal static void Step(){
			foreach(Rigidbody2D r in Object.FindObjectsOfType<Rigidbody2D>()) if(!r.isKinematic) r.Move(Time.deltaTime);
			List<Collider2D> cols = Colliders();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for(int i = 0; i < cols.Count; i++) for(int j = i + 1; j < cols.Count; j++){
				Collider2D a = cols[i], b = cols[j];
				Rigidbody2D ra = a.body, rb = b.body;
				bool ma = ra != null && !ra.isKinematic, mb = rb != null && !rb.isKinematic;
				if(!a.enabled || !b.enabled || !(ma || mb) || (object)ra == rb) continue;
				Vector2 ca, ha, cb, hb;
				a.Box(out ca, out ha);
				b.Box(out cb, out hb);
				float ox = ha.x + hb.x - Math.Abs(ca.x - cb.x), oy = ha.y + hb.y - Math.Abs(ca.y - cb.y);
				var key = (a, b);
				if(a.isTrigger || b.isTrigger){
					if(ox <= 0 || oy <= 0) continue;
					now.Add(key);
					if(!contacts.Contains(key)){
						Engine.Message(a.gameObject, "OnTriggerEnter2D", b);
						Engine.Message(b.gameObject, "OnTriggerEnter2D", a);
					}
					continue;
				}
				if(ox < -touch || oy < -touch) continue;
				// Only a body that touches a collider with no body is pushed out here, so two
				// bodies overlap freely yet still get collision messages; Unity separates them.
				if(ox > 0 && oy > 0 && (ra == null || rb == null)) PushOut(ma ? ra : rb, ma ? ca - cb : cb - ca, ox, oy);
				now.Add(key);
				string m = contacts.Contains(key) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
				Engine.Message(a.gameObject, m, new Collision2D { gameObject = b.gameObject, collider = b });
				Engine.Message(b.gameObject, m, new Collision2D { gameObject = a.gameObject, collider = a });
			}
			// Pairs that stop touching simply drop out: no OnCollisionExit2D, OnTriggerExit2D or
			// OnTriggerStay2D is ever sent, unlike Unity.
			contacts = now;
		}

		// out of the box along the shallower axis, its velocity into the box stopped; on a floor, friction slows it
		static void PushOut(Rigidbody2D r, Vector2 away, float ox, float oy){
			Vector3 p = r.transform.position;
			Vector2 v = r.velocity;
			if(ox < oy){
				p.x += Mathf.Sign(away.x) * ox;
				if(v.x * away.x < 0) v.x = 0;
			}else{
				p.y += Mathf.Sign(away.y) * oy;
				if(v.y * away.y < 0){
					v.x -= Mathf.Sign(v.x) * Math.Min(Math.Abs(v.x), friction * Math.Abs(v.y));
					v.y = 0;
				}
			}
			r.transform.position = p;
			r.velocity = v;
		}
	}
}
