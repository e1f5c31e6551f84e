using UnityEngine;

public class ShotWeapon : MonoBehaviour
{
    /// <summary>
    /// object pool 번호 [ObjectPool 참고(Resources/Manager/ObjectPool)]
    /// </summary>
	public int groupNum = 5;
	
    /// <summary>
    /// object pool 번호 [ObjectPool 참고(Resources/Manager/ObjectPool)]
    /// </summary>
	public int poolNum = 0;
	
    /// <summary>
    /// 발사 속도
    /// </summary>
	public float power = 10.0f;
	
    /// <summary>
    /// 장애물 충돌시 장애물에 줄 힘
    /// </summary>
	Vector3 impactForce = new Vector3(1, 1, 0);
	
    /// <summary>
    /// 발사에 사용되는 Rigidbody
    /// </summary>
    Rigidbody _rigidBody;

	void Awake()
	{
		_rigidBody = GetComponent<Rigidbody>();
	}
	
    /// <summary>
    /// 장애물 충돌 처리
    /// </summary>
    /// <param name="other"></param>
	void OnCollisionEnter(Collision other)
	{
		if (other.collider.CompareTag("Obstacle"))
		{
			// Only plain obstacles are knocked away and spun. ObstacleExp gets the score, combo
			// and effect without the push.
			other.collider.attachedRigidbody.AddForce(impactForce * 20, ForceMode.Impulse);
			other.collider.attachedRigidbody.AddRelativeTorque(Vector3.left * 1080.0f, ForceMode.Acceleration);

            // Disabling the collider keeps the same obstacle from being hit or scored again.
            other.collider.enabled = false;

			Vector3 crashPos = other.contacts[0].point;
			CrashEff(crashPos);
			
			ScoreManager.instance.AddCrushCnt();

			SoundManager.instance.PlaySfx(0, 0);

            ComboManager.instance.AddCombo();

            ReturnPool();
		}
		else if (other.collider.CompareTag("ObstacleExp"))
		{
			Vector3 crashPos = other.contacts[0].point;
			CrashEff(crashPos);
			
			ScoreManager.instance.AddCrushCnt();

			SoundManager.instance.PlaySfx(0, 0);
			
            ComboManager.instance.AddCombo();

            ReturnPool();
		}
	}

	void OnEnable()
	{
		// In Backward mode the launch direction flips to -z. Force is applied on every enable
		// because pooled instances are reused.
		if (LevelManager.instance.gameMode == GameMode.Backward)
		{
			_rigidBody.AddForce(new Vector3(0, 0.3f, -1) * power, ForceMode.Acceleration);
		}
		else
		{
			_rigidBody.AddForce(new Vector3(0, 0.3f, 1) * power, ForceMode.Acceleration);
		}
		_rigidBody.AddRelativeTorque(Vector3.right * 1080.0f, ForceMode.Acceleration);
		
		// Unused shots go back to the pool after 5 s.
		Invoke("ReturnPool", 5);
	}

	void OnDisable()
	{
		// A pending 5 s return must not fire after the object is already back in the pool.
		CancelInvoke();
	}
	
    /// <summary>
    /// 오브젝트풀로 반환
    /// </summary>
	void ReturnPool()
	{
		CancelInvoke();
		ObjectPool.current.PoolObject(groupNum, gameObject, poolNum);
	}
	
    /// <summary>
    /// 충돌시 이펙트 발생
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
	private Vector3 CrashEff(Vector3 pos)
	{
		// The effect appears 3 units above and ahead of the contact point, drawn from pool group
		// 3, entry 0.
		pos.z += 3;
		pos.y += 3;
		
		GameObject effObj = ObjectPool.current.GetObject(3, 0);
		effObj.transform.position = pos;
		effObj.SetActive(true);
		
		return pos;
	}
}
