using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class ComboMessage : MonoBehaviour
{
    public GameObject[] msgComboSucc;
    public GameObject[] msgComboFail;
    public GameObject[] msgBooster;

    Transform[] comboSuccTrans;
    Transform[] comboFailTrans;
    Transform[] boosterTrans;

    /// <summary>
    /// object 가 Tween 되는 속도
    /// </summary>
    public Ease easeType;

    public float time = 0.5f;

    public float waitTime = 2;

    /// <summary>
    /// 각 오브젝트 들의 Index 를 갖는 배열
    /// </summary>
    int[] idxs;

    /// <summary>
    /// Tween 이 끝났나 체크하기 위한 flag
    /// </summary>
    bool isActive = false;

    /// <summary>
    /// 콤보 실패하자 말자 메세지가 바뀌어 버릴 수 있는 것을 방지하는 flag
    /// </summary>
    ComboMsgType preMsgType;
    int preIdx;

    WaitForSeconds wait;

    void Awake()
    {
        // This is cached once, so a change to waitTime after Awake has no effect.
        wait = new WaitForSeconds(waitTime);

        // One rotating index per message type: 0 for success, 1 for fail and 2 for booster.
        idxs = new int[3];
        comboSuccTrans = new Transform[msgComboSucc.Length];
        comboFailTrans = new Transform[msgComboFail.Length];
        boosterTrans = new Transform[msgBooster.Length];

        // Transforms must be cached before Init, because Init reads these arrays.
        BatchTransform(msgComboSucc, comboSuccTrans);
        BatchTransform(msgComboFail, comboFailTrans);
        BatchTransform(msgBooster, boosterTrans);

        Init();
    }

    /// <summary>
    /// 실제 화면에 Show
    /// </summary>
    /// <param name="msgType">어떤 메세지인지 Type</param>
    public void ShowMsg(ComboMsgType msgType)
    {
        // Only one message is shown at a time. A message still showing is cut off at once, and its
        // hide coroutine is stopped.
        if (isActive)
        {
            isActive = false;
            StopAllCoroutines();

            switch (preMsgType)
            {
                case ComboMsgType.ComboSucc:
                    DisappearMsg(comboSuccTrans[preIdx], msgComboSucc[preIdx]);
                    break;
                case ComboMsgType.ComboFail:
                    DisappearMsg(comboFailTrans[preIdx], msgComboFail[preIdx]);
                    break;
                case ComboMsgType.Booster:
                    DisappearMsg(boosterTrans[preIdx], msgBooster[preIdx]);
                    break;
            }
        }

        isActive = true;
        preMsgType = msgType;

        switch (msgType)
        {
            case ComboMsgType.ComboSucc:
                // preIdx is stored before AddIndex advances, so it names the object that is now
                // showing.
                preIdx = idxs[0];
                StartCoroutine(MsgOn(idxs[0], msgComboSucc, comboSuccTrans));
                AddIndex(ref idxs[0], msgComboSucc.Length);
                break;
            case ComboMsgType.ComboFail:
                preIdx = idxs[1];
                StartCoroutine(MsgOn(idxs[1], msgComboFail, comboFailTrans));
                AddIndex(ref idxs[1], msgComboFail.Length);
                break;
            case ComboMsgType.Booster:
                preIdx = idxs[2];
                StartCoroutine(MsgOn(idxs[2], msgBooster, boosterTrans));
                AddIndex(ref idxs[2], msgBooster.Length);
                break;
        }
    }

    IEnumerator MsgOn(int idx, GameObject[] objArray, Transform[] transArray)
    {
        objArray[idx].SetActive(true);
        transArray[idx].DOScale(1, time).SetEase(easeType);

        // The message stays for waitTime (2 s) and is then hidden and reset to zero scale for its
        // next use.
        yield return wait;

        transArray[idx].localScale = Vector3.zero;
        objArray[idx].SetActive(false);
    }

    void DisappearMsg(Transform tr, GameObject obj)
    {
        if (DOTween.IsTweening(tr))
        {
            DOTween.Kill(tr);
        }
        tr.localScale = Vector3.zero;
        obj.SetActive(false);
    }

    /// <summary>
    /// isActive flag 를 false 로 만듦
    /// </summary>
    void Complete()
	{
		isActive = false;
	}

	/// <summary>
	/// 말 그대로 Index 를 추가
	/// </summary>
	/// <param name="idx">Index</param>
	/// <param name="length">현재 실행 중인 Array 의 길이 - Index 가 다시 처음으로 돌아오기 위해 각 Array 의 길이가 필요</param>
	void AddIndex(ref int idx, int length)
	{
		// Cycles the objects of one type in turn. With length 3 the index runs 0, 1, 2, 0.
		idx += 1;
		if (idx > length - 1)
		{
			idx = 0;
		}
	}

	/// <summary>
	/// 모든 메세지 초기화
	/// </summary>
	private void Init()
	{
        isActive = false;

        InitTransform(msgComboSucc, comboSuccTrans);
        InitTransform(msgComboFail, comboFailTrans);
        InitTransform(msgBooster, boosterTrans);
	}

    void InitTransform(GameObject[] objs, Transform[] trans)
    {
        // Each object array and its transform array have the same length, filled by
        // BatchTransform.
        for (int i = 0; i < trans.Length; i++)
        {
            objs[i].SetActive(false);
            trans[i].localScale = Vector3.zero;
        }
    }

    void BatchTransform(GameObject[] objs, Transform[] trans)
    {
        for (int i = 0; i < objs.Length; i++)
        {
            trans[i] = objs[i].transform;
        }
    }
}
