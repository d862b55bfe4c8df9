using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
	public static GameObject Pool(List<GameObject> list, GameObject prefab, bool isBullet = true)
	{
		GameObject free = Free(list);
		if (free != null)
			return free;

		// a bullet is handed out inactive: Player.Shoot sets it up and switches it on
		GameObject obj = Object.Instantiate(prefab);
		obj.SetActive(false);
		list.Add(obj);
		return obj;
	}

	public static GameObject UI_Pool(List<GameObject> list, GameObject prefab, Transform parent)
	{
		GameObject free = Free(list);
		if (free != null)
			return free;

		GameObject obj = Object.Instantiate(prefab);
		obj.SetActive(false);
		obj.transform.SetParent(parent);
		obj.transform.localScale = Vector3.one;
		list.Add(obj);
		return obj;
	}

	// an object of the list that is switched off is free to hand out again
	static GameObject Free(List<GameObject> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] != null && !list[i].activeInHierarchy)
				return list[i];
		}
		return null;
	}
}
