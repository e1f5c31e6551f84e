/*
 * Tints the headlight material when the object is enabled, and turns on the child CarOneLight
 * objects only when NightDayManager reports night.
 */
using UnityEngine;

public class CarHeadLight : MonoBehaviour
{
    public Material lightMaterial;
    public Color color = new Color(0.2f, 0.2f, 0.2f);

    #region 캐릭터의 광원
    private CarOneLight[] _lights;

    private void Awake()
    {
        // Awake runs before OnEnable, so the array is already filled when SetLight first reads it.
        _lights = GetComponentsInChildren<CarOneLight>();
    }

    private void OnEnable()
    {
        if(lightMaterial!=null)
            lightMaterial.SetColor("_TintColor", color);
        SetLight();
    }

    private void SetLight()
    {
        // Lights are on exactly when isDay is false. The check runs only on enable, not every
        // frame.
        bool isNight = NightDayManager.instance.isDay ? false : true;
        for(int i = 0; i< _lights.Length; i++)
        {
            _lights[i].gameObject.SetActive(isNight);
        }
    }
    #endregion
}
