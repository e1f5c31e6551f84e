using UnityEngine;

/// <summary>
/// The car's HP and the HP UI. Full HP is one point per breakable part of the car.
/// </summary>
public class UIHPManager : MonoBehaviour
{
    public static UIHPManager instance;

    public GameObject hpUI;

    public int maxHP;
    public int hp;
    public bool isInvincible;

    private void Awake()
    {
        if (instance == null) instance = this;
    }

    /// <summary>
    /// Full HP for a newly chosen car.
    /// </summary>
    public void ChangeHP(ThemeType themeType, int carNum, CarAction carAction)
    {
        maxHP = carAction.GetComponent<CarHPMesh>().MeshCount;
        hp = maxHP;
    }

    public void GameStart(bool isInvincible)
    {
        this.isInvincible = isInvincible;
        hp = maxHP;
        hpUI.SetActive(true);
    }

    public void MultiOver()
    {
        hpUI.SetActive(false);
    }
}
