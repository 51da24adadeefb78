/*
 * Drives the walking character in a map scene. Start sets the light colour from the stage,
 * activates the body chosen by GManager.instance.player, fills GManager.instance.map on a fresh
 * entry and plays the matching icon states. FixedUpdate moves the Rigidbody relative to the camera
 * while gameState is "walk", and through UpdateAnimation sets isMoving and the facing value muki.
 * Update reads those to play footsteps and, on Submit while standing still and touching a
 * wall-tagged object, resolves map[0] into money, an item or a scene change that Panime carries
 * out. Collision callbacks keep isTouch and isWall current, and ActivateBridgesWithFX swaps the
 * hasis and hasiNo objects.
 */
using DG.Tweening;
using UnityEngine;
using Fungus;
using UnityEngine.SceneManagement;
using Unity.Cinemachine;
using System.Collections;
using System.Collections.Generic;

public class PCtrl : MonoBehaviour
{
    /// <summary>
    /// Start activates only one of player1, player2 and player31; Panime swaps player32 in for
    /// player31 when the third character repeats its action.
    /// </summary>
    [SerializeField] GameObject player1, player2, player31, player32;
    [SerializeField] ParticleSystem step;
    /// <summary>
    /// Index 0 of icons shows map[0], and indices 1 upward show map[1] onward, so map must be at
    /// least as long as icons. The hasis objects are shown and the hasiNo objects hidden once the
    /// bridge sequence runs.
    /// </summary>
    [SerializeField] GameObject[] hasis, icons, hasiNo;
    [SerializeField] GameObject FXstar,FXstar2,talk;//FXstar2はSotuskus主人公使わない
    [SerializeField] Light targetLight;//background light
    public CinemachineCamera cmCam;//VirtualCamera
    public Flowchart flowchart;//会話データ
    public AudioClip footstep, footstepSuna, footstepYuki;

    /// <summary>
    /// Start picks one of these by stage: stage 8 and above gets night, stages 6 and 7 get evening,
    /// and anything lower gets morning.
    /// </summary>
    Color morning = new Color32(213, 255, 255, 255);
    Color evening = new Color32(255, 203, 81, 255);
    Color night = new Color32(0, 53, 140, 255);

    private AudioSource audioSource;
    private Rigidbody rb;
    private Transform cam;
    Animator playerAnim, chaAnim;
    Animator[] iconAnim;

    /// <summary>
    /// FixedUpdate overwrites this on every moving physics step before using it, so this initial
    /// value never reaches movement.
    /// </summary>
    float moveSpeed = 5f;
    /// <summary>
    /// animNo is the number inside every body animation name ("cha" + animNo + suffix). muki holds
    /// the last facing: 8 for forward, 2 for backward, 4 for negative x and 6 for other horizontal
    /// moves. PlayIdle and the speed choice both read it.
    /// </summary>
    int animNo, muki;
    int rnd;
    float footstepTimer = 0f;
    /// <summary>
    /// Seconds of continuous movement between footstep sounds; at 60 frames per second that is
    /// about 24 frames.
    /// </summary>
    float footstepInterval = 0.4f;

    /// <summary>
    /// Set while a wall-tagged collider is in contact. It blocks forward movement and forces the
    /// idle pose.
    /// </summary>
    bool isWall;

    void Start()
    {
        //Is it currently morning or evening?
        if(GManager.instance.stage >= 8)
        {
            targetLight.color = night;
        }
        else if(GManager.instance.stage >= 6)
        {
            targetLight.color = evening;
        }
        else
        {
            targetLight.color = morning;
        }

        audioSource = gameObject.GetComponent<AudioSource>();

        rb = GetComponent<Rigidbody>();

        cam = Camera.main.transform;

        GManager.instance.isWalk = true;//歩く状態にしている
        
        // The three checks are independent. A player value outside 0 to 2 activates no body and
        // leaves animNo at 0.
        if (GManager.instance.player == 0)
        {
            player1.SetActive(true);
            playerAnim = player1.GetComponent<Animator>();
            animNo = 2;
        }
        if(GManager.instance.player == 1)
        {
            player2.SetActive(true);
            playerAnim = player2.GetComponent<Animator>();
            animNo = 1;
        }
        if(GManager.instance.player == 2)
        {
            player31.SetActive(true);
            playerAnim = player31.GetComponent<Animator>();
            animNo = 3;
        }

        chaAnim = GetComponent<Animator>();
        // This is the forward standing pose, and muki = 8 below matches it so that PlayIdle
        // resumes the same pose.
        chaAnim.Play("cha" + animNo.ToString() + "-1");
        muki = 8;

        // iconAnimをicons.Lengthに応じて動的に初期化
        iconAnim = new Animator[icons.Length];

        // Slot contents are rolled only when hasi and save are both 0; otherwise the map values
        // already stored are reused. map[0] is never rolled here.
        if ((GManager.instance.hasi == 0) && (GManager.instance.save == 0))
        {
            GManager.instance.map[1] = 0;
            GManager.instance.map[2] = 0;

            if (GManager.instance.stage == 3)
            {
                GManager.instance.map[1] = 7;
            }
            else if (GManager.instance.stage == 4)
            {
                GManager.instance.map[1] = 6;
                // Stage 4 second slot: stories below 2 roll 0 to 2, story 2 rolls 1 to 3, and
                // later stories always get 3. Integer Random.Range excludes its upper bound.
                rnd = Random.Range(0, 3);
                if(GManager.instance.story == 2)
                {
                    rnd = Random.Range(1, 4);
                }
                else if (GManager.instance.story > 2)
                {
                    rnd = 3;
                }
                GManager.instance.map[2] = rnd;
            }
            else
            {
                if (GManager.instance.stage == 9)
                {
                    GManager.instance.map[1] = 3;
                }
                else if (GManager.instance.stage == 8)
                {
                    GManager.instance.map[1] = 4;
                    GManager.instance.map[2] = 5;
                }
                else
                {
                    // General stages fill slots 1 to icons.Length - 1 and leave slot 0 alone.
                    for (int i = 1; i < icons.Length; i++)
                    {
                        int a = 0;
                        if(i == (icons.Length - 1))//ラスト
                        {
                            // The last slot rolls 0 to 5 and turns a 3 into 0, so it is never 3
                            // and 0 comes up 2 times in 6.
                            a = Random.Range(0, 6);
                            if (a == 3)
                            {
                                a = 0;
                            }
                        }
                        else if (GManager.instance.player == 0)
                        {
                            // Weighted pick: 0 and 2 each come up 2 times in 7, and 1 comes up 3
                            // times in 7.
                            int[] items = { 0, 0, 1, 1, 1, 2, 2 };
                            a = items[Random.Range(0, items.Length)];
                        }
                        else if (GManager.instance.player == 1)
                        {
                            // Weighted pick: 0 comes up 5 times in 7, and 1 and 2 each come up 1
                            // time in 7.
                            int[] items = { 1, 0, 0, 0, 0, 0, 2 };
                            a = items[Random.Range(0, items.Length)];
                        }
                        else if (GManager.instance.player == 2)
                        {
                            // Values already placed in earlier slots are removed, so non-last
                            // slots for this character do not repeat. With four icons, slots 1 and
                            // 2 get two different values from 0, 1 and 2.
                            List<int> itemList = new List<int> { 0, 1, 2 };
                            for (int o = 1; o < i; o++)
                            {
                                itemList.Remove(GManager.instance.map[o]);
                            }
                            a = itemList[Random.Range(0, itemList.Count)];
                        }
                        GManager.instance.map[i] = a;
                    }
                }
            }
        }
        
        // Cleared after the check above, so only the first Start after save was set skips rolling.
        GManager.instance.save = 0; 

        //サブイベントの見た目
        if (GManager.instance.stage == 9)
        {
            // Stages 9 and 8 use fixed icon states. The general branch plays "icon" plus the slot
            // value; for example, map[2] = 5 plays "icon5".
            iconAnim[1] = icons[1].GetComponent<Animator>();
            iconAnim[1].Play("icon3");
        }
        else if(GManager.instance.stage == 8)
        {
            iconAnim[1] = icons[1].GetComponent<Animator>();
            iconAnim[1].Play("icon4");
            iconAnim[2] = icons[2].GetComponent<Animator>();
            iconAnim[2].Play("icon5");
        }
        else
        {
            // 通常ステージ: 1以降のアイテムを設定
            for (int i = 1; i < icons.Length; i++)
            {
                iconAnim[i] = icons[i].GetComponent<Animator>();
                iconAnim[i].Play("icon" + GManager.instance.map[i].ToString());
            }
        }

        //map[0]は会話データ
        iconAnim[0] = icons[0].GetComponent<Animator>();

        // Values 0 to 6 map straight onto icon states. Value 7 picks a place-specific state, and
        // at placeNo 6 that state depends on the character.
        if ((GManager.instance.map[0] >= 0) && (GManager.instance.map[0] <= 6))
        {
            iconAnim[0].Play("icon" + GManager.instance.map[0].ToString());
        }
        else if (GManager.instance.map[0] == 7)//notonal
        {
            if(GManager.instance.placeNo != 6)
            {
                iconAnim[0].Play("iconT" + GManager.instance.placeNo.ToString());
            }
            else
            {
                if (GManager.instance.player == 0)
                {
                    iconAnim[0].Play("iconT7");
                }
                else if (GManager.instance.player == 1)
                {
                    iconAnim[0].Play("iconT6");
                }
                else
                {
                    iconAnim[0].Play("iconT5");
                }
            }
        }

        // The last stage overrides slot 0 after the icon setup above. Slot 1 is hidden and map[0]
        // is forced to 3, so Submit plays the door sound and Panime loads the boss scene.
        if (GManager.instance.stage == 10)//ラスト
        {
            icons[1].SetActive(false);
            iconAnim[0] = icons[0].GetComponent<Animator>();
            iconAnim[0].Play("icon3");
            GManager.instance.map[0] = 3;
        }

        //卓
        cmCam.Follow = transform;
        // The step particle system is parented at the character's origin so its puffs follow the
        // walker. Emission starts off until PlayFootstep turns it on.
        cmCam.LookAt = transform;
        step.transform.SetParent(transform);
        step.transform.localPosition = new Vector3(0, 0, 0);
        StopStep();

        //RePlay時は橋は表示したままに
        if ( (GManager.instance.gameKidou == 3) && (GManager.instance.hasi == 2))
        {
            // On a replay with the bridge already done, the bridge objects are restored without
            // the sound and star effects that ActivateBridgesWithFX adds.
            foreach (var bridge in hasis)
            {
                if (bridge != null)
                {
                    bridge.SetActive(true);
                }
            }
            foreach (var bridge in hasiNo)
            {
                if (bridge != null)
                {
                    bridge.SetActive(false);
                }//No
            }

            icons[0].SetActive(false);//お宝なし

        }
    }

    void Update()
    {
        // A hasi value of 1 requests the bridge sequence. Setting it to 2 first makes the sequence
        // run only once, and the fixed position puts the walker back at the bridge start.
        if (GManager.instance.hasi == 1)//橋演出
        {
            GManager.instance.hasi = 2;
            transform.position = new Vector3(-0.15f, 0.2f, -8.3f);
            ActivateBridgesWithFX();
            // A talk in progress keeps its state so the bridge does not cut it off.
            if(GManager.instance.gameState != "talk")
            {
                GManager.instance.gameState = "walk";
            }
        }

        // 足音タイマー更新
        if (GManager.instance.isMoving)
        {
            // isMoving is set by UpdateAnimation in FixedUpdate, so this sound timer runs on frame
            // time while movement runs on physics steps.
            footstepTimer += Time.deltaTime;
            if (footstepTimer >= footstepInterval)
            {
                PlayFootstep();
                footstepTimer = 0f;
            }
        }
        else
        {
            // 移動していないときはタイマーもリセット
            footstepTimer = 0f;
            //////////Effect
            if (Input.GetButtonDown("Submit") && (GManager.instance.isTouch == true) && (GManager.instance.gameState == ("walk")))
            {
                //sentakuk-Iwaガンバ押した瞬間の処理

                StartCoroutine(Panime(1f));//***no-walk animationへと切り替わる*

                // StartCoroutine runs Panime up to its wait immediately, so the pose is chosen
                // from map[0] before the code below changes the game state. Any scene load follows
                // one second later.
                if (GManager.instance.map[0] == 2)//会話
                {
                    // The integer range excludes its top, so the reward is 10 to 39.
                    GManager.instance.selectKekka = Random.Range(10, 40);
                    //プリ２倍お守り
                    if(GManager.instance.Item[9] == 1)
                    {
                        // The charm adds extra on top of the base amount added below. Example: a
                        // roll of 20 with Item[9] = 1 adds 20 + 20 = 40 in total (double), and with
                        // Item[9] = 2 it adds 80 + 20 = 100.
                        GManager.instance.money += GManager.instance.selectKekka;
                    }
                    else if (GManager.instance.Item[9] == 2)
                    {
                        GManager.instance.money += GManager.instance.selectKekka * 4;
                    }

                    GManager.instance.money += GManager.instance.selectKekka;
                    // A Language value outside 0 to 4 leaves the unit empty, which gives a bare
                    // number.
                    string unit ="";
                    if(GManager.instance.Language == 0)
                    {
                        unit = "プリ";
                    }
                    else if((GManager.instance.Language == 2) || (GManager.instance.Language == 3))
                    {
                        unit = "普莉";
                    }
                    else if(GManager.instance.Language == 1)
                    {
                        unit = "Puri";
                    }
                    else if(GManager.instance.Language == 4)
                    {
                        unit = "프리";
                    }

                    // The variable is set before the message is sent so the "box" block reads the
                    // new amount, for example "25プリ".
                    string messages = GManager.instance.selectKekka.ToString() +  unit;//prii
                    flowchart.SetStringVariable("message", messages);
                    GManager.instance.gameState = "box";//会話中
                    //Fungusのブロック名"box"を指定する
                    flowchart.SendFungusMessage("box");
                }
                else if (GManager.instance.map[0] == 1)//アイテム
                {
                    // Picks an item index from 0 to 6. The same index picks the display name for
                    // the current language.
                    GManager.instance.selectKekka = Random.Range(0, 7);//0～6
                    GManager.instance.Item[GManager.instance.selectKekka]++;
                    flowchart.SetStringVariable("message", GManager.instance.ItemName[GManager.instance.Language, GManager.instance.selectKekka]);
                    GManager.instance.gameState = "item";//会話中
                    flowchart.SendFungusMessage("item");
                }
                else
                {
                    // Any other slot value means a scene change. Values 3, 4 and 5 get the door
                    // sound and the rest get the other cue. The "map" state stops FixedUpdate from
                    // moving the walker while Panime waits.
                    if (GManager.instance.map[0] == 3 || GManager.instance.map[0] == 4 || GManager.instance.map[0] == 5)//ボスかラストダンジョン
                    {
                        SeManager.seManager.PlaySE(SEType.door);
                    }
                    else
                    {
                        SeManager.seManager.PlaySE(SEType.piron);
                    }
                    GManager.instance.gameState = "map";//シーン遷移中
                }

            }
        }
    }

    IEnumerator Panime(float waitTime)
    {
        // The state is read from the animator held before this call, before playerAnim is
        // reassigned below.
        AnimatorStateInfo currentState = playerAnim.GetCurrentAnimatorStateInfo(0);

        if (GManager.instance.player == 0)//いつも
        {
            playerAnim = player1.GetComponent<Animator>();
            // A press while already in the -1 pose plays -3 when the slot leads to a scene change.
            // It plays -4 for money, items or slot value 6. Otherwise the press plays -1.
            if (currentState.IsName("poke2-1"))
            {
                if ((GManager.instance.map[0] != 2) && (GManager.instance.map[0] != 1) && (GManager.instance.map[0] != 6))//再度ジャンプ
                {
                    playerAnim.Play("poke2-3");
                }
                else
                {
                    playerAnim.Play("poke2-4");
                }
            }
            else
            {
                playerAnim.Play("poke2-1");
            }
        }
        if (GManager.instance.player == 1)
        {
            playerAnim = player2.GetComponent<Animator>();
            if (currentState.IsName("poke1-1"))
            {
                if ((GManager.instance.map[0] != 2) && (GManager.instance.map[0] != 1) && (GManager.instance.map[0] != 6))//再度ジャンプ
                {
                    playerAnim.Play("poke1-3");
                }
                else
                {
                    playerAnim.Play("poke1-4");
                }
            }
            else
            {
                playerAnim.Play("poke1-1");
            }
        }
        if (GManager.instance.player == 2)
        {
            playerAnim = player31.GetComponent<Animator>();
            if (currentState.IsName("tomoe1-1"))
            {
                // The third character swaps bodies: player32 carries the -3 and -4 poses, and
                // player31 carries the -1 pose.
                player32.SetActive(true);
                player31.SetActive(false);
                playerAnim = player32.GetComponent<Animator>();
                if ((GManager.instance.map[0] != 2) && (GManager.instance.map[0] != 1) && (GManager.instance.map[0] != 6))//再度ジャンプ
                {
                    playerAnim.Play("tomoe1-3");
                }
                else
                {
                    playerAnim.Play("tomoe1-4");
                }
            }
            else
            {
                player31.SetActive(true);
                player32.SetActive(false);
                playerAnim.Play("tomoe1-1");
            }
        }
        yield return new WaitForSeconds(waitTime);
        // Only slot values other than 1 and 2 change scene. Value 3 loads the boss scene; any
        // other value loads the scene for placeNo 1, 2, 3, 4 or 6, each name suffixed with Lan.
        if ((GManager.instance.map[0] != 2) && (GManager.instance.map[0] != 1))
        {

            if (GManager.instance.map[0] == 3)
            {
                GManager.instance.isWalk = false;
                GManager.instance.isTouch = false;
                SceneManager.LoadScene("Boss" + GManager.instance.Lan);
            }
            else
            {
                GManager.instance.isWalk = false;
                GManager.instance.isTouch = false;
                if (GManager.instance.placeNo == 1)
                {
                    SceneManager.LoadScene("Forest" + GManager.instance.Lan);
                }
                else if (GManager.instance.placeNo == 2)
                {
                    SceneManager.LoadScene("Cave" + GManager.instance.Lan);
                }
                else if (GManager.instance.placeNo == 3)
                {
                    SceneManager.LoadScene("Snow" + GManager.instance.Lan);
                }
                else if (GManager.instance.placeNo == 4)
                {
                    SceneManager.LoadScene("Umi" + GManager.instance.Lan);
                }
                else if (GManager.instance.placeNo == 6)
                {
                    SceneManager.LoadScene("CLoad" + GManager.instance.Lan);
                }
            }
        }
    }

    void FixedUpdate()//歩く
    {
        // Movement and animation run only in the walk state, so talks, item pop-ups and scene
        // changes freeze the walker in place.
        if (GManager.instance.gameState != "walk")
            return;

        //ユーザー入力の取得と移動処理
        float moveHorizontal = Input.GetAxis("Horizontal");
        float moveVertical = Input.GetAxis("Vertical");

        if (cam == null) return;

        //カメラの正面ベクトルと右ベクトル（Y軸を無視）を取得
        Vector3 camForward = cam.forward;
        Vector3 camRight = cam.right;

        // The vertical parts of the camera axes are dropped so a tilted camera does not slow
        // ground movement.
        camForward.y = 0f;
        camRight.y = 0f;
        camForward.Normalize();
        camRight.Normalize();
        
        Vector3 moveDir = (camForward * moveVertical + camRight * moveHorizontal);
        // Only over-long input is normalized. A diagonal of (1, 1) has length about 1.41 and is
        // cut to 1, while half-tilted input stays at 0.5.
        if (moveDir.sqrMagnitude > 1f)
        {
            moveDir.Normalize();
        }

        if (moveDir.sqrMagnitude > 0.0001f)
        {
            // muki here is the facing from the previous step, so a sideways walker moves at 3.5
            // and a forward or backward one at 6.
            if ((muki == 4) || (muki == 6))
            {
                moveSpeed = 3.5f;
            }
            else
            {
                moveSpeed = 6.0f;
            }

            // Against a wall the positive z part of the step is dropped, so the walker can still
            // move sideways or back away.
            if (isWall == true)
            {
                if(moveDir.y > 0f)
                {
                    moveDir.y = 0f;
                }
                if (moveDir.z > 0f)
                {
                    moveDir.z = 0f;
                }
            }

            // moveDir keeps the analog scaling clamped above, so light input moves slowly.
            Vector3 targetPosition = rb.position + (moveDir * moveSpeed * Time.fixedDeltaTime);
            rb.MovePosition(targetPosition);
        }

        // Animation runs even with no input, which is how the idle pose returns.
        UpdateAnimation(moveDir);
        UpdateStep(moveDir);
    }

    void UpdateAnimation(Vector3 moveDir)//アニメーション専用
    {
        // moveDir はカメラ方向を考慮した後のベクトル
        GManager.instance.isMoving = moveDir.sqrMagnitude > 0.0001f;

        if (!GManager.instance.isMoving || isWall == true)
        {
            StopStep();
            PlayIdle(); // 止まってる時は必ず待機アニメーションに戻す
            return;
        }

        // カメラから見たワールド座標系で判断（上下左右）
        if (Mathf.Abs(moveDir.z) > Mathf.Abs(moveDir.x))
        {
            if (moveDir.z > 0) // カメラ前進方向に近い
            {
                muki = 8;
                chaAnim.Play("cha" + animNo.ToString() + "-12");
            }
            else // 後退
            {
                muki = 2;
                chaAnim.Play("cha" + animNo.ToString() + "-22");
            }
        }
        else
        {
            if (moveDir.x < 0) // Z軸で見たX左方向（カメラ右側）
            {
                muki = 4;
                chaAnim.Play("cha" + animNo.ToString() + "-32");
                // Both horizontal directions share the -32 state. The sign of the x scale mirrors
                // the sprite: positive for negative-x moves and negative for the rest.
                transform.localScale = new Vector3(0.7f, 0.7f, 1f);
            }
            else
            {
                muki = 6;
                chaAnim.Play("cha" + animNo.ToString() + "-32");
                transform.localScale = new Vector3(-0.7f, 0.7f, 1f);
            }
        }
    }

    void PlayFootstep()
    {
        // placeNo 3 and 5 have their own step sounds; every other place uses footstep.
        if (GManager.instance.placeNo == 3)//雪の子
        {
            audioSource.PlayOneShot(footstepYuki);
        }
        else if (GManager.instance.placeNo == 5)//王
        {
            audioSource.PlayOneShot(footstepSuna);
        }
        else
        {
            audioSource.PlayOneShot(footstep);
        }

        // Emission goes back on with the particles; StopStep turns it off on the next idle frame.
        var emission = step.emission;
        emission.enabled = true;
        step.Play();
    }

    void UpdateStep(Vector3 moveDir)
    {
    }

    void StopStep()
    {
        var emission = step.emission;
        emission.enabled = false;
    }
    void PlayIdle()
    {
        // Returns to the standing pose of the last facing using -1, -2 or -3, with the same
        // mirroring as UpdateAnimation. Any other muki value plays nothing.
        switch (muki)
        {
            case 8: chaAnim.Play("cha" + animNo.ToString() + "-1"); break;
            case 2: chaAnim.Play("cha" + animNo.ToString() + "-2"); break;
            case 4:
                chaAnim.Play("cha" + animNo.ToString() + "-3");
                transform.localScale = new Vector3(0.7f, 0.7f, 1f);
                break;
            case 6:
                chaAnim.Play("cha" + animNo.ToString() + "-3");
                transform.localScale = new Vector3(-0.7f, 0.7f, 1f);
                break;
        }
    }


    void OnTriggerEnter(Collider other)
    {
        // Only wall-tagged triggers turn isTouch on, but leaving any trigger turns it off and
        // hides the talk marker.
        if (other.gameObject.CompareTag("wall"))
        {
            GManager.instance.isTouch = true;
        }
    }
    void OnTriggerExit(Collider other)//範囲外
    {
        GManager.instance.isTouch = false;
        talk.SetActive(false);
    }

    /// <summary>
    /// This runs on every physics step while touching, so isWall and the talk marker stay set for
    /// the whole contact. OnCollisionExit clears isWall for any collider.
    /// </summary>
    void OnCollisionStay(Collision col)
    {
        // タグで判定
        if (col.gameObject.CompareTag("wall"))
        {
            GManager.instance.isTouch = true;
            isWall = true;
            talk.SetActive(true);
        }
    }

    void OnCollisionExit(Collision col)
    {
        isWall = false;
    }

    /// <summary>
    /// Called by name from the Fungus blocks box and item.
    /// </summary>
    void pAnim()
    {
        // The short wait lets the pose play. With map[0] at 1 or 2, Panime ends without a scene
        // change.
        StartCoroutine(Panime(0.3f));

        ActivateBridgesWithFX();
    }

    /// <summary>
    /// Shared by the one-time bridge request in Update and by pAnim. It sets hasi to 2, so a later
    /// Start with gameKidou 3 restores the bridges instead of replaying this.
    /// </summary>
    void ActivateBridgesWithFX()
    {
        SeManager.seManager.PlaySE(SEType.attack);
        GManager.instance.hasi = 2;
        foreach (var bridge in hasis)
        {
            if (bridge != null)
            {
                bridge.SetActive(true);
                Vector3 fxPos = bridge.transform.position + Vector3.up * 0.5f;
                // One star effect is spawned half a unit above each shown bridge.
                Instantiate(FXstar, fxPos, Quaternion.identity);
            }
        }
        foreach (var bridge in hasiNo)
        {
            if (bridge != null)
            {
                bridge.SetActive(false);
            }//No
        }

        talk.SetActive(false);

        icons[0].SetActive(false);//お宝なし
        // A hidden spot sends no OnTriggerExit, so the touch it set is cleared here.
        GManager.instance.isTouch = false;
    }

} //Owari
