using UnityEngine;

public static class GameObjectUtils
{
	/// <summary>
	/// Puts every renderer of the object and of its children on the sorting layer a_layerName.
	/// </summary>
	public static void ChangeSortingLayerRecursively(GameObject a_object, string a_layerName)
	{
		foreach (Renderer renderer in a_object.GetComponents(typeof(Renderer)))
		{
			renderer.sortingLayerName = a_layerName;
		}
		for (int i = 0; i < a_object.transform.childCount; i++)
		{
			ChangeSortingLayerRecursively(a_object.transform.GetChild(i).gameObject, a_layerName);
		}
	}
}
