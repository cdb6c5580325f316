// Part of the engine stand-in (stubs/UnityEngine): a plain stand-in for the game engine, not the engine.
// Objects, components and the hierarchy, as ../shared/ENGINE.md specifies them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get => objectName; set => objectName = value; }

		public static implicit operator bool(Object o) => o is not null && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => base.GetHashCode();

		public static Object Instantiate(Object original)
		{
			if (original is GameObject go)
				return Clone(go, null);
			var component = (Component)original;
			return Clone(component.gameObject, null).components[component.gameObject.components.IndexOf(component)];
		}

		static GameObject Clone(GameObject source, Transform parent)
		{
			var copy = new GameObject(parent is null ? source.name + "(Clone)" : source.name) { tag = source.tag };
			copy.SetActive(false);
			copy.components.Clear();
			foreach (var c in source.components)
			{
				var k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				if (k is Behaviour b)
					b.awoken = b.started = false;
				copy.components.Add(k);
			}
			// A child keeps its local values under the copied parent; the top copy stands where the original does.
			copy.transform.parentT = parent;
			parent?.children.Add(copy.transform);
			copy.transform.children = new List<Transform>();
			if (parent is null)
				(copy.transform.localPosition, copy.transform.localRotation) = (source.transform.position, source.transform.rotation);
			foreach (Transform child in source.transform)
				Clone(child.gameObject, copy.transform);
			copy.SetActive(source.activeSelf);
			return copy;
		}

		public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Time.time + t));

		public static Object FindObjectOfType(Type type) =>
			Engine.Components<Component>().FirstOrDefault(type.IsInstanceOfType);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parentT is null || transform.parentT.gameObject.activeInHierarchy);

		/// <summary>
		/// Only turning an object on reaches the engine here; turning it off calls nothing, unlike
		/// Unity, which sends OnDisable to its enabled behaviours.
		/// </summary>
		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			if (activeInHierarchy)
				Engine.Activate(this);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			if (c is Transform t)
			{
				// A RectTransform takes the place of the Transform, with its parent, children and local values.
				var old = transform;
				t.localPosition = old.localPosition;
				t.localRotation = old.localRotation;
				t.localScale = old.localScale;
				t.parentT = old.parentT;
				t.children = old.children;
				t.children.ForEach(child => child.parentT = t);
				if (t.parentT is not null)
					t.parentT.children[t.parentT.children.IndexOf(old)] = t;
				components[0] = t;
				old.destroyed = true;
			}
			else
				components.Add(c);
			if (c is Behaviour b && activeInHierarchy)
				Engine.Wake(b);
			return c;
		}

		/// <summary>
		/// Only an exact object name matches here; Unity also accepts a slash-separated path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		/// <summary>
		/// A tag that is not defined gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found)
		{
			if (!t.gameObject.activeInHierarchy)
				return;
			found.AddRange(t.gameObject.components.OfType<T>());
			foreach (Transform child in t)
				Collect(child, found);
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (var b in gameObject.components.OfType<MonoBehaviour>().ToList())
			{
				var m = Engine.Message(b.GetType(), methodName);
				if (m is null)
					continue;
				received = true;
				Engine.Send(b, methodName, m.GetParameters().Length == 0 ? new object[0] : new[] { value });
			}
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, started;

		public bool enabled
		{
			get => isEnabled;
			// Setting false sends nothing here, unlike Unity, which calls OnDisable on an active
			// behaviour.
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (value && awoken && gameObject.activeInHierarchy)
					Engine.Send(this, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent => parentT;
		public Transform root => parentT is null ? this : parentT.root;

		/// <summary>
		/// World position here combines only parent positions and rotations, ignoring parent
		/// localScale, unlike Unity, whose position also applies each parent's scale.
		/// </summary>
		public Vector3 position
		{
			get => parentT is null ? localPosition : parentT.position + parentT.rotation * localPosition;
			set => localPosition = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
		}

		public Quaternion rotation
		{
			get => parentT is null ? localRotation : parentT.rotation * localRotation;
			set => localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}

		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 forward => rotation * Vector3.forward;

		public void SetParent(Transform newParent)
		{
			var p = position;
			var r = rotation;
			parentT?.children.Remove(this);
			parentT = newParent;
			newParent?.children.Add(this);
			position = p;
			rotation = r;
		}

		public Transform GetChild(int index) => children[index];
		public Transform FindChild(string childName) => children.Find(c => c.name == childName);
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		/// <summary>
		/// Reads and writes localPosition directly, unlike Unity, where anchoredPosition is
		/// measured from the anchors.
		/// </summary>
		public Vector2 anchoredPosition
		{
			get => localPosition;
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}

		public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
	}
}
