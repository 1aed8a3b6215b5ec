using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Owns the level track and the ordered list of balls on it, moves them every physics step and
/// spawns new ones at the start.
/// </summary>
public class Spline : MonoBehaviour {
	public GameObject ufo;                                          // Game object of the level's starting UFO
	public GameObject pyramid;                                      // Game object of the level's ending pyramid
	public float target_step_length;                                // Goal distance between two spline elements (in meters)
	public float element_minimum_distance;                          // Minimum absolute distance between two elements (for performance sake, you don't want elements too close together)
	public float element_push_distance;                             // Absolute distance within which elements are pushed toward each other
	public float element_echo_distance;                             // Absolute distance within which elements impress their nearest neighbour components elements
	public float push_strength_margin;                              // Margin on push strength (acts as a magnet force)
	public AnimationCurve SpeedCurvePerPlace;                       // How the minimum speed varies as elements progress on the spline
	public AnimationCurve MagnetCurvePerPlace;                      // How the magnet factor varies as elements progress on the spline
	

	/*==================================
	=            Singleton            =
	==================================*/
	
	private static Spline _instance = null;
	public static Spline Instance { get { return _instance; } }
	
	/*-----  End of Singleton  ------*/
	

	/*==================================
	=            Attributes            =
	==================================*/
	
	public float ElementGoalStep {get; private set;}                // Normalized spline step between two elements
	public float SplineLength {get; private set;}                   // Length of the spline (in meters)
	public RageSpline CurrentRageSpline { get; private set; }       // RageSpline (spline) of the level, defines the spline shape, thickness, splits, points
	public LinkedList<SplineElement> SplineElements { get; private set; }  // SplineElements of the level spline, ordered by spline position
	
	/*-----  End of Attributes  ------*/
	
	
	/*================================
	=            Base API            =
	================================*/
	
	public void Awake () {
		_instance = this;
		SplineElements = new LinkedList<SplineElement>();
	}

	public void FixedUpdate() {
		// Move all elements forward (the next node is stored first so an element can be removed safely)
		for (LinkedListNode<SplineElement> elementNode = SplineElements.First; elementNode != null; ) {
			LinkedListNode<SplineElement> nextNode = elementNode.Next;
			elementNode.Value.Move();
			// A ball that reaches the end is taken off the list, returned to the pool and costs
			// one life.
			if (elementNode.Value.HasReachedEnd) {
				SplineElements.Remove(elementNode);
				Pool.Instance.DisposeInstance(elementNode.Value);
				LevelLoad.Instance.CurrentLevel.DepleteLife();
			}
			elementNode = nextNode;
		}
		// Spawning runs after movement, so the gap check sees this step's positions.
		SpawnBallAtStart();

	}
	
	/*-----  End of Base API  ------*/
	
	
	/*====================================
	=            Spline Setup            =
	====================================*/
	
	// Inits the RageSpline with loaded points
	public void InitSpline(SerializedSpline p_spline) {
		CurrentRageSpline = GetComponent<RageSpline>();
		CurrentRageSpline.spline.points = p_spline.GetRagePoints();
		CurrentRageSpline.RefreshMesh(true, true, true);
		SplineLength = CurrentRageSpline.GetLength();
		// Converts meters to normalized track position; a 2 m step on a 40 m track gives 0.05.
		ElementGoalStep = target_step_length / SplineLength;
		// Only x and y follow the track; z is kept so the markers stay on their own depth layer.
		ufo.transform.position = new Vector3((CurrentRageSpline.GetPosition(0) + Vector3.up * 1.5f).x, (CurrentRageSpline.GetPosition(0) + Vector3.up * 1.5f).y, ufo.transform.position.z);
		pyramid.transform.position = new Vector3((CurrentRageSpline.GetPosition(1) + Vector3.up * 0.5f).x, (CurrentRageSpline.GetPosition(1) + Vector3.up * 0.5f).y, pyramid.transform.position.z);
	}
	
	/*-----  End of Spline Setup  ------*/
	
	
	/*=================================================
	=            Spline Elements Advertiser           =
	=================================================*/

	// Get the strength of push between two elements
	public float GetPushStrength(SplineElement p_element_1, SplineElement p_element_2) {
		float _distance = Vector2.Distance(p_element_1.rigidbody2D.position, p_element_2.rigidbody2D.position);
		// Balls farther apart than the push distance do not affect each other.
		if (_distance > element_push_distance) return 0.0f;
		// The ratio grows as balls get closer and is capped at 1; with push distance 1, distance
		// 0.5 and margin 0.2, 2 * 0.8 = 1.6 becomes 1. A distance of zero divides by zero and
		// gives infinity, which the cap also turns into 1.
		return Mathf.Min(1.0f, (element_push_distance / _distance) * (1.0f - push_strength_margin));
	}

	// Identify if two elements are within each other's echo distance
	public bool IsWithinEchoDistance(SplineElement p_element_1, SplineElement p_element_2) {
		return Vector2.Distance(p_element_1.rigidbody2D.position, p_element_2.rigidbody2D.position) < element_echo_distance;
	}
	
	// Get minimum speed for any place on the spline
	public float GetMinimumSpeedForPlace(float p_position) {
		return SpeedCurvePerPlace.Evaluate(p_position);
	}

	public float GetMagnetSpeedFactorForPlace(float p_position) {
		return MagnetCurvePerPlace.Evaluate(p_position);
	}
	
	/*-----  End of Spline Elements Advertiser  ------*/
	
	
	/*============================================
	=            Element Spawn and Remove           =
	============================================*/
	
	// Spawns an spline element at the start of the spline with a chosen, valid color
	// If only one element is spawned at a time, then no color overlapping should happen
	private void SpawnBallAtStart() {
		// A ball is only spawned when the track is empty or the newest ball has moved more than
		// the minimum distance from the start, which limits spawning to one ball per gap.
		if (SplineElements.Count == 0 || Vector2.Distance(CurrentRageSpline.GetPosition(0), SplineElements.First.Value.rigidbody2D.position) > element_minimum_distance) {
			int? color = LevelLoad.Instance.CurrentLevel.PickColor();
			// A null colour means the level has no colour to spawn, so nothing is added.
			if (color != null) {
				SplineElement _new_ball = SpawnElement("Ball", null);
				_new_ball.base_speed_meters_per_second = LevelLoad.Instance.CurrentLevel.GetCurrentElementSpeed();
				_new_ball.SetColor(color.Value);
			}
		}
	}

	// Spawns an element (independant of color system)
	public SplineElement SpawnElement(string p_element, LinkedListNode<SplineElement> p_base_position, bool p_after = true) {
		// Pooled instances are expected to have a SplineElement component.
		SplineElement _new_element = Pool.Instance.GetInstance(p_element).GetComponent<SplineElement>();
		LinkedListNode<SplineElement> _new_element_node = null;
		if (p_base_position != null) {
			// Moves half the minimum distance in normalized units; 1 m on a 40 m track gives
			// ±0.0125.
			float _adjustment_step = (p_after ? 1 : -1) * (element_minimum_distance / SplineLength /2f);
			// Clamping keeps a ball inserted next to either end inside the track range 0 to 1.
			float _new_position = Mathf.Clamp01(p_base_position.Value.SplinePosition + _adjustment_step);
			_new_element.transform.position = CurrentRageSpline.GetPosition(_new_position);
			_new_element_node = p_after ? SplineElements.AddAfter(p_base_position, _new_element) : SplineElements.AddBefore(p_base_position, _new_element);
			_new_element.SetSpline(this, _new_element_node, _new_position);
		} else {
			_new_element.transform.position = CurrentRageSpline.GetPosition(0);
			// With no reference node the ball goes at the start and becomes the list's first node,
			// which SpawnBallAtStart then measures against.
			_new_element_node = SplineElements.AddFirst(_new_element);
			_new_element.SetSpline(this, _new_element_node, 0);
		}
		return _new_element;
	}
	
	/*-----  End of Element Spawn and Remove  ------*/
	
}
