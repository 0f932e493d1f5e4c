/*
 * Keeps the HUD in step with the player statics: HP bar and text, bonus bar, bullet counter, combo
 * bar, padded gem count and stage hint, each redrawn only when some script calls its method. Start
 * draws the first values and turns off physics on Player_Control.RIGID, so Player_Control.Start
 * must have run before it. The first Jump or Space press then turns physics and camera follow back
 * on and fires the Press trigger once.
 */
using UnityEngine;
using UnityEngine.UI;
using CrossPlatformInput = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager;

public class UI_Manager : MonoBehaviour
{
    //====================
    [Header("血條")]
    public Image HP_Image;
    public Text HP_Text;
    public Text HP_Text_Inside;
    public Animator HP_Light;

    public Image HPBonus_Image;

    public Image AttackTime_Image; //攻擊次數
    public Text AttackTime_Text;
    public Text AttackTime_Text_Inside;
    public Animator AtttackTime_Light;

    public Text GemKoRe;
    public Text Hint;

    public Image Combo_Image;

    public Animator ScreenLight;
    public AudioSource AS;


    public Camera_Follow CF;
    public GameObject Player;
    public Animator ANIME;

    public bool is_Start;
    //====================
    void Start()
    {
        HP_Refresh(false);

        AttackTime_Refresh();

        GemKoRe_Refresh();
        //===
        CF = FindObjectOfType<Camera_Follow>();
        ANIME = GetComponent<Animator>();

        Player_Control.RIGID.simulated = false;
        is_Start = false;
    }
    //====================
    private void Update()
    {
        // is_Start makes this run only for the first press; later presses only reach
        // Player_Control.
        if (CrossPlatformInput.GetButtonDown("Jump") || Input.GetKeyDown(KeyCode.Space))
        {
            if (!is_Start)
            {
                Player_Control.RIGID.simulated = true;
                CF.enabled = true;
                
                ANIME.SetTrigger("Press");
                is_Start = true;
            }

        }

    }

    //====================
    public void HP_Refresh(bool is_Plus)
    {
        // The full-HP light and sound play on any refresh at max, whatever is_Plus holds.
        if (Player_Status.Player_HP >= Player_Status.Player_HP_Max)
        {
            HP_Light.Play("UILight_HP");

            AS.Play();
        }

        //===
        HP_Text.text = Player_Status.Player_HP
                        + "/"
                        + Player_Status.Player_HP_Max;
        //==
        HP_Text_Inside.text = HP_Text.text;

        // The float cast keeps the ratio fractional, so 3 of 4 fills 0.75 rather than 0.
        HP_Image.fillAmount = Player_Status.Player_HP / (float)Player_Status.Player_HP_Max;
        //===
        if (Player_Status.Player_HP <= 0)
        {
            // End is also called by Player_Status.Update on every frame HP stays at zero or below.
            End();
        }
    }
    //======
    public void HPBonus_Refresh()
    {
        // Each bonus adds a quarter, so the bar is full at 4, the count at which HP_Change resets
        // it.
        HPBonus_Image.fillAmount = 0.25f * Player_Status.Player_HPBonus;
    }
    //======
    public void Combo_Refresh()
    {
        // The bar is full at a combo count of 8.
        Combo_Image.fillAmount = Player_ComboSystem.Combo_Count / 8f;
    }
    //======
    public void AttackTime_Refresh()
    {
        if (Player_Control.Bullet_Count >= Player_Control.Bullet_Max)
        {
            // The full-bullet light plays on every refresh while bullets are at max.
            AtttackTime_Light.Play("UILight_AttackTime");
        }

        AttackTime_Text.text = string.Empty
                               + Player_Control.Bullet_Count;

        AttackTime_Text_Inside.text = AttackTime_Text.text;

        AttackTime_Image.fillAmount = Player_Control.Bullet_Count / (float)Player_Control.Bullet_Max;
    }
    //==
    public void GemKoRe_Refresh()
    {
        int Extra_Digits = 0;

        float Gems = Player_Status.Gem_Have;

        GemKoRe.text = string.Empty;

        // Counts digits past the first to pad to four with zeros, e.g. 7 becomes 0007 and 100
        // becomes 0100.
        for (; Gems * 0.1f >= 1; Gems *= 0.1f)
        {
            Extra_Digits = Extra_Digits + 1;
        }

        // E.g. 2345 has three extra digits, so no zeros are added; 12345 gives 3 - 4 = -1, so the
        // loop adds none and all five digits show.
        for (int i = 0; i < 3 - Extra_Digits; i++)
        {
            GemKoRe.text = GemKoRe.text + "0";
        }

        GemKoRe.text = GemKoRe.text + Player_Status.Gem_Have;
    }

    public void ScreenLight_Refresh(bool Is_Hurt)
    {
        if (Is_Hurt == true)
        {
            ScreenLight.Play("HurtLight");
        }
        else ScreenLight.Play("ScreenLight");

    }


    public void HintChange()
    {
        // Works out the stage just cleared from the current position: progress 1 means the
        // previous level's stage 3, so level 3 progress 1 shows 2-3 clear, next 3-1.
        int Cleared_Level = Level_Manager.Level;

        int Cleared_Stage = Level_Manager.Level_Progress_ARY - 1;

        if (Cleared_Stage == 0)
        {
            Cleared_Level = Cleared_Level - 1;
            Cleared_Stage = 3;
        }

        // At level 5, the next-stage text gives way to a warning; the trailing newlines are part
        // of both texts.
        if (Level_Manager.Level == 5)
        {
            Hint.text = Cleared_Level + "-" + Cleared_Stage
                        + " clear"
                        + '\n' + "be careful"
                        + '\n' + '\n' + '\n' + '\n';
        }
        else
        Hint.text = Cleared_Level + "-" + Cleared_Stage
                        + " clear"
                        + '\n' + "next "
                        + Level_Manager.Level + "-" + Level_Manager.Level_Progress_ARY
                        + '\n' + '\n' + '\n' + '\n';
    }

    public void End()
    {
        // Plays only the end light; nothing here stops play or loads a scene.
        ScreenLight.Play("Light_End");
    }
}
