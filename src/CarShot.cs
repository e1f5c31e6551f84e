using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class CarShot : Photon.MonoBehaviour
{
	/// <summary>
	/// 차량 이펙트 Pool Num
	/// </summary>
	public int poolNum = 0;

	/// <summary>
	/// 차량 이펙트( 멀티전용 ) Pool Num
	/// </summary>
	public int m_poolNum = 0;

	/// <summary>
	/// ShotWeapon 생성 위치
	/// </summary>
	private Transform cacheTransform = null;

	/// <summary>
	/// CarAction 스크립트
	/// </summary>
	private CarAction carAction = null;

	/// <summary>
	/// ShotWeapon 리스트 ( PoolObject 전용, 멀티플레이시 상대 게임을 방해하지 않음 각각 오브젝트풀 해서 사용함 )
	/// </summary>
	public List<Transform> weaponList = new List<Transform>();

	/// <summary>
	/// ShotWeapon 스크립트 ( 상대 차량과 충돌체크하기 위해서 사용 )
	/// </summary>
	public List<MultiShotWeapon> weaponScripts = new List<MultiShotWeapon>();

	/// <summary>
	/// 오브젝트풀 그룹 번호
	/// </summary>
	private int nowGroupNum = 0;

	/// <summary>
	/// 오브젝트풀 포풀 번호
	/// </summary>
	private int nowPoolNum = 0;

	/// <summary>
	/// weaponList idx 체크용
	/// </summary>
	private int nowListNum = 0;

	/// <summary>
	/// 솔로시 사용되는 오브젝트풀 그룹 번호( 3초간격 싱글에서만 )
	/// </summary>
	public int groupNum = 5;

	/// <summary>
	/// 멀티시 사용되는 오브젝트풀 그룹 번호
	/// </summary>
	public int m_groupNum = 14;

	/// <summary>
	/// 생성할 수 있는 최대 weapon 개수 리스트에 등록된 최대 개수
	/// </summary>
	private int weaponCnt = 12;

	/// <summary>
	/// 멀티플레이시 생성할 수 있는 개수
	/// </summary>
	private int m_weaponCnt = 1;

	/// <summary>
	/// 멀티플레시시 타겟번호
	/// </summary>
	private int targetID = -1;

	/// <summary>
	/// 멀티플레이시 이전 타겟번호
	/// </summary>
	private int preTargetID = -1;

	/// <summary>
	/// 멀티플레이 발사 조건 체크 플래그
	/// </summary>
	private bool isShot = false;

	/// <summary>
	/// 멀티플레이 발사 조건 체크 플래그2
	/// </summary>
	private bool isAiming = false;

	/// <summary>
	/// 멀티플레이 발사 조건 체크 플래그3
	/// </summary>
	private bool isTargetLost = false;

	void Awake()
	{
		// The weapon instances below are parented under this transform, and ReturnShotList puts
		// them back here.
		cacheTransform = transform;
		carAction = GetComponent<CarAction>();

		// Builds a fixed ring of weaponCnt (12) projectiles from the multiplayer pool. Each one
		// keeps its list index so it can hand itself back through ReturnShotList.
		for (int i = 0; i < weaponCnt; i++)
		{
			GameObject obj = ObjectPool.current.GetObject(m_groupNum, m_poolNum);
			weaponScripts.Add(obj.GetComponent<MultiShotWeapon>());
			weaponScripts[i].carShot = this;
			weaponScripts[i].listNum = i;
			weaponScripts[i].isMine = photonView.isMine;
			// The tag depends on who owns this car. Projectiles from the local car and from rival
			// cars can then be told apart on collision.
			obj.tag = (photonView.isMine) ? "Weapon" : "EnemyWeapon";
			obj.transform.SetParent(cacheTransform);
			obj.SetActive(false);
			weaponList.Add(obj.transform);
		}
	}

	private void OnDestroy()
	{
		// The projectiles go back to the pool only when the game is not quitting.
		if (PlayManager.isQuit == false)
		{
			for (int i = 0; i < weaponCnt; i++)
			{
				ObjectPool.current.PoolObject(m_groupNum, weaponList[i].gameObject, m_poolNum);
			}
		}
	}

	/// <summary>
	/// 발사
	/// </summary>
	/// <param name="isSolo">솔로여부</param>
	public void StartShot(bool isSolo)
	{
		if (PlayManager.instance.mainState == MainState.Tutorial) return;

		if (isSolo == false)
		{
			nowGroupNum = m_groupNum;
			nowPoolNum = m_poolNum;

			// Multiplayer polls for a target every 0.05 s after a 2 s delay. Solo fires one pooled
			// shot every 3 s after the same delay.
			InvokeRepeating("CheckMultiShot", 2, 0.05f);
		}
		else
		{
			nowGroupNum = groupNum;
			nowPoolNum = poolNum;

			InvokeRepeating("SoloShot", 2, 3);
		}
	}

	/// <summary>
	/// 발사 멈춤
	/// </summary>
	public void StopShot()
	{
		// Cancels every Invoke on this component, including a pending CallMultiShot.
		CancelInvoke();
	}

	/// <summary>
	/// 무기를 리스트로 되돌림
	/// </summary>
	/// <param name="_listNum"></param>
	public void ReturnShotList(int _listNum)
	{
		weaponList[_listNum].SetParent(cacheTransform);
		// Zeroing the local position makes the next shot start from the car.
		weaponList[_listNum].localPosition = Vector3.zero;
		weaponList[_listNum].gameObject.SetActive(false);
	}

	/// <summary>
	/// 멀티일때 사출할 개수 초기화
	/// </summary>
	/// <param name="_cnt"></param>
	public void InitWeaponCnt(int _cnt)
	{
		m_weaponCnt = _cnt;
	}

	/// <summary>
	/// 멀티플레이시 발사체크
	/// </summary>
	private void CheckMultiShot()
	{
		// State machine for one volley. isAiming stops CallMultiShot being scheduled again on every
		// tick while the target holds. isTargetLost stops the warning-off branch repeating while no
		// target is found.
		if (isShot == false)
		{
			// 타겟 찾기
			targetID = MultiPlayManager.instance.CheckShotDistance();

			if (targetID != -1 && isAiming == false)
			{
				preTargetID = targetID;
				isAiming = true;
				isTargetLost = false;

				// Warning on
				if (targetID != -1)
				{
					MultiPlayManager.instance.carActionList[targetID].AimOn(true);
				}
				// The target sees the aim warning for 0.3 s before the volley fires. Losing the
				// target first cancels the shot.
				Invoke("CallMultiShot", 0.3f);
			}

			if (targetID == -1 && isTargetLost == false)
			{
				isAiming = false;
				isTargetLost = true;

				// Warning off
				if (preTargetID != -1)
				{
					MultiPlayManager.instance.carActionList[preTargetID].AimOn(false);
				}
				// Used only on the frame the target is lost, so a shot queued for that target
				// never fires.
				CancelInvoke("CallMultiShot");
			}
		}
		else
		{
			// 발사된 경우
			isShot = false;
			isAiming = false;
			isTargetLost = false;

			// Warning off
			MultiPlayManager.instance.carActionList[preTargetID].AimOn(false);

			// 타겟 초기화
			targetID = -1;
			preTargetID = -1;

			// Call MultiShot 초기화 후 발사하기 위해서 Invoke 를 재설정
			CancelInvoke("CheckMultiShot");
			InvokeRepeating("CheckMultiShot", 5, 0.05f);
		}
	}

	private void CallMultiShot()
	{
		if (targetID == -1) return;

		isShot = true;
		// Sent to all clients, including this one, so every client spawns the same volley at the
		// same target.
		photonView.RPC("RPCMultiShot", PhotonTargets.All, m_weaponCnt, targetID);

		MultiPlayManager.instance.carActionList[targetID].WarningOn();
	}

	/// <summary>
	/// 모든 클라이언트에서 멀티 샷 발사
	/// </summary>
	/// <param name="_shotCnt">발사 개수</param>
	/// <param name="_targetID">타겟번호</param>
	[PunRPC]
	private void RPCMultiShot(int _shotCnt, int _targetID)
	{
		StartCoroutine(MultiShotCoroutine(_shotCnt, _targetID));
	}

	/// <summary>
	/// 0.3초 간격으로 샷 발사
	/// </summary>
	/// <param name="_shotCnt"></param>
	/// <param name="_targetID"></param>
	/// <returns></returns>
	IEnumerator MultiShotCoroutine(int _shotCnt, int _targetID)
	{
		// With m_weaponCnt = 3, the shots fire at 0 s, 0.3 s and 0.6 s.
		for (int i = 0; i < _shotCnt; i++)
		{
			MultiShot(i, _shotCnt, _targetID);
			yield return new WaitForSeconds(0.3f);
		}
	}

	/// <summary>
	/// 멀티플레이시 샷 발사
	/// </summary>
	/// <param name="shotIdx"></param>
	/// <param name="_shotCnt">발사 개수</param>
	/// <param name="_targetID"></param>
	private void MultiShot(int shotIdx, int _shotCnt, int _targetID)
	{
		// 차량 스케일 변경
		int id = GetInstanceID() + 1;
		if (DOTween.IsTweening(id))
		{
			DOTween.Kill(id);
			ScaleComplete();
		}
		if (carAction != null)
		{
			carAction.CarBody.DOPunchScale(Vector3.one * 0.5f, 0.3f, 5, 1).OnComplete(ScaleComplete).SetId(id);
		}

		weaponScripts[nowListNum].targetID = _targetID;
		weaponScripts[nowListNum].enabled = true;
		// The rotation is set while the weapon is still a child, so it is relative to the car.
		// SetParent(null) keeps that world pose, and the shot then flies free of the car.
		weaponList[nowListNum].localEulerAngles = new Vector3(330.0f, GetMultiShotRotation(shotIdx, _shotCnt), 0);
		weaponList[nowListNum].SetParent(null);
		weaponList[nowListNum].gameObject.SetActive(true);

		if (photonView.isMine)
		{
			SoundManager.instance.PlaySfx(0, 14);
		}

		// The index wraps at weaponCnt. A thirteenth shot reuses slot 0 even if that projectile is
		// still active.
		nowListNum++;
		if (nowListNum > weaponCnt - 1)
		{
			nowListNum = 0;
		}
	}

	/// <summary>
	/// 차량 스케일 원복
	/// </summary>
	private void ScaleComplete()
	{
		carAction.CarBody.localScale = Vector3.one;
	}

	/// <summary>
	/// 멀폴레이 발사시 각도 얻어옴
	/// </summary>
	/// <param name="_idx"></param>
	/// <param name="_maxCnt"></param>
	/// <returns></returns>
	float GetMultiShotRotation(int _idx, int _maxCnt)
	{
		// Yaw in degrees around 180, spread sideways by shot index. Any count or index not listed
		// returns 0.
		float rot = 0.0f;

		switch (_maxCnt)
		{
			case 1:
				rot = 180.0f;
				break;
			case 2:
				rot = (_idx == 0) ? 175 : 185;
				break;
			case 3:
				switch (_idx)
				{
					case 0:
						rot = 170.0f;
						break;
					case 1:
						rot = 180.0f;
						break;
					case 2:
						rot = 190.0f;
						break;

				}
				break;
			case 4:
				switch (_idx)
				{
					case 0:
						rot = 175.0f;
						break;
					case 1:
						rot = 185.0f;
						break;
					case 2:
						rot = 170.0f;
						break;
					case 3:
						rot = 195.0f;
						break;

				}
				break;
			case 5:
				switch (_idx)
				{
					case 0:
						rot = 180.0f;
						break;
					case 1:
						rot = 175.0f;
						break;
					case 2:
						rot = 185.0f;
						break;
					case 3:
						rot = 170.0f;
						break;
					case 4:
						rot = 190.0f;
						break;
				}
				break;
			case 6:
				switch (_idx)
				{
					case 0:
						rot = 175.0f;
						break;
					case 1:
						rot = 185.0f;
						break;
					case 2:
						rot = 170.0f;
						break;
					case 3:
						rot = 190.0f;
						break;
					case 4:
						rot = 165.0f;
						break;
					case 5:
						rot = 195.0f;
						break;

				}
				break;
			case 7:
				switch (_idx)
				{
					case 0:
						rot = 180.0f;
						break;
					case 1:
						rot = 175.0f;
						break;
					case 2:
						rot = 185.0f;
						break;
					case 3:
						rot = 170.0f;
						break;
					case 4:
						rot = 190.0f;
						break;
					case 5:
						rot = 175.0f;
						break;
					case 6:
						rot = 185.0f;
						break;
				}
				break;
			case 8:
				switch (_idx)
				{
					case 0:
						rot = 175.0f;
						break;
					case 1:
						rot = 185.0f;
						break;
					case 2:
						rot = 170.0f;
						break;
					case 3:
						rot = 190.0f;
						break;
					case 4:
						rot = 165.0f;
						break;
					case 5:
						rot = 195.0f;
						break;
					case 6:
						rot = 165.0f;
						break;
					case 7:
						rot = 195.0f;
						break;

				}
				break;
		}

		return rot;
	}

	/// <summary>
	/// 솔로시 발사
	/// </summary>
	void SoloShot()
	{
		// Uses the group and pool chosen in StartShot. The shot spawns 3 units above the player
		// car with no rotation.
		Transform t = ObjectPool.current.GetObject(nowGroupNum, nowPoolNum).transform;
		Vector3 pos = CarManager.instance.PlayerTransform.position;
		pos.y += 3.0f;
		t.position = pos;
		t.localRotation = Quaternion.identity;
		
		t.gameObject.SetActive(true);
	}
}
