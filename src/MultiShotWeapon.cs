using UnityEngine;

/// <summary>
/// A multiplayer shot. Disabled while in its car's list; while enabled it flies to the car of
/// targetID and then hands itself back to its car.
/// </summary>
public class MultiShotWeapon : MonoBehaviour
{
    public CarShot carShot;
    public int listNum;
    public bool isMine;
    public int targetID = -1;

    public float speed = 80;

    private void Update()
    {
        Vector3 _target = MultiPlayManager.instance.carList[targetID].position;
        transform.position = Vector3.MoveTowards(transform.position, _target, speed * Time.deltaTime);
        if (transform.position == _target)
        {
            enabled = false;
            carShot.ReturnShotList(listNum);
        }
    }
}
