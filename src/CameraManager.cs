using UnityEngine;
using DG.Tweening;

/// <summary>
/// Follows the target at the offset of the current view. The camera itself is a child that falls
/// back while the car boosts.
/// </summary>
public class CameraManager : MonoBehaviour
{
    public static CameraManager instance;

    /// <summary>
    /// Offset from the target for each ViewMode, in ViewMode order.
    /// </summary>
    public Vector3[] viewOffsets;

    public Transform cameraTransform;
    public float fallBackDistance = 10;

    private Transform target;
    private Vector3 offset;

    private void Awake()
    {
        if (instance == null) instance = this;
        ChangeView(ViewMode.Main);
    }

    private void LateUpdate()
    {
        if (target != null)
        {
            transform.position = target.position + offset;
        }
    }

    /// <summary>
    /// null stops following.
    /// </summary>
    public void SetTarget(Transform t)
    {
        target = t;
    }

    public void ChangeView(ViewMode viewMode)
    {
        offset = viewOffsets[(int)viewMode];
    }

    public void FallBackOn()
    {
        cameraTransform.DOLocalMoveZ(-fallBackDistance, 1).SetEase(Ease.OutExpo);
    }

    public void FallBackOff()
    {
        cameraTransform.DOLocalMoveZ(0, 1).SetEase(Ease.OutExpo);
    }
}
