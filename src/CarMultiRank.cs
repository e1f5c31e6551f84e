/*
 * Shows a player's race position as a material on a mesh above the car, or hides the mesh when the
 * rank is 0.
 */
using UnityEngine;
using UnityEngine.UI;
public class CarMultiRank : MonoBehaviour {
    public Material[] numbers;
    public MeshRenderer _meshRenderer;

    int preRank;
    public void ShowRank(int rank)
    {
        if(rank == 0)
        {
            if (_meshRenderer != null) _meshRenderer.gameObject.SetActive(false);
            return;
        }
        if (_meshRenderer != null)
        {
            if (!_meshRenderer.gameObject.activeSelf)
            {
                _meshRenderer.gameObject.SetActive(true);
            }
            // Ranks are 1-based, so rank 1 uses numbers[0] and the array needs an entry for every
            // possible rank.
            _meshRenderer.material = numbers[rank - 1];
        }
    }
	
}
