using UnityEngine;

/// <summary>
/// The car's own actions: lifts, smoke, shots, breaking apart, and the aim and warning markers.
/// </summary>
public class CarAction : Photon.MonoBehaviour
{
    /// <summary>
    /// [0] solo, [1] multi
    /// </summary>
    public CarSmoke[] carSmokes;

    public GameObject aimMarker;
    public GameObject warningMarker;

    /// <summary>
    /// Tilt of a lift, in degrees
    /// </summary>
    public float liftAngle = 30;

    public bool isShot = false;
    public XDirection nowLeft = XDirection.RIGHT;
    /// <summary>
    /// 1 up, 0 down
    /// </summary>
    public int nowLift = 0;

    private Transform carBody;
    private Transform carAnim;
    private CarShot carShot;
    private CarHPMesh carHPMesh;
    private float roll;
    private float pitch;
    private bool isExp = false;

    public Transform CarBody
    {
        get { return carBody; }
    }

    private void Awake()
    {
        carBody = transform.FindChild("Body");
        carAnim = carBody.FindChild("UpDown").FindChild("Anim");
        carShot = GetComponent<CarShot>();
        carHPMesh = GetComponent<CarHPMesh>();
    }

    #region 연기
    public void InitSmokes(bool isSolo)
    {
        carSmokes[0].gameObject.SetActive(isSolo);
        carSmokes[1].gameObject.SetActive(!isSolo);
    }

    public void SetSmokes(bool isSolo, MoveState state)
    {
        CarSmoke _smoke = carSmokes[isSolo ? 0 : 1];
        switch (state)
        {
            case MoveState.Normal:
                _smoke.Normal();
                break;
            case MoveState.BoosterOn:
                _smoke.BoosterOn();
                break;
            case MoveState.Stop:
                _smoke.Stop();
                break;
        }
    }
    #endregion

    public void InitShot(bool isSolo, bool isShot)
    {
        if (!isShot) return;
        if (!isSolo)
        {
            carShot.InitWeaponCnt(CarManager.instance.multiWeaponCnt);
        }
        carShot.StartShot(isSolo);
    }

    #region 리프트
    /// <summary>
    /// LEFT and RIGHT roll the body, UP and DOWN pitch it, BASE levels it.
    /// </summary>
    public void Lift(LiftDirection dir)
    {
        switch (dir)
        {
            case LiftDirection.LEFT:
                roll = liftAngle;
                nowLeft = XDirection.LEFT;
                break;
            case LiftDirection.RIGHT:
                roll = -liftAngle;
                nowLeft = XDirection.RIGHT;
                break;
            case LiftDirection.UP:
                pitch = -liftAngle;
                nowLift = 1;
                break;
            case LiftDirection.DOWN:
                pitch = liftAngle;
                nowLift = 0;
                break;
            case LiftDirection.BASE:
                roll = 0;
                pitch = 0;
                break;
        }
        carAnim.localRotation = Quaternion.Euler(pitch, 0, roll);
    }

    public void LiftHorizontal()
    {
        Lift(nowLeft == XDirection.LEFT ? LiftDirection.RIGHT : LiftDirection.LEFT);
    }

    public void LiftVertical()
    {
        Lift(nowLift == 1 ? LiftDirection.DOWN : LiftDirection.UP);
    }

    /// <summary>
    /// Lifts on every client.
    /// </summary>
    public void Multi_Lift(LiftDirection dir)
    {
        photonView.RPC("RPCLift", PhotonTargets.All, (int)dir);
    }

    [PunRPC]
    private void RPCLift(int dir)
    {
        Lift((LiftDirection)dir);
    }
    #endregion

    #region 폭발
    public void Die()
    {
        carShot.StopShot();
        carHPMesh.ActiveMesh(0, carHPMesh.MeshCount);
        isExp = true;
    }

    public Transform ExpBody()
    {
        return carBody;
    }

    /// <summary>
    /// Puts the exploded parts back, once after each Die.
    /// </summary>
    public void ExpReset()
    {
        if (!isExp) return;
        isExp = false;
        carHPMesh.ActiveMesh(carHPMesh.MeshCount, 0);
    }

    /// <summary>
    /// Removes the parts, also those lying detached, before the car is replaced.
    /// </summary>
    public void BrokenReset()
    {
        carHPMesh.Reset();
    }
    #endregion

    /// <summary>
    /// Back to base for a new run.
    /// </summary>
    public void Reset()
    {
        Lift(LiftDirection.BASE);
        nowLeft = XDirection.RIGHT;
        nowLift = 0;
        aimMarker.SetActive(false);
        warningMarker.SetActive(false);
        ExpReset();
    }

    public void AimOn(bool on)
    {
        aimMarker.SetActive(on);
    }

    /// <summary>
    /// Restarts the warning effect.
    /// </summary>
    public void WarningOn()
    {
        warningMarker.SetActive(false);
        warningMarker.SetActive(true);
    }
}
