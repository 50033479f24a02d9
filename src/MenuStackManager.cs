using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MenuStackManager
{
	/// <summary>
	/// A stack of menus, each one instantiated from a prefab as a child of this object, the top one last.
	/// </summary>
	public class Manager : MonoBehaviour
	{
		/// <summary>
		/// Both get (the menu pushed or popped, the menu now on top, the menu under that one); null
		/// where there is none.
		/// </summary>
		public Action<GameObject, GameObject, GameObject> OnMenuPushed;
		public Action<GameObject, GameObject, GameObject> OnMenuPopped;

		class Entry
		{
			public GameObject Menu;
			public Layer Layer;
			public StackAction Pop;
		}

		readonly List<Entry> _Stack = new List<Entry>();

		GameObject MenuAt(int fromTop)
		{
			int i = _Stack.Count - 1 - fromTop;
			return i >= 0 ? _Stack[i].Menu : null;
		}

		/// <summary>
		/// Puts an instance of prefab on top and hands data to its Layer's Init. The push action (such
		/// as one that shrinks the menu below) runs with the new layer's Intro; the pop action is kept
		/// for when this menu is popped.
		/// </summary>
		public void PushMenu(GameObject prefab, StackAction push = null, StackAction pop = null, object data = null)
		{
			GameObject menu = (GameObject)Instantiate(prefab);
			menu.transform.SetParent(transform, false);
			Layer layer = menu.GetComponent<Layer>();
			if (layer == null)
				layer = menu.GetComponentInChildren<Layer>();
			_Stack.Add(new Entry { Menu = menu, Layer = layer, Pop = pop });
			if (layer != null)
			{
				layer.Join(this);
				layer.Init(data);
			}
			StartCoroutine(Play(push, layer != null ? layer.Intro : null));
			if (OnMenuPushed != null)
				OnMenuPushed(menu, menu, MenuAt(1));
		}

		/// <summary>
		/// Takes the layer's menu off the stack, runs its Outro with the pop action given at its push,
		/// then destroys the menu.
		/// </summary>
		public void PopMenu(Layer layer)
		{
			int i = _Stack.FindIndex(e => e.Layer == layer);
			if (i < 0)
				return;
			Entry entry = _Stack[i];
			_Stack.RemoveAt(i);
			StartCoroutine(PopAndDestroy(entry));
			if (OnMenuPopped != null)
				OnMenuPopped(entry.Menu, MenuAt(0), MenuAt(1));
		}

		IEnumerator PopAndDestroy(Entry entry)
		{
			yield return Play(entry.Pop, entry.Layer.Outro);
			Destroy(entry.Menu);
		}

		static IEnumerator Play(StackAction a, StackAction b)
		{
			Coroutine ca = a != null ? a.Play() : null;
			Coroutine cb = b != null ? b.Play() : null;
			if (ca != null) yield return ca;
			if (cb != null) yield return cb;
		}
	}

	/// <summary>
	/// A menu on the stack: it gets the push's data in Init and asks its manager for pushes and pops.
	/// </summary>
	public class Layer : MonoBehaviour
	{
		/// <summary>Runs on this layer when it is pushed, and Outro when it is popped.</summary>
		public StackAction Intro;
		public StackAction Outro;

		/// <summary>Pops this layer; listeners added with += run with the pop.</summary>
		public Action RequestMenuPop;
		public Action<GameObject, StackAction, StackAction, object> RequestMenuPush;

		Manager _Manager;

		void Awake()
		{
			Join(_Manager);
		}

		/// <summary>
		/// Points the requests at manager, or at the global one when it is null.
		/// </summary>
		internal void Join(Manager manager)
		{
			_Manager = manager;
			RequestMenuPop = () => Stack().PopMenu(this);
			RequestMenuPush = (menu, push, pop, data) => Stack().PushMenu(menu, push, pop, data);
		}

		Manager Stack()
		{
			return _Manager != null ? _Manager : GlobalGameObject.GGO<Manager>.Instance;
		}

		public virtual void Init(object data)
		{
		}

		public void RequestPush(GameObject menu, StackAction push = null, StackAction pop = null, object data = null)
		{
			RequestMenuPush(menu, push, pop, data);
		}

		public void RequestPop()
		{
			RequestMenuPop();
		}
	}

	/// <summary>
	/// A move played when menus are pushed or popped; Move is its coroutine.
	/// </summary>
	public class StackAction : MonoBehaviour
	{
		protected virtual IEnumerator Move()
		{
			yield break;
		}

		internal Coroutine Play()
		{
			return StartCoroutine(Move());
		}
	}
}
