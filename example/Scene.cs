// The engine's part that a Unity scene and its prefabs would hold, built in code: the managers,
// CarManager's and ComboManager's objects, one car prefab per theme under an inactive holder, the
// pools' prefabs, a combo zone and obstacles, and what the network would provide in a room. Art is
// blank placeholders. Serialized fields are set while the objects are inactive, then they wake.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
    /// <summary>
    /// Folder prefixes in ThemeType order. Each car prefab is registered in PhotonNetwork.resources
    /// under its prefix plus "Car_" and the name of (ThemeType)i.
    /// </summary>
    public static readonly string[] CharPaths = { "Chars/1_Amazon/", "Chars/2_City/", "Chars/3_Desert/", "Chars/4_Castle/" };

    /// <summary>
    /// Indexed by ThemeType value. AddRival copies cars from here.
    /// </summary>
    public GameObject[] carPrefabs = new GameObject[4];
    /// <summary>
    /// One material shared by the CarHeadLight of every car.
    /// </summary>
    public Material headLightMaterial = new Material { name = "HeadLight" };

    /// <summary>The combers' triggers and the zones they meet.</summary>
    public GameObject frontTrigger, backTrigger;
    public Collider frontZone, backZone;

    /// <summary>Tagged "Obstacle" and "ObstacleExp".</summary>
    public Collider obstacle, obstacleExp;

    /// <summary>
    /// Every object that Root makes, kept so the constructor can activate them all at its end.
    /// Awake then runs only after every serialized field is filled. CameraManager.Awake, for one,
    /// already reads viewOffsets.
    /// </summary>
    readonly List<GameObject> roots = new List<GameObject>();

    public Scene()
    {
        Engine.Clear();
        // The holder is dropped from roots so it never becomes active. The car prefabs and pool
        // prefabs under it stay asleep and serve only as templates.
        GameObject prefabs = Root("Prefabs");
        roots.Remove(prefabs);

        // The run starts in Main. Program switches to Play itself before calling GameStart.
        Root("PlayManager").AddComponent<PlayManager>().mainState = MainState.Main;
        Root("LevelManager").AddComponent<LevelManager>().gameMode = GameMode.Forward;
        Root("NightDayManager").AddComponent<NightDayManager>().isDay = true;
        Root("ScoreManager").AddComponent<ScoreManager>();
        // Indexed directly by Photon player ID, as JoinRoom does, so IDs up to 6 fit.
        Root("MultiManager").AddComponent<MultiManager>().idArrays = new int[7];
        Root("MultiPlayManager").AddComponent<MultiPlayManager>();
        Root("HeyzapManager").AddComponent<HeyzapManager>();

        GameObject sound = Root("SoundManager");
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        soundManager.sfxSource = sound.AddComponent<AudioSource>();
        AudioClip blank = new AudioClip { name = "Blank" };
        // 14 groups of 15 copies of the same blank clip. Any PlaySfx with a group below 14 and an
        // index below 15 finds a clip.
        soundManager.sfxGroups = Enumerable.Range(0, 14)
            .Select(_ => new SfxGroup { clips = Enumerable.Repeat(blank, 15).ToArray() }).ToArray();

        GameObject cam = Root("CameraManager");
        CameraManager cameraManager = cam.AddComponent<CameraManager>();
        cameraManager.cameraTransform = Child("Camera", cam).transform;
        // ChangeView indexes this by (int)ViewMode, so values 0 to 9 are covered. Every view gets
        // the same offset except Die, which sits higher and farther back.
        cameraManager.viewOffsets = Enumerable.Repeat(new Vector3(0, 8, -15), 10).ToArray();
        cameraManager.viewOffsets[(int)ViewMode.Die] = new Vector3(0, 20, -20);

        GameObject hp = Root("UIHPManager");
        // Starts hidden; UIHPManager.GameStart shows it and MultiOver hides it.
        hp.AddComponent<UIHPManager>().hpUI = Child("HPUI", hp, false);

        // RewardCoin indexes this by (int)WindowType, so values 0 to 4 are covered. A doubled
        // reward from window 1 pays 400.
        Root("UIRewardManager").AddComponent<UIRewardManager>().videoRewards = new[] { 100, 200, 300, 400, 500 };

        GameObject crash = Child("CrashEffect", prefabs, false);
        crash.AddComponent<ParticleSystem>();
        GameObject shot = Child("Shot", prefabs, false);
        shot.AddComponent<Rigidbody>();
        shot.AddComponent<Collider>();
        shot.AddComponent<ShotWeapon>();
        GameObject multiShot = Child("MultiShot", prefabs, false);
        // Starts disabled so its Update, which reads carList[targetID], does not run while
        // targetID is still -1.
        multiShot.AddComponent<MultiShotWeapon>().enabled = false;
        // Only groups 3, 5 and 14 get an entry, each at pool index 0. The other groups hold none.
        PoolGroup[] groups = Enumerable.Range(0, 15).Select(_ => new PoolGroup { pools = new GameObject[0] }).ToArray();
        groups[3].pools = new[] { crash };
        groups[5].pools = new[] { shot };
        groups[14].pools = new[] { multiShot };
        Root("ObjectPool").AddComponent<ObjectPool>().groups = groups;

        GameObject data = Root("CarData");
        ThemeCharInfo[] themes = new ThemeCharInfo[4];
        ThemeCharStar[] stars = new ThemeCharStar[4];
        for (int i = 0; i < 4; i++)
        {
            // Built under the inactive holder, so the prefab itself never wakes.
            carPrefabs[i] = Car("Car_" + (ThemeType)i, prefabs);
            PhotonNetwork.resources[CharPaths[i] + carPrefabs[i].name] = carPrefabs[i];
            // One character per theme, all with the same stats. Only character index 0 exists, as
            // ChangeChar(Amazon, 0) in Program uses.
            themes[i] = new ThemeCharInfo { chars = new[] { new CharInfo {
                prefab = carPrefabs[i], nowSpeed = 35, nowBoosterPower = 15, nowWeaponDistance = 40, nowWeaponCnt = 3 } } };
            // Star 3 for every character. Values.GetCharGiantScale returns the star unchanged, so
            // the boosting car's giant scale is 3.
            stars[i] = new ThemeCharStar { stars = new[] { 3 } };
        }
        data.AddComponent<CarData>().themes = themes;
        Root("Player").AddComponent<Player>().charStars = stars;

        BuildCarManager();
        BuildComboManager();

        // Each pair is the zone's name and its tag. Front zone's tag is ComboTrigger_Front, back
        // zone's tag is ComboTrigger_Back.
        frontZone = Zone("ComboZone_Front", "ComboTrigger_Front");
        backZone = Zone("ComboZone_Back", "ComboTrigger_Back");
        obstacle = Zone("Obstacle", "Obstacle");
        // Only the plain obstacle gets a Rigidbody.
        obstacle.gameObject.AddComponent<Rigidbody>();
        obstacleExp = Zone("ObstacleExp", "ObstacleExp");

        // Activates every root at once. Children created active under them wake too, while those
        // created inactive stay asleep.
        foreach (GameObject root in roots) root.SetActive(true);
    }

    void BuildCarManager()
    {
        GameObject go = Root("CarManager");
        CarManager cm = go.AddComponent<CarManager>();
        cm.scroller = Child("Scroller", go).transform;
        cm.combers = Child("Combers", go).transform;
        // The triggers are children of combers and move with it. Program sends OnTriggerEnter and
        // OnTriggerExit to the front one.
        frontTrigger = Child("ComboTrigger_Front", cm.combers.gameObject);
        frontTrigger.AddComponent<ComboTrigger>().triggerType = TriggerType.Front;
        backTrigger = Child("ComboTrigger_Back", cm.combers.gameObject);
        backTrigger.AddComponent<ComboTrigger>().triggerType = TriggerType.Back;
        cm.lifterParent = Child("Lifters", go).transform;
        // Two active lifters and two active effecters. The boosters (two solo, one multi) and
        // dtrigger start hidden.
        cm.lifters = Children("Lifter", cm.lifterParent.gameObject, 2, true);
        cm.effecterParent = Child("Effecters", go).transform;
        cm.effecters = Children("Effecter", cm.effecterParent.gameObject, 2, true);
        cm.booster_Solo = Children("Booster_Solo", go, 2, false);
        cm.booster_Multi = Children("Booster_Multi", go, 1, false);
        cm.dtrigger = Child("Dtrigger", go, false);
        // Two waypoints on x 6. With the stub's DOLocalPath, a car starting at (6,0,0) would cover
        // 300 units and reach z 150 at half the path length, since both pieces are 150 long.
        cm.dashPath = new[] { new Vector3(6, 0, 150), new Vector3(6, 0, 300) };
    }

    void BuildComboManager()
    {
        GameObject go = Root("ComboManager");
        ComboManager combo = go.AddComponent<ComboManager>();
        combo.bodyTransform = Child("Body", go).transform;
        GameObject counter = Child("ComboCounter", combo.bodyTransform.gameObject);
        combo.text_Combo = counter.AddComponent<UI3DCounter>();
        combo.text_Combo.textMesh = counter.AddComponent<TextMesh>();
        combo.timeBar = Child("TimeBar", go).transform;
        combo.comboBar = Child("ComboBar", go).transform;
        combo.boosterParticle = Child("BoosterParticle", go).AddComponent<ParticleSystem>();
        combo.comboSuccEff = Child("ComboSuccEffect", go, false);
        combo.multiComboTransform = Child("MultiCombo", go, false).transform;
        combo.text_MultiCombo = combo.multiComboTransform.gameObject.AddComponent<Text>();
        // With the stub's OutExpo, 1 - 2^(-10t), a 0.3 s tween is already 96.9% of the way at 0.15
        // s.
        combo.scale = 1;
        combo.time = 0.3f;
        combo.easeType = DG.Tweening.Ease.OutExpo;

        GameObject msg = Child("ComboMessage", go);
        ComboMessage message = msg.AddComponent<ComboMessage>();
        // Three success messages, two fail messages and two booster messages, all active.
        message.msgComboSucc = Children("Msg_Succ", msg, 3, true);
        message.msgComboFail = Children("Msg_Fail", msg, 2, true);
        message.msgBooster = Children("Msg_Booster", msg, 2, true);
        message.easeType = DG.Tweening.Ease.OutExpo;
        combo.comboMessage = message;
    }

    /// <summary>A car: Body/UpDown/Anim/Meshs with parts, Body/Wheels, Body/Lines, smokes, markers, lights, rank.</summary>
    GameObject Car(string name, GameObject holder)
    {
        GameObject car = Child(name, holder);
        GameObject body = Child("Body", car);
        // CarAction.Awake finds Body, then UpDown, then Anim by these names, so they must not
        // change.
        GameObject anim = Child("Anim", Child("UpDown", body));
        GameObject meshs = Child("Meshs", anim);
        for (int i = 0; i < 4; i++)
        {
            GameObject part = Child("Part" + i, meshs);
            // Parts are spaced one unit apart along z: -1.5, -0.5, 0.5, 1.5. Each has its own
            // Rigidbody and Collider.
            part.transform.localPosition = new Vector3(0, 1, i - 1.5f);
            part.AddComponent<Rigidbody>();
            part.AddComponent<Collider>();
        }
        GameObject wheels = Child("Wheels", body), lines = Child("Lines", body);
        for (int i = 0; i < 4; i++)
        {
            // Even i goes left (x -1.5), odd i goes right (x 1.5). i below 2 is front (z 2), else
            // rear (z -2). Wheel0 ends at (-1.5,0,2) and Wheel3 at (1.5,0,-2).
            Child("Wheel" + i, wheels).transform.localPosition = new Vector3(i % 2 == 0 ? -1.5f : 1.5f, 0, i < 2 ? 2 : -2);
            Child("Line" + i, lines).AddComponent<LineRenderer>();
        }

        // CarAction reaches the network through this PhotonView. AddRival also reads it from the
        // prefab.
        car.AddComponent<PhotonView>();
        CarAction action = car.AddComponent<CarAction>();
        car.AddComponent<CarCollider>();
        car.AddComponent<CarShot>();
        car.AddComponent<CarHPMesh>();
        car.AddComponent<WheelAttach>();
        action.carSmokes = new CarSmoke[2];
        for (int i = 0; i < 2; i++)
        {
            // Index 0 is solo and index 1 is multi, matching CarAction.InitSmokes and SetSmokes.
            GameObject smoke = Child(i == 0 ? "Smoke_Solo" : "Smoke_Multi", car);
            action.carSmokes[i] = smoke.AddComponent<CarSmoke>();
            action.carSmokes[i].particleSystems = new[]
            {
                Child("Smoke", smoke).AddComponent<ParticleSystem>(),
                Child("BoosterSmoke", smoke).AddComponent<ParticleSystem>(),
            };
        }
        // Markers sit under Anim, so they tilt with each lift that CarAction.Lift applies to
        // Anim's rotation. They start hidden, and AimOn or WarningOn shows them.
        action.aimMarker = Child("Aim", anim, false);
        action.warningMarker = Child("Warning", anim, false);

        // Also under Anim, so the lights tilt with the body.
        GameObject lights = Child("HeadLights", anim);
        lights.AddComponent<CarHeadLight>().lightMaterial = headLightMaterial;
        Children("Light", lights, 2, true).ToList().ForEach(l => l.AddComponent<CarOneLight>());

        GameObject rank = Child("Rank", car);
        CarMultiRank multiRank = rank.AddComponent<CarMultiRank>();
        // The number renderer starts hidden.
        multiRank._meshRenderer = Child("Number", rank, false).AddComponent<MeshRenderer>();
        // Six materials, named Number1 to Number6.
        multiRank.numbers = Enumerable.Range(1, 6).Select(n => new Material { name = "Number" + n }).ToArray();
        return car;
    }

    /// <summary>
    /// Every zone is a root placed at (6,0,100). Only tags starting with "Combo" make a trigger, so
    /// the obstacles are solid colliders.
    /// </summary>
    Collider Zone(string name, string tag)
    {
        GameObject go = Root(name);
        go.tag = tag;
        go.transform.localPosition = new Vector3(6, 0, 100);
        Collider c = go.AddComponent<Collider>();
        c.isTrigger = tag.StartsWith("Combo");
        return c;
    }

    /// <summary>
    /// Created inactive and recorded, to be activated at the end of the constructor.
    /// </summary>
    GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        roots.Add(go);
        return go;
    }

    /// <summary>
    /// A child made active under an inactive root still waits for that root to be activated.
    /// </summary>
    static GameObject Child(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>
    /// Names get suffixes 0 to count-1, for example "Lifter0" and "Lifter1".
    /// </summary>
    static GameObject[] Children(string name, GameObject parent, int count, bool active) =>
        Enumerable.Range(0, count).Select(i => Child(name + i, parent, active)).ToArray();

    /// <summary>PUN's offline room, with this client (player 1) at slot 0.</summary>
    public void JoinRoom()
    {
        // PUN's offline mode lets CreateRoom succeed without a server.
        PhotonNetwork.offlineMode = true;
        PhotonNetwork.CreateRoom("Room");
        PhotonNetwork.player.name = "Me";
        MultiManager.instance.idArrays[PhotonNetwork.player.ID] = 0;
    }

    /// <summary>A second client's car as it appears here: a copy whose PhotonView is not mine, in the list at its slot.</summary>
    public CarAction AddRival(ThemeType theme, int slot, Vector3 position)
    {
        // The prefab's view is set not-mine only around Instantiate and put back right after. The
        // new car starts not mine, while the prefab keeps its own setting for later use.
        PhotonView view = carPrefabs[(int)theme].GetComponent<PhotonView>();
        view.isMine = false;
        GameObject car = Object.Instantiate(carPrefabs[(int)theme]);
        view.isMine = true;
        car.transform.localPosition = position;
        // The caller chooses the slot, from 0 to 5. The rival is listed as "Rival" plus the slot,
        // for example "Rival2".
        MultiPlayManager.instance.AddPlayerList(car.transform, slot, "Rival" + slot);
        return car.GetComponent<CarAction>();
    }

    /// <summary>The player's car's speed over the next 0.1 s, in units per second.</summary>
    public static float CarSpeed()
    {
        // Moves the whole engine on 0.1 s as a side effect. A car going from z 10.0 to z 13.5
        // gives 35, the nowSpeed set in the constructor.
        float z = CarManager.instance.PlayerTransform.localPosition.z;
        Engine.Seconds(0.1f);
        return (CarManager.instance.PlayerTransform.localPosition.z - z) / 0.1f;
    }
}
