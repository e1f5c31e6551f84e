using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class ComboManager : MonoBehaviour
{
	/// <summary>
	/// instance
	/// </summary>
	public static ComboManager instance = null;

    public UI3DCounter text_Combo;

    public Transform timeBar;
    public Transform comboBar;

    /// <summary>
    /// text_Combo 가 Tween 되는 크기
    /// </summary>
    public float scale;

    /// <summary>
    /// text_Combo 가 scale 되는데 걸리는 시간
    /// </summary>
    public float time;

    /// <summary>
    /// text_Combo 가 scale 되는 속도 설정
    /// </summary>
    public Ease easeType;

    /// <summary>
    /// 카메라 흔들리는 정도를 나타냄
    /// </summary>
    public float shoutScale;

    /// <summary>
    /// 커보 연속 성공시 부스터 상태의 파티클
    /// </summary>
    public ParticleSystem boosterParticle;

    /// <summary>
    /// 콤보 전용 이펙트
    /// </summary>
    public ComboMessage comboMessage;

    public GameObject comboSuccEff;

    /// <summary>
    /// disappear이 정상 적용되지 않게 때문에 임시저장용 트렌스폼
    /// </summary>
    public Transform bodyTransform;

    /// <summary>
    /// 멀티 부스터 기믹
    /// </summary>
    public Transform multiComboTransform;
    public UnityEngine.UI.Text text_MultiCombo;

    /// <summary>
    /// 콤보 성공 실패 및 부스팅 확인을 위한 flag
    /// </summary>
    bool isCombo = false;
	
    public bool IsCombo
    {
        get { return isCombo; }
        set { isCombo = value; }
    }

    /// <summary>
    /// text_Combo 가 True 되었을때 bool값으로 타이머에 맞춰서 계속 흘러간 뒤 DG.Tweening의 OnCompleted로 TimerComplete 가 발동되면 false가 되어 disappear 를 발동함
    /// </summary>
    private bool isActive = false;

    /// <summary>
    /// Combo 를 실제로 보여주는 Count 변수
    /// </summary>
    private int comboCnt = 0;

    public int ComboCnt
    {
        get { return comboCnt; }
        set { comboCnt = value; }
    }

    /// <summary>
    /// 부스터 상태 체크 변수
    /// </summary>
    public BoostState state = BoostState.Off;

    /// <summary>
    /// 부스팅 하기 위해 기준 조건이 되는 Combo Count
    /// </summary>
    public int boostPerCombo = 5;

    /// <summary>
    /// 남은 시간 - text_Timer 를 time.deltaTime을 이용해 직접 카운터 하지 않고 DG.Tweening 이용해 싱크를 맞춰줌
    /// </summary>
    public float remainTime = 3.0f;

    private float comboUnit;

    private Sequence appearSeq;
    private Sequence disappearSeq;
    private Sequence timebarSeq;

	void Awake()
	{
        if (instance == null) instance = this;

        // The combo body starts hidden. Every sequence below is built once, paused and kept with
        // SetAutoKill(false), so Restart can replay it.
        bodyTransform.localScale = Vector3.zero;

        appearSeq = DOTween.Sequence();
        appearSeq.Append(bodyTransform.DOScale(scale, time).SetEase(easeType));
        appearSeq.SetLoops(1).SetAutoKill(false).Pause();

        timebarSeq = DOTween.Sequence();
        timebarSeq.Append(timeBar.DOScaleX(0, remainTime).SetEase(Ease.Linear));
        // If no hit arrives within remainTime (3 s), the time bar runs out and breaks the combo.
        timebarSeq.SetLoops(1).SetAutoKill(false).OnComplete(BreakCombo).Pause();

        disappearSeq = DOTween.Sequence();
        disappearSeq.Append(bodyTransform.DOScale(0, time * 0.5f).SetEase(easeType));
        disappearSeq.SetLoops(1).SetAutoKill(false).Pause();

        // This must be read before the bar is zeroed. With a full width of 1 and boostPerCombo 5,
        // each hit adds 0.2.
        comboUnit = comboBar.localScale.x / boostPerCombo;
        comboBar.localScale = new Vector3(0, comboBar.localScale.y, comboBar.localScale.z);
        comboBar.gameObject.SetActive(false);

        timeBar.gameObject.SetActive(false);

        text_Combo.Show(0);
	}

	/// <summary>
	/// 콤보 Enter 될 때 호출해서 Count
	/// </summary>
	public void AddCombo()
	{
        if (PlayManager.instance.mainState == MainState.AutoDrive)
        {
            return;
        }

        // Hits are not counted while the boost is On, but they are counted during DelayOff.
        if (state == BoostState.On) return;

        if (ComboCnt == 0)
        {
            // The pop-in plays only on the first hit of a combo.
            appearSeq.Restart();
        }

        ComboCnt++;

        ShowCombo(ComboCnt);

		// boostPerCombo 콤보마다 부스터 발동
		if (ComboCnt % boostPerCombo == 0)
        {
            // Boost length is level + 2 seconds. Combo 5 gives 3 s, and combo 10 gives 4 s, the
            // cap set in BoosterOn.
            int boostLevel = ComboCnt / boostPerCombo;
            float boostTime = boostLevel + 2;
            BoosterOn(boostTime);
        }
	}

    /// <summary>
    /// 멀티 부스터 기믹
    /// </summary>
    public void Multi_InstanceBooster()
    {
        if (state == BoostState.On)
        {
            // Repeated calls stop the running boost so its timer starts over.
            StopAllCoroutines();
        }
        // Re-arming on every call keeps the multiplayer combo label up until 2 s after the last
        // hit.
        CancelInvoke("MultiComboOff");
        Invoke("MultiComboOff", 2.0f);

        ComboCnt++;
        text_MultiCombo.text = ComboCnt.ToString();

        if (DOTween.IsTweening(multiComboTransform))
        {
            DOTween.Kill(multiComboTransform);
        }

        multiComboTransform.localPosition = new Vector2(300, 0);
        multiComboTransform.gameObject.SetActive(true);

        multiComboTransform.DOLocalMoveX(100f, 0.3f).SetEase(Ease.OutExpo);

        // Started by name so that StopAllCoroutines in this class can end it.
        StartCoroutine("Multi_BoosterOn", 1f);
    }

    /// <summary>
    /// 강제로 부스터 오프
    /// </summary>
    public void Multi_BreakBooster()
    {
        if (state == BoostState.On)
        {
            state = BoostState.Off;

            StopAllCoroutines();
            CancelInvoke("MultiComboOff");
            if (DOTween.IsTweening(multiComboTransform))
            {
                DOTween.Kill(multiComboTransform);
            }
            multiComboTransform.localPosition = new Vector2(300, 0);

            Init();

            boosterParticle.Stop();
            ComboCnt = 0;

            CarManager.instance.Multi_BoosterOff();
        }
    }

    void MultiComboOff()
    {
        multiComboTransform.gameObject.SetActive(false);
    }

    /// <summary>
    /// 콤보 실패(타이머 끝마침)시 Disappear
    /// </summary>
    public void BreakCombo()
	{
        if (PlayManager.instance.mainState == MainState.Tutorial) return;

        if (appearSeq.IsPlaying()) appearSeq.Pause();

        // isActive is set only by ShowCombo, so the fail message appears once per broken combo.
        if ( isActive )
        {
            isActive = false;
            disappearSeq.Restart();
            comboMessage.ShowMsg(ComboMsgType.ComboFail);
        }

        Init();
    }

    public void GameOver()
    {
        Init();
    }

    /// <summary>
    /// 콤보 타이머 일시정지 및 재개
    /// </summary>
    /// <param name="pause"></param>
    public void Pause(bool pause)
    {
        if (pause)
        {
            timebarSeq.Pause();
            if (DOTween.IsTweening("ComboBar"))
            {
                DOTween.Pause("ComboBar");
            }
        }
        else
        {
            // The combo timer stays held while a boost runs; BoosterOff restarts it.
            if (state != BoostState.On) timebarSeq.Play();
            // "ComboBar" is the string id of the bar-drain tween started in BoosterCoroutine.
            DOTween.Play("ComboBar");
        }
    }

	/// <summary>
	/// 실제로 카운트 되는 Combo count 값을 넘겨줌(text_Combo 에 뿌림)
	/// </summary>
	/// <param name="_combo">실제 Combo</param>
	void ShowCombo(int _combo)
	{
        isActive = true;
		
        text_Combo.Show(ComboCnt);

        timeBar.gameObject.SetActive(true);

        if (PlayManager.instance.mainState != MainState.Tutorial)
            timebarSeq.Restart();
        
        // The bar fills in steps within each boost cycle. With 5 per boost, combo 7 gives 2 units
        // and combo 5 gives a full bar of 5 units.
        float unit = comboUnit * ( ( _combo - 1 ) % boostPerCombo + 1 );
        comboBar.localScale = new Vector3( unit, comboBar.localScale.y, comboBar.localScale.z );
        comboBar.gameObject.SetActive(true);

        comboMessage.ShowMsg(ComboMsgType.ComboSucc);

        // Turning the effect off and on restarts it when hits come quickly.
        if( comboSuccEff.activeSelf )
        {
            comboSuccEff.SetActive( false );
            comboSuccEff.SetActive( true );
        }
        else
            comboSuccEff.SetActive( true );

		SoundManager.instance.PlaySfx(13, Random.Range( 0, 6 ));
    }

    /// <summary>
    /// 강제로 초기값
    /// </summary>
    void Init()
    {
        bodyTransform.localScale = Vector3.zero;

        ComboCnt = 0;
        comboBar.localScale = new Vector3(0, comboBar.localScale.y, comboBar.localScale.z);
        comboBar.gameObject.SetActive(false);

        timeBar.gameObject.SetActive(false);

        text_Combo.Show(0);

        instance.IsCombo = false;
        instance.state = BoostState.Off;

        StopAllCoroutines();
    }

    IEnumerator Multi_BoosterOn(float time)
    {
        IsCombo = false;
        state = BoostState.On;

        CarManager.instance.Multi_BoosterOn();

        comboMessage.ShowMsg(ComboMsgType.Booster);

        SoundManager.instance.PlaySfx(1, 0);

        boosterParticle.startLifetime = time;
        boosterParticle.Play();
        yield return new WaitForSeconds(time);

        ComboCnt = 0;
        CarManager.instance.Multi_BoosterOff();

        state = BoostState.Off;
    }

	/// <summary>
    /// 부스터 상태로 차량 앞으로 CarManager의 BoosterOn를 통해 차량의 MoveManager.cs의 BoostUp에 force값을 지속적으로 걺. 부스터 종료시에는 BoosterOff 를 통해 force값 원복 및 MoveManager.cs의 force 변경점의 baseForce 에 따르게 함
	/// </summary>
	/// <param name="time"></param>
	void BoosterOn(float time)
	{
        state = BoostState.On;
        IsCombo = false;

        // The tutorial always boosts for 5 s, whatever the combo level.
        if( time > 4 )  time = 4;
        if (PlayManager.instance.mainState == MainState.Tutorial) time = 5;

        CarManager.instance.BoosterOn();

		timeBar.gameObject.SetActive(false);
        // The combo timer is held for the whole boost, so the combo cannot break while boosting.
        timebarSeq.Pause();
        comboMessage.ShowMsg(ComboMsgType.Booster);

		SoundManager.instance.PlaySfx(1, 0);

            ScoreManager.instance.meterValue = 4;
		    StartCoroutine(BoosterCoroutine(time));
	}

    IEnumerator BoosterCoroutine( float time )
    {
        boosterParticle.startLifetime = time;
        boosterParticle.Play();
        comboBar.DOScaleX(0f, time).SetEase(Ease.Linear).SetId("ComboBar");
        yield return new WaitForSeconds(time);

        BoosterOff();
        // DelayOff lasts 1 s. After it the state returns to Off, and ComboTrigger accepts combo
        // entries again.
        state = BoostState.DelayOff;
        yield return new WaitForSeconds(1);
        state = BoostState.Off;        
    }
	
    void BoosterOff()
    {
        ScoreManager.instance.meterValue = 2;
        CarManager.instance.BoosterOff();

        timeBar.gameObject.SetActive(true);

        // After a boost the player has remainTime to land the next hit, or the combo breaks.
        timebarSeq.Restart();
    }


}
