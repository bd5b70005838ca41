// Stand-in for Unity's 2D physics (UnityEngine): a plain stand-in, not the engine. Colliders are axis-aligned
// boxes; bodies fall under gravity, turn, and bounce back along the axis of least overlap.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Collider2D : Component {
		public Vector2 size = new Vector2(1, 1);
		public bool isTrigger;

		internal bool Holds(Vector2 p) {
			return System.Math.Abs(p.x - transform.position.x) <= size.x / 2 && System.Math.Abs(p.y - transform.position.y) <= size.y / 2;
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1;
	}

	public class Collision2D {
		public Collider2D collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public Vector2 point;
	}

	public static class Physics2D {
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		static List<Collider2D> Colliders() {
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).ToList();
		}

		/// Only a point is cast (direction zero): the hit is the active collider holding it, newest first.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
			return new RaycastHit2D { collider = Colliders().LastOrDefault(c => c.Holds(origin)), point = origin };
		}

		internal static void Step(float dt) {
			touching.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed);
			foreach (Rigidbody2D body in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList()) {
				Transform t = body.transform;
				body.velocity = body.velocity + new Vector2(0, -9.81f * body.gravityScale * dt);
				t.position = t.position + (Vector3)(body.velocity * dt);
				t.rotation.eulerAngles.z += body.angularVelocity * dt;
				Collider2D own = body.GetComponent<Collider2D>();
				if (own == null) continue;
				foreach (Collider2D other in Colliders()) {
					if (other == own) continue;
					float ox = (own.size.x + other.size.x) / 2 - System.Math.Abs(t.position.x - other.transform.position.x);
					float oy = (own.size.y + other.size.y) / 2 - System.Math.Abs(t.position.y - other.transform.position.y);
					if (ox <= 0 || oy <= 0) {
						touching.Remove((own, other));
					} else if (touching.Add((own, other))) {
						// Enter messages reach only the moving body here, while Unity also sends
						// them to the other object of the pair.
						if (own.isTrigger || other.isTrigger) {
							Engine.SendAll(body.gameObject, "OnTriggerEnter2D", other);
						} else {
							// Only one velocity component flips; the boxes are not pushed apart
							// and no mass, bounciness or friction counts, unlike Unity.
							if (ox < oy) body.velocity.x = -body.velocity.x;
							else body.velocity.y = -body.velocity.y;
							Engine.SendAll(body.gameObject, "OnCollisionEnter2D", new Collision2D { collider = other });
						}
					}
				}
			}
		}
	}
}
