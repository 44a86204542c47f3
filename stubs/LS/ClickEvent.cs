// Stand-in for the maker's shared library (com.dornetro.unityLibraries.LS): tap handlers, child
// lookup and sprite changes, with only the members that the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.dornetro.unityLibraries.LS
{
	public static class ClickEvent
	{
		/// <summary>
		/// One handler per object and trigger: setting it again replaces it. Adds the BoxCollider,
		/// the size of the sprite, that a tap needs.
		/// </summary>
		public static void SetOnClickEvent(GameObject target, Action action, UIButtonMessage.Trigger trigger = UIButtonMessage.Trigger.OnClick)
		{
			var sprite = target.GetComponent<UISprite>();
			target.GetComponent<BoxCollider>().size = new Vector3(sprite.width, sprite.height, 0f);
			target.GetComponent<Listener>().actions[trigger] = action;
		}

		public static void SetOnClickEvent(Component target, Action action, UIButtonMessage.Trigger trigger = UIButtonMessage.Trigger.OnClick)
		{
			SetOnClickEvent(target.gameObject, action, trigger);
		}

		public static void ModificationColliderSize(GameObject target, float x, float y)
		{
			var collider = target.GetComponent<BoxCollider>();
			collider.size = new Vector3(collider.size.x * x, collider.size.y * y, collider.size.z);
		}

		public static void SetBoxColliderActive(GameObject target, bool active)
		{
			target.GetComponent<BoxCollider>().enabled = active;
		}

		private class Listener : MonoBehaviour
		{
			public Dictionary<UIButtonMessage.Trigger, Action> actions = new Dictionary<UIButtonMessage.Trigger, Action>();

			private void OnClick()
			{
				Action action;
				if (actions.TryGetValue(UIButtonMessage.Trigger.OnClick, out action)) action();
			}
		}
	}

	public static class GameObjectUtils
	{
		/// <summary>
		/// Every descendant by name; of two with one name, the one later in the hierarchy.
		/// </summary>
		public static Dictionary<string, GameObject> FindAllChildrenGameObject(GameObject parent)
		{
			var found = new Dictionary<string, GameObject>();
			foreach (Transform child in parent.transform)
			{
				found[child.gameObject.name] = child.gameObject;
				foreach (var pair in FindAllChildrenGameObject(child.gameObject)) found[pair.Key] = pair.Value;
			}
			return found;
		}
	}

	public static class ImageUtils
	{
		public static void ChangeSprite(GameObject target, string spriteName)
		{
			target.GetComponent<UISprite>().spriteName = spriteName;
		}

		public static void ChangeSprite(Component target, string spriteName)
		{
			ChangeSprite(target.gameObject, spriteName);
		}
	}
}
