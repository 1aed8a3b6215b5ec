/*
 * Pools prefab instances by prefab name. Awake creates, for each entry in BaseGameObjects, an
 * empty folder object and BaseQuantity[i] disposed instances under it. GetInstance finds the pool
 * by name, reuses its first disposed instance or grows the pool, and calls Initialize before
 * returning it. DisposeInstance hands an instance back by disposing it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pool : MonoBehaviour
{
	//Gameobject must have pool behaviour to be added

	public List<PoolGameObject> BaseGameObjects;
	/// <summary>
	/// Matched to BaseGameObjects by index.
	/// </summary>
	public List<int> BaseQuantity;
	/// <summary>
	/// Values below 1 are treated as 1 when a pool grows.
	/// </summary>
	public int IncreaseStep;

	/// <summary>
	/// _pools[i] and _gameobject_folders[i] belong to BaseGameObjects[i].
	/// </summary>
	List<List<PoolGameObject>> _pools;
	List<GameObject> _gameobject_folders;

	private static Pool _instance = null;
	public static Pool Instance
	{
		get{ return _instance;}
	}

	public void Awake()
	{
		_instance = this;
		_pools = new List<List<PoolGameObject>> ();
		_gameobject_folders = new List<GameObject> ();
		for (int i = 0; i < BaseGameObjects.Count; i++)
		{
			_pools.Add(new List<PoolGameObject>());

			GameObject folder = new GameObject(BaseGameObjects[i].name);
			folder.transform.parent = transform;
			_gameobject_folders.Add(folder);

			ExtendPool(i, BaseQuantity[i]);
		}
	}

	public PoolGameObject GetInstance(string p_name)
	{
		int pool_index = -1;
		// Matches the prefab's name. The first match wins.
		for (int i = 0; i < BaseGameObjects.Count; i++)
		{
			if(BaseGameObjects[i].name == p_name)
			{
				pool_index = i;
				break;		
			}
		}

		PoolGameObject result = null;
		for(int i = 0; i < _pools[pool_index].Count; i++)
		{
			if(_pools[pool_index][i].Disposed == true)
			{
				result = _pools[pool_index][i];
				break;
			}
		}
		
		
		if (result != null)
		{			
			result.Initialize();
		}
		else 
		{
			result = RatioExtendPool(pool_index);
			result.Initialize();
		}

		return result;
	}

	public void DisposeInstance(PoolGameObject p_pool_gameobject)
	{
		p_pool_gameobject.Dispose();
	}

	private PoolGameObject RatioExtendPool(int p_pool_index)
	{
		// With IncreaseStep 0, Max gives 1, so one new instance is created.
		return ExtendPool(p_pool_index, Mathf.Max(1, IncreaseStep));
	}

	private PoolGameObject ExtendPool(int p_pool_index, int p_quantity)
	{
		PoolGameObject to_return = null;
		for (int i = 0; i < p_quantity; i++)
		{
			to_return = UnityEngine.Object.Instantiate(BaseGameObjects[p_pool_index]);
			to_return.transform.parent = _gameobject_folders[p_pool_index].transform;
			// Each new instance is disposed at once so it counts as free for GetInstance.
			to_return.Dispose();
			_pools[p_pool_index].Add(to_return);
		}
		
		// Returns the last instance created, or null when p_quantity is 0. Awake ignores it.
		return to_return;
	}
}
