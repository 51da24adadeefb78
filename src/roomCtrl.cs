/*
 * Runs the home room scene. The object carrying this script is the on-screen cursor, and DOTween
 * moves it as arrow keys change GManager.instance.selectKekka. Submit and Cancel branch on the
 * string GManager.instance.gameState. Dialogue goes to a Fungus flowchart through its string and
 * integer variables and named messages, and seleTalk, zukan, system, chaSele, syuppatu, bonus and
 * talkEnd switch the state between menus. A departure passes through the states choice and
 * choice2, then the selectSys2 bonus window, whose Submit calls idou to seed the party and load
 * the Loading scene. Update ignores every key while gameState is "talk", anime is 1 or keyOk is
 * nonzero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Fungus;
using UnityEngine.SceneManagement;

/// <summary>
/// Sits on the cursor object. Start reads an Animator from the same object, and the code plays its
/// states "cur" and "empty".
/// </summary>
public class roomCtrl : MonoBehaviour
{
    // ルーム内の制御を行うスクリプト

    // ゲームマネージャー等
    public static roomCtrl instance;
    /// <summary>
    /// Fungus flowchart that receives every dialogue message sent from here. Its variables
    /// playerName, message, hyozyo and zukan are always written before the matching message is
    /// sent, so the triggered block reads the new values.
    /// </summary>
    public Flowchart flowchart;
    public Camera mainCamera;
    /// <summary>
    /// First holds the ResourceManager object, just long enough to send GetCanvas in Start. After
    /// that it holds the saveData object, which receives SaveStart on a save, on the return to the
    /// title and in talkEnd.
    /// </summary>
    GameObject saveData;
    public GameObject FxStar;
    /// <summary>
    /// One shared pop-up serves the language list, the title confirmation and the bonus offer.
    /// winTitle, winText and winText2 are rewritten each time it opens.
    /// </summary>
    [SerializeField] GameObject menuWin;
    [SerializeField] TextMeshProUGUI winText;
    [SerializeField] TextMeshProUGUI winText2;
    [SerializeField] TextMeshProUGUI winTitle;
    [SerializeField] TextMeshProUGUI menuText;
    [SerializeField] TextMeshProUGUI menuText2;
    /// <summary>
    /// dateTCom shows placeName for the current placeNo. hintTCom carries the text for whatever
    /// row, card or achievement the cursor is on, so every cursor move rewrites it.
    /// </summary>
    [SerializeField] TextMeshProUGUI dateTCom;
    [SerializeField] TextMeshProUGUI hintTCom;
    [SerializeField] TextMeshProUGUI cardTCom;
    [SerializeField] TextMeshProUGUI moneyTCom;
    /// <summary>
    /// cardImage is the character or partner card that bayon and kurun animate. cardUImage gets the
    /// "cardU" sprite while cards are being chosen and the "empty" sprite otherwise.
    /// </summary>
    [SerializeField] Image cardImage;
    [SerializeField] Image cardUImage;
    /// <summary>
    /// album is hidden while the card picker is shown. bokasi is switched on under panels and
    /// windows. hintWaku is the frame around the hint text; it is turned off under the gal list and
    /// the people dictionary.
    /// </summary>
    [SerializeField] GameObject album;
    [SerializeField] GameObject bokasi;
    [SerializeField] GameObject hintWaku;
    /// <summary>
    /// playerName is chosen in Start from player and Language. message is a scratch string that is
    /// rebuilt before each flowchart message that reads it.
    /// </summary>
    string playerName, message;

    Dictionary<string, Sprite> cardSprites = new Dictionary<string, Sprite>();
    /// <summary>
    /// The cursor's Animator. It is switched to "empty" when a talk starts from a menu and back to
    /// "cur" on returns to the menu or the card picker.
    /// </summary>
    Animator curAnim;

    /// <summary>
    /// anime is 1 while bayon or kurun runs, which makes Update return. hyozi is 0 for ordinary
    /// menus and 30, 31 or 32 while the gal list, people dictionary or achievement list is open.
    /// max serves two purposes: it is the gal list page (1 to 4), and in keypush's plain-menu
    /// branch it is the last row index. page and pageMax are the first and last entry of the open
    /// list.
    /// </summary>
    int anime, max, page, pageMax, hyozi;
    /// <summary>
    /// Reward text that syuppatu builds and bonus later prints in the window. It carries the text
    /// between those two calls.
    /// </summary>
    string bonusMes;

    void Start()
    {
        // ゲームマネージャー等を取得
        saveData = GameObject.Find("ResourceManager");
        // GetCanvas must reach ResourceManager before the next line reuses the same variable for
        // the saveData object, so these lines cannot be reordered.
        saveData.SendMessage("GetCanvas");
        // From here on, saveData is the target of every SaveStart call in this class.
        saveData = GameObject.Find("saveData");

        // 各セーブをリセット
        GManager.instance.save = 0;
        // selectKekka goes to 0 so the cursor starts on the first menu row, and the hint lookup at
        // the end of Start reads hint[Language, 0].
        GManager.instance.selectKekka = 0;

        //パートナー名取得
        if (GManager.instance.player == 0)
        {
            // Each of player 0, 1 and 2 has one name per Language 0 to 4. The order is Japanese,
            // English, traditional Chinese, simplified Chinese and Korean, as the language list in
            // Update shows. Any other player or Language value leaves playerName unassigned.
            switch (GManager.instance.Language)
            {
                case 0:
                    playerName = "たろう";
                    break;
                case 1:
                    playerName = "Tarou";
                    break;
                case 2:
                    playerName = "太郎";
                    break;
                case 3:
                    playerName = "太郎";
                    break;
                case 4:
                    playerName = "타로";
                    break;
            }
        }
        else if (GManager.instance.player == 1)
        {
            switch (GManager.instance.Language)
            {
                case 0:
                    playerName = "ぽけみ";
                    break;
                case 1:
                    playerName = "Pokemi";
                    break;
                case 2:
                    playerName = "波可美";
                    break;
                case 3:
                    playerName = "波可美";
                    break;
                case 4:
                    playerName = "포케미";
                    break;
            }
        }
        else if (GManager.instance.player == 2)
        {
            switch (GManager.instance.Language)
            {
                case 0:
                    playerName = "トモエ";
                    break;
                case 1:
                    playerName = "Tomoe";
                    break;
                case 2:
                    playerName = "巴";
                    break;
                case 3:
                    playerName = "巴";
                    break;
                case 4:
                    playerName = "토모에";
                    break;
            }
        }
        // The name is written in Start, before Update sends any message, so even the opening
        // "start" block can use it.
        flowchart.SetStringVariable("playerName", playerName);

        // Languages 0 and 1 fill menuText, and 2 to 4 fill menuText2. Only one of the two labels
        // receives text; the other keeps whatever the scene gave it.
        switch (GManager.instance.Language)
        {
            case 0:
                menuText.text = "・出発\n・図鑑\n・話す\n・システム\n";
                break;
            case 1:
                menuText.text = "Depart\nEncyclopedia\nTalk\nSystem\n";
                break;
            case 2:
                menuText2.text = "：出發\n：圖鑑\n：對話\n：系統\n";
                break;
            case 3:
                menuText2.text = "：出发\n：图鉴\n：对话\n：系统\n";
                break;
            case 4:
                menuText2.text = "：출발\n：도감\n：대화\n：시스템\n";
                break;
        }

        // 初期設定
        curAnim = GetComponent<Animator>();
        // 93 is the y of the first main-menu row. keypush steps it by 48.5 per row, and talkEnd
        // returns it here.
        GManager.instance.CurY = 93f;
        SoundManager.soundManager.PlayBgm(BGMType.tomoe);

        //データをセット
        dateTCom.text = GManager.instance.placeName[GManager.instance.Language, GManager.instance.placeNo];
        hintTCom.text = GManager.instance.hint[GManager.instance.Language, GManager.instance.selectKekka];
    }

    /// <summary>
    /// The block under this check runs on every frame in which the room accepts input, not just
    /// once. Its story check and its resets therefore repeat until a talk or an animation blocks
    /// the gate.
    /// </summary>
    void Update()
    {
        // ※開始処理
        if (GManager.instance.gameState != "talk" && anime != 1 && GManager.instance.keyOk == 0)
        {
            // 〇起動時
            if(GManager.instance.story == 0)
            {
                // gameState becomes "talk" before the message is sent, so the next frame returns
                // early instead of sending "start" again. story 1 marks the opening as played.
                GManager.instance.gameState = "talk";
                flowchart.SendFungusMessage("start");
                GManager.instance.story = 1;
            }
            // 〇それ以外
            else
            {
                // stage holds the result of the run that just ended. A nonzero value picks one
                // home greeting, and the reset below clears stage, so the greeting plays only once
                // per return.
                if (GManager.instance.stage != 0)
                {
                    GManager.instance.gameState = "talk";
                    flowchart.SetIntegerVariable("hyozyo", 0);
                    // Story steps are tested first. stage above 1 with story 1 plays home6 and
                    // moves story to 2. Achievement 21 with story 3 plays home7 and moves story to
                    // 4. Only when neither applies does the stage number pick home1 to home5.
                    if (GManager.instance.stage > 1 && GManager.instance.story == 1)
                    {
                        flowchart.SendFungusMessage("home6");
                        flowchart.SetIntegerVariable("hyozyo", 1);
                        GManager.instance.story = 2;
                    }else if(GManager.instance.AchieveFlg[21] != 0 && GManager.instance.story == 3)
                    {
                        flowchart.SendFungusMessage("home7");
                        GManager.instance.story = 4;
                    }
                    else if (GManager.instance.stage == 1)
                    {
                        // home1 to home4 match the exact stage, and every stage of 5 or more
                        // shares home5.
                        flowchart.SendFungusMessage("home1");
                    }
                    else if (GManager.instance.stage == 2)
                    {
                        flowchart.SendFungusMessage("home2");
                    }
                    else if (GManager.instance.stage == 3)
                    {
                        flowchart.SendFungusMessage("home3");
                    }
                    else if (GManager.instance.stage == 4)
                    {
                        flowchart.SendFungusMessage("home4");
                    }
                    else if (GManager.instance.stage >= 5)
                    {
                        // story goes from 2 to 3 only here, on a return from stage 5 or higher,
                        // and that is what later lets the home7 branch fire. Example: story 2 and
                        // stage 6 give story 3, hyozyo 1 and the home5 block.
                        if (GManager.instance.story == 2)
                        {
                            GManager.instance.story = 3;
                            flowchart.SetIntegerVariable("hyozyo", 1);
                        }
                        flowchart.SendFungusMessage("home5");
                    }
                }

                // ※各セーブをリセット
                GManager.instance.stage = 0;
                GManager.instance.money = 100;
                GManager.instance.placeNo = 0;
                GManager.instance.hasi = 0;
                // Clears every slot of every party row, using the array's own dimensions as
                // bounds.
                for(int i=0;i< GManager.instance.party.GetLength(0); i++)
                {
                    for(int j=0;j< GManager.instance.party.GetLength(1); j++)
                    {
                        GManager.instance.party[i, j] = 0;
                    }
                }
                // Every Item slot is cleared, slot 6 included; selectSys2 sets that slot to 3
                // afterwards.
                for(int j = 0; j < GManager.instance.Item.Length; j++)
                {
                    GManager.instance.Item[j] = 0;
                }
                // The room shows the money it holds once the run is reset.
                moneyTCom.text = GManager.instance.money.ToString();
            }
        }
        else
        {
            // Returning here also drops any Submit, Cancel or arrow key pressed in this frame;
            // none of them is queued for later.
            return;
        }

        // ※以下キー操作
        if (Input.GetButtonDown("Submit"))
        {
            // 簡易処理
            if (hyozi == 32 || GManager.instance.gameState != "selectZukan" || hyozi == 0)
            {
                // 決定処理
                if (GManager.instance.gameState == "")
                {
                    // On the main menu selectKekka is the row. Every row except System sets
                    // gameState to "talk" before sending its message, so Update stops taking keys
                    // until the flowchart's side hands control back.
                    SeManager.seManager.PlaySE(SEType.enter);

                    // 出発
                    if (GManager.instance.selectKekka == 0)
                    {
                        // storyGo makes the first departure play "go" once; every later departure
                        // goes straight to "go-2".
                        if(GManager.instance.storyGo == 0)
                        {
                            GManager.instance.gameState = "talk";
                            flowchart.SendFungusMessage("go");
                            GManager.instance.storyGo = 1;
                        }
                        else
                        {
                            GManager.instance.gameState = "talk";
                            flowchart.SendFungusMessage("go-2");
                        }
                    }
                    // アルバム
                    else if (GManager.instance.selectKekka == 1)
                    {
                        GManager.instance.gameState = "talk";
                        // albumT1 plays on the first visit. albumT2 plays once, when tomoe is
                        // still 0 and achievements 19 and 20 are both 1. It sets tomoe to 1, which
                        // widens the character and partner pickers in keypush and chaSele from two
                        // cards to three.
                        if(GManager.instance.storyZukan == 0)
                        {
                            flowchart.SendFungusMessage("albumT1");
                            GManager.instance.storyZukan = 1;
                        }else if(GManager.instance.tomoe == 0 && GManager.instance.AchieveFlg[19] == 1 && GManager.instance.AchieveFlg[20] == 1  )
                        {
                            flowchart.SendFungusMessage("albumT2");
                            GManager.instance.tomoe = 1;
                        }
                        else
                        {
                            // Every visit after the first that does not meet the albumT2 condition
                            // plays "album".
                            flowchart.SendFungusMessage("album");
                        }
                    }
                    // 話す
                    else if (GManager.instance.selectKekka == 2)
                    {
                        GManager.instance.gameState = "talk";
                        // This row only starts the "tamaTalk" block. The select3 state that the
                        // Submit branch further down answers is the one seleTalk sets.
                        flowchart.SendFungusMessage("tamaTalk");
                    }
                    // システム
                    else if (GManager.instance.selectKekka == 3)
                    {
                        // system() opens its panel without a talk, so gameState becomes selectSys
                        // straight away and the next Submit is read by the selectSys branch.
                        system();
                    }
                }
                // 出発選択
                else if (GManager.instance.gameState == "choice")
                {
                    // Confirms the character card. keyOk 1 blocks Update from the next frame, the
                    // chosen index becomes player, and kurun flips the card. gameState stays
                    // "choice" here, because kurun's sprite swap and its later switch to choice2
                    // both test for it.
                    SeManager.seManager.PlaySE(SEType.syan);
                    StartCoroutine(kurun());
                    GManager.instance.keyOk = 1;
                    GManager.instance.player = GManager.instance.selectKekka;
                    flowchart.SendFungusMessage("go-3");
                }
                // 出発選択
                else if (GManager.instance.gameState == "choice2")
                {
                    // パートナー選択
                    if (GManager.instance.AchieveFlg[21] == 0)
                    {
                        // Until achievement 21 is set, player and partner must agree on index 2:
                        // player 2 may only take partner 2, and players 0 and 1 may not take it. A
                        // refused pick plays boo and returns before keyOk or gameState change, so
                        // the picker stays open.
                        if (GManager.instance.player == 2 && GManager.instance.selectKekka != 2)
                        {
                            SeManager.seManager.PlaySE(SEType.boo);
                            return;
                        }
                        else if (GManager.instance.player != 2 && GManager.instance.selectKekka == 2)
                        {
                            SeManager.seManager.PlaySE(SEType.boo);
                            return;
                        }
                    }
                    // keyOk is set before kurun starts, so later frames ignore keys until
                    // talkmenuEnd, chaSele or syuppatu sets it back to 0.
                    GManager.instance.keyOk = 1;
                    SeManager.seManager.PlaySE(SEType.syan);
                    StartCoroutine(kurun());
                    // gameState becomes "talk" before kurun's callback runs 0.25 seconds later, so
                    // the flip swaps in the partner sprites Card1-2, Card2-2 or Card6-2.
                    GManager.instance.partner = GManager.instance.selectKekka;
                    GManager.instance.gameState = "talk";
                    flowchart.SendFungusMessage("go-4");
                }
                // ※タイトルへ戻る
                else if (GManager.instance.gameState == "backTitle")
                {
                    // SendMessage runs SaveStart synchronously, so the save finishes before
                    // LoadScene is called.
                    saveData.SendMessage("SaveStart");
                    SeManager.seManager.PlaySE(SEType.door);
                    GManager.instance.gameState = "";
                    GManager.instance.nextScene = "Title";
                    SceneManager.LoadScene(GManager.instance.nextScene);
                }
                // 話す
                else if (GManager.instance.gameState == "select3")
                {
                    // Talk submenu. The panel is destroyed and the cursor switched to "empty"
                    // before the message is built. Rows 0, 1 and 2 pick Elona, Amore or Tamaki.
                    // hyozyo is reset to 0 here, so each branch can only set its own value.
                    SeManager.seManager.PlaySE(SEType.enter);
                    GManager.instance.gameState = "talk";
                    Destroy(ResourceManager.instance.select[3]);
                    curAnim.Play("empty");
                    flowchart.SetIntegerVariable("hyozyo", 0);
                    // エローナ
                    if (GManager.instance.selectKekka == 0)
                    {
                        // ※話す
                        if (GManager.instance.LovePar[0, 0] == GManager.instance.LovePar[1, 0])
                        {
                            // Equal scores are split by size. Above 20 reads as liking both and
                            // keeps hyozyo at 0; 20 or less reads as liking neither and sets
                            // hyozyo to 1.
                            if (GManager.instance.LovePar[0, 0] > 20)
                            {
                                switch (GManager.instance.Language)
                                {
                                    case 0:
                                        message = "エローナはぽけみもたろうもどっちも好きみたいね。仲良きことは美しきかな。";
                                        break;
                                    case 1:
                                        message = "Elona seems to like both Pokemi and Tarou. It is really beautiful.";
                                        break;
                                    case 2:
                                        message = "艾蘿娜好像波可美和太郎都很喜歡呢。感情好真是件美好的事。";
                                        break;
                                    case 3:
                                        message = "艾萝娜好像波可美和太郎都喜欢呢。感情好真是件美好的事。";
                                        break;
                                    case 4:
                                        message = "엘로나는 포케미도 타로도 둘 다 좋아하는 것 같네. 사이좋은 건 아름답지.";
                                        break;
                                }
                            }
                            else
                            {
                                flowchart.SetIntegerVariable("hyozyo", 1);
                                switch (GManager.instance.Language)
                                {
                                    case 0:
                                        message = "エローナはぽけみもたろうもどっちも興味ないみたいね。ふーん。";
                                        break;
                                    case 1:
                                        message = "Elona seems interested in neither Pokemi nor Tarou. Hm.";
                                        break;
                                    case 2:
                                        message = "艾蘿娜好像對波可美和太郎都沒興趣。哦~。";
                                        break;
                                    case 3:
                                        message = "艾萝娜好像对波可美和太郎都没兴趣。哦~。";
                                        break;
                                    case 4:
                                        message = "엘로나는 포케미도 타로도 둘 다 관심 없는 것 같네. 흐응.";
                                        break;
                                }
                            }
                        }
                        else if (GManager.instance.LovePar[0, 0] > GManager.instance.LovePar[1, 0])
                        {
                            // Unequal scores pick the higher side. Row index 0 of LovePar is the
                            // Tarou side and 1 the Pokemi side, matching the names Start gives to
                            // player 0 and player 1.
                            switch (GManager.instance.Language)
                            {
                                case 0:
                                    message = "エローナはぽけみよりたろうの方が好きみたいね。若人よ、がんばりたまえ。";
                                    break;
                                case 1:
                                    message = "Elona seems to like Tarou more than Pokemi. Young one, try harder.";
                                    break;
                                case 2:
                                    message = "艾蘿娜比起波可美好像更喜歡太郎。年輕人啊，加油吧。";
                                    break;
                                case 3:
                                    message = "艾萝娜比起波可美好像更喜欢太郎。年轻人啊，加油吧。";
                                    break;
                                case 4:
                                    message = "엘로나는 포케미보다 타로를 더 좋아하는 것 같네. 젊은이여, 힘내게.";
                                    break;
                            }
                        }
                        else
                        {
                            switch (GManager.instance.Language)
                            {
                                case 0:
                                    message = "エローナはたろうよりぽけみの方が好きみたいね。若人よ、がんばりたまえ。";
                                    break;
                                case 1:
                                    message = "Elona seems to like Pokemi more than Tarou. Young one, try harder.";
                                    break;
                                case 2:
                                    message = "艾蘿娜比起太郎好像更喜歡波可美。年輕人啊，加油吧。";
                                    break;
                                case 3:
                                    message = "艾萝娜比起太郎好像更喜歡波可美。年轻人啊，加油吧。";
                                    break;
                                case 4:
                                    message = "엘로나는 타로보다 포케미를 더 좋아하는 것 같네. 젊은이여, 힘내게.";
                                    break;
                            }
                        }
                        // ※タロウ好感度30以上
                        if (GManager.instance.LovePar[0, 0] > 30)
                        {
                            // These two checks run after the comparison and overwrite message.
                            // When both scores pass 30, the second one wins. Example: LovePar[0,0]
                            // 35 and LovePar[1,0] 10 first pick the Tarou-over-Pokemi line, then
                            // this check replaces it with the strong Tarou line.
                            switch (GManager.instance.Language)
                            {
                                case 0:
                                    message = "エローナはたろうのことが大好きみたいね。\n邪魔しないほうがいいんじゃない？";
                                    break;
                                case 1:
                                    message = "Elona seems to really love Tarou.\nMaybe you should not get in the way?";
                                    break;
                                case 2:
                                    message = "艾蘿娜好像非常喜歡太郎。\n不要去打擾比較好吧？";
                                    break;
                                case 3:
                                    message = "艾萝娜好像非常喜欢太郎。\n不要去打扰比较好吧？";
                                    break;
                                case 4:
                                    message = "엘로나는 타로를 정말 좋아하는 것 같네.\n방해하지 않는 게 좋지 않을까?";
                                    break;
                            }
                        }
                        // ※ポケミ好感度30以上
                        if (GManager.instance.LovePar[1, 0] > 30)
                        {
                            switch (GManager.instance.Language)
                            {
                                case 0:
                                    message = "エローナはぽけみのことが大好きみたいね。\n邪魔しないほうがいいんじゃない？";
                                    break;
                                case 1:
                                    message = "Elona seems to really love Pokemi.\nMaybe you should not get in the way?";
                                    break;
                                case 2:
                                    message = "艾蘿娜好像非常喜歡波可美。\n不要去打擾比較好吧？";
                                    break;
                                case 3:
                                    message = "艾萝娜好像非常喜欢波可美。\n不要去打扰比较好吧？";
                                    break;
                                case 4:
                                    message = "엘로나는 포케미를 정말 좋아하는 것 같네.\n방해하지 않는 게 좋지 않을까?";
                                    break;
                            }
                        }
                        // The finished message is stored before talk1-1 is sent, so that block
                        // reads the final text.
                        flowchart.SetStringVariable("message", message);
                        flowchart.SendFungusMessage("talk1-1");
                    }
                    // アモーレ
                    else if (GManager.instance.selectKekka == 1)
                    {
                        // Amore starts at hyozyo 1. It goes to 2 for a tie above 20 or for any
                        // score above 30, and the message follows the same overwrite order as
                        // Elona's.
                        flowchart.SetIntegerVariable("hyozyo", 1);
                        // ※話す
                        if (GManager.instance.LovePar[0, 1] == GManager.instance.LovePar[1, 1])
                        {
                            if (GManager.instance.LovePar[0, 1] > 20)
                            {
                                flowchart.SetIntegerVariable("hyozyo", 2);
                                switch (GManager.instance.Language)
                                {
                                    case 0:
                                        message = "アモーレはぽけみもたろうもどっちも好きみたいね。そういう中途半端な態度は良くないと思う。";
                                        break;
                                    case 1:
                                        message = "Amore seems to like both Pokemi and Tarou. I think that kind of half-hearted attitude is not good.";
                                        break;
                                    case 2:
                                        message = "阿莫蕾好像波可美和太郎都喜歡呢。我覺得這種半吊子的態度不太好。";
                                        break;
                                    case 3:
                                        message = "阿莫蕾好像波可美和太郎都喜欢呢。我觉得这种半吊子的态度不太好。";
                                        break;
                                    case 4:
                                        message = "아모레는 포케미도 타로도 둘 다 좋아하는 것 같네. 그런 어중간한 태도는 좋지 않다고 생각해.";
                                        break;
                                }
                            }
                            else
                            {
                                switch (GManager.instance.Language)
                                {
                                    case 0:
                                        message = "アモーレはぽけみもたろうもどっちも興味ないみたいね。ふーん。";
                                        break;
                                    case 1:
                                        message = "Amore seems interested in neither Pokemi nor Tarou. Hm.";
                                        break;
                                    case 2:
                                        message = "阿莫蕾好像對波可美和太郎都沒興趣。哦~。";
                                        break;
                                    case 3:
                                        message = "阿莫蕾好像对波可美和太郎都没兴趣。哦~。";
                                        break;
                                    case 4:
                                        message = "아모레는 포케미도 타로도 둘 다 관심 없는 것 같네. 흐응.";
                                        break;
                                }
                            }
                        }
                        else if (GManager.instance.LovePar[0, 1] > GManager.instance.LovePar[1, 1])
                        {
                            switch (GManager.instance.Language)
                            {
                                case 0:
                                    message = "アモーレはぽけみよりたろうの方が好きみたいね。へー、そうなんだー。";
                                    break;
                                case 1:
                                    message = "Amore seems to like Tarou more than Pokemi. Oh, is that so.";
                                    break;
                                case 2:
                                    message = "阿莫蕾比起波可美好像更喜歡太郎。哦~，原來如此。";
                                    break;
                                case 3:
                                    message = "阿莫蕾比起波可美好像更喜欢太郎。哦~，原来如此。";
                                    break;
                                case 4:
                                    message = "아모레는 포케미보다 타로를 더 좋아하는 것 같네. 헤에, 그렇구나.";
                                    break;
                            }
                        }
                        else
                        {
                            switch (GManager.instance.Language)
                            {
                                case 0:
                                    message = "アモーレはたろうよりぽけみの方が好きみたいね。へー、そうなんだー。";
                                    break;
                                case 1:
                                    message = "Amore seems to like Pokemi more than Tarou. Oh, is that so.";
                                    break;
                                case 2:
                                    message = "阿莫蕾比起太郎好像更喜歡波可美。哦~，原來如此。";
                                    break;
                                case 3:
                                    message = "阿莫蕾比起太郎好像更喜欢波可美。哦~，原来如此。";
                                    break;
                                case 4:
                                    message = "아모레는 타로보다 포케미를 더 좋아하는 것 같네. 헤에, 그렇구나.";
                                    break;
                            }
                        }
                        // ※タロウ好感度30以上
                        if (GManager.instance.LovePar[0, 1] > 30)
                        {
                            flowchart.SetIntegerVariable("hyozyo", 2);
                            switch (GManager.instance.Language)
                            {
                                case 0:
                                    message = "アモーレはたろうのことが大好きみたいね。\n泣かせたら怒るからね。";
                                    break;
                                case 1:
                                    message = "Amore seems to really love Tarou.\nIf you make her cry, I will be angry.";
                                    break;
                                case 2:
                                    message = "阿莫蕾好像非常喜歡太郎。\n要是弄哭她，我可是會生氣的。";
                                    break;
                                case 3:
                                    message = "阿莫蕾好像非常喜欢太郎。\n要是弄哭她，我可是会生气的。";
                                    break;
                                case 4:
                                    message = "아모레는 타로를 정말 좋아하는 것 같네.\n울리면 화낼 거야.";
                                    break;
                            }
                        }
                        // ※ポケミ好感度30以上
                        if (GManager.instance.LovePar[1, 1] > 30)
                        {
                            flowchart.SetIntegerVariable("hyozyo", 2);
                            switch (GManager.instance.Language)
                            {
                                case 0:
                                    message = "アモーレはぽけみのことが大好きみたいね。\n泣かせたら怒るからね。";
                                    break;
                                case 1:
                                    message = "Amore seems to really love Pokemi.\nIf you make her cry, I will be angry.";
                                    break;
                                case 2:
                                    message = "阿莫蕾好像非常喜歡波可美。\n要是弄哭她，我可是會生氣的。";
                                    break;
                                case 3:
                                    message = "阿莫蕾好像非常喜欢波可美。\n要是弄哭她，我可是会生气的。";
                                    break;
                                case 4:
                                    message = "아모레는 포케미를 정말 좋아하는 것 같네.\n울리면 화낼 거야.";
                                    break;
                            }
                        }
                        flowchart.SetStringVariable("message", message);
                        // Same handoff as Elona's, with the final text read by talk2-1.
                        flowchart.SendFungusMessage("talk2-1");
                    }
                    // タマキ
                    else if (GManager.instance.selectKekka == 2)
                    {
                        // ※達成率を取得
                        int ZuCom = 0;
                        // Each registered entry from 1 to 50 adds 2, so ZuCom is a percentage.
                        // For example, 35 entries give 70, which takes the "ZuCom >= 70" line.
                        // Only all 50 entries reach 100.
                        for (int i = 1; i < 51; i++)
                        {
                            if (GManager.instance.zukan[i] == 1)
                            {
                                ZuCom += 2;
                            }
                        }
                        // zukan is cleared on every Tamaki talk. It is set to 1 only on the talk
                        // that first reaches 100% and grants achievement 22.
                        flowchart.SetIntegerVariable("zukan", 0);
                        switch (GManager.instance.Language)
                        {
                            case 0:
                                // The message opens with the percentage and a line break, and one
                                // tier sentence is appended below it.
                                message = "今の図鑑は達成率は" + ZuCom + "％ね。\n";
                                break;
                            case 1:
                                message = "The current Encyclopedia completion rate is " + ZuCom + "%.\n";
                                break;
                            case 2:
                                message = "目前圖鑑達成率是" + ZuCom + "％喔。\n";
                                break;
                            case 3:
                                message = "目前图鉴达成率是" + ZuCom + "％哦。\n";
                                break;
                            case 4:
                                message = "현재 도감 달성률은 " + ZuCom + "%야.\n";
                                break;
                        }
                        // Tiers are tested from the top, so exactly one sentence is appended.
                        // Because ZuCom is always even, the bands are 100, 70 to 98, 50 to 68, and
                        // below 50 with hyozyo 0.
                        if (ZuCom == 100)
                        {
                            flowchart.SetIntegerVariable("hyozyo", 2);
                            switch (GManager.instance.Language)
                            {
                                case 0:
                                    message = message + "素晴らしい！君は優秀な研究員だね。";
                                    break;
                                case 1:
                                    message = message + "Wonderful! You are an excellent researcher.";
                                    break;
                                case 2:
                                    message = message + "太棒了！你是優秀的研究員呢。";
                                    break;
                                case 3:
                                    message = message + "太棒了！你是优秀的研究员呢。";
                                    break;
                                case 4:
                                    message = message + "훌륭해! 너는 우수한 연구원이구나.";
                                    break;
                            }

                            // AchieveFlg[22] guards the award, so the flag change and zukan 1
                            // happen once; later full-completion talks send zukan 0.
                            if (GManager.instance.AchieveFlg[22] == 0)
                            {
                                GManager.instance.AchieveFlg[22] = 1;
                                flowchart.SetIntegerVariable("zukan", 1);
                            }
                        }
                        else if (ZuCom >= 70)
                        {
                            flowchart.SetIntegerVariable("hyozyo", 1);
                            switch (GManager.instance.Language)
                            {
                                case 0:
                                    message = message + "おー、すごい埋まってる。頑張ってるじゃん。";
                                    break;
                                case 1:
                                    message = message + "Oh, you have filled in a lot. Nice work.";
                                    break;
                                case 2:
                                    message = message + "哦~，集了不少。很努力嘛。";
                                    break;
                                case 3:
                                    message = message + "哦~，集了不少。很努力嘛。";
                                    break;
                                case 4:
                                    message = message + "오, 꽤 많이 채웠네. 열심히 하고 있잖아.";
                                    break;
                            }
                        }
                        else if (ZuCom >= 50)
                        {
                            flowchart.SetIntegerVariable("hyozyo", 1);
                            switch (GManager.instance.Language)
                            {
                                case 0:
                                    message = message + "半分くらい埋まってきたね。やるじゃん。";
                                    break;
                                case 1:
                                    message = message + "You have filled about half. Not bad.";
                                    break;
                                case 2:
                                    message = message + "大概蒐集一半了呢。挺能厲害的嘛。";
                                    break;
                                case 3:
                                    message = message + "大概蒐集一半了呢。挺能厉害的嘛。";
                                    break;
                                case 4:
                                    message = message + "절반 정도 채웠네. 제법이잖아.";
                                    break;
                            }
                        }
                        else
                        {
                            flowchart.SetIntegerVariable("hyozyo", 0);
                            switch (GManager.instance.Language)
                            {
                                case 0:
                                    message = message + "君たちの冒険は始まったばかり、頑張りたまえ。";
                                    break;
                                case 1:
                                    message = message + "Your adventure has only just begun. Do your best.";
                                    break;
                                case 2:
                                    message = message + "你們的冒險才剛開始，加油吧。";
                                    break;
                                case 3:
                                    message = message + "你们的冒险才刚开始，加油吧。";
                                    break;
                                case 4:
                                    message = message + "너희의 모험은 이제 막 시작됐어. 힘내게.";
                                    break;
                            }
                        }
                        flowchart.SetStringVariable("message", message);
                        // talk3-1 receives the percentage line followed by the tier sentence.
                        flowchart.SendFungusMessage("talk3-1");
                    }
                }
                // 図鑑選択
                else if (GManager.instance.gameState == "selectZukan")
                {
                    // hyozi 0 means the four-row menu is showing; Submit destroys it and opens the
                    // chosen list. hyozi 32 means the achievement list is open; Submit then plays
                    // the selected achievement's scene instead.
                    if (hyozi == 0)
                    {
                        SeManager.seManager.PlaySE(SEType.enter);
                        Destroy(ResourceManager.instance.select[3]);
                    }
                    else if (hyozi == 32)
                    {
                        // The row index is the achievement number. Example: row 5 sends "album5"
                        // when AchieveFlg[5] is nonzero, and a locked row plays boo.
                        if (GManager.instance.AchieveFlg[GManager.instance.selectKekka] != 0)
                        {
                            SeManager.seManager.PlaySE(SEType.enter);
                            flowchart.SendFungusMessage("album" + GManager.instance.selectKekka);
                        }
                        else
                        {
                            SeManager.seManager.PlaySE(SEType.boo);
                        }

                        // Returning leaves both the panel and gameState as they are; only Cancel
                        // closes the list.
                        return;
                    }
                    // ギャル図鑑
                    if (GManager.instance.selectKekka == 0 && hyozi == 0)
                    {
                        // Each list opener sets hyozi, and from the next frame that value sends
                        // arrow keys to the matching list branch of keypush.
                        zukanHyo();
                    }
                    // 人物辞典
                    else if (GManager.instance.selectKekka == 1 && hyozi == 0)
                    {
                        zukanHyo2();
                    }
                    // 実績
                    else if (GManager.instance.selectKekka == 2)
                    {
                        // Row 2 needs no hyozi test, because Submit with hyozi 32 has already
                        // returned above.
                        zukanHyo3();
                    }
                    // トモエと雑談
                    else if (GManager.instance.selectKekka == 3)
                    {
                        // Row 3 starts a talk straight from the menu, whose panel was destroyed
                        // above.
                        GManager.instance.gameState = "talk";
                        curAnim.Play("empty");
                        flowchart.SendFungusMessage("tomoTalk");
                    }
                }
                // システム選択
                else if (GManager.instance.gameState == "selectSys")
                {
                    // The system panel is destroyed whichever row is chosen, so each branch builds
                    // whatever it shows next.
                    SeManager.seManager.PlaySE(SEType.enter);
                    Destroy(ResourceManager.instance.select[3]);
                    // セーブ
                    if (GManager.instance.selectKekka == 0)
                    {
                        // The save runs first; the "save" block then plays with the cursor
                        // switched to "empty".
                        saveData.SendMessage("SaveStart");
                        GManager.instance.gameState = "talk";
                        curAnim.Play("empty");
                        flowchart.SendFungusMessage("save");
                    }
                    // 言語
                    else if (GManager.instance.selectKekka == 1)
                    {
                        // ※キー操作を切り替え
                        SeManager.seManager.PlaySE(SEType.enter);
                        // Opens the language list in menuWin. Rows 0 to 4 become Language values
                        // in the order listed. The cursor starts at (-90, 28), the first of the
                        // selectLan rows that keypush spaces 29 apart.
                        menuWin.SetActive(true);
                        winTitle.text = "SETTING";
                        winText.text = "Please select a language.\n\n";
                        winText.text += "【日本語】\n【English】\n【繁體中文】\n【简体中文】\n【한국어】";
                        // selectKekka 0 and y 28 put the cursor on the first language, whatever
                        // the current Language is.
                        GManager.instance.selectKekka = 0;
                        GManager.instance.gameState = "selectLan";
                        transform.DOLocalMove(new Vector3(-90, 28, 0), 0.3f);
                        GManager.instance.CurY = 28;
                    }
                    // タイトルへ
                    else if (GManager.instance.selectKekka == 2)
                    {
                        // ※キー操作を切り替え
                        menuWin.SetActive(true);
                        // Switches to backTitle, where Submit saves and loads Title. Cancel from
                        // backTitle goes through the last else branch of the Cancel handling,
                        // which closes menuWin and calls talkEnd.
                        bokasi.SetActive(true);
                        winTitle.text = "Confirm";
                        if (GManager.instance.Language == 0)
                        {
                            winText.text = "タイトルに戻ります。\n（データは自動でセーブされます。）\n\n";
                        }
                        if (GManager.instance.Language == 1)
                        {
                            winText.text = "Return to title.\n(Data will be saved automatically.)\n\n";
                        }
                        if (GManager.instance.Language == 2)
                        {
                            winText.text = "返回標題。\n（資料會自動儲存。）\n\n";
                        }
                        if (GManager.instance.Language == 3)
                        {
                            winText.text = "返回标题。\n（数据会自动保存。）\n\n";
                        }
                        if (GManager.instance.Language == 4)
                        {
                            winText.text = "타이틀로 돌아갑니다.\n（데이터는 자동 저장됩니다.）\n\n";
                        }
                        // The cursor sits on the single [OK] line. Arrow keys cannot move it,
                        // because the keyboard branch skips backTitle.
                        transform.DOLocalMove(new Vector3(-65, -87, 0), 0.3f);
                        winText2.text = "【OK】";
                        GManager.instance.gameState = "backTitle";
                    }
                }
                // 言語選択
                else if (GManager.instance.gameState == "selectLan")
                {
                    // ※言語選択を変更
                    SeManager.seManager.PlaySE(SEType.door);
                    // selectKekka gives both the new Language and the scene-name suffix. Example:
                    // 0 loads "Room" and 2 loads "RoomL2". Reloading the room runs Start again,
                    // which reapplies the language to the menu and hint texts.
                    GManager.instance.Language = GManager.instance.selectKekka;
                    if (GManager.instance.selectKekka == 0)
                    {
                        GManager.instance.Lan = "";
                    }
                    else if (GManager.instance.selectKekka == 1)
                    {
                        GManager.instance.Lan = "L1";
                    }
                    else if (GManager.instance.selectKekka == 2)
                    {
                        GManager.instance.Lan = "L2";
                    }
                    else if (GManager.instance.selectKekka == 3)
                    {
                        GManager.instance.Lan = "L3";
                    }
                    else if (GManager.instance.selectKekka == 4)
                    {
                        GManager.instance.Lan = "L4";
                    }
                    // gameState is cleared before loading, so the reloaded room starts idle
                    // instead of inside the language list.
                    GManager.instance.gameState = "";
                    GManager.instance.nextScene = "Room" + GManager.instance.Lan;
                    SceneManager.LoadScene(GManager.instance.nextScene);
                }
                // ボーナス選択
                else if (GManager.instance.gameState == "selectSys2")
                {
                    // Row 0 takes everything and row 1 only the money. Row 2 matches neither
                    // branch and takes nothing. All three still receive Item[6] and leave through
                    // idou.
                    SeManager.seManager.PlaySE(SEType.enter);
                    // The departure sets item 6 to 3 outright once the bonus window closes, as the
                    // room's run reset clears the items while the window is open.
                    GManager.instance.Item[6] = 3;
                    // Uses the same count over entries 1 to 50 as syuppatu, so the granted rewards
                    // match the text the bonus window listed.
                    int ZuCom = 0;
                    for (int i = 1; i <= 50; i++)
                    {
                        if (GManager.instance.zukan[i] == 1)
                        {
                            ZuCom += 2;
                        }
                    }
                    if (GManager.instance.selectKekka == 0)
                    {
                        // ※獲得
                        if (ZuCom >= 20)
                        {
                            // Example: ZuCom 100 on row 0 adds 5 to items 0 to 7, 1000 money, 3 to
                            // party[0,1] and 1 to party[0,11]. The idle reset already set money to
                            // 100 in this frame, so the run starts with 1100, and Item[6] ends at
                            // 3 + 5 = 8.
                            if (ZuCom == 100)
                            {
                                for(int j = 0; j <= 7; j++)
                                {
                                    GManager.instance.Item[j] += 5;
                                }
                            }
                            else
                            {
                                for (int j = 0; j <= 7; j++)
                                {
                                    GManager.instance.Item[j] += 1;
                                }
                            }
                        }
                        // ※お金
                        if (ZuCom >= 40)
                        {
                            // Money bands: 40 to 58 gives 400, 60 to 98 gives 600, 100 gives 1000,
                            // and below 40 gives nothing.
                            if (ZuCom >= 100)
                            {
                                GManager.instance.money += 1000;
                            }else if (ZuCom >= 60)
                            {
                                GManager.instance.money += 600;
                            }
                            else
                            {
                                GManager.instance.money += 400;
                            }
                        }
                        // ※ラインアップ
                        if (ZuCom >= 60)
                        {
                            // Adds to the slot that idou raises by one more. Landing on exactly 4
                            // there triggers idou's stat boost.
                            GManager.instance.party[0, 1] += 3;
                        }
                        // ※メダル
                        if (ZuCom >= 80)
                        {
                            GManager.instance.party[0, 11] += 1;
                        }
                    }
                    else if (GManager.instance.selectKekka == 1)
                    {
                        // ※お金
                        if (ZuCom >= 40)
                        {
                            // Row 1 uses the same money bands and skips every other reward.
                            if (ZuCom >= 100)
                            {
                                GManager.instance.money += 1000;
                            }
                            else if (ZuCom >= 60)
                            {
                                GManager.instance.money += 600;
                            }
                            else
                            {
                                GManager.instance.money += 400;
                            }
                        }
                    }
                    // ※初期化
                    idou();
                }
            }
            else
            {
                // Reached when Submit is pressed with selectZukan open and hyozi 30 or 31. The gal
                // list and people dictionary answer only arrows and Cancel, while the achievement
                // list (32) and the plain menu (0) pass the check above.
                return;
            }
        }
        // ※キャンセル処理
        else if (Input.GetButtonDown("Cancel"))
        {
            // ※システムだけ戻れない
            if (!GManager.instance.gameState.Contains("selectSys"))
            {
                // On the main menu (empty state) Cancel plays nothing and falls through to the
                // arrow handling below.
                if (GManager.instance.gameState != "")
                {
                    SeManager.seManager.PlaySE(SEType.can);

                    // Backs out of the character or partner picker to the main menu. selectKekka
                    // goes to 0 before the hint is read, so the hint matches the first row, and
                    // the cursor animation returns to "cur".
                    if (GManager.instance.gameState.Contains("choice"))
                    {
                        GManager.instance.gameState = "";
                        GManager.instance.selectKekka = 0;
                        album.SetActive(true);
                        bokasi.SetActive(false);
                        // Both card images get the "empty" sprite and the counter text is cleared,
                        // as syuppatu also does when leaving the picker.
                        cardUImage.sprite = ResourceManager.instance.cardSprites["empty"];
                        cardImage.sprite = ResourceManager.instance.cardSprites["empty"];
                        hintTCom.text = GManager.instance.hint[GManager.instance.Language, GManager.instance.selectKekka];
                        cardTCom.text = "";
                        curAnim.Play("cur");
                    }
                    else if (GManager.instance.gameState.Contains("select") || GManager.instance.gameState == "backTitle")
                    {
                        // With a list open (hyozi 30 to 32), Cancel closes it and reopens the
                        // four-row selectZukan menu through zukan(), so the player steps back one
                        // level instead of leaving to the room.
                        if(hyozi >= 30)
                        {
                            hyozi = 0;
                            // system[3] holds the open list; it is destroyed before zukan()
                            // creates a fresh select[3].
                            Destroy(ResourceManager.instance.system[3]);
                            bokasi.SetActive(false);
                            hintWaku.SetActive(false);
                            zukan();
                        }
                        else
                        {
                            // Otherwise the open submenu is destroyed. select3 and selectZukan
                            // hand back to the flowchart through "talkEnd" and "albumEnd".
                            // selectLan and backTitle return straight to the main menu through
                            // talkEnd.
                            Destroy(ResourceManager.instance.select[3]);
                            if (GManager.instance.gameState == "select3") { flowchart.SendFungusMessage("talkEnd"); }
                            else if (GManager.instance.gameState == "selectZukan") { flowchart.SendFungusMessage("albumEnd"); }
                            else
                            {
                                menuWin.SetActive(false);
                                album.SetActive(true);
                                bokasi.SetActive(false);
                                hintWaku.SetActive(true);
                                talkEnd();
                            }
                        }
                    }
                }
            }
            else
            {
                // selectSys and selectSys2 cannot be backed out of. Returning here also skips the
                // arrow handling for this frame.
                return;
            }
        }

        // ※キーボード操作
        if (hyozi == 30)
        {
            // keypush takes keypad-style codes: 4 left, 6 right, 8 up, 2 down. The gal list reads
            // all four, because left and right turn pages.
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                keypush(4);
            }
            else if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                keypush(6);
            }
            else if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                keypush(8);
            }
            else if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                keypush(2);
            }
        }
        else if (hyozi == 31 || hyozi == 32)
        {
            // The people dictionary and achievement list are navigated as one list each, so only
            // up and down are read.
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                keypush(8);
            }
            else if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                keypush(2);
            }
        }
        else
        {
            // The choice states move the card left and right. Every other menu moves up and down,
            // except backTitle, whose single [OK] has nowhere to go.
            if (GManager.instance.gameState.Contains("choice"))
            {
                if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    keypush(4);
                }
                else if (Input.GetKeyDown(KeyCode.RightArrow))
                {
                    keypush(6);
                }
            }
            else if (GManager.instance.gameState != "backTitle")
            {
                if (Input.GetKeyDown(KeyCode.DownArrow))
                {
                    keypush(2);
                }
                else if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    keypush(8);
                }
            }
        }
    }

    // キーボード操作
    void keypush(int key)
    {
        // Moves selectKekka by one row or card for the given key, wraps it at the ends of the
        // current list, moves the cursor or card to match, and rewrites the hint or list text.
        // gameState decides first (choice states), then hyozi. Update only ever passes 2, 4, 6 or
        // 8; a key of 0 switches gameState to "talk" before anything else.
        if (key == 0) { GManager.instance.gameState = "talk"; }


        // ※出発キャラ選択
        if (GManager.instance.gameState.Contains("choice"))
        {
            // The wrap depends on tomoe. With tomoe 0 only cards 0 and 1 exist, so -1 becomes 1
            // and 2 becomes 0. Otherwise cards 0 to 2 exist, so -1 becomes 2 and 3 becomes 0.
            if (key == 4) { GManager.instance.selectKekka--; }
            else if (key == 6) { GManager.instance.selectKekka++; }
            // Only a real move (key above 0) plays the cursor sound and refreshes the card.
            if (key > 0)
            {
                SeManager.seManager.PlaySE(SEType.cur);
                if (GManager.instance.tomoe == 0)
                {
                    if (GManager.instance.selectKekka == -1) { GManager.instance.selectKekka = 1; }
                    else if (GManager.instance.selectKekka == 2) { GManager.instance.selectKekka = 0; }
                }
                else
                {
                    if (GManager.instance.selectKekka == -1) { GManager.instance.selectKekka = 2; }
                    else if (GManager.instance.selectKekka == 3) { GManager.instance.selectKekka = 0; }
                }
                // choice shows the character cards Card3, Card4 and Card5 with chaSetu rows 0 to
                // 2. choice2 shows the partner cards Card1, Card2 and Card6 with chaSetu rows 3 to
                // 5.
                if (GManager.instance.gameState == "choice")
                {
                    hintTCom.text = GManager.instance.chaSetu[GManager.instance.Language, GManager.instance.selectKekka];
                    if (GManager.instance.selectKekka == 0)
                    {
                        cardImage.sprite = ResourceManager.instance.cardSprites["Card3"];
                    }
                    else if (GManager.instance.selectKekka == 1)
                    {
                        cardImage.sprite = ResourceManager.instance.cardSprites["Card4"];
                    }
                    else if (GManager.instance.selectKekka == 2)
                    {
                        cardImage.sprite = ResourceManager.instance.cardSprites["Card5"];
                    }
                    if (GManager.instance.tomoe == 0)
                    {
                        // The counter is 1-based: selectKekka 1 with tomoe 0 reads "2/2".
                        cardTCom.text = "Character select - " + (GManager.instance.selectKekka + 1) + "/2 -";
                    }
                    else
                    {
                        cardTCom.text = "Character select - " + (GManager.instance.selectKekka + 1) + "/3 -";
                    }
                }
                else
                {
                    if (GManager.instance.selectKekka == 2)
                    {
                        // Partner 2 shows only its description. Partners 0 and 1 also get
                        // LovePar[player, partner] as an affinity figure; the five language cases
                        // differ only in the label.
                        hintTCom.text = GManager.instance.chaSetu[GManager.instance.Language, GManager.instance.selectKekka + 3];
                    }
                    else
                    {
                        switch (GManager.instance.Language)
                        {
                            case 0:
                                hintTCom.text = GManager.instance.chaSetu[GManager.instance.Language, GManager.instance.selectKekka + 3] + " <sprite=13>好感度:" + GManager.instance.LovePar[GManager.instance.player, GManager.instance.selectKekka];
                                break;
                            case 1:
                                hintTCom.text = GManager.instance.chaSetu[GManager.instance.Language, GManager.instance.selectKekka + 3] + " <sprite=13>Affinity:" + GManager.instance.LovePar[GManager.instance.player, GManager.instance.selectKekka];
                                break;
                            case 2:
                                hintTCom.text = GManager.instance.chaSetu[GManager.instance.Language, GManager.instance.selectKekka + 3] + " <sprite=13>好感度:" + GManager.instance.LovePar[GManager.instance.player, GManager.instance.selectKekka];
                                break;
                            case 3:
                                hintTCom.text = GManager.instance.chaSetu[GManager.instance.Language, GManager.instance.selectKekka + 3] + " <sprite=13>好感度:" + GManager.instance.LovePar[GManager.instance.player, GManager.instance.selectKekka];
                                break;
                            case 4:
                                hintTCom.text = GManager.instance.chaSetu[GManager.instance.Language, GManager.instance.selectKekka + 3] + " <sprite=13>호감도:" + GManager.instance.LovePar[GManager.instance.player, GManager.instance.selectKekka];
                                break;
                        }
                    }
                    if (GManager.instance.selectKekka == 0)
                    {
                        cardImage.sprite = ResourceManager.instance.cardSprites["Card1"];
                    }
                    else if (GManager.instance.selectKekka == 1)
                    {
                        cardImage.sprite = ResourceManager.instance.cardSprites["Card2"];
                    }
                    else if (GManager.instance.selectKekka == 2)
                    {
                        cardImage.sprite = ResourceManager.instance.cardSprites["Card6"];
                    }
                    if (GManager.instance.tomoe == 0)
                    {
                        cardTCom.text = "Partner select - " + (GManager.instance.selectKekka + 1) + "/2 -";
                    }
                    else
                    {
                        cardTCom.text = "Partner select - " + (GManager.instance.selectKekka + 1) + "/3 -";
                    }
                }
                // bayon pops the new card and holds anime at 1 for 0.3 seconds, and Update ignores
                // keys during that time.
                StartCoroutine(bayon());
            }
        }
        else
        {
            // ※図鑑左右
            if (hyozi == 30)
            {
                // Up and down move one row, 33 units, inside the current page of 13 entries (11 on
                // page 4). Left and right change the page.
                if (key == 2 || key == 8)
                {
                    SeManager.seManager.PlaySE(SEType.cur);

                    if (key == 2)
                    {
                        GManager.instance.selectKekka += 1;
                        // Rows are 33 units apart, and 215 is the y of the top row.
                        GManager.instance.CurY -= 33f;
                    }
                    else if (key == 8)
                    {
                        GManager.instance.selectKekka -= 1;
                        GManager.instance.CurY += 33f;
                    }

                    // page - 1 and pageMax + 1 are the positions just outside the page. Going up
                    // from the first row lands on the last: y is 215 - 12 * 33 = -181 for a 13-row
                    // page, or 215 - 10 * 33 = -115 for page 4's entries 40 to 50. Going down past
                    // the last row returns to page at y 215.
                    if(GManager.instance.selectKekka == page-1)
                    {
                        GManager.instance.selectKekka = pageMax;
                        if (max != 4){
                            GManager.instance.CurY = -181;
                        }else{GManager.instance.CurY = -115f;
                        }
                    }
                    if(GManager.instance.selectKekka == pageMax + 1)
                    {
                        GManager.instance.selectKekka = page;
                        GManager.instance.CurY = 215;
                    }

                    // The list instance in system[3] is searched by child name on every move. memT
                    // gets the name, memtlT the detail text and memCard the card image.
                    Transform ChaN = ResourceManager.instance.system[3].transform.Find("memT");
                    TextMeshProUGUI ChaSet = ChaN.GetComponent<TextMeshProUGUI>();
                    Transform ChaN2 = ResourceManager.instance.system[3].transform.Find("memtlT");
                    TextMeshProUGUI ChaSet2 = ChaN2.GetComponent<TextMeshProUGUI>();
                    // Card sprites are keyed galcard1 to galcard50 by entry number. An
                    // unregistered entry shows galcard51 with a blank name and "？？？".
                    string cardName = "galcard" + GManager.instance.selectKekka;
                    Transform ch = ResourceManager.instance.system[3].transform.Find("memCard");
                    Image cardi = ch.GetComponent<Image>();

                    // Only a zukan value of 1 counts as registered. The detail joins zukanMes in
                    // orange italics, the favourite type, galToku and zukanSetu; the language
                    // cases differ only in the type label.
                    if (GManager.instance.zukan[GManager.instance.selectKekka] == 1)
                    {
                        cardi.sprite = ResourceManager.instance.card[cardName];
                        ChaSet.text = GManager.instance.galName[GManager.instance.Language, GManager.instance.selectKekka];
                        switch (GManager.instance.Language)
                        {
                            case 0:
                                ChaSet2.text = "<i><color=#FFA500>" + GManager.instance.zukanMes[GManager.instance.Language, GManager.instance.selectKekka] + "</i></color>\n\n好きなタイプ：" + GManager.instance.zukanType[GManager.instance.Language, GManager.instance.selectKekka] + "\n" + GManager.instance.galToku[GManager.instance.Language, GManager.instance.selectKekka] + "。" + GManager.instance.zukanSetu[GManager.instance.Language, GManager.instance.selectKekka];
                                break;
                            case 1:
                                ChaSet2.text = "<i><color=#FFA500>" + GManager.instance.zukanMes[GManager.instance.Language, GManager.instance.selectKekka] + "</i></color>\n\nFavorite type：" + GManager.instance.zukanType[GManager.instance.Language, GManager.instance.selectKekka] + "\n" + GManager.instance.galToku[GManager.instance.Language, GManager.instance.selectKekka] + "。" + GManager.instance.zukanSetu[GManager.instance.Language, GManager.instance.selectKekka];
                                break;
                            case 2:
                                ChaSet2.text = "<i><color=#FFA500>" + GManager.instance.zukanMes[GManager.instance.Language, GManager.instance.selectKekka] + "</i></color>\n\n喜歡的類型：" + GManager.instance.zukanType[GManager.instance.Language, GManager.instance.selectKekka] + "\n" + GManager.instance.galToku[GManager.instance.Language, GManager.instance.selectKekka] + "。" + GManager.instance.zukanSetu[GManager.instance.Language, GManager.instance.selectKekka];
                                break;
                            case 3:
                                ChaSet2.text = "<i><color=#FFA500>" + GManager.instance.zukanMes[GManager.instance.Language, GManager.instance.selectKekka] + "</i></color>\n\n喜欢的类型： " + GManager.instance.zukanType[GManager.instance.Language, GManager.instance.selectKekka] + "\n" + GManager.instance.galToku[GManager.instance.Language, GManager.instance.selectKekka] + "。" + GManager.instance.zukanSetu[GManager.instance.Language, GManager.instance.selectKekka];
                                break;
                            case 4:
                                ChaSet2.text = "<i><color=#FFA500>" + GManager.instance.zukanMes[GManager.instance.Language, GManager.instance.selectKekka] + "</i></color>\n\n좋아하는 타입：" + GManager.instance.zukanType[GManager.instance.Language, GManager.instance.selectKekka] + "\n" + GManager.instance.galToku[GManager.instance.Language, GManager.instance.selectKekka] + "。" + GManager.instance.zukanSetu[GManager.instance.Language, GManager.instance.selectKekka];
                                break;
                        }
                    }
                    else
                    {
                        cardi.sprite = ResourceManager.instance.card["galcard51"];
                        ChaSet.text = "";
                        ChaSet2.text = "？？？";
                    }

                    // Moves on both axes to x -360, so the cursor sits beside the list column.
                    transform.DOLocalMove(new Vector3(-360, GManager.instance.CurY, 0), 0.2f);
                }
                else
                {
                    // Pages wrap from 1 to 4 and back. Example: page 4 plus right gives 5, which
                    // becomes 1. zukanHyo then finds hyozi 30, redraws the new page and puts
                    // selection and cursor on its first entry.
                    SeManager.seManager.PlaySE(SEType.page);
                    if (key == 4)
                    {
                        max--;
                    }
                    else if (key == 6)
                    {
                        max++;
                    }
                    if (max == 0)
                    {
                        max = 4;
                    }
                    if (max == 5)
                    {
                        max = 1;
                    }
                    GManager.instance.selectKekka = 0;
                    zukanHyo();
                }

            }
            // ※人物辞典左右
            else if (hyozi == 31)
            {
                // Entries run from 1 to 14 (pageMax from zukanHyo2). Moving up from 1 gives 0,
                // which wraps to 14 at y 215 - 13 * 33 = -214; moving down from 14 returns to 1 at
                // 215.
                SeManager.seManager.PlaySE(SEType.cur);

                if (key == 2)
                {
                    GManager.instance.selectKekka += 1;
                    GManager.instance.CurY -= 33f;
                }
                else if (key == 8)
                {
                    GManager.instance.selectKekka -= 1;
                    GManager.instance.CurY += 33f;
                }
                if (GManager.instance.selectKekka == 0)
                {
                    GManager.instance.selectKekka = pageMax;
                    GManager.instance.CurY = -214;
                }
                if (GManager.instance.selectKekka == pageMax + 1)
                {
                    GManager.instance.selectKekka = 1;
                    GManager.instance.CurY = 215;
                }

                // ※文字・カード設定
                Transform ChaN = ResourceManager.instance.system[3].transform.Find("memT");
                TextMeshProUGUI ChaSet = ChaN.GetComponent<TextMeshProUGUI>();
                Transform ChaN2 = ResourceManager.instance.system[3].transform.Find("memtlT");
                TextMeshProUGUI ChaSet2 = ChaN2.GetComponent<TextMeshProUGUI>();
                // An entry switches to its second card (suffix "a") at FriendFlg 3, except entries
                // 12 and 13, which need 6. Example: entry 12 with flag 4 still shows Fcard12.
                string cardName = "Fcard" + GManager.instance.selectKekka;
                if ((GManager.instance.selectKekka == 13 && GManager.instance.FriendFlg[13] >= 6) || (GManager.instance.selectKekka == 12 && GManager.instance.FriendFlg[12] >= 6))
                { cardName += "a"; }else 
                if (GManager.instance.FriendFlg[GManager.instance.selectKekka] >= 3 && GManager.instance.selectKekka != 12 && GManager.instance.selectKekka != 13)
                    { cardName += "a"; }
                Transform ch = ResourceManager.instance.system[3].transform.Find("memCard");
                Image cardi = ch.GetComponent<Image>();

                // FriendSetu holds two parts separated by '★'. The first shows once the person is
                // met (flag nonzero); the second is appended under the same threshold as the card
                // suffix.
                if (GManager.instance.FriendFlg[GManager.instance.selectKekka] != 0)
                {
                    cardi.sprite = ResourceManager.instance.card[cardName];
                    ChaSet.text = GManager.instance.Friend[GManager.instance.Language, GManager.instance.selectKekka];
                    string[] friendSetuList = GManager.instance.FriendSetu[GManager.instance.Language, GManager.instance.selectKekka].Split('★');
                    ChaSet2.text = friendSetuList[0];
                    if (GManager.instance.FriendFlg[GManager.instance.selectKekka] >= 3)
                    {
                        if (GManager.instance.selectKekka != 13 && GManager.instance.selectKekka != 12) { ChaSet2.text += friendSetuList[1]; }
                        else {                       
                         if ((GManager.instance.selectKekka == 13 && GManager.instance.FriendFlg[13] >= 6) || (GManager.instance.selectKekka == 12 && GManager.instance.FriendFlg[12] >= 6)){
                                ChaSet2.text += friendSetuList[1];
                            }
                        }
                    }
                }
                else
                {
                    cardi.sprite = ResourceManager.instance.card["galcard51"];
                    ChaSet.text = "";
                    ChaSet2.text = "？？？";
                }

                transform.DOLocalMove(new Vector3(-360, GManager.instance.CurY, 0), 0.2f);
            }
            // ※実績
            else if (hyozi == 32)
            {
                // Up and down step through achievements 1 to 23 as a single sequence, 33 units per
                // row, even though the rows are drawn in two columns.
                SeManager.seManager.PlaySE(SEType.cur);

                if (key == 2)
                {
                    GManager.instance.selectKekka += 1;
                    GManager.instance.CurY -= 33f;
                }
                else if (key == 8)
                {
                    GManager.instance.selectKekka -= 1;
                    GManager.instance.CurY += 33f;
                }
                // Achievements 1 to 23 sit in two columns. Entries 1 to 13 are on the left at x
                // -310, 14 to 23 on the right at x 60. Wrapping back to 23 puts the cursor at 215
                // - 9*33 = -82.
                if (GManager.instance.selectKekka == 0)
                {
                    GManager.instance.selectKekka = pageMax;
                    GManager.instance.CurX = 60;
                    GManager.instance.CurY = -82;
                }
                if (GManager.instance.selectKekka == pageMax + 1)
                {
                    GManager.instance.selectKekka = 1;
                    GManager.instance.CurX = -310;
                    GManager.instance.CurY = 215;
                    
                }else
                if (GManager.instance.selectKekka == 13)
                {
                    // Going up from 14 to 13 jumps back to the bottom of the left column, at 215 -
                    // 12 * 33 = -181.
                    GManager.instance.CurX = -310;
                    GManager.instance.CurY = -181;
                }else
                if (GManager.instance.selectKekka == 14)
                {
                    // Going down from 13 to 14 starts the right column at its top.
                    GManager.instance.CurX = 60;
                    GManager.instance.CurY = 215;
                }

                // The selected achievement's description follows the cursor in the hint box, which
                // zukanHyo3 keeps visible.
                hintTCom.text = GManager.instance.AchieveSetu[GManager.instance.Language, GManager.instance.selectKekka];
                transform.DOLocalMove(new Vector3(GManager.instance.CurX, GManager.instance.CurY, 0), 0.2f);
            }
            else
            {
                // Row spacing depends on the menu: 48.5 on the main menu, 70 on the select panels,
                // and 29 in the language list and bonus window.
                if (key == 2)
                {
                    GManager.instance.selectKekka += 1;
                    if (GManager.instance.gameState.Contains("select"))
                    {
                        if (GManager.instance.gameState == "selectLan" || GManager.instance.gameState == "selectSys2")
                        {
                            GManager.instance.CurY -= 29f;
                        }
                        else
                        {
                            GManager.instance.CurY -= 70f;
                        }
                    }
                    else
                    {
                        GManager.instance.CurY -= 48.5f;
                    }
                }
                else if (key == 8)
                {
                    GManager.instance.selectKekka -= 1;
                    if (GManager.instance.gameState.Contains("select"))
                    {
                        if (GManager.instance.gameState == "selectLan" || GManager.instance.gameState == "selectSys2")
                        {
                            GManager.instance.CurY += 29f;
                        }
                        else
                        {
                            GManager.instance.CurY += 70f;
                        }
                    }
                    else
                    {
                        GManager.instance.CurY += 48.5f;
                    }
                }
                SeManager.seManager.PlaySE(SEType.cur);

                // max becomes the last row index: 3 for the main menu and selectZukan, 2 for
                // select3 and selectSys, and 4 for selectLan. selectSys2 also gets 2 from the
                // Contains test, giving the bonus its three rows. This overwrites the page number
                // that the gal list keeps in the same field; zukanHyo sets it to 1 again whenever
                // the list is opened.
                max = 3;
                if (GManager.instance.gameState.Contains("select")) { max = 2; }
                if (GManager.instance.gameState == "selectZukan") { max = 3; }
                if (GManager.instance.gameState == "selectLan") { max = 4; }

                // Wrapping to the last row sets y directly instead of stepping. Language list: 28
                // - 4 * 29 = -88. Bonus: -15 - 2 * 29 = -73. Three-row panels: 70 - 2 * 70 = -70.
                // Four-row selectZukan: -140. Main menu: 93 - 3 * 48.5 = -52.5.
                if (GManager.instance.selectKekka == -1)
                {
                    GManager.instance.selectKekka = max;
                    if (GManager.instance.gameState.Contains("select"))
                    {
                        if (GManager.instance.gameState == "selectLan")
                        {
                            GManager.instance.CurY = -88f;
                        }else if (GManager.instance.gameState == "selectSys2")
                        {
                            GManager.instance.CurY = -73f;
                        }
                        else
                        {
                            if (max == 2)
                            {
                                GManager.instance.CurY = -70f;
                            }
                            else
                            {
                                GManager.instance.CurY = -140f;
                            }
                        }
                    }
                    else
                    {
                        GManager.instance.CurY = -52.5f;
                    }
                }
                else if (GManager.instance.selectKekka == max + 1){
                    GManager.instance.selectKekka = 0;
                    if (GManager.instance.gameState.Contains("select"))
                    {
                        if (GManager.instance.gameState == "selectLan")
                        {
                            GManager.instance.CurY = 28f;
                        }
                        else if (GManager.instance.gameState == "selectSys2")
                        {
                            GManager.instance.CurY = -15f;
                        }
                        else
                        {
                            GManager.instance.CurY = 70f;
                        }
                    }
                    else
                    {
                        GManager.instance.CurY = 93f;
                    }
                }
                // Only y is tweened; each menu's x was set when that menu opened.
                transform.DOLocalMoveY(GManager.instance.CurY, 0.2f);

                // Every plain menu, including the submenus and windows, reads hint[Language, row].
                hintTCom.text = GManager.instance.hint[GManager.instance.Language, GManager.instance.selectKekka];
            }
        }
    }

    /// <summary>
    /// Returns to the main menu. Clearing gameState lets Update take keys again. Selection and
    /// cursor go to row 0 at (200, 93), the hint and place texts are refreshed, and a save is
    /// requested. Cancel from selectLan and backTitle reaches it.
    /// </summary>
    void talkEnd()
    {
        GManager.instance.gameState = "";
        GManager.instance.selectKekka = 0;
        transform.DOLocalMove(new Vector3(200f, 93f, 0), 0.2f);
        GManager.instance.CurY = 93f;
        hintTCom.text = GManager.instance.hint[GManager.instance.Language, GManager.instance.selectKekka];
        dateTCom.text = GManager.instance.placeName[GManager.instance.Language, GManager.instance.placeNo];
        // SendMessage runs SaveStart before talkEnd returns, so every return to the menu through
        // here also saves.
        saveData.SendMessage("SaveStart");
    }

    // ※キャラクター選択へ移行
    void chaSele()
    {
        // ※画面切り替え中はスキップ
        if (anime != 0) { return; }

        // Opens or refreshes the card picker. Any state other than choice2 starts the character
        // pick as "choice"; choice2, which kurun sets after the character card flips, shows the
        // partner pick instead. keyOk goes back to 0 so Update reads keys again, and the selection
        // starts on card 0.
        GManager.instance.keyOk = 0;
        GManager.instance.selectKekka = 0;

        album.SetActive(false);
        // cardU is read with Resources.Load from a Resources folder, while the other card sprites
        // come from ResourceManager's cardSprites dictionary.
        cardUImage.sprite = Resources.Load<Sprite>("cardU");

        if (GManager.instance.gameState == "choice2")
        {
            if (GManager.instance.tomoe == 0)
            {
                cardTCom.text = "Partner select - " + (GManager.instance.selectKekka + 1) + "/2 -";
            }
            else
            {
                cardTCom.text = "Partner select - " + (GManager.instance.selectKekka + 1) + "/3 -";
            }
            cardImage.sprite = ResourceManager.instance.cardSprites["Card1"];
            // selectKekka was just set to 0, so the partner hint shows partner 0's description
            // with its affinity figure.
            if (GManager.instance.selectKekka == 2)
            {
                hintTCom.text = GManager.instance.chaSetu[GManager.instance.Language, GManager.instance.selectKekka + 3];
            }
            else
            {
                switch (GManager.instance.Language)
                {
                    case 0:
                        hintTCom.text = GManager.instance.chaSetu[GManager.instance.Language, GManager.instance.selectKekka + 3] + " <sprite=13>好感度:" + GManager.instance.LovePar[GManager.instance.player, GManager.instance.selectKekka];
                        break;
                    case 1:
                        hintTCom.text = GManager.instance.chaSetu[GManager.instance.Language, GManager.instance.selectKekka + 3] + " <sprite=13>Affinity:" + GManager.instance.LovePar[GManager.instance.player, GManager.instance.selectKekka];
                        break;
                    case 2:
                        hintTCom.text = GManager.instance.chaSetu[GManager.instance.Language, GManager.instance.selectKekka + 3] + " <sprite=13>好感度:" + GManager.instance.LovePar[GManager.instance.player, GManager.instance.selectKekka];
                        break;
                    case 3:
                        hintTCom.text = GManager.instance.chaSetu[GManager.instance.Language, GManager.instance.selectKekka + 3] + " <sprite=13>好感度:" + GManager.instance.LovePar[GManager.instance.player, GManager.instance.selectKekka];
                        break;
                    case 4:
                        hintTCom.text = GManager.instance.chaSetu[GManager.instance.Language, GManager.instance.selectKekka + 3] + " <sprite=13>호감도:" + GManager.instance.LovePar[GManager.instance.player, GManager.instance.selectKekka];
                        break;
                }
            }
            
        }
        else
        {
            // Setting choice here is what routes the next left and right keys to the card branch
            // of keypush.
            GManager.instance.gameState = "choice";
            if (GManager.instance.tomoe == 0)
            {
                cardTCom.text = "Character select - " + (GManager.instance.selectKekka + 1) + "/2 -";
            }
            else
            {
                cardTCom.text = "Character select - " + (GManager.instance.selectKekka + 1) + "/3 -";
            }
            cardImage.sprite = ResourceManager.instance.cardSprites["Card3"];
            hintTCom.text = GManager.instance.chaSetu[GManager.instance.Language, GManager.instance.selectKekka];
        }

        // The bayon pop also holds input for 0.3 seconds.
        StartCoroutine(bayon());
    }

    // ※冒険出発
    void syuppatu()
    {
        // Prepares the departure. It releases the keyOk lock, clears the card display and map,
        // builds the reward text from the encyclopedia percentage, and sends one of the go1 to go8
        // blocks. The rewards themselves are granted only later, in Update's selectSys2 branch,
        // after bonus shows this text.
        GManager.instance.keyOk = 0;

        cardUImage.sprite = ResourceManager.instance.cardSprites["empty"];
        cardImage.sprite = ResourceManager.instance.cardSprites["empty"];
        cardTCom.text = "";

        // map is cleared here and again in idou, which then fills slots 1 and 2.
        for (int i = 0; i < 3; i++)
        {
            GManager.instance.map[i] = 0;
        }
        // The same percentage as the talk screen, counted over entries 1 to 50. The message below
        // lists the rewards that selectSys2 grants under the same thresholds.
        int ZuCom = 0;
        for (int i = 1; i <= 50; i++)
        {
            if (GManager.instance.zukan[i] == 1)
            {
                ZuCom += 2;
            }
        }

        // Lines are added in reward order, and each later line begins with a separator. The text
        // never begins with one, because every band above 20 also passes the 20 test. Example,
        // ZuCom 64 in English: "All items +1, money +600,\nPartner Lv +3".
        message = "";
        if (ZuCom >= 20)
        {
            if (ZuCom == 100)
            {
                switch (GManager.instance.Language)
                {
                    case 0:
                        message += "全アイテム+5";
                        break;
                    case 1:
                        message += "All items +5";
                        break;
                    case 2:
                        message += "所有道具+5";
                        break;
                    case 3:
                        message += "所有道具+5";
                        break;
                    case 4:
                        message += "모든 아이템+5";
                        break;
                }
            }
            else
            {
                switch (GManager.instance.Language)
                {
                    case 0:
                        message += "全アイテム+1";
                        break;
                    case 1:
                        message += "All items +1";
                        break;
                    case 2:
                        message += "所有道具+1";
                        break;
                    case 3:
                        message += "所有道具+1";
                        break;
                    case 4:
                        message += "모든 아이템+1";
                        break;
                }
            }
        }
        if (ZuCom >= 40)
        {

            if (ZuCom >= 100)
            {
                switch (GManager.instance.Language)
                {
                    case 0:
                        message += "、お金+1000";
                        break;
                    case 1:
                        message += ", money +1000";
                        break;
                    case 2:
                        message += "、金錢+1000";
                        break;
                    case 3:
                        message += "、金钱+1000";
                        break;
                    case 4:
                        message += ", 돈+1000";
                        break;
                }
            }else if (ZuCom >= 60)
            {
                switch (GManager.instance.Language)
                {
                    case 0:
                        message += "、お金+600";
                        break;
                    case 1:
                        message += ", money +600";
                        break;
                    case 2:
                        message += "、金錢+600";
                        break;
                    case 3:
                        message += "、金錢+600";
                        break;
                    case 4:
                        message += ", 돈+600";
                        break;
                }
            }
            else
            {
                switch (GManager.instance.Language)
                {
                    case 0:
                        message += "、お金+400";
                        break;
                    case 1:
                        message += ", money +400";
                        break;
                    case 2:
                        message += "、金錢+400";
                        break;
                    case 3:
                        message += "、金錢+400";
                        break;
                    case 4:
                        message += ", 돈+400";
                        break;
                }
            }
        }
        // The line break before the partner line makes the text two lines once ZuCom reaches 60;
        // bonus looks for that break to pad the window.
        if (ZuCom >= 60)
        {
            switch (GManager.instance.Language)
            {
                case 0:
                    message += "、\nパートナーのLV+3";
                    break;
                case 1:
                    message += ",\nPartner Lv +3";
                    break;
                case 2:
                    message += "、\n夥伴LV+3";
                    break;
                case 3:
                    message += "、\n伙伴LV+3";
                    break;
                case 4:
                    message += ",\n파트너 LV+3";
                    break;
            }
        }
        if (ZuCom >= 80)
        {
            switch (GManager.instance.Language)
            {
                case 0:
                    message += "、勲章+1";
                    break;
                case 1:
                    message += "、Medal+1";
                    break;
                case 2:
                    message += "、勳章+1";
                    break;
                case 3:
                    message += "、勲章+1";
                    break;
                case 4:
                    message += "、훈장+1";
                    break;
            }
        }

        // zukan receives the percentage and message the reward text; bonusMes keeps a copy for
        // bonus.
        flowchart.SetIntegerVariable("zukan", ZuCom);
        flowchart.SetStringVariable("message", message);
        bonusMes = message;
        // Random.Range with integers excludes the upper bound, so rnd is 1 to 6. Values 4, 5 and 6
        // all take the last branch, which makes go3 or go8 the likeliest outcome.
        int rnd = Random.Range(1, 7);
        if (rnd == 0)
        {
            flowchart.SendFungusMessage("go1");
        }
        else if (rnd == 1)
        {
            flowchart.SendFungusMessage("go2");
        }
        else if (rnd == 2)
        {
            // The partner- and player-specific blocks fall back to go1 or go2 when the index is 2.
            if (GManager.instance.partner == 1)
            {
                flowchart.SendFungusMessage("go4");
            }
            else if (GManager.instance.partner == 0)
            {
                flowchart.SendFungusMessage("go5");
            }
            else
            {
                flowchart.SendFungusMessage("go1");
            }
        }
        else if (rnd == 3)
        {
            if (GManager.instance.player == 1)
            {
                flowchart.SendFungusMessage("go6");
            }
            else if (GManager.instance.player == 0)
            {
                flowchart.SendFungusMessage("go7");
            }
            else
            {
                flowchart.SendFungusMessage("go2");
            }
        }
        else
        {
            if (GManager.instance.player == 2)
            {
                flowchart.SendFungusMessage("go8");
            }
            else
            {
                flowchart.SendFungusMessage("go3");
            }
        }
    }

    // ※カメラ演出
    void cameraR()
    {
        // Slides Camera.main to x 7 over 0.7 seconds; cameraL slides it back to x 1 over the same
        // time.
        Camera.main.transform.DOMoveX(7, 0.7f);
    }
    void cameraL()
    {
        Camera.main.transform.DOMoveX(1, 0.7f);
    }

    // ※カードを戻す演出
    IEnumerator bayon()
    {
        // Scales the card to 1.2 times over 0.2 seconds and snaps it back when the tween
        // completes. The second reset after 0.3 seconds restores the scale even if OnComplete
        // never fired. anime stays 1 the whole time, so Update returns.
        anime = 1;
        Vector3 originalScale = cardImage.transform.localScale;
        cardImage.transform.DOScale(originalScale * 1.2f, 0.2f).OnComplete(() =>
        {
            cardImage.transform.localScale = originalScale;
        });
        yield return new WaitForSeconds(0.3f);
        cardImage.transform.localScale = originalScale;
        anime = 0;
    }

    // ※カードをくるっと回転する演出
    IEnumerator kurun()
    {
        // Turns the card edge-on (90 degrees on y) in 0.25 seconds, swaps in the selected card's
        // "-2" sprite at that point, then turns it back in 0.25 seconds. The callback reads
        // gameState when it runs: it uses the character set while the state is still choice and
        // the partner set otherwise.
        anime = 1;
        DOTween.Sequence()
                .Append(cardImage.transform.DORotate(new Vector3(0, 90, 0), 0.25f).SetEase(Ease.InOutQuad))
                .AppendCallback(() =>
                {
                    if (GManager.instance.gameState == "choice")
                    {
                        if (GManager.instance.selectKekka == 0)
                        {
                            cardImage.sprite = ResourceManager.instance.cardSprites["Card3-2"];
                        }
                        else if (GManager.instance.selectKekka == 1)
                        {
                            cardImage.sprite = ResourceManager.instance.cardSprites["Card4-2"];
                        }
                        else if (GManager.instance.selectKekka == 2)
                        {
                            cardImage.sprite = ResourceManager.instance.cardSprites["Card5-2"];
                        }
                    }
                    else
                    {
                        if (GManager.instance.selectKekka == 0)
                        {
                            cardImage.sprite = ResourceManager.instance.cardSprites["Card1-2"];
                        }
                        else if (GManager.instance.selectKekka == 1)
                        {
                            cardImage.sprite = ResourceManager.instance.cardSprites["Card2-2"];
                        }
                        else if (GManager.instance.selectKekka == 2)
                        {
                            cardImage.sprite = ResourceManager.instance.cardSprites["Card6-2"];
                        }
                    }

                })
                .Append(cardImage.transform.DORotate(new Vector3(0, 0, 0), 0.25f).SetEase(Ease.InOutQuad));
        //ここで少し止める
        yield return new WaitForSeconds(1f);

        // Only the character pick advances to choice2 here. After the partner pick gameState is
        // already "talk" and is left alone. anime returns to 0 only after the 1 second hold.
        if (GManager.instance.gameState == "choice")
        {
            GManager.instance.gameState = "choice2";
        }
        anime = 0;
    }

    // ※初期化
    void idou()
    {
        // Partner 0 leads with gal 5, partner 1 with gal 7, and any other partner with gal 50.
        // That entry is also marked registered, which counts toward the encyclopedia percentage.
        if (GManager.instance.partner == 0)
        {
            GManager.instance.party[0, 0] = 5;
            GManager.instance.zukan[5] = 1;
        }
        else if (GManager.instance.partner == 1)
        {
            GManager.instance.party[0, 0] = 7;
            GManager.instance.zukan[7] = 1;
        }
        else
        {
            GManager.instance.party[0, 0] = 50;
            GManager.instance.zukan[50] = 1;
        }
        // The idle reset zeroed party[0,1] earlier in this same frame, so it ends at 1, or at 4
        // when the selectSys2 bonus added 3.
        GManager.instance.party[0, 1] += 1;

        // Slots 2 and 3 both start from galData column 0, and columns 7 to 10 are copied across
        // unchanged. Slot 4 starts at 0 and slot 5 at 2.
        GManager.instance.party[0, 2] = GManager.instance.galData[GManager.instance.party[0, 0], 0];
        GManager.instance.party[0, 3] = GManager.instance.galData[GManager.instance.party[0, 0], 0];
        GManager.instance.party[0, 4] = 0;
        GManager.instance.party[0, 5] = 2;
        for (int i = 7; i <= 10; i++)
        {
            GManager.instance.party[0, i] = GManager.instance.galData[GManager.instance.party[0, 0], i];
        }
        // At exactly 4, slots 2 and 3 gain 9 and slot 5 becomes 5 (4 + 1). Example: a gal whose
        // galData[id,0] is 20 starts at 29 in both slots.
        if(GManager.instance.party[0, 1] == 4)
        {
            GManager.instance.party[0, 2] += 9;
            GManager.instance.party[0, 3] += 9;
            GManager.instance.party[0, 5] = GManager.instance.party[0, 1] + 1;
        }

        // placeNo 1 and a cleared stage start the run, and gameState is cleared so the next scene
        // starts idle.
        GManager.instance.placeNo = 1;
        GManager.instance.stage = 0;
        GManager.instance.plKaiwa = 0;
        GManager.instance.gameState = "";
        GManager.instance.nextScene = "Forest";
        for (int i = 0; i < 3; i++)
        {
            GManager.instance.map[i] = 0;
        }
        // map[1] is 0 for player 1 and a random 0 to 2 otherwise. map[2] is redrawn until it
        // differs, so the two are always different. Example: map[1] 2 leaves map[2] as 0 or 1.
        if (GManager.instance.player == 1)
        {
            GManager.instance.map[1] = 0;
        }
        else
        {
            GManager.instance.map[1] = Random.Range(0, 3);
        }
        do
        {
            GManager.instance.map[2] = Random.Range(0, 3);
        }
        while (GManager.instance.map[2] == GManager.instance.map[1]);
        // Loads Loading directly; nextScene stays set to Forest in GManager.
        SceneManager.LoadScene("Loading");

    }

    //メッセージ終了時に実行
    void talkmenuEnd()
    {
        // keyOk 2 restores the room view (overlay off, hint frame on). keyOk 1, set when a card
        // was confirmed, restores the cursor animation. Either way keyOk returns to 0, which lets
        // Update take input again.
        if(GManager.instance.keyOk == 2)
        {
            bokasi.SetActive(false);
            hintWaku.SetActive(true);
        }else if(GManager.instance.keyOk == 1)
        {
            curAnim.Play("cur");
        }
        GManager.instance.keyOk = 0;
    }

    /// <summary>
    /// Opens the three-row talk menu. A copy of the select[1] prefab goes under the canvas and into
    /// select[3], where Update's Submit and Cancel find and destroy it. The rows start at y 70 and
    /// are 70 apart in keypush.
    /// </summary>
    void seleTalk()
    {
        ResourceManager.instance.select[3] = Instantiate(ResourceManager.instance.select[1], ResourceManager.instance.canvas.transform);
        TextMeshProUGUI seleCom = ResourceManager.instance.select[3].transform.Find("seleT").GetComponent<TextMeshProUGUI>();
        switch (GManager.instance.Language)
        {
            case 0:
                seleCom.text = "エローナのこと\nアモーレのこと\nタマキと雑談";
                break;
            case 1:
                seleCom.text = "About Elona\nAbout Amore\nChat with Tamaki";
                break;
            case 2:
                seleCom.text = "關於艾蘿娜\n關於阿莫蕾\n和玉木閒聊";
                break;
            case 3:
                seleCom.text = "关于艾萝娜\n关于阿莫蕾\n和玉木闲聊";
                break;
            case 4:
                seleCom.text = "엘로나 이야기\n아모레 이야기\n타마키와 잡담";
                break;
        }
        GManager.instance.gameState = "select3";
        GManager.instance.selectKekka = 0;
        GManager.instance.CurY = 70f;
        transform.DOLocalMove(new Vector3(-227, 70, 0), 0.2f);
        // SetAsLastSibling moves the cursor to the end of its parent's children. When that parent
        // is the canvas, Unity UI draws the cursor over the panel just added.
        transform.SetAsLastSibling();
    }
    /// <summary>
    /// Same pattern as seleTalk with the select[2] prefab, four rows and the selectZukan state.
    /// Cancel from an open list also comes back through here.
    /// </summary>
    void zukan()
    {
        ResourceManager.instance.select[3] = Instantiate(ResourceManager.instance.select[2], ResourceManager.instance.canvas.transform);
        TextMeshProUGUI seleCom = ResourceManager.instance.select[3].transform.Find("seleT").GetComponent<TextMeshProUGUI>();
        switch (GManager.instance.Language)
        {
            case 0:
                seleCom.text = "ギャル図鑑\n人物辞典\n実績\nトモエと雑談";
                break;
            case 1:
                seleCom.text = "Gal Encyclopedia\nPeople Dictionary\nAchievements\nChat with Tomoe";
                break;
            case 2:
                seleCom.text = "甜心圖鑑\n人物辭典\n成就\n和巴閒聊";
                break;
            case 3:
                seleCom.text = "甜心图鉴\n人物辞典\n成就\n和巴闲聊";
                break;
            case 4:
                seleCom.text = "갸루 도감\n인물 사전\n업적\n토모에와 잡담";
                break;
        }
        GManager.instance.gameState = "selectZukan";
        GManager.instance.selectKekka = 0;
        GManager.instance.CurY = 70f;
        transform.DOLocalMove(new Vector3(-227, 70, 0), 0.2f);
        transform.SetAsLastSibling();
    }
    /// <summary>
    /// Hides the album and the hint frame and shows the overlay, then opens select[1] with the
    /// system rows. Cancel cannot close this menu, so one of its rows has to be chosen.
    /// </summary>
    void system()
    {
        album.SetActive(false);
        bokasi.SetActive(true);
        hintWaku.SetActive(false);
        ResourceManager.instance.select[3] = Instantiate(ResourceManager.instance.select[1], ResourceManager.instance.canvas.transform);
        TextMeshProUGUI seleCom = ResourceManager.instance.select[3].transform.Find("seleT").GetComponent<TextMeshProUGUI>();
        switch (GManager.instance.Language)
        {
            case 0:
                seleCom.text = "セーブ\n言語設定\nタイトルへ";
                break;
            case 1:
                seleCom.text = "Save\nLanguage Settings\nTo Title";
                break;
            case 2:
                seleCom.text = "儲存\n語言設定\n返回標題";
                break;
            case 3:
                seleCom.text = "保存\n语言设置\n返回标题";
                break;
            case 4:
                seleCom.text = "저장\n언어 설정\n타이틀로";
                break;
        }
        GManager.instance.gameState = "selectSys";
        GManager.instance.selectKekka = 0;
        GManager.instance.CurY = 70f;
        transform.DOLocalMove(new Vector3(-227, 70, 0), 0.2f);
        transform.SetAsLastSibling();
    }
    /// <summary>
    /// Draws one page of the gal list. The first call (hyozi not 30) creates the list from
    /// system[2] and sets hyozi 30 and page 1; calls after a page change only redraw. max gives the
    /// bounds: 1 covers 1 to 13, 2 covers 14 to 26, 3 covers 27 to 39 and 4 covers 40 to 50.
    /// Selection and cursor start on the page's first entry.
    /// </summary>
    void zukanHyo()
    {
        if (hyozi == 30) { GManager.instance.CurY = 215; }
        else
        {
            bokasi.SetActive(true);
            hintWaku.SetActive(false);
            ResourceManager.instance.system[3] = Instantiate(ResourceManager.instance.system[2], ResourceManager.instance.canvas.transform);
            hyozi = 30; max = 1;
            transform.SetAsLastSibling();
            GManager.instance.CurY = 215;
            GManager.instance.selectKekka = 0;
        }

        Transform ChaS = ResourceManager.instance.system[3].transform.Find("memsetuT");
        TextMeshProUGUI ChaSet = ChaS.GetComponent<TextMeshProUGUI>();
        Transform ChaN = ResourceManager.instance.system[3].transform.Find("memT");
        TextMeshProUGUI ChaSet2 = ChaN.GetComponent<TextMeshProUGUI>();
        Transform ChaN2 = ResourceManager.instance.system[3].transform.Find("memtlT");
        TextMeshProUGUI ChaSet3 = ChaN2.GetComponent<TextMeshProUGUI>();
        Transform ChaN3 = ResourceManager.instance.system[3].transform.Find("pageT");
        TextMeshProUGUI ChaSet4 = ChaN3.GetComponent<TextMeshProUGUI>();

        if (max == 1) { page = 1; }
        if (max == 2) { page = 14; }
        if (max == 3) { page = 27; }
        // pageMax is page + 12 for pages 1 to 3; page 4 overrides both values, since 40 + 12 would
        // pass entry 50.
        pageMax = page + 12;
        if (max == 4) { page = 40; pageMax = 50; }
        GManager.instance.selectKekka = page;
        ChaSet.text = "";

        for (int i = page; i <= pageMax; i++)
        {
            // Numbers below 10 get a leading zero, so the rows read 01 to 09.
            if (i <10)
            {
                ChaSet.text += "0";
            }
            if (GManager.instance.zukan[i] == 0)
            {
                ChaSet.text += i + ". ？？？\n";
            }
            else
            {
                ChaSet.text += i + ". " + GManager.instance.galName[GManager.instance.Language, i] + "\n";
            }
        }

        string cardName = "galcard" + GManager.instance.selectKekka;
        Transform ch = ResourceManager.instance.system[3].transform.Find("memCard");
        Image cardi = ch.GetComponent<Image>();

        if (GManager.instance.zukan[GManager.instance.selectKekka] == 1)
        {
            cardi.sprite = ResourceManager.instance.card[cardName];
            ChaSet2.text = GManager.instance.galName[GManager.instance.Language, GManager.instance.selectKekka];
            switch (GManager.instance.Language)
            {
                case 0:
                    ChaSet3.text = "<i><color=#FFA500>" + GManager.instance.zukanMes[GManager.instance.Language,GManager.instance.selectKekka] + "</i></color>\n\n好きなタイプ：" + GManager.instance.zukanType[GManager.instance.Language, GManager.instance.selectKekka] + "\n" + GManager.instance.galToku[GManager.instance.Language, GManager.instance.selectKekka] + "。" + GManager.instance.zukanSetu[GManager.instance.Language, GManager.instance.selectKekka];
                    break;
                case 1:
                    ChaSet3.text = "<i><color=#FFA500>" + GManager.instance.zukanMes[GManager.instance.Language, GManager.instance.selectKekka] + "</i></color>\n\nFavorite type：" + GManager.instance.zukanType[GManager.instance.Language, GManager.instance.selectKekka] + "\n" + GManager.instance.galToku[GManager.instance.Language, GManager.instance.selectKekka] + "。" + GManager.instance.zukanSetu[GManager.instance.Language, GManager.instance.selectKekka];
                    break;
                case 2:
                    ChaSet3.text = "<i><color=#FFA500>" + GManager.instance.zukanMes[GManager.instance.Language, GManager.instance.selectKekka] + "</i></color>\n\n喜歡的類型：" + GManager.instance.zukanType[GManager.instance.Language, GManager.instance.selectKekka] + "\n" + GManager.instance.galToku[GManager.instance.Language, GManager.instance.selectKekka] + "。" + GManager.instance.zukanSetu[GManager.instance.Language, GManager.instance.selectKekka];
                    break;
                case 3:
                    ChaSet3.text = "<i><color=#FFA500>" + GManager.instance.zukanMes[GManager.instance.Language, GManager.instance.selectKekka] + "</i></color>\n\n喜欢的类型： " + GManager.instance.zukanType[GManager.instance.Language, GManager.instance.selectKekka] + "\n" + GManager.instance.galToku[GManager.instance.Language, GManager.instance.selectKekka] + "。" + GManager.instance.zukanSetu[GManager.instance.Language, GManager.instance.selectKekka];
                    break;
                case 4:
                    ChaSet3.text = "<i><color=#FFA500>" + GManager.instance.zukanMes[GManager.instance.Language, GManager.instance.selectKekka] + "</i></color>\n\n좋아하는 타입：" + GManager.instance.zukanType[GManager.instance.Language, GManager.instance.selectKekka] + "\n" + GManager.instance.galToku[GManager.instance.Language, GManager.instance.selectKekka] + "。" + GManager.instance.zukanSetu[GManager.instance.Language, GManager.instance.selectKekka];
                    break;
            }
        }
        else
        {
            cardi.sprite = ResourceManager.instance.card["galcard51"];
            ChaSet2.text = "";
            ChaSet3.text = "？？？";
        }

        // The footer shows the page as max over 4, for example "2/4".
        ChaSet4.text = max + "/4";
        transform.DOLocalMove(new Vector3(-360, 215, 0), 0.2f);
    }

    /// <summary>
    /// Opens the people dictionary from system[4]. All 14 names are listed, with "？？？" while
    /// FriendFlg is 0, and entry 1 is selected at the top. It has a single page, so pageMax is
    /// fixed at 14.
    /// </summary>
    void zukanHyo2()
    {
        hyozi = 31;
        pageMax = 14;
        bokasi.SetActive(true);
        hintWaku.SetActive(false);
        ResourceManager.instance.system[3] = Instantiate(ResourceManager.instance.system[4], ResourceManager.instance.canvas.transform);
        transform.SetAsLastSibling();
        GManager.instance.CurY = 215;
        GManager.instance.selectKekka = 1;

        Transform ChaS = ResourceManager.instance.system[3].transform.Find("memsetuT");
        TextMeshProUGUI ChaSet = ChaS.GetComponent<TextMeshProUGUI>();
        Transform ChaN = ResourceManager.instance.system[3].transform.Find("memT");
        TextMeshProUGUI ChaSet2 = ChaN.GetComponent<TextMeshProUGUI>();
        Transform ChaN2 = ResourceManager.instance.system[3].transform.Find("memtlT");
        TextMeshProUGUI ChaSet3 = ChaN2.GetComponent<TextMeshProUGUI>();
        ChaSet.text = "";

        for (int i = 1; i <= 14; i++)
        {
            if (GManager.instance.FriendFlg[i] == 0)
            {
                ChaSet.text += "？？？\n";
            }
            else
            {
                ChaSet.text += GManager.instance.Friend[GManager.instance.Language, i] + "\n";
            }
        }

        string cardName = "Fcard" + GManager.instance.selectKekka;
        // Only entry 1 is drawn at this point, so the rule for entries 12 and 13 that keypush
        // applies does not come up here.
        if(GManager.instance.FriendFlg[GManager.instance.selectKekka] >= 3)
            { cardName += "a"; }
        Transform ch = ResourceManager.instance.system[3].transform.Find("memCard");
        Image cardi = ch.GetComponent<Image>();

        if (GManager.instance.FriendFlg[GManager.instance.selectKekka] != 0)
        {
            cardi.sprite = ResourceManager.instance.card[cardName];
            ChaSet2.text = GManager.instance.Friend[GManager.instance.Language, GManager.instance.selectKekka];
            string[] friendSetuList = GManager.instance.FriendSetu[GManager.instance.Language, GManager.instance.selectKekka].Split('★');
            ChaSet3.text = friendSetuList[0];
            if (GManager.instance.FriendFlg[GManager.instance.selectKekka] >= 3)
            {
                if (GManager.instance.selectKekka != 13 && GManager.instance.selectKekka != 12) { ChaSet3.text += friendSetuList[1]; }
                else
                {
                    if ((GManager.instance.selectKekka == 13 && GManager.instance.FriendFlg[13] >= 6) || (GManager.instance.selectKekka == 12 && GManager.instance.FriendFlg[12] >= 6))
                    {
                        ChaSet3.text += friendSetuList[1];
                    }
                }
            }
        }
        else
        {
            cardi.sprite = ResourceManager.instance.card["galcard51"];
            ChaSet2.text = "";
            ChaSet3.text = "？？？";
        }
        transform.DOLocalMove(new Vector3(-360, 215, 0), 0.2f);
    }
    /// <summary>
    /// Opens the achievement list from system[5] with achievements 1 to 23, locked ones shown as
    /// "？？？". Rows 1 to 13 go into memsetuT and 14 to 23 into memsetuT2, and the hint frame stays
    /// on for the descriptions. The cursor starts on achievement 1 at (-310, 215); CurX is set too,
    /// because this cursor moves on both axes.
    /// </summary>
    void zukanHyo3()
    {
        hyozi = 32;
        pageMax = 23;
        bokasi.SetActive(true);
        hintWaku.SetActive(true);
        ResourceManager.instance.system[3] = Instantiate(ResourceManager.instance.system[5], ResourceManager.instance.canvas.transform);
        transform.SetAsLastSibling();
        GManager.instance.CurY = 215;
        GManager.instance.CurX = -310;
        GManager.instance.selectKekka = 1;

        Transform ChaS = ResourceManager.instance.system[3].transform.Find("memsetuT");
        TextMeshProUGUI ChaSet = ChaS.GetComponent<TextMeshProUGUI>();
        Transform ChaSL = ResourceManager.instance.system[3].transform.Find("memsetuT2");
        TextMeshProUGUI ChaSetL = ChaSL.GetComponent<TextMeshProUGUI>();
        ChaSet.text = "";

        for (int i = 1; i <= pageMax; i++)
        {
            if(i <= 13)
            {
                ChaSet.text += " ";
                if (GManager.instance.AchieveFlg[i] == 0)
                {
                    ChaSet.text += "？？？\n";
                }
                else
                {
                    ChaSet.text += GManager.instance.Achieve[GManager.instance.Language, i] + "\n";
                }
            }
            else
            {
                ChaSetL.text += " ";
                if (GManager.instance.AchieveFlg[i] == 0)
                {
                    ChaSetL.text += "？？？\n";
                }
                else
                {
                    ChaSetL.text += GManager.instance.Achieve[GManager.instance.Language, i] + "\n";
                }
            }

        }

        // The hint starts with achievement 1's description, matching the selection.
        hintTCom.text = GManager.instance.AchieveSetu[GManager.instance.Language, GManager.instance.selectKekka];

        transform.DOLocalMove(new Vector3(-310, 215, 0), 0.2f);

    }

    /// <summary>
    /// Shows the syuppatu rewards with three rows: take all, money only, take nothing. Text
    /// containing a line break is already two lines, so it gets one fewer blank line, and the
    /// option rows start on the same line either way. selectSys2 then steps the cursor by 29 from y
    /// -15 and routes Submit to the reward branch in Update.
    /// </summary>
    void bonus()
    {
        menuWin.SetActive(true);
        winTitle.text = "BONUS";
        if (bonusMes.Contains("\n"))
        {
            winText.text = bonusMes + "\n\n";
        }
        else
        {
            winText.text = bonusMes + "\n\n\n";
        }
        switch (GManager.instance.Language)
        {
            case 0:
                winText.text += "【全部受け取る】\n【お金だけ】\n【受け取らない】";
                break;
            case 1:
                winText.text += "[Receive All]\n[Money Only]\n[Do Not Receive]";
                break;
            case 2:
                winText.text += "【全部領取】\n【只領金錢】\n【不領取】";
                break;
            case 3:
                winText.text += "【全部领取】\n【只领金钱】\n【不领取】";
                break;
            case 4:
                winText.text += "【전부 받기】\n【돈만】\n【받지 않기】";
                break;
        }
        GManager.instance.selectKekka = 0;
        GManager.instance.gameState = "selectSys2";
        transform.DOLocalMove(new Vector3(-110, -15, 0), 0.3f);
        GManager.instance.CurY = -15f;
    }
}
