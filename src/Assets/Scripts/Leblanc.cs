/*
 * Runs the Leblanc character: Q and W projectiles, the E dash that can be recalled to its start
 * point, and an R that re-casts whichever of those was last used as a "copy". Skill methods
 * without direction arguments read input state, check cooldowns and either broadcast a SendSkill
 * RPC in PVP or call the overloads that take a direction, position or flags directly. Those
 * overloads do the work. prevSkill, bCopySkill and bCopyDash tie R to the other skills and choose
 * the ultimate button sprite. A second Leblanc instance flagged bIllusion serves as a decoy that
 * walks toward ai_pos and disables itself after 8 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

public class Leblanc : Player
{
    /// <summary>
    /// Illusion instance tied to this Leblanc; it is filled in and configured once by
    /// CreateIllusion and then reused.
    /// </summary>
    public Leblanc MirrorPassive;
    /// <summary>
    /// Sigil shown at the E dash start point while a recall is possible; ReturnEffect_Copy does the
    /// same for the dash cast through R and is tinted so the two can be told apart.
    /// </summary>
    public GameObject ReturnEffect;
    public GameObject ReturnEffect_Copy;
    /// <summary>
    /// Projectile prefabs used when Q or W is fired with bUlt, pooled separately from the normal
    /// ones in Q_List_Copy and W_List_Copy.
    /// </summary>
    public GameObject Q_Bullet_Copy;
    public GameObject W_Bullet_Copy;

    public List<GameObject> Q_List_Copy = new List<GameObject>();          // 스킬 Q 생성 리스트
    public List<GameObject> W_List_Copy = new List<GameObject>();          // 스킬 W 생성 리스트

    /// <summary>
    /// Set once the illusion has been spawned, so later Passive or CreateIllusion calls do nothing.
    /// </summary>
    public bool bCreateMirror;

    public Vector3 originPos; // Return 함수에서 쓰는 좌표 지정

    /// <summary>
    /// copyOriginPos, bCopySkill and bCopyDash mirror originPos and bDash for the R-cast dash;
    /// bCopySkill is raised by R just before the copied skill runs and cleared by that skill.
    /// </summary>
    public Vector3 copyOriginPos;
    public bool bCopySkill;
    bool bCopyDash;

    /// <summary>
    /// Index of the last normal skill used: 0 for Q, 1 for W, 2 for E; 999 means none yet, and R
    /// refuses to fire in that state.
    /// </summary>
    public int prevSkill = 999;

    /// <summary>
    /// Illusions that appear after the game has started only schedule their expiry and AI movement.
    /// Every other instance loads its sigil effects and projectile prefabs, keeping any effect
    /// already assigned.
    /// </summary>
    void Start()
    {
        if (bIllusion && GameEngine.engine.bGameStart)
        {
            StartCoroutine(DisableIllusion());
            StartCoroutine(AI_StartMove());
        }
        else
        {
            if (ReturnEffect == null)
                ReturnEffect = Instantiate(Resources.Load("Prefabs/Effects/Leblanc_Sigil") as GameObject);
            if (ReturnEffect_Copy == null)
            {
                ReturnEffect_Copy = Instantiate(Resources.Load("Prefabs/Effects/Leblanc_Sigil") as GameObject);
                // The copy sigil gets the same colour on its sprite and its particles.
                ReturnEffect_Copy.GetComponent<SpriteRenderer>().color = new Color(200 / 255f, 90 / 255f, 1f);
                ReturnEffect_Copy.GetComponent<ParticleSystem>().startColor = new Color(200 / 255f, 90 / 255f, 1f);
            }

            Q_Bullet = Resources.Load("Leblanc_Q") as GameObject;
            W_Bullet = Resources.Load("Leblanc_W") as GameObject;

            Q_Bullet_Copy = Resources.Load("Leblanc_Q_R") as GameObject;
            W_Bullet_Copy = Resources.Load("Leblanc_W_R") as GameObject;
        }
    }

    /// <summary>
    /// Ends the illusion 8 seconds after it starts, hiding its health bar as well as the object.
    /// </summary>
    IEnumerator DisableIllusion()
    {
        yield return new WaitForSeconds(8f);
        HP_Bar.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Makes the owner and its illusion invisible together, then reveals both one second later
    /// unless something already ended invisibility.
    /// </summary>
    IEnumerator StartInvisible()
    {
        Invisible(false);
        MirrorPassive.gameObject.SetActive(true);
        MirrorPassive.Invisible(false);

       
        yield return new WaitForSeconds(1f);
        UnInvisible();
    }

    /// <summary>
    /// Only acts while bInvisible is set. Every skill calls this, so casting anything breaks
    /// invisibility for the owner and the illusion at once.
    /// </summary>
    void UnInvisible()
    {
        if (bInvisible)
        {
            Invisible(true);
            MirrorPassive.Invisible(true);
        }
    }

    /// <summary>
    /// Chooses the ultimate button art from the state. During an active copy dash it shows the
    /// recall icon. Otherwise it shows the icon of the skill R would copy: prevSkill 2 gives
    /// "skill_1_3_2", and 999 falls to the default.
    /// </summary>
    void SetUltimateButtonSprite()
    {
        string data = string.Empty;

        if(bCopyDash)
        {
            data = "skill_1_3_2_2";
        }
        else
        {
            switch (prevSkill)
            {
                case 0:
                    data = "skill_1_3_0";
                    break;

                case 1:
                    data = "skill_1_3_1";
                    break;

                case 2:
                    data = "skill_1_3_2";
                    break;

                default:
                    data = "skill_1_3";
                    break;
            }
        }
        
        // All four button states get the same sprite, so hover or press does not switch back to a
        // stale icon.
        SkillButtons[3].GetComponent<UISprite>().spriteName = data;
        SkillButtons[3].normalSprite = data;
        SkillButtons[3].disabledSprite = data;
        SkillButtons[3].hoverSprite = data;
        SkillButtons[3].pressedSprite = data;
    }

    /// <summary>
    /// Only illusions are driven here. In PVP only the client that owns the player's network entry
    /// moves the illusion; offline it always moves.
    /// </summary>
    void FixedUpdate()
    {
        if (bIllusion)
        {
            // While the game is over, paused, or the illusion is dead or stopped, the first
            // player's keyboard emulation maps the Q, W, E and R keys straight to the skill
            // methods.
            if (GameEngine.engine.bGameOver || GameEngine.engine.bPause || bDead || bStopMove)
            {
                if (joystick != null)
                {
                    if (Player_Index == 0 && joystick.isKeyboardEmulation)
                    {
                        if (Input.GetKey(KeyCode.Q))
                        {
                            Q();
                        }

                        if (Input.GetKey(KeyCode.W))
                        {
                            W();
                        }

                        if (Input.GetKey(KeyCode.E))
                        {
                            E();
                        }

                        if (Input.GetKey(KeyCode.R))
                        {
                            R();
                        }
                    }
                }
            }
            else
            {
                if (GameEngine.mode == GameEngine.GameMode.PVP)
                {
                    if (GameEngine.engine.player_network[Player_Index].IsMine)
                    {
                        Move_illusion();
                    }
                }
                else
                {
                    Move_illusion();
                }
            }
        }
    }

    /// <summary>
    /// Turns the illusion to face ai_pos, then steps toward it at Speed per second. The Walk or
    /// Idle trigger is set only when the animator is not already in that state, so the trigger is
    /// not re-fired every frame.
    /// </summary>
    void Move_illusion()
    {
        if (ai_pos.x > transform.position.x)
        {
            if (!lookRight)
            {
                Flip();
            }
        }
        else
        {
            if (lookRight)
            {
                Flip();
            }
        }

        if (transform.position != ai_pos)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Walk"))
                anim.SetTrigger("isWalk");

            // MoveTowards never overshoots, so the position eventually equals ai_pos exactly and
            // the Idle branch takes over.
            transform.position = Vector3.MoveTowards(transform.position, ai_pos, Speed * Time.deltaTime);
        }
        else if(transform.position == ai_pos)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Idle"))
                anim.SetTrigger("isIdle");
        }
        else
        {
            if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Idle"))
                anim.SetTrigger("isIdle");
        }
    }

    /// <summary>
    /// In PVP only the owning client spawns the illusion, through PhotonNetwork, and only if this
    /// player's Leblanc has no mirror yet. Every client is then told which view to link through the
    /// LeblancIllusion RPC. Offline the illusion is created locally.
    /// </summary>
    public void Passive()
    {
        if (GameEngine.mode == GameEngine.GameMode.PVP)
        {
            if (GameEngine.engine.player_network[Player_Index].IsMine && !GameEngine.Players[Player_Index].GetComponent<Leblanc>().bCreateMirror)
            {
                // The spawned object's prefab name is built from the chosen skin: skin 0 loads
                // "Leblanc_1".
                GameObject Create_Mirror = PhotonNetwork.Instantiate("Leblanc_" + (Global.MyChampion.skin + 1), transform.position, Quaternion.identity, 0);
                // The network copy starts inactive; StartInvisible activates it once it is linked
                // as MirrorPassive.
                Create_Mirror.SetActive(false);
                if (p_view != null)
                {
                    p_view.RPC("LeblancIllusion", RpcTarget.AllViaServer, Player_Index, Create_Mirror.GetComponent<PhotonView>().ViewID);
                }
            }
        }
        else
        {
            CreateIllusion();
        }
    }


    /// <summary>
    /// Runs only for a real Leblanc during a started game, and only once per character because
    /// bCreateMirror is set afterwards. The illusion is found or built only when MirrorPassive is
    /// still null, so a linked mirror is reused.
    /// </summary>
    public void CreateIllusion()
    {
        if (!bCreateMirror && !bIllusion)
        {
            if (GameEngine.engine.bGameStart)
            {
                if (MirrorPassive == null)
                {
                    if(GameEngine.mode == GameEngine.GameMode.PVP)
                    {
                        // In PVP the illusion object comes from the engine's leblanc_illusion slot
                        // for this player index and is not instantiated here.
                        GameObject _MirrorPassive = GameEngine.engine.leblanc_illusion[Player_Index].gameObject;
                        MirrorPassive = _MirrorPassive.GetComponent<Leblanc>();
                        MirrorPassive.bIllusion = true;
                    }
                    else
                    {
                        var newObj = Global.Characters[C.index];
                        GameObject _MirrorPassive = Instantiate(newObj);
                        MirrorPassive = _MirrorPassive.GetComponent<Leblanc>();
                    }
                    MirrorPassive.C = C;
                    MirrorPassive.gameObject.layer = gameObject.layer;
                    MirrorPassive.bAI = false;
                    MirrorPassive.bIllusion = true;
                    MirrorPassive.Player_Index = Player_Index;
                    MirrorPassive.enemy = enemy;
                    MirrorPassive.transform.position = transform.position;
                    MirrorPassive.ai_pos = transform.position;
                    // MaxHP and CurrentHP are assigned after StartSetting runs, so the illusion
                    // ends with the owner's current health values.
                    MirrorPassive.StartSetting();
                    MirrorPassive.MaxHP = MaxHP;
                    MirrorPassive.CurrentHP = CurrentHP;
                    MirrorPassive.CheckHP(false);
                }
                bCreateMirror = true;
                StartCoroutine(StartInvisible());
            }
        }
    }

    #region Q
    /// <summary>
    /// Input-side Q. A full cast needs the Q cooldown to be at zero or below; when R passes bUlt,
    /// the cooldown is ignored and none is started.
    /// </summary>
    public void Q(bool bUlt = false)
    {
        if(CheckCrowdControl())
        {
            return;
        }
        if (SkillCooltime[0] <= 0 || bUlt)
        {
            Vector2 dir = CalcShootDir();
            Vector3 startPos = Aim_Arrow.transform.position;

            

            // In PVP the shot is broadcast through SendSkill with skill index 0 to all clients via
            // the server. Offline the overload is called directly with the same arguments.
            if (GameEngine.mode == GameEngine.GameMode.PVP)
            {
                p_view.RPC("SendSkill", RpcTarget.AllViaServer, Player_Index, 0, dir, false, bUlt, startPos);
            }
            else
            {
                Q(dir, false, bUlt, startPos);
            }

            if (!bUlt)
            {
                SkillCooldown(0, false);
            }
        }
    }

    /// <summary>
    /// Fires one Q projectile from a pool. Copy casts use the Q_List_Copy pool and prefab. The
    /// projectile is told whether it is a copy before Shoot launches it.
    /// </summary>
    public void Q(Vector2 dir, bool bCrit, bool bUlt, Vector3 startPos)
    {
        SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Leblanc_Q);

        ChargingItem(true);
        GameObject newObj = null;
        if(bUlt)
        {
            newObj = ObjectPool.Pool(Q_List_Copy, Q_Bullet_Copy);
        }
        else
        {
            newObj = ObjectPool.Pool(Q_List, Q_Bullet);
        }

        newObj.GetComponent<Leblanc_Q>().bCopy = bCopySkill;

        UnInvisible();

        StopAiming(0.5f);
        StopMove(0.2f);

        Shoot(newObj, dir, false, 0, startPos);
        // A copy cast clears bCopySkill and leaves prevSkill alone, so R keeps pointing at the
        // same skill. A normal cast records Q as the skill R will copy.
        if (bCopySkill)
        {
            bCopySkill = false;
        }
        else
        {
            prevSkill = 0;
        }
        SetUltimateButtonSprite();
    }
    #endregion

    #region w
    /// <summary>
    /// Same gate and network path as Q, with skill index 1 and the W cooldown slot.
    /// </summary>
    public void W(bool bUlt = false)
    {
        if (CheckCrowdControl())
        {
            return;
        }

        if (SkillCooltime[1] <= 0 || bUlt)
        {
            Vector2 dir = CalcShootDir();
            Vector3 startPos = Aim_Arrow.transform.position;

            if (GameEngine.mode == GameEngine.GameMode.PVP)
            {
                p_view.RPC("SendSkill", RpcTarget.AllViaServer, Player_Index, 1, dir, false, bUlt, startPos);
            }
            else
            {
                W(dir, false, bUlt, startPos);
            }

            if (!bUlt)
            {
                SkillCooldown(1, false);
            }
        }
    }

    /// <summary>
    /// Same flow as Q, with the pooled W projectile also getting a reference to this player. Here
    /// prevSkill and bCopySkill are updated before Shoot rather than after.
    /// </summary>
    public void W(Vector2 dir, bool bCrit, bool bUlt, Vector3 startPos)
    {
        SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Leblanc_W);

        ChargingItem(true);
        GameObject newObj = null;
        if(bUlt)
        {
            newObj = ObjectPool.Pool(W_List_Copy, W_Bullet_Copy);
        }
        else
        {
            newObj = ObjectPool.Pool(W_List, W_Bullet);
        }

        newObj.GetComponent<Leblanc_W>().player = this;
        newObj.GetComponent<Leblanc_W>().bCopy = bCopySkill;

        UnInvisible();
        if (!bCopySkill)
        {
            prevSkill = 1;
        }
        else
        {
            bCopySkill = false;
        }
        Shoot(newObj, dir, false, 1, startPos);

        StopAiming(0.5f);
        StopMove(0.2f);
        SetUltimateButtonSprite();
    }
    #endregion

    #region e 돌진
    /// <summary>
    /// Input-side E, a two-press dash. The first press dashes 10 units and marks the start point. A
    /// second press while the window is open teleports back. It cannot start mid-skill, mid-dash or
    /// while rooted. bDash lets the recall press through even while E is cooling down.
    /// </summary>
    public void E(bool bUlt = false)
    {
        if (bUsingSkill_base || bDashing || bRooted || CheckCrowdControl())
            return;
        if (SkillCooltime[2] <= 0 || bUlt || bDash)
        {
            UnInvisible();

            // The R-cast dash keeps its own state, bCopyDash and copyOriginPos, so it can run
            // alongside a normal dash without sharing its return point.
            if (bUlt)
            {
                if(!bCopyDash)
                {
                    ChargingItem(true);
                    bCopyDash = true;
                    copyOriginPos = transform.position;
                    ReturnEffect_Copy.transform.position = new Vector3(copyOriginPos.x, copyOriginPos.y - 2.5F, 1);
                    ReturnEffect_Copy.SetActive(true);
                    float x = 0;
                    // A Solo-mode AI picks left or right at random, and everyone else dashes the
                    // way they face. For example, at x = 3 facing right the target is x = 13
                    // before MoveLimit applies the screen bounds.
                    if (bAI && GameEngine.mode == GameEngine.GameMode.Solo)
                    {
                        int random = Random.Range(0, 2);

                        if (random == 0)
                        {
                            x = transform.position.x + 10f;
                        }
                        else
                        {
                            x = transform.position.x - 10f;
                        }
                    }
                    else
                    {
                        if (lookRight)
                        {
                            x = transform.position.x + 10f;
                        }
                        else
                        {
                            x = transform.position.x - 10f;
                        }
                    }
                    Vector3 movePos = new Vector3(MoveLimit(x, GameEngine.minScreenSize, GameEngine.maxScreenSize), transform.position.y, transform.position.z);
                    SkillButtons[3].GetComponent<UISprite>().spriteName = "skill_1_3_2_2";
                    SkillButtons[3].normalSprite = "skill_1_3_2_2";
                    SkillButtons[3].disabledSprite = "skill_1_3_2_2";
                    SkillButtons[3].hoverSprite = "skill_1_3_2_2";
                    SkillButtons[3].pressedSprite = "skill_1_3_2_2";
                    // The dash movement and its 4-second recall window run as separate coroutines.
                    StartCoroutine(MoveDash(movePos));
                    StartCoroutine(CopyDash_LimitTime());
                    // Hiding the ultimate cooldown overlay keeps the recall icon visible during
                    // the copy dash.
                    SkillCooltimer[3].alpha = 0;
                    if (GameEngine.mode == GameEngine.GameMode.PVP)
                    {
                        // Other clients receive the target as a Vector2 and run the positional
                        // overload. The local client has already started the dash, so RPC targets
                        // exclude it.
                        p_view.RPC("SendSkill", RpcTarget.Others, Player_Index, 2, (Vector2)movePos, false, bUlt, Vector3.zero);
                    }
                }
                else
                {
                    // Recall for the copy dash: it notifies others, clears both copy flags, hides
                    // the tinted sigil and snaps back to copyOriginPos.
                    if (GameEngine.mode == GameEngine.GameMode.PVP)
                    {
                        p_view.RPC("SendSkill", RpcTarget.Others, Player_Index, 2, Vector2.zero, false, bUlt, Vector3.zero);
                    }

                    bCopyDash = false;
                    bCopySkill = false;
                    ReturnEffect_Copy.SetActive(false);
                    transform.position = copyOriginPos;
                    SkillCooltimer[3].alpha = 1;
                    SetUltimateButtonSprite();
                }
            }
            else
            {
                // Normal dash start. prevSkill becomes 2 and the cooldown starts on the first
                // press, so the recall press is allowed only through bDash.
                if (!bDash)
                {
                    SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Leblanc_E);
                    ChargingItem(true);
                    prevSkill = 2;
                    bDash = true;
                    originPos = transform.position; // Return 시킬 원래 위치 값 초기화
                    ReturnEffect.transform.position = new Vector3(originPos.x, originPos.y - 2.5F, 1);
                    ReturnEffect.SetActive(true);
                    float x = 0;
                    if (bAI && GameEngine.mode == GameEngine.GameMode.Solo)
                    {
                        int random = Random.Range(0, 2);

                        if (random == 0)
                        {
                            x = transform.position.x + 10f;
                        }
                        else
                        {
                            x = transform.position.x - 10f;
                        }
                    }
                    else
                    {
                        if (lookRight)
                        {
                            x = transform.position.x + 10f;
                        }
                        else
                        {
                            x = transform.position.x - 10f;
                        }
                    }
                    Vector3 movePos = new Vector3(MoveLimit(x, GameEngine.minScreenSize, GameEngine.maxScreenSize), transform.position.y, transform.position.z);
                    SkillButtons[2].GetComponent<UISprite>().spriteName = "skill_1_2_2";
                    SkillButtons[2].normalSprite = "skill_1_2_2";
                    SkillButtons[2].disabledSprite = "skill_1_2_2";
                    SkillButtons[2].hoverSprite = "skill_1_2_2";
                    SkillButtons[2].pressedSprite = "skill_1_2_2";
                    StartCoroutine(MoveDash(movePos));
                    StartCoroutine(Dash_LimitTime());
                    // An AI schedules its own recall before the 4-second window closes.
                    if (bAI)
                    {
                        StartCoroutine(AI_Return());
                    }
                    if (!bUlt)
                    {
                        SkillCooldown(2, false);
                    }
                    SkillCooltimer[2].alpha = 0;
                    SetUltimateButtonSprite();
                    if (GameEngine.mode == GameEngine.GameMode.PVP)
                    {
                        p_view.RPC("SendSkill", RpcTarget.Others, Player_Index, 2, (Vector2)movePos, false, bUlt, Vector3.zero);
                    }
                }
                else
                {
                    // Recall for the normal dash: it restores the E icon and overlay, hides the
                    // sigil and teleports to originPos.
                    SkillButtons[2].GetComponent<UISprite>().spriteName = "skill_1_2";
                    SkillButtons[2].normalSprite = "skill_1_2";
                    SkillButtons[2].disabledSprite = "skill_1_2";
                    SkillButtons[2].hoverSprite = "skill_1_2";
                    SkillButtons[2].pressedSprite = "skill_1_2";
                    bDash = false;
                    ReturnEffect.SetActive(false);
                    transform.position = originPos;
                    SkillCooltimer[2].alpha = 1;
                    if (GameEngine.mode == GameEngine.GameMode.PVP)
                    {
                        p_view.RPC("SendSkill", RpcTarget.Others, Player_Index, 2, Vector2.zero, false, bUlt, Vector3.zero);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Receiver-side E used for remote casts. It repeats the state changes of the input version but
    /// runs MoveDash(bool), which plays the dash lock and animation for 0.4 s without changing the
    /// position itself. It does not touch the skill buttons.
    /// </summary>
    public void E(Vector2 pos, bool RPC, bool bUlt)
    {
        UnInvisible();
        if (bUlt)
        {
            if(!bCopyDash)
            {
                ChargingItem(true);
                bCopyDash = true;
                copyOriginPos = transform.position;
                ReturnEffect_Copy.transform.position = new Vector3(copyOriginPos.x, copyOriginPos.y - 2.5F, 1);
                ReturnEffect_Copy.SetActive(true);
                StartCoroutine(MoveDash(RPC));
                StartCoroutine(CopyDash_LimitTime());
            }
            else
            {
                bCopyDash = false;
                bCopySkill = false;
                ReturnEffect_Copy.SetActive(false);
                transform.position = copyOriginPos;
            }
        }
        else
        {
            if (!bDash)
            {
                SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Leblanc_E);
                ChargingItem(true);
                prevSkill = 2;
                bDash = true;
                originPos = transform.position; // Return 시킬 원래 위치 값 초기화
                ReturnEffect.transform.position = new Vector3(originPos.x, originPos.y - 2.5F, 1);
                ReturnEffect.SetActive(true);
                StartCoroutine(MoveDash(RPC));
                StartCoroutine(Dash_LimitTime());
                if (bAI)
                {
                    StartCoroutine(AI_Return());
                }
                if (!bUlt)
                {
                    SkillCooldown(2, false);
                }
            }
            else
            {
                bDash = false;
                ReturnEffect.SetActive(false);
                transform.position = originPos;
            }
        }
    }

    /// <summary>
    /// Closes the recall window 4 seconds after the dash starts. ReturnDash is a no-op if the
    /// player already recalled.
    /// </summary>
    public IEnumerator Dash_LimitTime()
    {
        yield return new WaitForSeconds(4.0f);
        ReturnDash();
    }

    /// <summary>
    /// Waits a random 1 to 3.8 seconds, then calls E, which recalls while bDash is still set.
    /// </summary>
    public IEnumerator AI_Return()
    {
        yield return new WaitForSeconds(Random.Range(1, 3.8f));
        E();
    }

    /// <summary>
    /// Ends the recall window without moving the player: it resets the E icon, overlay and sigil.
    /// </summary>
    public void ReturnDash()
    {
        if (bDash)
        {
            SkillButtons[2].GetComponent<UISprite>().spriteName = "skill_1_2";
            SkillButtons[2].normalSprite = "skill_1_2";
            SkillButtons[2].disabledSprite = "skill_1_2";
            SkillButtons[2].hoverSprite = "skill_1_2";
            SkillButtons[2].pressedSprite = "skill_1_2";
            ReturnEffect.SetActive(false);
            bDash = false;
            SkillCooltimer[2].alpha = 1;
        }
    }

    /// <summary>
    /// Copy-dash counterpart of Dash_LimitTime. After 4 seconds it drops the recall option and
    /// restores the ultimate icon for the current prevSkill.
    /// </summary>
    public IEnumerator CopyDash_LimitTime()
    {
        yield return new WaitForSeconds(4.0f);
        if (bCopyDash)
        {

            ReturnEffect_Copy.SetActive(false);
            bCopySkill = false;
            bCopyDash = false;
            SkillCooltimer[3].alpha = 1;
            SetUltimateButtonSprite();
        }
    }

    /// <summary>
    /// Same clean-up as the time limit, callable at any moment; it does nothing unless a copy dash
    /// is active.
    /// </summary>
    public void ReturnCopyDash()
    {
        if (bCopyDash)
        {
            ReturnEffect_Copy.SetActive(false);
            bCopySkill = false;
            bCopyDash = false;
            SkillCooltimer[3].alpha = 1;
            SetUltimateButtonSprite();
        }
    }

    /// <summary>
    /// Holds the dash lock flags and Skill animation for 0.4 s and then releases them. It is used
    /// where the position is not moved here.
    /// </summary>
    public IEnumerator MoveDash(bool RPC)
    {
        SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Leblanc_E_2);
        bUsingSkill_base = true;
        if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Skill"))
            anim.SetTrigger("isSkill");

        bDashing = true;

        bStopSkill = true;
        bStopMove = true;
        yield return new WaitForSeconds(0.4f);
        SoundManager.PlaySound(Global.SFX, (int)Global.Sound.CommonDash);

        bUsingSkill_base = false;
        if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Idle"))
            anim.SetTrigger("isIdle");

        bDashing = false;

        bStopSkill = false;
        bStopMove = false;
    }

    /// <summary>
    /// Faces the target, then moves toward it at 30 units per second for 0.4 s while re-asserting
    /// the lock flags every frame.
    /// </summary>
    public IEnumerator MoveDash(Vector3 pos)
    {
        SoundManager.PlaySound(Global.SFX, (int)Global.Sound.Leblanc_E_2);
        if (pos.x > transform.position.x)
        {
            if (!lookRight)
            {
                Flip();
            }
        }
        else
        {
            if (lookRight)
            {
                Flip();
            }
        }

        // 0.4 s at 30 units per second allows up to 12 units, so a 10-unit dash arrives in about
        // 0.33 s. The rest of the loop holds in place.
        float time = 0.4f;
        while (time > 0)
        {
            time -= Time.deltaTime;
            bUsingSkill_base = true;
            if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Skill"))
                anim.SetTrigger("isSkill");

            bDashing = true;

            bStopSkill = true;
            bStopMove = true;
            transform.position = Vector3.MoveTowards(transform.position, pos, 30 * Time.deltaTime);
            yield return null;
        }
        SoundManager.PlaySound(Global.SFX, (int)Global.Sound.CommonDash);
        bUsingSkill_base = false;
        if (anim.GetCurrentAnimatorStateInfo(0).fullPathHash != Animator.StringToHash("Base Layer.Idle"))
            anim.SetTrigger("isIdle");

        bDashing = false;

        bStopSkill = false;
        bStopMove = false;
    }
    #endregion

    #region r
    /// <summary>
    /// R re-casts the last normal skill as a copy. While a copy dash is active it instead recalls
    /// that dash, and that recall needs no cooldown.
    /// </summary>
    public void R()
    {
        // A root blocks R only when the copied skill is the dash.
        if(bUsingSkill_base || CheckCrowdControl() || (prevSkill == 2 && bRooted))
        {
            return;
        }
        if (prevSkill == 999)
        {
            return;
        }

        if (bCopyDash)
        {
            E(true);
        }
        else
        {
            // The ultimate cooldown starts before the copied skill runs. bCopySkill must be set
            // first because Q and W read it to mark their projectiles and to skip updating
            // prevSkill.
            if (SkillCooltime[3] <= 0)
            {
                ChargingItem(true);
                UnInvisible();
                SkillCooldown(3, false);

                bCopySkill = true;

                // Each copied skill is called with bUlt, which bypasses that skill's own cooldown
                // check and does not start it.
                switch (prevSkill)
                {
                    case 0:
                        Q(true);
                        break;

                    case 1:
                        W(true);
                        break;

                    case 2:
                        E(true);
                        break;
                }
            }
        }        
    }
    #endregion
}
