using UnityEngine;

/// <summary>
/// Marker with no behaviour; CarHeadLight finds and toggles the objects that hold it.
/// </summary>
public class CarOneLight : MonoBehaviour
{

    /// <summary>
    /// 광원 속성이라는 것을 알려주기위해 만든 스크립트. CarHeadLight 에서 참조합니다.
    /// </summary>
}
