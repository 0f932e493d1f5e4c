/*
 * Keeps health, max health, overflow bonus, gems and score in statics shared across scripts. Start
 * sets max and current HP from Set_Player_MaxHP and clears gems and score, and Update calls
 * UI_Manager.End on every frame HP is at or below zero.
 */
using UnityEngine;

public class Player_Status : MonoBehaviour
{
    public static int Player_HP;
    public static int Player_HP_Max;
    public static int Player_HPBonus;

    public static int Gem_Have;

    public static int Score;

    public int Set_Player_MaxHP = 4;

    UI_Manager HayUI;

    void Start()
    {
        Player_HP_Max = Set_Player_MaxHP;

        Player_HP = Player_HP_Max;

        HayUI = FindObjectOfType<UI_Manager>();

        Gem_Have = 0;


        Score = 0;
    }

    void Update()
    {
        if (Player_HP <= 0)
        {
            HayUI.End();
        }
    }
}
