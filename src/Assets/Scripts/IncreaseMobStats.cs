/*
 * Keeps the enemy HP and damage bonuses across scene loads. Each increase adds 1 to its bonus, and
 * the caller updates numberOfPrestiges.
 */
using UnityEngine;

public class IncreaseMobStats : MonoBehaviour
{
    public int bonusHP;
    public int bonusDamage;
    public int numberOfPrestiges;

    private int bonusHPScaling = 1;
    private int bonusDamageScaling = 1;
    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void IncreaseBonusDamage()
    {
        bonusDamage += bonusDamageScaling;
    }

    public void IncreaseBonusHP()
    {
        bonusHP += bonusHPScaling;
        Debug.Log(bonusHP);
    }
}
