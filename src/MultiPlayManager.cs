using UnityEngine;

/// <summary>
/// The cars in a multiplayer room, by slot (0 to 5).
/// </summary>
public class MultiPlayManager : MonoBehaviour
{
    public static MultiPlayManager instance;

    public Transform[] carList = new Transform[6];
    public CarAction[] carActionList = new CarAction[6];
    public string[] nameList = new string[6];

    private void Awake()
    {
        if (instance == null) instance = this;
    }

    public void AddPlayerList(Transform carTransform, int slot, string name)
    {
        carList[slot] = carTransform;
        carActionList[slot] = carTransform.GetComponent<CarAction>();
        nameList[slot] = name;
    }

    /// <summary>
    /// The slot of the nearest rival car behind the local car within multiWeaponDistance, else -1.
    /// </summary>
    public int CheckShotDistance()
    {
        Transform _me = CarManager.instance.PlayerTransform;
        float _nearest = CarManager.instance.multiWeaponDistance;
        int _target = -1;
        for (int i = 0; i < carList.Length; i++)
        {
            if (carList[i] == null || carList[i] == _me) continue;

            float _gap = _me.position.z - carList[i].position.z;
            if (_gap > 0 && _gap <= _nearest)
            {
                _nearest = _gap;
                _target = i;
            }
        }
        return _target;
    }
}
