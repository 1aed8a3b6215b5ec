using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Draws without putting back from a bag holding each value from min to max, copies times each;
/// an empty bag is refilled.
/// </summary>
public class BallBagRandom {
	private int _min;
	private int _max;
	private int _copies;
	private List<int> _bag = new List<int>();

	public BallBagRandom(int p_min, int p_max, int p_copies) {
		_min = p_min;
		_max = p_max;
		_copies = p_copies;
	}

	public int PickValue() {
		if (_bag.Count == 0) {
			for (int value = _min; value <= _max; value++) {
				for (int i = 0; i < _copies; i++) _bag.Add(value);
			}
		}
		int index = Random.Range(0, _bag.Count);
		int picked = _bag[index];
		_bag.RemoveAt(index);
		return picked;
	}
}
