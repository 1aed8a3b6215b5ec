/*
 * Keeps one scene-wide holder of fixed elements and rebuilds its children from lists of positions
 * and colour indices. Awake publishes the instance. InitBase destroys the current child elements,
 * then creates one prefab per position, colours it and parents it here. FixedElement.Pop removes
 * popped entries from FixedElements.
 */
using System.Collections.Generic;
using UnityEngine;

public class FixedBase : MonoBehaviour 
{
	public GameObject PrefabFixedElement;

	private static FixedBase _instance = null;
	public static FixedBase Instance
	{
		get { return _instance; }
	}
	
	public List<FixedElement> FixedElements { get; private set; }

	public void Awake()
	{
		_instance = this;
	}

	public void UpdateList()
	{
		// The default overload skips inactive children, so only active elements are collected.
		FixedElements = new List<FixedElement>(GetComponentsInChildren<FixedElement>());
	}

	public void InitBase(List<Vector3> p_positions, List<int> p_colors, bool p_edit_mode)
	{
		// Update the list here as well, since it is possible that children added in the editor did not call this.
		UpdateList();

		for (var i = 0; i < FixedElements.Count; ++i)
		{
			// DestroyImmediate removes the old children at once rather than at frame end, so they
			// are gone before the new ones are added.
			DestroyImmediate(FixedElements[i].gameObject);
		}

		FixedElements.Clear();

		// p_colors is read by the same index, so it needs at least as many entries as p_positions.
		for (var i = 0; i < p_positions.Count; ++i)
		{
			var fixed_element = GameObject.Instantiate(PrefabFixedElement).GetComponent<FixedElement>();
			// Colour -1 becomes a random colour in play, but in edit mode -1 is kept so the level
			// still stores it as random.
			fixed_element.SetColor(p_colors[i] == -1 && !p_edit_mode ? 
			                       TextureLoader.Instance.GetRandomColor() :
			                       p_colors[i]);
			fixed_element.transform.position = p_positions[i];
			fixed_element.transform.parent = transform;
			
			FixedElements.Add(fixed_element);
		}
	}
}
