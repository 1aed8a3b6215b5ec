// Stand-in for FingerGestures' drag gesture, as the menu's OnDrag receives it; the host fills it.
using UnityEngine;

public class DragGesture {
	public GameObject StartSelection;
	public Vector2 DeltaMove;
}
