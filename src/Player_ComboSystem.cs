/*
 * Tracks the combo meter shared through the static Combo_Count. Each frame the meter decays by
 * 0.75 per second while allowed and is clamped to 0–8. It then drives the shadow speed and the
 * multiplier text and asks UI_Manager to refresh. Separately, a timer takes a player shadow from
 * the pool every Shadow_CD_Full seconds, at the player's position and scale.
 */
using UnityEngine;

public class Player_ComboSystem : MonoBehaviour
{
    private ObjectPool Pool_Shadow;
    private Transform Player_Transform;
    private UI_Manager HayUI;
    private TextMesh Combo_Text;
    public float Shadow_CD;
    public float Shadow_CD_Full;
    public static float Combo_Count;
    public static bool Stop_Count;
    public bool Switch;

    private void Start()
    {
        Pool_Shadow = GameObject.Find("SwimmingPool_PlayerShadow").GetComponent<ObjectPool>();
        Player_Transform = FindObjectOfType<Player_Control>().transform;
        HayUI = FindObjectOfType<UI_Manager>();
        Combo_Text = GameObject.Find("Bullet_Text").GetComponent<TextMesh>();
        Combo_Count = 0f;
    }

    private void Update()
    {
        if (Shadow_CD < Shadow_CD_Full) //limit condition
        {
            Shadow_CD += Time.deltaTime;
        }

        if (Shadow_CD >= Shadow_CD_Full)
        {
            GET();
            Shadow_CD = 0f;
        }

        // Stop_Count is a one-shot request that pauses decay and is consumed here. The landing
        // check runs after it, so landing in the same frame re-enables decay at once.
        if (Stop_Count)
        {
            Switch = false;
            Stop_Count = false;
        }
        if (Player_Control.IS_LAND_Static)
        {
            Switch = true;
        }
        // Decay also halts while MaKaSeTe is set, for example while the player is inside a
        // Trigger4Player zone.
        if (Combo_Count > 0f && Switch && !Player_Control.MaKaSeTe)
        {
            Combo_Count -= Time.deltaTime * 0.75f;
        }
        Combo_Count = Mathf.Clamp(Combo_Count, 0f, 8f);

        HayUI.Combo_Refresh();

        // Shadow speed scales linearly with the meter: a meter of 4 gives 0.475 and a meter of 8
        // gives 0.95.
        Player_Shadow.Shadow_Speed = 0.95f * (Combo_Count / 8f);
        // The text has three bands. Below 4 it is empty, from 4 up to but not including 8 it shows
        // 1.5x, and at exactly 8, which the clamp above can produce, it shows 2.0x.
        if (Combo_Count >= 0f && Combo_Count < 4f)
        {
            Combo_Text.text = string.Empty;
        }
        else
        {
            if (Combo_Count >= 4f && Combo_Count < 8f)
            {
                Combo_Text.text = "1.5x";
            }
            else
            {
                if (Combo_Count == 8f)
                {
                    Combo_Text.text = "2.0x";
                }
            }
        }
    }

    private void GET()
    {
        Pool_Shadow.GetOne(Player_Transform.position, Quaternion.identity, Player_Transform.localScale);
    }
}
