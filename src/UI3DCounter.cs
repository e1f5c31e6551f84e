using UnityEngine;

/// <summary>
/// Shows a number in 3D text.
/// </summary>
public class UI3DCounter : MonoBehaviour
{
    public TextMesh textMesh;

    public void Show(int num)
    {
        textMesh.text = num.ToString();
    }
}
