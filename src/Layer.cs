/*
 * On awake, puts each of the renderer's materials in render queue 3001 plus CurrentLayer, so layer
 * 2 gives 3003.
 */
using UnityEngine;

[AddComponentMenu("Rendering/SetLayer")]
public class Layer : MonoBehaviour
{
	[SerializeField]
	public int CurrentLayer = 0;

	protected void Awake()
	{
		Material[] mats = renderer.materials;
		
		for (int i = 0; i < mats.Length; i++) 
		{
			mats[i].renderQueue = 3001 + CurrentLayer;
		}
	}
}
