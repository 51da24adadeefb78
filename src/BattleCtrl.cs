/*
 * Prepares the scene when it starts and picks which Fungus conversation to run, reading and
 * writing shared state in the GManager.instance singleton. Start sets a per-language joiner in
 * noName, shows one sky object by stage and one character object by player, and passes the
 * player's name and index into the flowchart. Unless placeNo is 5, it fills the place name and
 * hint, then uses place, stage, partner, story flags and affection to pick a talk block, setting
 * flags so a first-time talk is not repeated. Each talk is preceded by kaiwazyunbi, which puts the
 * game into the talk state. Start ends by packing the party rows with a nonzero first column to
 * the front.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Fungus;
using DG.Tweening; // DOTweenを使用するためにこの行を追加

public partial class BattleCtrl : MonoBehaviour
{
    /// <summary> 会話開始スクリプト </summary>
    public Flowchart flowchart;

    /// <summary> メインおカメラ </summary>
    public Camera mainCamera;

    /// <summary> 星 </summary>
    public GameObject FxStar;
    /// <summary> リング </summary>
    public GameObject FxRing;
    /// <summary> メロメロ </summary>
    public GameObject FxMero;
    /// <summary> gameover </summary>
    public GameObject FxWin;
    /// <summary> 回復 </summary>
    public GameObject FxHeal;

    /// <summary> キャンバス </summary>
    public GameObject canvas;

    // テキスト
    /// <summary> 日付（天気）表示用 </summary>
    [SerializeField] private TextMeshProUGUI dateTCom;
    /// <summary> ヒント表示用 </summary>
    [SerializeField] private TextMeshProUGUI hintTCom;
    /// <summary> ヒント枠 </summary>
    [SerializeField] private GameObject hintWaku;
    /// <summary> 選択枠表示用 </summary>
    [SerializeField] private TextMeshProUGUI selectTCom;
    /// <summary> 二人目用 </summary>
    [SerializeField] private TextMeshProUGUI selectT2Com;
    /// <summary> お金ウィンドウ表示用 </summary>
    [SerializeField] private TextMeshProUGUI moneyTCom;
    /// <summary> 使用後 </summary>
    [SerializeField] private TextMeshProUGUI moneyTCom2;
    // 名前
    [SerializeField] private TextMeshProUGUI nameCom;
    [SerializeField] private TextMeshProUGUI LvCom;
    [SerializeField] private TextMeshProUGUI EnameCom;
    [SerializeField] private TextMeshProUGUI ELvCom;
    // ステータス
    [SerializeField] private TextMeshProUGUI statusCom;
    [SerializeField] private TextMeshProUGUI EstatusCom;
    [SerializeField] private TextMeshProUGUI status2Com;
    [SerializeField] private TextMeshProUGUI Estatus2Com;
    // Slider
    [SerializeField] private Slider slHp;
    [SerializeField] private Slider slGp;
    [SerializeField] private Slider slExp;
    [SerializeField] private Slider slEHp;
    // 勝負が決まった
    /// <summary> 勝負が決まった！ </summary>
    [SerializeField] private GameObject Result;
    /// <summary> 勝利メッセージ表示用 </summary>
    [SerializeField] private TextMeshProUGUI ResultTCom;
    /// <summary> 戦闘中なので止める </summary>
    [SerializeField] private GameObject processVolume;
    /// <summary> ダメージ表示 </summary>
    [SerializeField] private GameObject DamageObj;
    [SerializeField] private GameObject DamageObj2;
    /// <summary> 英雄を表示 </summary>
    [SerializeField] private GameObject PosObj;
    /// <summary> 英雄を表示調整 </summary>
    [SerializeField] private Vector3 AdjPos;

    /// <summary> 勝負が付いた！ウィンドウ </summary>
    [SerializeField] private GameObject menuWin;
    [SerializeField] private TextMeshProUGUI winText;
    [SerializeField] private TextMeshProUGUI winText2;
    [SerializeField] private TextMeshProUGUI winTitle;

    /// <summary>
    /// Start activates one of these by GManager.instance.player: player 0 shows cha2, player 1
    /// shows cha1 and player 2 shows cha3.
    /// </summary>
    [SerializeField] private GameObject cha1;
    [SerializeField] private GameObject cha2;
    [SerializeField] private GameObject cha3;

    /// <summary>
    /// Start shows exactly one of these, chosen by GManager.instance.stage, whenever sky1 is
    /// assigned.
    /// </summary>
    [SerializeField] private GameObject sky1;
    [SerializeField] private GameObject sky2;
    [SerializeField] private GameObject sky3;

    // 変数 ----------------------------------------
    private string playerName;
    /// <summary>ログ用メッセージを入れる</summary>
    private string message;
    private Animator playerAnim;

    // オブジェクト・コンポネント検出取得
    //------------------------------------------
    private GameObject player;

    /// <summary>
    /// Start first points this at the ResourceManager object, then reassigns it to the scene object
    /// named "saveData".
    /// </summary>
    private GameObject saveData;

    // 画面変数
    private Animator curAnim;
    /// <summary> 状態（0:デフォルト、1:日付（天気）、2:言葉、3:その他表示、4:バトルスタート、5:バトル開始） </summary>
    private int anime;

    // 戦闘時で使用
    //-----------------------------------------------

    // 配列追加
    /// <summary> 主人公たち人数 </summary>
    private int max;
    private int partyMax;
    /// <summary> カードのチェック </summary>
    private int cardchk;
    /// <summary> どく、こんらん用 </summary>
    private int dokuEchk;

    /// <summary> メニュー描画 1:主人公が敵から [たたかう] をえらんで出る
    /// 2:1からー回していずれかを選んだとき </summary>
    private int menu;
    private int damage;

    private GameObject btlCha;
    private Animator btlChaAnim;
    private GameObject btlEne;
    private Animator btlEneAnim;

    private GameObject Bstatus;
    private GameObject Estatus;
    private GameObject rureto;
    private GameObject BGcasino;
    private GameObject enban;
    private GameObject rumes;

    // 店で使用
    /// <summary> お金 </summary>
    private int money;
    private int rest;
    // The money held before a win pays, for the result and level-up cards.
    private int moneyBefore;

    // 変数
    private int galID;
    private int EgalID;
    private int galLv;
    private int EgalLv;
    private int Ehp;
    private int EhpMax;
    private int galhp;
    private int galhpMax;
    private int gp;
    private int gpMax;
    private int sinka;
    private int Esinka;
    private int turn;
    private int usetokusei;
    private int useWaza;
    private int useID;
    private int aiteID;
    private int shopInt;
    private int hyoID;
    private string henka;
    private string Tname;
    private int Ttemochi;
    private int TtemochiNo;
    //---------------
    /// <summary>　1:強制勝利（トレーナー戦） 2:逃げられない（通常戦） </summary>
    private int trainerId;
    private float targetAngle;


    // Start is called before the first frame update
    void Start()
    {
        // Language indices 0 to 4 each set a joiner used after a name; any other index leaves
        // noName as it was. For example, Language 1 gives "'s ".
        switch (GManager.instance.Language)
        {
            case 0:
                noName = "の";
                break;
            case 1:
                noName = "'s ";
                break;
            case 2:
                noName = "的";
                break;
            case 3:
                noName = "的";
                break;
            case 4:
                noName = "의 ";
                break;
        }

        // 効果音保存用オブジェ（→ ResourceManager監理） 
        saveData = GameObject.Find("ResourceManager");
        // Needs an object named ResourceManager in the scene: if Find returns null, the
        // SendMessage call throws before the rest of Start runs.
        saveData.SendMessage("GetCanvas");
        saveData = GameObject.Find("saveData");
        // 会話進行
        GManager.instance.kaiwaNo = 0;
        // Only sky1 is null-checked, so sky2 and sky3 must be assigned whenever sky1 is. Stage 8
        // or more shows sky3, 6 or 7 shows sky2, and anything lower shows sky1. For example, stage
        // 7 shows sky2.
        if (sky1 != null)
        {
            if (GManager.instance.stage >= 8)
            {
                sky1.SetActive(false);
                sky2.SetActive(false);
                sky3.SetActive(true);
            }
            else if (GManager.instance.stage >= 6)
            {
                sky1.SetActive(false);
                sky2.SetActive(true);
                sky3.SetActive(false);
            }
            else
            {
                sky1.SetActive(true);
                sky2.SetActive(false);
                sky3.SetActive(false);
            }
        }

        // The name comes from chaSetu at row Language and column player + 6. For example, player 1
        // reads column 7.
        playerName = GManager.instance.chaSetu[GManager.instance.Language, GManager.instance.player + 6];
        // Flowchart用
        flowchart.SetStringVariable("playerName", GManager.instance.chaSetu[GManager.instance.Language, GManager.instance.player + 6]);
        // Both flowchart variables are set before any SendFungusMessage below, so every talk block
        // started here can read them.
        flowchart.SetIntegerVariable("player", GManager.instance.player);

        //ここでバトルスタート宣言（なぜかEnemyから呼べない）
        if (GManager.instance.gameKidou == 2)
        {
            GManager.instance.gameKidou = 3;
            if (GManager.instance.player == 0)
            {
                cha2.SetActive(true);
            }
            else if (GManager.instance.player == 1)
            {
                cha1.SetActive(true);
            }
            else if (GManager.instance.player == 2)
            {
                cha3.SetActive(true);
            }
        }

        // GetComponent returns null if this object has no Animator.
        curAnim = this.GetComponent<Animator>();
        // テキスト表示等設定
        moneyTCom.text = GManager.instance.money.ToString();
        // Place 5 skips the BGM change, the hint and every talk in this block. It only sets the
        // place name and the Tint flowchart variable.
        if (GManager.instance.placeNo != 5)
        {
            SoundManager.soundManager.PlayBgm(BGMType.None);
            dateTCom.text = GManager.instance.placeName[GManager.instance.Language, GManager.instance.placeNo];
            hintWaku.SetActive(true);
            // With hasi at 0 the hint index is map[0] + 20, otherwise it is fixed at 28. For
            // example, map[0] = 3 shows hint 23.
            if (GManager.instance.hasi == 0)
            {
                hintTCom.text = GManager.instance.hint[GManager.instance.Language, (GManager.instance.map[0] + 20)];
            }
            else
            {
                hintTCom.text = GManager.instance.hint[GManager.instance.Language, 28];
            }
            // Stage 4 at place 6 is tracked in story column 10. With the flag at 0 and hasi at 0,
            // partner 0 or 1 gets its talk and the flag becomes 1, while partner 2 gets nothing.
            // The else branch runs only after that, once hasi is 1.
            if (GManager.instance.placeNo == 6 && GManager.instance.stage == 4 && GManager.instance.storyPar[GManager.instance.partner, 10] == 0)
            {
                if (GManager.instance.hasi == 0)
                {
                    if (GManager.instance.partner == 0)
                    {
                        kaiwazyunbi();
                        flowchart.SendFungusMessage("kaiwa1-10");
                        GManager.instance.storyPar[GManager.instance.partner, 10] = 1;
                    }
                    else if (GManager.instance.partner == 1)
                    {
                        kaiwazyunbi();
                        flowchart.SendFungusMessage("kaiwa2-10");
                        GManager.instance.storyPar[GManager.instance.partner, 10] = 1;
                    }
                }
            }
            else if (GManager.instance.placeNo == 6 && GManager.instance.stage == 4 && GManager.instance.storyPar[GManager.instance.partner, 10] == 1 && GManager.instance.hasi == 1)
            {
                // Once the flag is 1 and hasi is 1, kaiwa1-11 is sent for any partner and the flag
                // becomes 2. isWalk is cleared so the walking talk cannot start on this path.
                kaiwazyunbi();
                GManager.instance.isWalk = false;
                flowchart.SendFungusMessage("kaiwa1-11");
                GManager.instance.storyPar[GManager.instance.partner, 10] = 2;
                // Returning here skips the stage-5 and walking talks, the stage-10 item2 talk and
                // the party packing at the end of Start.
                return;
            }
            // This branch only runs in stage 5 at place 6 on the first visit, when hasi is 0,
            // affection is above 30, player is not 2 and the partner, 0 or 1, has a talk for it.
            if (GManager.instance.placeNo == 6 && GManager.instance.stage == 5 && GManager.instance.storyPar[GManager.instance.partner, 11] == 0)
            {
                if (GManager.instance.hasi == 0
                     && GManager.instance.LovePar[GManager.instance.player, GManager.instance.partner] > 30
                     && GManager.instance.player != 2 && GManager.instance.partner != 2)
                {
                    kaiwazyunbi();
                    if (GManager.instance.partner == 0)
                    {
                        flowchart.SendFungusMessage("kaiwa1-12");
                    }
                    else if (GManager.instance.partner == 1)
                    {
                        flowchart.SendFungusMessage("kaiwa2-12");
                    }
                    GManager.instance.storyPar[GManager.instance.partner, 11] = 1;
                }
            }
            else if (GManager.instance.isWalk && GManager.instance.plKaiwa == 0)
            {
                kaiwazyunbi();
                // At place 1, partner 0 or 1 gets an introduction on the first visit (story column
                // 0). Later visits choose by affection. Partner 2 falls through to the general
                // first-visit check.
                if (GManager.instance.placeNo == 1 && GManager.instance.partner != 2)
                {
                    if (GManager.instance.storyPar[GManager.instance.partner, 0] == 0)
                    {
                        if (GManager.instance.partner == 0)
                        {
                            flowchart.SendFungusMessage("kaiwa1");
                            // These friend flags are only raised from 0 to 1. A value that is
                            // already nonzero is left as it is.
                            if (GManager.instance.FriendFlg[3] == 0)
                            {
                                GManager.instance.FriendFlg[3] = 1;
                            }
                        }
                        else if (GManager.instance.partner == 1)
                        {
                            flowchart.SendFungusMessage("kaiwa2");
                            if (GManager.instance.FriendFlg[4] == 0)
                            {
                                GManager.instance.FriendFlg[4] = 1;
                            }
                        }
                        GManager.instance.storyPar[GManager.instance.partner, 0] = 1;
                    }
                    else
                    {
                        // partn is the other of partners 0 and 1: 1 when the partner is 0, and 0
                        // when the partner is 1.
                        int partn = 1;
                        if (GManager.instance.partner == 1)
                        {
                            partn = 0;
                        }
                        // Thresholds are checked from high to low: over 30 gives -4, over 20 gives
                        // -3, over 15 with the other partner also over 15 gives -2, over 15 alone
                        // gives -5, and anything else gives -1. For example, 18 with the other at
                        // 16 picks -2, and 18 with the other at 10 picks -5.
                        if (GManager.instance.LovePar[GManager.instance.player, GManager.instance.partner] > 30)
                        {
                            if (GManager.instance.partner == 0)
                            {
                                flowchart.SendFungusMessage("kaiwa1-4");
                            }
                            else if (GManager.instance.partner == 1)
                            {
                                flowchart.SendFungusMessage("kaiwa2-4");
                            }
                        }
                        else if (GManager.instance.LovePar[GManager.instance.player, GManager.instance.partner] > 20)
                        {
                            if (GManager.instance.partner == 0)
                            {
                                flowchart.SendFungusMessage("kaiwa1-3");
                            }
                            else if (GManager.instance.partner == 1)
                            {
                                flowchart.SendFungusMessage("kaiwa2-3");
                            }
                        }
                        else if (GManager.instance.LovePar[GManager.instance.player, GManager.instance.partner] > 15 &&
                                    GManager.instance.LovePar[GManager.instance.player, partn] > 15)
                        {
                            if (GManager.instance.partner == 0)
                            {
                                flowchart.SendFungusMessage("kaiwa1-2");
                            }
                            else if (GManager.instance.partner == 1)
                            {
                                flowchart.SendFungusMessage("kaiwa2-2");
                            }
                        }
                        else if (GManager.instance.LovePar[GManager.instance.player, GManager.instance.partner] > 15)
                        {
                            if (GManager.instance.partner == 0)
                            {
                                flowchart.SendFungusMessage("kaiwa1-5");
                            }
                            else if (GManager.instance.partner == 1)
                            {
                                flowchart.SendFungusMessage("kaiwa2-5");
                            }
                        }
                        else if (GManager.instance.partner == 0)
                        {
                            flowchart.SendFungusMessage("kaiwa1-1");
                        }
                        else if (GManager.instance.partner == 1)
                        {
                            flowchart.SendFungusMessage("kaiwa2-1");
                        }
                    }
                }
                else if (GManager.instance.storyPar[GManager.instance.partner, GManager.instance.placeNo] == 0)
                {
                    kaiwazyunbi();
                    if (GManager.instance.partner == 0)
                    {
                        flowchart.SendFungusMessage("kaiwa1");
                        if (GManager.instance.FriendFlg[3] == 0)
                        {
                            GManager.instance.FriendFlg[3] = 1;
                        }
                    }
                    else if (GManager.instance.partner == 1)
                    {
                        flowchart.SendFungusMessage("kaiwa2");
                        if (GManager.instance.FriendFlg[4] == 0)
                        {
                            GManager.instance.FriendFlg[4] = 1;
                        }
                    }
                    else
                    {
                        flowchart.SendFungusMessage("kaiwa3");
                        if (GManager.instance.FriendFlg[14] == 0)
                        {
                            GManager.instance.FriendFlg[14] = 1;
                        }
                    }
                    GManager.instance.storyPar[GManager.instance.partner, GManager.instance.placeNo] = 1;
                }
                else
                {
                    kaiwazyunbi();
                    if (GManager.instance.partner == 0)
                    {
                        flowchart.SendFungusMessage("kaiwa1-1");
                    }
                    else if (GManager.instance.partner == 1)
                    {
                        flowchart.SendFungusMessage("kaiwa2-1");
                    }
                    else
                    {
                        // For a partner other than 0 or 1, player 2 hears kaiwa3-1 and every other
                        // player hears kaiwa4.
                        if (GManager.instance.player == 2)
                        {
                            flowchart.SendFungusMessage("kaiwa3-1");
                        }
                        else
                        {
                            flowchart.SendFungusMessage("kaiwa4");
                        }
                    }
                }
                // plKaiwa 1 also enables the stage-10 item2 talk below, so it can follow a walking
                // talk within the same Start.
                GManager.instance.plKaiwa = 1;
            }
        }
        else
        {
            //商品
            dateTCom.text = GManager.instance.placeName[GManager.instance.Language, GManager.instance.placeNo];
            flowchart.SetIntegerVariable("Tint", GManager.instance.Tint);
        }
        // At places 2 and 4 in stage 10, item2 plays only when plKaiwa is 1. Raising plKaiwa to 2
        // keeps it from repeating.
        if (GManager.instance.placeNo == 2 || GManager.instance.placeNo == 4)
        {
            if (GManager.instance.stage == 10 && GManager.instance.plKaiwa == 1)
            {
                kaiwazyunbi();
                GManager.instance.plKaiwa = 2;
                flowchart.SendFungusMessage("item2");
            }
        }

        // Rows whose first column is nonzero are copied, in order, to the front of a new array
        // with the same dimensions. The leftover rows stay all zero. For example, first columns 5,
        // 0, 7 become 5, 7, 0.
        int x = GManager.instance.party.GetLength(0);
        int y = GManager.instance.party.GetLength(1);

        int[,] newArray = new int[x, y];

        int cut = 0;
        for (int i = 0; i < x; i++)
        {
            if (GManager.instance.party[i, 0] != 0)
            {
                for (int p = 0; p < y; p++)
                {
                    newArray[cut, p] = GManager.instance.party[i, p];
                }
                cut++;
            }
        }

        // The new array replaces GManager's reference, so code holding the old array will not see
        // the packed order.
        GManager.instance.party = newArray;
    }

    /// <summary>会話準備</summary>
    private void kaiwazyunbi()
    {
        // Called before each SendFungusMessage in Start. It stops movement, sets keyOk to 2, turns
        // on processVolume, hides the hint frame and marks gameState as "talk", so the talk starts
        // from a halted, hint-free screen.
        GManager.instance.isMoving = false;
        GManager.instance.keyOk = 2;
        processVolume.SetActive(true);
        // ヒントウィンドウ非表示
        hintWaku.SetActive(false);
        // ゲーム状況管理
        GManager.instance.gameState = "talk";
    }
}
