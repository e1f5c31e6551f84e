/*
 * Manages the player's car as a singleton. SetCarModel, called through ChangeChar, must run first.
 * It spawns the chosen model with Instantiate when solo or PhotonNetwork.Instantiate in a room,
 * and caches its CarAction, collider, wheel component and body transforms. The start and over
 * methods reparent lifter, effect and combo holders onto the car or back onto the manager, and
 * switch smoke, camera and HP. Forward motion is a chain of DOTween tweens on PlayerTransform's
 * local z, all tagged with id 1000, so each new movement kills the previous one. Update drags the
 * scroller along with the car.
 */
using UnityEngine;
using DG.Tweening;

public class CarManager : MonoBehaviour
{
    public GameObject dtrigger;
	
    public static CarManager instance;
    /// <summary>
    /// Passed to UIHPManager.GameStart on every solo and multiplayer start.
    /// </summary>
    public bool forceInvincible = false;//true일 경우 무적 무한으로 계속 씌어줍니다.
    public Transform scroller;
    public Transform combers;
    public GameObject[] lifters;
    public Transform lifterParent;
    public GameObject[] effecters;
    public Transform effecterParent;

    #region 부스터
    public GameObject[] booster_Solo;
    public GameObject[] booster_Multi;
    public float multiSpeed;
    public float multiBoosterPower;
    public float multiWeaponDistance;
    public int multiWeaponCnt;

    public Vector3[] dashPath;
    #endregion

    private GameObject carModel;
    private Transform managerTransform;
    private Transform carTransform;
    private Transform carBody;
    private Transform carUpDown;
    private Transform carAnim;
    private CarAction carAction;
    private CarCollider carCollider;
    private WheelAttach carWheelAttach;

    /// <summary>
    /// Target scale for PlayerTransform while the solo booster is on. SetCarModel derives it from
    /// the car's star level.
    /// </summary>
    private int giantScale = 0;

    private float nowSpeed;
    private float beforeSpeed;
    /// <summary>
    /// Tween loops move the car nowSpeed units of local z per one-second loop, so these values act
    /// as units per second.
    /// </summary>
    private float baseSpeed = 30f;//transform 기본 속도
    private float boostSpeed = 40f;//transform 부스터 속도

    private bool isMultiChangeChar = false;

    #region Mono
    private void Awake()
    {
        // Only the first instance becomes the singleton. Later copies keep running but are not
        // reachable through instance.
        if (instance == null) instance = this;
        managerTransform = transform;
    }

    private void Update()
    {
        //스크롤을 플레이어 z축으로 계속 이동 시켜줌.
        if (PlayManager.instance.mainState == MainState.Play ||
            PlayManager.instance.mainState == MainState.AutoDrive ||
            PlayManager.instance.mainState == MainState.Tutorial)
        {

            // Only the z axis is copied, so the scroller follows the car forward but ignores
            // sideways movement.
            float _z = PlayerTransform.localPosition.z;
            scroller.localPosition = new Vector3(0, 0, _z);
        }

    }
   
    #endregion

    #region 캐릭터 변경
    public void ChangeChar(ThemeType themeType,int carNum)
    {
        //게임 종료시 캐릭터 숨기기
        scroller.localPosition = Vector3.zero;
        // Resets the old car's explosion state before SetCarModel destroys or replaces it.
        ResetExp();
        SetCarModel(themeType, carNum);

        if (carAction != null)
        {
            //HP도 초기화
            UIHPManager.instance.ChangeHP(themeType, carNum,carAction);
        }
    }
    #endregion

    #region 게임 액션
    /// <summary>
    /// 게임 시작시에 발동합니다.
    /// </summary>
    public void GameStart()
    {

        GameStartAction(GameType.Normal);
        UIHPManager.instance.GameStart(forceInvincible);
        // Solo start uses baseSpeed. MultiStart defers movement to AfterMultiStart, and the dash
        // start leaves movement to Move with MoveState.Dash.
        Move(MoveState.Normal,true);

    }

    public void MultiStart()
    {
        GameStartAction(GameType.Multi);
    }

    public void AfterMultiStart()
    {
        UIHPManager.instance.GameStart(forceInvincible);
        Move(MoveState.Normal, false);
    }

    public void DashStart()
    {
        GameStartAction(GameType.Normal);
    }

    public void AfterDashStart()
    {
        UIHPManager.instance.GameStart(forceInvincible);
    }

    public void AutoDriveStart()
    {
        GameStartAction(GameType.AutoDrive);
    }

    /// <summary>
    /// 게임 종료시에 발동합니다.
    /// </summary>
    public void GameOver()
    {
        if (carAction != null)
        {
            carAction.Die();
            carAction.SetSmokes(true, MoveState.Stop);
        }

        // Returns each holder under the manager and switches its objects back to the solo variant,
        // so the holders stay in the scene when the car model is later destroyed.
        ChangeParentMethod(lifters, lifterParent,managerTransform, true);
        ChangeParentMethod(effecters, effecterParent, managerTransform, true);
        ChangeParentMethod(null, combers, managerTransform, true);
        ComboManager.instance.GameOver();
        CameraManager.instance.ChangeView(ViewMode.Die);
        // GetExpBody calls carAction without a null check, so a car must be loaded at this point.
        CameraManager.instance.SetTarget(GetExpBody());
        SoundManager.instance.PlaySfx(0,4);
        SoundManager.instance.PlaySfx(1, 1);

    }

    public void MultiOver()
    {
        if (carAction != null)
        {
            carAction.Die();
            carAction.Reset();
            carAction.SetSmokes(false, MoveState.Stop);
        }
        // Passing false keeps the second, multiplayer variant of each lifter and effect group
        // active.
        ChangeParentMethod(lifters, lifterParent,managerTransform, false);
        ChangeParentMethod(effecters, effecterParent, managerTransform, false);
        ChangeParentMethod(null, combers, managerTransform, true);
        UIHPManager.instance.MultiOver();
        ComboManager.instance.GameOver();
        CameraManager.instance.SetTarget(null);
        SoundManager.instance.PlaySfx(0, 4);
        SoundManager.instance.PlaySfx(1, 1);

    }

    public void AutoDriveOver()
    {
        if (carAction != null)
        {
            carAction.Die();
            carAction.SetSmokes(true, MoveState.Stop);
        }
        ChangeParentMethod(lifters, lifterParent, managerTransform, true);

        SoundManager.instance.PlaySfx(0, 4);
        SoundManager.instance.PlaySfx(1, 1);
    }
    #endregion

    #region 리프트 액션
    /// <summary>
    /// 솔로 플레이 이며, 게임 모드 일때는 방향에 맞추어 actin 발동. 
    /// </summary>
    /// <param name="gameMode"></param>
    public void Lift(GameMode gameMode)
    {
        if (carAction == null) return;

        // Forward, Backward and Top lift horizontally, and Far lifts vertically.
        switch (gameMode)
        {
            case GameMode.Forward:
                carAction.LiftHorizontal();
                break;
            case GameMode.Far:
                carAction.LiftVertical();
                break;
            case GameMode.Backward:
                carAction.LiftHorizontal();
                break;
            case GameMode.Top:
                carAction.LiftHorizontal();
                break;
               
        }

        //넛지 후 플레이어가 티썬 캐릭터를 아무것도 하지 않고 가만 내비 둘 경우, 어뷰징 콤보를방지하기 위해 'ComboManager.instance.IsComob' 필요
        if (ComboManager.instance.IsCombo)
        {
            ComboManager.instance.AddCombo();
        }
       
    }

    /// <summary>
    /// 멀티 플레이일 경우  리프트 actin 발동. 
    /// </summary>
    /// <param name="dir"></param>
    public void Multi_Lift(LiftDirection dir)
    {
        // Unlike the solo lift, an active combo grants a multiplayer booster instead of another
        // combo count.
        if (carAction != null)
            carAction.Multi_Lift(dir);


        //넛지 후 플레이어가 티썬 캐릭터를 아무것도 하지 않고 가만 내비 둘 경우, 어뷰징 콤보를방지하기 위해 'ComboManager.instance.IsComob' 필요
        if (ComboManager.instance.IsCombo)
        {
            ComboManager.instance.Multi_InstanceBooster();
        }

    }

    /// <summary>
    /// dir을 받아 리프트 액션을 합니다.
    /// </summary>
    public void Lift(LiftDirection dir)
    {
        if (carAction != null)
            carAction.Lift(dir);

        if (ComboManager.instance.IsCombo)
        {
            ComboManager.instance.AddCombo();
        }

    }
    #endregion

    #region 부스터 액션
    public void Multi_BoosterOn()
    {
        //캐릭터에 따른 스피드는 다이렉트로 정해진 상태 베이직스피드에서 파워만 추가해줍니다.
        //트랜스폼 위에 부스터 넣기. 
        if (carAction != null)
        {
            carAction.SetSmokes(false,MoveState.BoosterOn);
        }
        Move(MoveState.BoosterOn,false);
        // Turning each effect off and on makes its OnEnable run again, even if it was already
        // active.
        for(int i = 0; i < booster_Multi.Length; i++)
        {
            booster_Multi[i].SetActive(false);
            booster_Multi[i].SetActive(true);
        }
    }

    public void Multi_BoosterOff()
    {
        if (carAction != null)
        {
            carAction.SetSmokes(false, MoveState.Normal);
        }
        Move(MoveState.BoosterOff,false);
    }

    public void BoosterOn()
    {
        //캐릭터에 따른 스피드는 다이렉트로 정해진 상태 베이직스피드에서 파워만 추가해줍니다.
        //트랜스폼 위에 부스터 넣기. 
        if (LevelManager.instance.gameMode != GameMode.Backward)
        {
            Move(MoveState.BoosterOn, true);
        }
        if (carAction != null)
        {
            carAction.SetSmokes(true, MoveState.BoosterOn);
        }
        float _dur = 1;
        if (PlayManager.instance.mainState == MainState.Tutorial)
        {
            _dur = 3;
        }
        // giantScale is an int, so the car grows to a whole-number scale. The tutorial uses a
        // slower three-second growth.
        PlayerTransform.DOScale(giantScale,_dur).SetEase(Ease.OutExpo);
        CameraManager.instance.FallBackOn();

        for (int i = 0; i < booster_Solo.Length; i++)
        {
            booster_Solo[i].SetActive(true);
        }
       
    }

    /// <summary>
    /// 닷지가 후 부스터 오프
    /// </summary>
    public void BoosterOff()
    {
        Move(MoveState.BoosterOff,true);
        if (carAction != null)
        {
            carAction.SetSmokes(true, MoveState.Normal);
        }
        // Shrinks back to scale 1, then shows dtrigger for two seconds through the Invoke below.
        PlayerTransform.DOScale(1, 1).SetEase(Ease.OutExpo);
        dtrigger.SetActive(true);
        Invoke("DtriggerOff", 2);
        CameraManager.instance.FallBackOff();
    }//부스터 끔

    public void DtriggerOff()
    {
        dtrigger.SetActive(false);
        Debug.Log("다시비활성화");
    }
    #endregion

    #region 무브 액션
    /// <summary>
    /// 속도와 부스터에 대한걸 컨트롤 해줍니다.
    /// </summary>
    /// <param name="state"></param>
    public void Move(MoveState state, bool isSolo)
    {
        switch (state)
        {
            case MoveState.Normal:
                // Normal records the speed in both nowSpeed and beforeSpeed, then ramps up through
                // IncreaseSpeed.
                nowSpeed = isSolo?baseSpeed:multiSpeed;
                beforeSpeed = nowSpeed;
                IncreaseSpeed();
                break;
            case MoveState.BoosterOn:
                // BoosterOn stores the current speed but leaves nowSpeed alone, so BoosterOff can
                // restore it. Solo example: cruising at 30, the booster loops at 40 per second,
                // and BoosterOff returns nowSpeed to 30.
                beforeSpeed = nowSpeed;
                float _boosterSpeed = isSolo? boostSpeed : multiSpeed + multiBoosterPower;
                MoveCar(_boosterSpeed);
                break;
            case MoveState.BoosterOff:
                // Without an earlier BoosterOn, beforeSpeed still holds the speed saved by the
                // last Normal, AutoDrive or Dash.
                nowSpeed = beforeSpeed;
                MoveCar(nowSpeed);
                break;

            case MoveState.AutoDrive:
                nowSpeed = 10;
                beforeSpeed = nowSpeed;
                IncreaseSpeed();
                break;
            case MoveState.Stop:
                // Zero makes MoveCar kill the movement tween without starting a new one, which
                // stops the car.
                MoveCar(0);
                break;

            case MoveState.Dash:
                nowSpeed = baseSpeed;
                beforeSpeed = nowSpeed;
                // Dash resets the cruise speed to baseSpeed before following dashPath.
                DashMoveCar();
                break;
               


        }

    }
    #endregion

    #region 모드 변경

    public void ChangeMode(GameMode gameMode)
    {
        // Backward switches the smoke to the stopped style, and every other mode uses the normal
        // style.
        if (gameMode == GameMode.Backward)
        {
            carAction.SetSmokes(true,MoveState.Stop);
        }
        else
        {
            carAction.SetSmokes(true, MoveState.Normal);
        }

        switch (gameMode)
        {
            //모드 변경에 따라 머리를 특정 방향으로 돌려줌.
            case GameMode.Forward:
                // Forward, Backward and Top force lift position 1. Far turns the head to the
                // right.
                ForceLiftVertical(1);
                break;

            case GameMode.Far:
                ForceLiftHorizontal(XDirection.RIGHT);
                break;

            case GameMode.Backward:
                ForceLiftVertical(1);
                break;

            case GameMode.Top:
                ForceLiftVertical(1);
                break;

        }

    }


    #endregion

    public Transform GetExpBody()
    {
        return carAction.ExpBody();
    }

    public XDirection Direction()
    {
        return carAction.nowLeft;
    }//방향을 가져옴.

    public void ResetExp()
    {
        if (carAction != null)
        {
            carAction.ExpReset();
            carAction.BrokenReset();
        }
    }


    public void DelayDestroyCar(float time)
    {
        Invoke("DestroyCar", time);
    }

    public void IsInvincibleOn()
    {
        carCollider.isInvincible = true;
        // Invincibility lasts two seconds, until InvincibleOff clears the collider flag.
        Invoke("InvincibleOff", 2);
    }

    public void DestoryChar()
    {
        if (carModel != null)
        {
            if (!isMultiChangeChar)
            {
                // A local model is removed at once. A networked model goes through PhotonNetwork
                // so it is removed on every client.
                DestroyImmediate(carModel);

            }
            else
            {
                PhotonNetwork.Destroy(carModel);
            }
            ResetExp();
        }
    }
    #region Private Func

    public void DecreaseSpeed()
    {
        // Slowdown factor: 0.25 in multiplayer, 0.75 otherwise, and 1.25 in Backward mode
        // regardless of state.
        float _speed = PlayManager.instance.mainState == MainState.MultiPlay ? 0.25f : 0.75f;
        if (DOTween.IsTweening(1000))
        {
            DOTween.Kill(1000);
        }
        if (LevelManager.instance.gameMode == GameMode.Backward)
        {

            // The car covers nowSpeed times the factor over 1.5 seconds, then OnComplete resumes
            // the normal loop. Example: nowSpeed 30 solo moves 22.5 units in 1.5 s, which is 15
            // per second, before returning to 30 per second.
            PlayerTransform.DOLocalMoveZ(nowSpeed * 1.25f, 1.5f)
                .SetRelative()
                .SetEase(Ease.Linear)
                .OnComplete(MoveCar).SetId(1000);
        }else
        {
            
            PlayerTransform.DOLocalMoveZ(nowSpeed *_speed, 1.5f)
                .SetRelative()
                .SetEase(Ease.Linear)
                .OnComplete(MoveCar).SetId(1000);
        }
        
    }

    private void IncreaseSpeed()
    {
        if (DOTween.IsTweening(1000))
        {
            DOTween.Kill(1000);
        }
        // The InSine ease starts slow and speeds up, so the car accelerates while covering
        // nowSpeed units in 1.5 seconds, then loops at full speed.
        PlayerTransform.DOLocalMoveZ(nowSpeed, 1.5f)
            .SetRelative()
            .SetEase(Ease.InSine)
            .OnComplete(MoveCar).SetId(1000);
    }

    private void MoveCar(float speed)
    {
        if(DOTween.IsTweening(1000))
        {
            DOTween.Kill(1000);
        }
        // An incremental infinite loop adds speed units of z each second, continuing from where
        // the last loop ended.
        if(speed!=0)
            PlayerTransform.DOLocalMoveZ(speed, 1f)
                .SetRelative()
                .SetEase(Ease.Linear)
                .SetLoops(-1, LoopType.Incremental).SetId(1000);
    }

    /// <summary>
    /// Parameterless overload used as a tween OnComplete callback. It loops at the stored nowSpeed.
    /// </summary>
    private void MoveCar()
    {
        if (DOTween.IsTweening(1000))
        {
            DOTween.Kill(1000);
        }
        PlayerTransform.DOLocalMoveZ( nowSpeed, 1f)
            .SetRelative()
            .SetEase(Ease.Linear)
            .SetLoops(-1, LoopType.Incremental).SetId(1000);
    }

    private void DashMoveCar()
    {
        if (DOTween.IsTweening(1000))
        {
            DOTween.Kill(1000);
        }
        // Index 1 of booster_Solo is the only booster effect turned on for a dash, so the array
        // needs at least two entries.
        booster_Solo[1].SetActive(true);
        PlayerTransform.DOLocalPath(instance.dashPath, 10).SetEase(Ease.OutCubic).SetId(1000);
        // The looping tween started by MoveCar shares id 1000, so after 5 seconds it replaces the
        // 10-second path tween.
        Invoke("MoveCar", 5);
    }

    private void InvincibleOff()
    {
        carCollider.isInvincible = false;
    }
    #endregion

    #region Custom Func
    private void ForceLiftVertical(int liftNum)
    {
        if(carAction.nowLift != liftNum && carAction != null)
        {
            carAction.LiftVertical();
        }
    }

    private void ForceLiftHorizontal(XDirection xDir)
    {
        if (carAction.nowLeft != xDir && carAction != null)
        {
            carAction.LiftHorizontal();
        }
    }

    #endregion
    #region Init
    private void SetCarModel(ThemeType themeType, int charNum)
    {
        // The prefab is read before the old model is destroyed. charNum indexes the theme's
        // character list.
        GameObject _tmp = CarData.instance.GetCharInfo(themeType)[charNum].prefab;

        if (carModel != null)
        {
            if (!isMultiChangeChar)
            {
                DestroyImmediate(carModel);

            }
            else
            {
                PhotonNetwork.Destroy(carModel);
            }
            
        }
        #region 멀티 전용
        if (PhotonNetwork.inRoom) {
            string _modelPath = string.Empty;
            // The slot index comes from MultiManager's table, keyed by this client's Photon player
            // ID, and picks the spawn lane.
            int _id = MultiManager.instance.idArrays[PhotonNetwork.player.ID];

            // PhotonNetwork.Instantiate loads by Resources path, so the prefab must sit in its
            // theme folder. For example, Amazon gives "Chars/1_Amazon/" followed by the prefab
            // name. A theme with no case leaves only the prefab name.
            switch (themeType)
            {
                case ThemeType.Amazon:
                    _modelPath = "Chars/1_Amazon/";
                    break;

                case ThemeType.City:
                    _modelPath = "Chars/2_City/";
                    break;

                case ThemeType.Desert:
                    _modelPath = "Chars/3_Desert/";
                    break;
                case ThemeType.Castle:
                    _modelPath = "Chars/4_Castle/";
                    break;
            }

            // Multiplayer speed, booster and weapon values come from the character's current stats
            // rather than the solo constants.
            multiSpeed = CarData.instance.GetCharInfo(themeType)[charNum].nowSpeed;
            multiBoosterPower = CarData.instance.GetCharInfo(themeType)[charNum].nowBoosterPower;
            multiWeaponDistance = CarData.instance.GetCharInfo(themeType)[charNum].nowWeaponDistance;
            multiWeaponCnt = CarData.instance.GetCharInfo(themeType)[charNum].nowWeaponCnt;

            #region 인스텐시에이터 방식
            Vector3 _pos = new Vector3(MultiPlayPosition(_id), 0, 0);
            carModel = PhotonNetwork.Instantiate(_modelPath + _tmp.name, _pos, Quaternion.identity, 0);
            MultiPlayManager.instance.AddPlayerList(carModel.transform,_id,PhotonNetwork.player.name);

            #endregion 인스텐시에이터 방식 

            // Records how this model was created, so later destroy calls use the matching local or
            // network method.
            isMultiChangeChar = true;

        } else
        {
            carModel = Instantiate(_tmp);
            isMultiChangeChar = false;
        }
        #endregion
        
        //태그 넣기
        carModel.tag = "Player";

        //셋팅 대입
        PlayerTransform = carModel.transform;
        // Parenting under the manager makes the tweens' local z movement relative to the manager.
        PlayerTransform.SetParent(transform);

        carAction = carModel.GetComponent<CarAction>();
        carWheelAttach = carModel.GetComponent<WheelAttach>();
        carCollider = carModel.GetComponent<CarCollider>();
        carBody = PlayerTransform.FindChild("Body");
        carUpDown = carBody.FindChild("UpDown");
        carAnim = carBody.FindChild("UpDown").FindChild("Anim");

        //별 값을 가져와 비례값을 세팅
        int _star = Player.instance.GetCharStarPerLevel(themeType, charNum);
        // The star level sets the booster scale, and a car with more than two stars can shoot.
        giantScale = Values.GetCharGiantScale(_star);

        if (!PhotonNetwork.inRoom)
        {
            // Solo cars always start at x = 6, the same lane as multiplayer slot 0.
            PlayerTransform.localPosition = new Vector3(6, 0, 0);

        }

        carAction.isShot = _star > 2 ? true : false;
    }

    private void DestroyCar()
    {
        if (carModel != null)
        {
            if (!isMultiChangeChar)
            {
                Destroy(carModel);
            }
            else
            {
                PhotonNetwork.Destroy(carModel);
            }
            // Cleared so a later call cannot destroy the same model again.
            carModel = null;
        }
        ResetExp();

    }

    private float MultiPlayPosition(int playerNum)
    {
        float _x = 0;
        // Slots alternate sides 12 units apart: 0 → 6, 1 → -6, 2 → 18, 3 → -18, 4 → -30, 5 → 30.
        // Any other slot returns 0.
        switch (playerNum)
        {
            case 0:
                _x = 6;
                break;
            case 1:
                _x = -6;
                break;
            case 2:
                _x = 18;
                break;
            case 3:
                _x = -18;
                break;
            case 4:
                _x = -30;
                break;
            case 5:
                _x = 30;
                break;

        }

        return _x;
    }
    #endregion
    #region Check

    private void GameStartAction(GameType _gameType)
    {

        //부스터 연기 on
        switch (_gameType)
        {
            case GameType.Normal:
                if (carAction != null) {
                    carAction.InitSmokes(true);
                    carAction.SetSmokes(true, MoveState.Normal);
                    carAction.InitShot(true, carAction.isShot);
                }
                // The lifters ride on the car root, the effects on the Anim transform and the
                // combo display on UpDown, so each follows a different level of the car's
                // animation.
                ChangeParentMethod(lifters,lifterParent,PlayerTransform, true);
                ChangeParentMethod(effecters, effecterParent, carAnim, true);
                ChangeParentMethod(null, combers, carUpDown, true);

                break;
            case GameType.AutoDrive:
                if (carAction != null)
                {
                    carAction.InitSmokes(true);
                    carAction.SetSmokes(true, MoveState.Normal);
                }
                // Auto-drive attaches only the lifters. The effects and combo holders stay
                // wherever they were.
                ChangeParentMethod(lifters, lifterParent, PlayerTransform, true);
                
                break;
            case GameType.Multi:
                if (carAction != null)
                {
                    carAction.InitSmokes(false);
                    carAction.SetSmokes(false, MoveState.Normal);
                    carAction.InitShot(false, carAction.isShot);

                }
                ChangeParentMethod(lifters, lifterParent, PlayerTransform, false);
                ChangeParentMethod(effecters, effecterParent, carAnim, false);
                ChangeParentMethod(null, combers, carUpDown, false);

                break;
        }
        // The scroller is reset before movement starts, and Update then follows the car from zero.
        scroller.localPosition = Vector3.zero;
        if (carAction != null)
        {
            carAction.Reset();
        }
        CameraManager.instance.SetTarget(PlayerUpDown);
        if (_gameType == GameType.AutoDrive)
        {
            Move(MoveState.AutoDrive,true);
            // Auto-drive starts moving at once at speed 10 with forced invincibility. The other
            // game types start movement from their own callers.
            UIHPManager.instance.GameStart(true);
        }
        else if (carWheelAttach != null && PlayManager.instance.mainState != MainState.Tutorial)
        {
            carWheelAttach.SetLineWidth(true);
        }
    }



    private void ChangeParentMethod(GameObject[] objs, Transform objParent, Transform setParent ,bool isSolo)
    {
        if (objs != null)
        {
            // A non-null array must have at least two entries: index 0 is the solo variant and
            // index 1 is the multiplayer variant.
            objs[0].SetActive(isSolo);
            objs[1].SetActive(!isSolo);
        }
        
        objParent.SetParent(setParent);
        // Resetting the local transform puts the holder exactly on the new parent's origin with no
        // leftover offset, rotation or scale.
        objParent.localPosition = Vector3.zero;
        objParent.localRotation = Quaternion.identity;
        objParent.localScale = Vector3.one;
    }
    #endregion

    #region 캐릭터의 위치 몸통 UpDown

    public Transform PlayerTransform
    {
        get { return carTransform;}
        set { carTransform = value; }
    }

    public Transform PlayerBody
    {
        get { return carBody; }
        set { carBody = value; }
    }
    public Transform PlayerUpDown
    {
        get { return carUpDown; }
        set { carUpDown = value; }
    }
    #endregion

}
