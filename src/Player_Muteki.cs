/*
 * Runs the blink after a hit: while Muteki_PlusTimes is below Muteki_CD_Full, Flash_CD counts up,
 * and each time it fills the sprite toggles and Muteki_PlusTimes grows by 1, or by 0.5 when
 * Level_Manager.Selled_Item[3] is set. When the count reaches full, Muteki_ING and Flashing clear
 * and the sprite is left visible. Setting the static Count_RunOnce arms a second timer that zeroes
 * Muteki_PlusTimes when Count_CD fills, starting the blink again.
 */
using UnityEngine;

public class Player_Muteki : MonoBehaviour
{
    private SpriteRenderer SR;

    //===
    public static bool Muteki_ING; //無敵狀態顯示
    public static bool Attack_ING;
    public static bool Flashing;

    //===
    [Header("閃爍計時")]
    public float Flash_CD; //無敵閃爍 
    public float Flash_CD_Full;

    [Header("無敵時間計時")]
    public float Muteki_PlusTimes;
    public float Muteki_CD_Full;

    [Header("Count計時")]
    public static float Count_CD;
    public float Count_CD_Full;
    public static bool Count_RunOnce;

    //===
    [Header("")]
    public bool Muteki_ING_Show;

    void Start()
    {
        SR = GetComponent<SpriteRenderer>();
        //===
        Muteki_ING = false;
        Attack_ING = false;
        Flashing = false;
    }

    void Update()
    {
        Muteki_ING_Show = Muteki_ING;
        //=====================
        #region 睜瞎計時
        if (Count_RunOnce == true)
        {
            if (Count_CD < Count_CD_Full && Count_RunOnce == true)
            {
                Count_CD += Time.deltaTime;
            }
            //==
            if (Count_CD >= Count_CD_Full)
            {
                // Zeroing the count restarts the blink cycle from its start.
                Muteki_PlusTimes = 0;
                Count_RunOnce = false; //關閉
            }
        }
        #endregion
        //=====================
        #region 無敵代碼
        if (Muteki_PlusTimes < Muteki_CD_Full && Flash_CD < Flash_CD_Full)
        {
            Flash_CD += Time.deltaTime;
            Flashing = true;
        }
        //===
        if (Flash_CD >= Flash_CD_Full)
        {
            SR.enabled = !SR.enabled;

            if (Level_Manager.Selled_Item[3] == true)
            {
                // Half steps double the number of toggles; e.g. Muteki_CD_Full 6 takes 12 toggles
                // instead of 6.
                Muteki_PlusTimes += 0.5f;
            }
            else
            {
                Muteki_PlusTimes++; //閃爍次數++  改以0.5計算,加快閃爍 ++
            }

            Flash_CD = 0;

            if (Muteki_PlusTimes >= Muteki_CD_Full)
            {
                Muteki_ING = false;

                // Forces the sprite on, since the last toggle may have left it hidden.
                SR.enabled = true;

                Flashing = false;
            }

        }

        #endregion
        //=====================
    }
}
