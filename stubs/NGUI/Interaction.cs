// Stand-in for NGUI's input side: event delegates, buttons, toggles, grid, UI camera and NGUITools.
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

/// <summary>A method of a behaviour, called by name, with the parameter when it takes one.</summary>
[System.Serializable]
public class EventDelegate {
	public MonoBehaviour target;
	public string methodName;
	public Object parameter;

	public EventDelegate(MonoBehaviour p_target, string p_method_name) {
		target = p_target;
		methodName = p_method_name;
	}

	public void Execute() {
		MethodInfo found = null;
		foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
			int count = m.GetParameters().Length;
			if (m.Name == methodName && count <= 1 && (found == null || count == (parameter == null ? 0 : 1))) found = m;
		}
		try {
			found.Invoke(target, found.GetParameters().Length == 1 ? new object[] { parameter } : null);
		} catch (TargetInvocationException e) {
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
	}

	public static void Execute(List<EventDelegate> p_list) {
		foreach (EventDelegate d in p_list.ToArray()) d.Execute();
	}
}

public class UIButtonColor : MonoBehaviour {
	public enum State { Normal, Hover, Pressed, Disabled }

	/// <summary>
	/// NGUI tints the button with the colour of the new state; this stub changes nothing.
	/// </summary>
	public void SetState(State p_state, bool p_immediate) {}
}

public class UIButton : UIButtonColor {
	public bool isEnabled = true;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick() {
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class UIToggle : MonoBehaviour {
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] private bool _value;

	public bool value {
		get { return _value; }
		set {
			if (_value == value) return;
			_value = value;
			EventDelegate.Execute(onChange);
		}
	}

	void OnClick() { value = !value; }
}

public class UIGrid : MonoBehaviour {
	public void AddChild(Transform p_child) { p_child.parent = transform; }
	public Transform GetChild(int p_index) { return transform.GetChild(p_index); }
}

public class UICamera : MonoBehaviour {
	public enum EventType { World_3D, UI_3D, World_2D, UI_2D }

	public EventType eventType = EventType.UI_3D;

	/// <summary>The first active UI camera, whatever the layer.</summary>
	public static UICamera FindCameraForLayer(int p_layer) {
		UICamera[] cameras = FindObjectsOfType<UICamera>();
		// NGUI looks for a camera whose culling mask holds p_layer; this stub ignores p_layer.
		return cameras.Length > 0 ? cameras[0] : null;
	}
}

public static class NGUITools {
	public static T[] FindActive<T>() where T : Component { return Object.FindObjectsOfType<T>(); }
	public static void Destroy(Object p_object) { Object.Destroy(p_object); }
	public static void DestroyImmediate(Object p_object) { Object.DestroyImmediate(p_object); }
	public static void SetDirty(Object p_object) {}

	public static T FindInParents<T>(GameObject p_go) where T : Component {
		for (Transform t = p_go.transform; t != null; t = t.parent) {
			T found = t.GetComponent<T>();
			if (found != null) return found;
		}
		return null;
	}
}
