// Stand-in for the Unity engine's object model (UnityEngine): game objects, components,
// transforms and coroutines, only what this game calls. Nothing is rendered.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
	public string name;

	// Copies the object (or the component's object) with its components; the copy is active.
	public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
	{
		// Unlike Unity, the copy keeps the source's name without "(Clone)" and is active even when
		// the source is inactive.
		GameObject source = original as GameObject ?? (original as Component).gameObject;
		GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
		// Child objects are not copied, unlike Unity.
		foreach (Component c in source.components.Skip(1))
		{
			Component clone = (Component)c.MemberwiseClone();
			clone.gameObject = copy;
			copy.components.Add(clone);
		}
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		return (T)(Object)(original is GameObject ? copy : copy.components[source.components.IndexOf(original as Component)]);
	}

	public static void Destroy(GameObject obj)
	{
		// Takes effect at once; Unity destroys at the end of the frame.
		obj.SetActive(false);
		GameObject.all.Remove(obj);
	}

	public static T[] FindObjectsOfType<T>() where T : Object =>
		GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

	public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
	internal static List<GameObject> all = new();
	internal List<Component> components = new();
	public string tag = "Untagged";
	public int layer;
	public bool activeSelf { get; private set; } = true;
	public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
	public Transform transform => (Transform)components[0];

	public GameObject(string name)
	{
		this.name = name;
		AddComponent<Transform>();
		all.Add(this);
	}

	public void SetActive(bool value) => activeSelf = value;
	public bool CompareTag(string tag) => this.tag == tag;
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

	public T AddComponent<T>() where T : Component, new()
	{
		// No Awake or OnEnable is sent here, unlike Unity; Start comes from the frame loop.
		T component = new T { gameObject = this };
		components.Add(component);
		return component;
	}

	// Itself first, then its children, depth first.
	public T[] GetComponentsInChildren<T>() =>
		components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

	public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
	public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
	public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
}

public class Component : Object
{
	internal bool started;
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	public bool CompareTag(string tag) => gameObject.CompareTag(tag);
}

public class Behaviour : Component
{
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
	public void StartCoroutine(IEnumerator routine) => FrameLoop.Run(routine);
}

public class WaitForSeconds
{
	internal float seconds;
	public WaitForSeconds(float seconds) => this.seconds = seconds;
}

// Position and rotation are kept relative to the parent, so a child follows its parent.
public class Transform : Component
{
	internal List<Transform> children = new();
	Transform parentTransform;
	public Vector3 localPosition;
	Quaternion localRotation = Quaternion.identity;

	public Transform parent
	{
		get => parentTransform;
		// Keeps localPosition, so the world position changes; Unity's parent setter keeps the
		// world position.
		set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
	}

	public Vector3 position
	{
		get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
		set => localPosition = parent == null ? value : parent.rotation.inverse * (value - parent.position);
	}

	public Quaternion rotation
	{
		get => parent == null ? localRotation : parent.rotation * localRotation;
		set => localRotation = parent == null ? value : parent.rotation.inverse * value;
	}

	public Vector3 forward => rotation * Vector3.forward;
	public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
	public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

	public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
		position += relativeTo == Space.World ? translation : rotation * translation;
}
