/*
 * Declares the game's shared enums and small serializable structs. The enums are named integer
 * constants for states, modes, menu entries and directions, and the structs group scene references
 * and lighting values. Other code reads these values or fills the structs. Enum members take
 * implicit values from 0 upward in declaration order, so inserting or reordering a member changes
 * the number of every member after it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Normal is the first member and so has the value 0, which means an unset GameType field reads as
/// Normal.
/// </summary>
public enum GameType
{
    
    Normal,

    AutoDrive,
    
    Tutorial,
    
    ModeTest,

    Multi,
}

/// <summary>
/// None comes last here, with the value 5, so an unset GameMode field reads as Forward rather than
/// None.
/// </summary>
public enum GameMode
{
    Forward,

    Far,

    Backward,

    Top,

    Multi,

    None
}

/// <summary>
/// None is 0, so a SkillMode field that is never assigned reads as None.
/// </summary>
public enum SkillMode
{
    None,

    Dash1,

    Dash2,

    Dash3,
}

public enum FacebookShare
{
    Confirm,

    Share,
}

public enum PackageType
{
    None,

    Package1,

    Package2,

    Package3,
}

public enum MObstacleType
{
    Monster,

    Speed,

    Wall_Center,

    Wall_Left,

    Wall_Right,

    Wall_TwoSide1,

    Wall_TwoSide2,
}

public enum MObstacleAction
{
    None,

    LeftJump,

    RightJump,

    Crash
}

/// <summary>
/// Serializable lets Unity save and edit these fields in the inspector when the struct is a field
/// of a component. As a struct it is copied on assignment, so editing a copy read from an array
/// does not change the stored element.
/// </summary>
[System.Serializable]
public struct ST_MObstacleInfo
{
    public int orderNum;

    public bool inGame;

    public Transform obstacleTr;

    public MultiObstacleTrigger triggerScript;
}

public enum MultiPopupType
{
    Connecting,

    Connected,

    Disconnect,

    ConnectFail,

    SameRoom,

    NoRoom,
}

/// <summary>
/// Text comes from UnityEngine.UI, which is the reason for the second using directive.
/// </summary>
[System.Serializable]
public struct ST_UIHud //游戏界面显示信息
{
    public Transform disTransform; //距离标签

    public Transform boardTransform; //计分板标签

    public Text text_BoardPlayerName; //玩家姓名

    public Text text_BoardPlayerRank; //玩家名次

    public Text text_BoardPlayerDis; //玩家距离
}

public enum MainState
{
    Prologue,

    Main,

    Char,

    Play,

    BeFinish,

    Finish,

    Setting,

    Reward,

    FreeCharge,

    Package,

    AutoDrive,

    Tutorial,

    Daily,

    MultiMain,

    MultiPlay
}

public enum ShareType
{
    Share,

    Facebook,

    Twitter,
}

public enum MoveState
{
    Normal,

    BoosterOn,

    BoosterOff,

    AutoDrive,

    Stop,

    Dash
}

public enum BoostState
{
    On,

    DelayOff,

    Off,
}

public enum CountDownState
{
    Start,

    Over,
}

public enum ComboMsgType
{
    ComboSucc,

    ComboFail,

    Booster,
}
public enum ThemeType
{
    Amazon,

    City,

    Desert,

    Castle,

    Multi,
}

public enum BarType
{
    Level,

    Hp,

    Speed,

    BoosterPower,

    WeaponDistance,

    WeaponCnt
}

public enum WindowType
{
    CharWin,

    FinishWin,

    PackageWin,

    CouponWin,

    MainWin,
}

public enum NumberState
{
    None,

    Flip,

    XFlip
}

public enum ViewMode
{
    Main,

    Die,

    Finish,

    Char,

    Setting,

    FreeCharge,

    Package,

    AutoDrive,

    Multi,

    MultiPlay
}

public enum TextAlign3D
{
    Center,

    Right,

    Left
}

public enum SettingMenu
{
    Sound,

    Music,

    Leaderboad,

    Achievement,

    SavedGame,

    FacebookLike,

    Coupon,

    Language
}

public enum FreeCoinMenu
{
    Free1,

    Free2
}

public enum SliderType
{
    PrologueMain,

    ReadyMain,

    MainPlay,
    
    PlayFinish,

    FinishMain,
    
    MainChar,

    CharMain,
    
    MainSetting,

    SettingMain,

    MainFreeCharge,

    FreeChargeMain,
    
    MainPackage,

    PackageMain,
    
    MainAutoDrive,

    AutoDriveMain,
    
    PackageChar,
    
    SettingChar,

    MainTutorial,
    
    TutorialFinish,
    
    MainDaily,

    DailyMain,
	
	Main_MultiMain,

    MultiMain_Main,

    MultiMain_MultiPlay,

    MultiPlay_MultiMain,

    MultiPlay_Main
    }

public enum TriggerType
{
    Front,

    Back,

    Mid,
}

/// <summary>
/// Bundles the camera, fog and ambient colors with a float ambient value and a skybox material.
/// </summary>
[System.Serializable]
public struct DayColor
{
    public Color cameraColor;

    public Color fogColor;

    public Color ambientColor;

    public float ambient;

    public Material skybox;
}

public enum CoinType
{
    InGame,

    Reward,

    FreeCharge,
}

public enum UIAnim
{
    Slider,

    Rotation,
}

public enum RewardType
{
    Coin,

    Char,
}

public enum RewardCharType
{
    BuyRandomCoin,

    BuyCash,

    BuyUpgradeCoin,
}


public enum ButtonPurchaseType
{
    Back,

    BuyCash,

    BuyCoin,
}

public enum BuyType
{
    Char,

    Package
}

/// <summary>
/// RIGHT is 0 here, while DoorLR gives 0 to LEFT, so casting between the two enums swaps left and
/// right.
/// </summary>
public enum XDirection
{
    RIGHT,

    LEFT,
}

public enum DoorLR
{
    LEFT,

    RIGHT
}

/// <summary>
/// BASE is 0, so an unset LiftDirection field reads as BASE.
/// </summary>
public enum LiftDirection
{
    BASE,

    LEFT,

    RIGHT,

    UP,

    DOWN
}

public enum ExitState
{
    Quit,

    Exit,

    Resume,

    TutorialExit,

    MultiPlayExit
}
