using UnityEngine;

public class CarSmoke : MonoBehaviour
{
	/// <summary>
	/// particleSystems[0] 은 기존꺼 연기[1] 은 부스터 전용 연기
	/// </summary>
	public ParticleSystem[] particleSystems;

    /// <summary>
    /// 일반 차량 연기
    /// </summary>
	public void Normal()
	{
		// Base exhaust smoke never plays in Backward mode. The boost smoke is always stopped.
		if( LevelManager.instance.gameMode != GameMode.Backward )
			particleSystems[0].Play();
		particleSystems[1].Stop();
	}

    /// <summary>
    /// 부스터 발동시 차량 연기
    /// </summary>
	public void BoosterOn()
	{
		// Index 0 is the normal smoke and index 1 is the boost smoke, so the array needs at least
		// two entries.
		particleSystems[0].Stop();
		particleSystems[1].Play();
	}

    /// <summary>
    /// 모든 연기 끔
    /// </summary>
	public void Stop()
	{
		for (int i = 0; i < particleSystems.Length; i++)
		{
			particleSystems[i].Stop();
		}
	}
}
