/*
 * Drives the non-battle screens of the battle controller (a casino roulette, a shop or inn
 * counter, and talk menus), plus the camera and entry tweens that open a battle. The casino path
 * runs in order: casino builds the scene, casino2 picks a result and pays out at once, hantei
 * announces it and sets gameState to "casino", and talkEnd either offers another spin or sets
 * anime to 99 so that a later talkEnd reloads the map scene. shop, talkEnd and talkmenuEnd share
 * the gameState string, the anime flag, the rest counter and keyOk on GManager.instance to decide
 * which menu to redraw or how to leave. Fungus flowchart messages hand control to dialogue between
 * these steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using UnityEngine.SceneManagement;
using System.Linq;
using System;
using Fungus;

public partial class BattleCtrl : MonoBehaviour
{
    /// <summary>
    /// カード拡縮
    /// </summary>
    IEnumerator bayon2()
    {
        // Menu 12 pulses two cards: slot 0 and the card one past selectKekka, so selectKekka
        // counts from the card after slot 0.
        if (menu == 12)
        {
            // Each branch grows the target to 1.5 times its scale over 0.3 seconds, then snaps it
            // back to the saved scale when the tween completes.
            Vector3 _originalScale = ObjCard[0].transform.localScale;

            ObjCard[0].transform.DOScale(_originalScale * 1.5f, 0.3f).OnComplete(() =>
            {
                ObjCard[0].transform.localScale = _originalScale;
            });

            // The same local is reused for the second card; the OnComplete lambdas read the
            // variable, not a copy, when they run.
            _originalScale = ObjCard[GManager.instance.selectKekka + 1].transform.localScale;

            ObjCard[GManager.instance.selectKekka + 1].transform.DOScale(_originalScale * 1.5f, 0.3f).OnComplete(() =>
            {
                ObjCard[GManager.instance.selectKekka + 1].transform.localScale = _originalScale;
            });

            // The wait matches the 0.3 second tween, so the coroutine ends as the pulse finishes.
            yield return new WaitForSeconds(0.3f);
        }
        else if (menu == 13)
        {
            Vector3 _originalScale = ResourceManager.instance.member[1].transform.localScale;

            ResourceManager.instance.member[1].transform.DOScale(_originalScale * 1.5f, 0.3f).OnComplete(() =>
            {
                ResourceManager.instance.member[1].transform.localScale = _originalScale;
            });

            yield return new WaitForSeconds(0.3f);
        }
        else
        {
            // anime stays 1 for the length of the pulse and drops back to 0 at the end; talkEnd's
            // shop and hos branches redraw the menu only when anime is 0.
            anime = 1;

            // In the "rerik" state selectKekka indexes ObjCard directly; otherwise it goes through
            // ItemLinup to pick the item object to pulse.
            if (GManager.instance.gameState == "rerik")
            {
                Vector3 _originalScale = ObjCard[GManager.instance.selectKekka].transform.localScale;

                ObjCard[GManager.instance.selectKekka].transform.DOScale(_originalScale * 1.5f, 0.3f).OnComplete(() =>
                {
                    ObjCard[GManager.instance.selectKekka].transform.localScale = _originalScale;
                });
            }
            else
            {
                Vector3 _originalScale = ObjItem[ItemLinup[GManager.instance.selectKekka]].transform.localScale;

                ObjItem[ItemLinup[GManager.instance.selectKekka]].transform.DOScale(_originalScale * 1.5f, 0.3f).OnComplete(() =>
                {
                    ObjItem[ItemLinup[GManager.instance.selectKekka]].transform.localScale = _originalScale;
                });
            }
            yield return new WaitForSeconds(0.3f);
            anime = 0;
        }
    }

    /// <summary>
    /// カジノ
    /// </summary>
    void casino()
    {
        // The current player object is replaced by the "rabi" prefab, and its Animator is cached
        // so casino2 and hantei can switch between the rabi, rabi2 and rabi3 clips.
        Destroy(player);
        player = Instantiate(ResourceManager.instance.chara["rabi"]);
        playerAnim = player.GetComponent<Animator>();
        playerAnim.Play("rabi2");

        // rureto holds the roulette prefab; casino2 later looks up its "enban" child, so casino
        // must run before casino2.
        rureto = Instantiate(ResourceManager.instance.chara["rureto"]);
        BGcasino = Instantiate(ResourceManager.instance.chara["rureto4"]);

        dateTCom.text = "Bonus game";

        SoundManager.soundManager.PlayBgm(BGMType.cazino);
    }

    /// <summary>
    /// ショップ・宿
    /// </summary>
    void shop()
    {
        // keyOk 1 routes a later talkmenuEnd call into its first branch, which closes the menu and
        // returns to walking.
        GManager.instance.keyOk = 1;
        hintWaku.SetActive(true);

        // Only map[0] equal to 5 gives the shop; every other value gives the inn state "hos".
        if (GManager.instance.map[0] == 5)
        {
            GManager.instance.gameState = "shop";
        }
        else
        {
            GManager.instance.gameState = "hos";
        }

        if (GManager.instance.gameState == "shop")
        {
            // The scene is built only while rureto is null, so repeat calls just redraw the menu
            // without spawning the character, table and background again.
            if (rureto == null)
            {
                Destroy(player);
                player = Instantiate(ResourceManager.instance.chara["kinari"]);
                rureto = Instantiate(ResourceManager.instance.chara["table"]);
                BGcasino = Instantiate(ResourceManager.instance.chara["shop"]);

                SoundManager.soundManager.PlayBgm(BGMType.shop);

                dateTCom.text = GManager.instance.placeName[GManager.instance.Language, 7];

                // The character slides to x = -2 and the table to y = 2.8 over 0.5 seconds;
                // talkEnd's exit path reverses these to -6 and 0.
                player.transform.DOMoveX(-2f, 0.5f);
                rureto.transform.DOMoveY(2.8f, 0.5f);
            }

            // rest nonzero marks the first entry as already used; the menu keeps its four lines
            // either way.
            if (rest == 0)
            {
                // Languages 0 and 1 write selectTCom and languages 2 to 4 write selectT2Com; a
                // value outside 0 to 4 leaves both texts unchanged.
                switch (GManager.instance.Language)
                {
                    case 0:
                        selectTCom.text = "・休憩\n・アイテム\n・お別れ\n・退店";
                        break;
                    case 1:
                        selectTCom.text = "Rest\nItems\nGoodbye\nLeave";
                        break;
                    case 2:
                        selectT2Com.text = "：休息\n：道具\n：告別\n：離店";
                        break;
                    case 3:
                        selectT2Com.text = "：休息\n：道具\n：告别\n：离店";
                        break;
                    case 4:
                        selectT2Com.text = "：휴식\n：아이템\n：헤어지기\n：나가기";
                        break;
                }
            }
            else
            {
                switch (GManager.instance.Language)
                {
                    case 0:
                        selectTCom.text = "・休憩【済】\n・アイテム\n・お別れ\n・退店";
                        break;
                    case 1:
                        selectTCom.text = "Rest[Done]\nItems\nGoodbye\nLeave";
                        break;
                    case 2:
                        selectT2Com.text = "：休息【已完成】\n：道具\n：告別\n：離店";
                        break;
                    case 3:
                        selectT2Com.text = "：休息【已完成】\n：道具\n：告别\n：离店";
                        break;
                    case 4:
                        selectT2Com.text = "：휴식【완료】\n：아이템\n：헤어지기\n：나가기";
                        break;
                }
            }

            // Shop hints start at column 10 of the hint table, offset by the current selection;
            // for example selectKekka 2 shows hint 12.
            hintTCom.text = GManager.instance.hint[GManager.instance.Language, GManager.instance.selectKekka + 10];
        }
        else
        {
            // The inn mirrors the shop with a different character, background, BGM and place name
            // index 8, and a Training entry in place of Items.
            if (rureto == null)
            {
                Destroy(player);
                player = Instantiate(ResourceManager.instance.chara["nodoka"]);
                rureto = Instantiate(ResourceManager.instance.chara["table"]);
                BGcasino = Instantiate(ResourceManager.instance.chara["hos"]);

                SoundManager.soundManager.PlayBgm(BGMType.hos);

                dateTCom.text = GManager.instance.placeName[GManager.instance.Language, 8];

                player.transform.DOMoveX(-2f, 0.5f);
                rureto.transform.DOMoveY(2.8f, 0.5f);
            }
            if (rest == 0)
            {
                switch (GManager.instance.Language)
                {
                    case 0:
                        selectTCom.text = "・休憩\n・特訓\n・お別れ\n・退店";
                        break;
                    case 1:
                        selectTCom.text = "Rest\nTraining\nGoodbye\nLeave";
                        break;
                    case 2:
                        selectT2Com.text = "：休息\n：特訓\n：告別\n：離店";
                        break;
                    case 3:
                        selectT2Com.text = "：休息\n：特训\n：告别\n：离店";
                        break;
                    case 4:
                        selectT2Com.text = "：휴식\n：특훈\n：헤어지기\n：나가기";
                        break;
                }
            }
            else
            {
                switch (GManager.instance.Language)
                {
                    case 0:
                        selectTCom.text = "・休憩【済】\n・特訓\n・お別れ\n・退店";
                        break;
                    case 1:
                        selectTCom.text = "Rest[Done]\nTraining\nGoodbye\nLeave";
                        break;
                    case 2:
                        selectT2Com.text = "：休息【已完成】\n：特訓\n：告別\n：離店";
                        break;
                    case 3:
                        selectT2Com.text = "：休息【已完成】\n：特训\n：告别\n：离店";
                        break;
                    case 4:
                        selectT2Com.text = "：휴식【완료】\n：특훈\n：헤어지기\n：나가기";
                        break;
                }
            }

            // Inn hints start at column 14, four past the shop block, so the two four-line menus
            // do not share hint entries.
            hintTCom.text = GManager.instance.hint[GManager.instance.Language, GManager.instance.selectKekka + 14];
        }

        curAnim.Play("cur");
        // The cursor starts at the first menu line, y = 95, and this object slides to (180, 95)
        // over 0.2 seconds.
        GManager.instance.CurY = 95f;
        this.transform.DOLocalMove(new Vector3(180f, GManager.instance.CurY, 0f), 0.2f);
    }

    void casino2()
    {
        // Random.Range with int arguments excludes the upper bound, so kekka is 0 to 5 and each of
        // the six stops has equal odds.
        int kekka = UnityEngine.Random.Range(0, 6);

        // Stops sit 60 degrees apart from -30 to 270; each pairs a wheel angle with a base payout,
        // and 270 degrees pays the least.
        if (kekka == 0)
        {
            targetAngle = -30f;
            money = 20;
        }
        else if (kekka == 1)
        {
            targetAngle = 30f;
            money = 30;
        }
        else if (kekka == 2)
        {
            targetAngle = 90f;
            money = 40;
        }
        else if (kekka == 3)
        {
            targetAngle = 150f;
            money = 50;
        }
        else if (kekka == 4)
        {
            targetAngle = 210f;
            money = 60;
        }
        else
        {
            targetAngle = 270f;
            money = 10;
        }


        // Item[9] scales the payout: 1 doubles it and 2 quadruples it. For example kekka 3 gives
        // 150 degrees and 50, which becomes 200 when Item[9] is 2; any other value leaves it
        // unchanged.
        if (GManager.instance.Item[9] == 1)
        {
            money = money * 2;
        }
        else if (GManager.instance.Item[9] == 2)
        {
            money = money * 4;
        }

        // The winnings are added here, before any spin is shown; hantei only announces money and
        // refreshes the displayed total.
        GManager.instance.money = GManager.instance.money + money;

        playerAnim.Play("rabi");

        // enban is the wheel part found under the rureto instance; together with targetAngle it is
        // stored in fields for use outside this method.
        enban = rureto.transform.Find("enban").gameObject;

        // The "rureto" state marks the wheel as spinning, between casino2 and hantei.
        GManager.instance.gameState = "rureto";
    }

    void hantei()
    {
        // The sound, the star effect and anime 0 come first, so the effect plays while the message
        // is built.
        SeManager.seManager.PlaySE(SEType.money);

        Instantiate(FxStar, new Vector3(0, 3.5f, -13f), this.transform.rotation);
        anime = 0;

        // メッセージ作成
        switch (GManager.instance.Language)
        {
            // Languages 2 and 3 share one suffix; for a Language outside 0 to 4, message keeps the
            // text from the previous call.
            case 0:
                message = money.ToString() + "プリGet";
                break;
            case 1:
                message = money.ToString() + "Puri Get";
                break;
            case 2:
            case 3:
                message = money.ToString() + "普莉Get";
                break;
            case 4:
                message = money.ToString() + "프리 Get";
                break;
        }

        playerAnim.Play("rabi2");

        // Setting "casino" here makes the next talkEnd take its casino branch, which checks
        // targetAngle for another spin.
        GManager.instance.gameState = "casino";

        // The Fungus variable must be set before the message is sent, because the block started by
        // "message" reads it.
        flowchart.SetStringVariable("message", message);
        flowchart.SendFungusMessage("message");
        moneyTCom.text = GManager.instance.money.ToString();
    }

    void talkEnd2()
    {
        if (menu == 12)
        {
            // Menu 12 uses five card slots, 0 to 4; bayon2 pulses slot 0 and selectKekka + 1 from
            // this set.
            for (int i = 0; i <= 4; i++)
            {
                Destroy(ObjCard[i]);
            }
            Menu(2);
        }

        // Menu 13 is a separate if, not an else, but menu itself is not changed in the menu 12
        // block, so at most one of the two blocks runs in a call.
        if (menu == 13)
        {
            moneyTCom2.text = "";

            for (int i = 0; i <= 3; i++)
            {
                Destroy(ObjCard[i]);
            }

            // member[1], the object bayon2 pulses for menu 13, is destroyed with the cards before
            // the menu is closed with -1 and reopened as menu 1.
            Destroy(ResourceManager.instance.member[1]);
            Menu(-1);
            Menu(1);
        }

        anime = 0;
    }

    void talkmenuEnd()
    {
        // keyOk 1 comes from shop, so leaving the shop or inn lands here: the menu closes, the map
        // hint returns and isWalk is set, which then triggers the walk block below.
        if (GManager.instance.keyOk == 2 || GManager.instance.keyOk == 1)
        {
            Menu(-1);
            processVolume.SetActive(false);
            hintTCom.text = GManager.instance.hint[GManager.instance.Language, GManager.instance.map[0] + 20];
            hintWaku.SetActive(true);
            GManager.instance.gameState = "";
            GManager.instance.isWalk = true;
        }
        else if (GManager.instance.gameState == "talk")
        {
            // In the talk state, an existing card at selectKekka is removed and walking resumes;
            // with no card there, Menu(3) opens instead.
            if (ObjCard[GManager.instance.selectKekka] != null)
            {
                Destroy(ObjCard[GManager.instance.selectKekka]);
                GManager.instance.gameState = "walk";
            }
            else
            {
                Menu(3);
                GManager.instance.gameState = "";
            }
            hintWaku.SetActive(true);
            GManager.instance.isTouch = false;
        }

        // isWalk may already be true from earlier calls, so this block can run even when neither
        // branch above set it.
        if (GManager.instance.isWalk == true)
        {
            GManager.instance.gameState = "walk";
            Destroy(ObjCard[1]);
            moneyTCom.text = GManager.instance.money.ToString();
        }
        // keyOk is cleared on every path, so a repeated call cannot close the shop again.
        GManager.instance.keyOk = 0;
    }

    void talkEnd()
    {
        // One branch handles all ways out: anime 99 (leave for the map), "win" and "lose"; the
        // casino, shop and hos branches follow.
        if (anime == 99 || GManager.instance.gameState == "win" || GManager.instance.gameState == "lose")
        {
            // Rewards are only granted when Ttemochi is 0; with any other value the win still
            // clears the texts and ends the battle below.
            if (GManager.instance.gameState == "win" && Ttemochi == 0)
            {
                SoundManager.soundManager.StopBgm();

                // trainerId 11 to 15 set AchieveFlg 1 to 5, one flag per id.
                if (trainerId == 11)
                {
                    GManager.instance.AchieveFlg[1] = 1;
                }
                if (trainerId == 12)
                {
                    GManager.instance.AchieveFlg[2] = 1;
                }
                if (trainerId == 13)
                {
                    GManager.instance.AchieveFlg[3] = 1;
                }
                if (trainerId == 14)
                {
                    GManager.instance.AchieveFlg[4] = 1;
                }
                if (trainerId == 15)
                {
                    GManager.instance.AchieveFlg[5] = 1;
                }

                // The Fungus variables are set before any battle-end message is sent, since that
                // dialogue reads player, Partner and Friend.
                flowchart.SetIntegerVariable("player", GManager.instance.player);

                // At placeNo 5 the flowchart gets the current partner and Friend 0; the trainer
                // checks below may then overwrite these values.
                if (GManager.instance.placeNo == 5)
                {
                    flowchart.SetIntegerVariable("Partner", GManager.instance.partner);
                    flowchart.SetIntegerVariable("Friend", 0);
                }

                // trainerId 21 to 24 set AchieveFlg 6 to 9; when FriendFlg 8 to 11 respectively is
                // at least 2 and AchieveFlg 13 to 16 is still 0, Friend becomes 1 and the flag is
                // set so this fires once.
                if (trainerId == 21)
                {
                    GManager.instance.AchieveFlg[6] = 1;

                    if (GManager.instance.FriendFlg[8] >= 2 && GManager.instance.AchieveFlg[13] == 0)
                    {
                        flowchart.SetIntegerVariable("Friend", 1);
                        GManager.instance.AchieveFlg[13] = 1;
                    }
                }
                if (trainerId == 22)
                {
                    GManager.instance.AchieveFlg[7] = 1;

                    if (GManager.instance.FriendFlg[9] >= 2 && GManager.instance.AchieveFlg[14] == 0)
                    {
                        flowchart.SetIntegerVariable("Friend", 1);
                        GManager.instance.AchieveFlg[14] = 1;
                    }
                }
                if (trainerId == 23)
                {
                    GManager.instance.AchieveFlg[8] = 1;

                    if (GManager.instance.FriendFlg[10] >= 2 && GManager.instance.AchieveFlg[15] == 0)
                    {
                        flowchart.SetIntegerVariable("Friend", 1);
                        GManager.instance.AchieveFlg[15] = 1;
                    }
                }
                if (trainerId == 24)
                {
                    GManager.instance.AchieveFlg[9] = 1;

                    if (GManager.instance.FriendFlg[11] >= 2 && GManager.instance.AchieveFlg[16] == 0)
                    {
                        flowchart.SetIntegerVariable("Friend", 1);
                        GManager.instance.AchieveFlg[16] = 1;
                    }
                }
                // trainerId 25 and 26 check LovePar column 0 and 1 for the current player; a value
                // above 30 gives Partner 0, sets the one-time flag and raises two FriendFlg
                // entries to 3, a value of 30 or less gives -1, and a repeat win gives 99.
                if (trainerId == 25)
                {
                    GManager.instance.AchieveFlg[10] = 1;
                    if (GManager.instance.AchieveFlg[19] == 0)
                    {
                        if (GManager.instance.LovePar[GManager.instance.player, 0] > 30)
                        {
                            flowchart.SetIntegerVariable("Partner", 0);

                            GManager.instance.AchieveFlg[19] = 1;

                            GManager.instance.FriendFlg[3] = 3;
                            GManager.instance.FriendFlg[7] = 3;
                        }
                        else
                        {
                            flowchart.SetIntegerVariable("Partner", -1);
                        }
                    }
                    else
                    {
                        flowchart.SetIntegerVariable("Partner", 99);
                    }
                }
                if (trainerId == 26)
                {
                    GManager.instance.AchieveFlg[11] = 1;
                    if (GManager.instance.AchieveFlg[20] == 0)
                    {
                        if (GManager.instance.LovePar[GManager.instance.player, 1] > 30)
                        {
                            flowchart.SetIntegerVariable("Partner", 0);

                            GManager.instance.AchieveFlg[20] = 1;

                            GManager.instance.FriendFlg[6] = 3;
                            GManager.instance.FriendFlg[4] = 3;
                        }
                        else
                        {
                            flowchart.SetIntegerVariable("Partner", -1);
                        }
                    }
                    else
                    {
                        flowchart.SetIntegerVariable("Partner", 99);
                    }
                }
                // trainerId 27 raises four FriendFlg entries to 3 on the first win, guarded by
                // AchieveFlg 21; on later wins it only passes Partner 99.
                if (trainerId == 27)
                {
                    GManager.instance.AchieveFlg[12] = 1;

                    if (GManager.instance.AchieveFlg[21] == 0)
                    {
                        GManager.instance.AchieveFlg[21] = 1;

                        GManager.instance.FriendFlg[1] = 3;
                        GManager.instance.FriendFlg[2] = 3;
                        GManager.instance.FriendFlg[5] = 3;
                        GManager.instance.FriendFlg[14] = 3;
                    }
                    else
                    {
                        flowchart.SetIntegerVariable("Partner", 99);
                    }
                }
            }

            // selectT2Com is only cleared for Language 2 and up, the languages that write it.
            selectTCom.text = "";
            if (GManager.instance.Language >= 2)
            {
                selectT2Com.text = "";
            }

            dateTCom.text = GManager.instance.placeName[GManager.instance.Language, GManager.instance.placeNo];

            // anime 99 is set by the casino branch after a final stop, so the next talkEnd arrives
            // here and returns to the map scene.
            if (anime == 99)
            {
                // The slide-out tweens reverse shop's entry moves; they are started just before
                // LoadScene.
                if (GManager.instance.gameState.Contains("hos") || GManager.instance.gameState == "shop")
                {
                    Sequence sequence = DOTween.Sequence();
                    sequence.Join(player.transform.DOMoveX(-6f, 0.5f));
                    sequence.Join(rureto.transform.DOMoveY(0, 0.5f));
                }

                // gameKidou 2 and hasi 1 are stored on GManager.instance before LoadScene so they
                // carry into the map scene; hasi 1 also picks hint 28 in the shared tail.
                GManager.instance.gameKidou = 2;
                GManager.instance.isWalk = true;

                GManager.instance.hasi = 1;
                SceneManager.LoadScene(GManager.instance.mapName);
                SoundManager.soundManager.PlayBgm(BGMType.None);
                return;
            }

            if (GManager.instance.gameState == "win")
            {
                Destroy(Bstatus);
                Destroy(Estatus);
                Destroy(ResourceManager.instance.tokusei[1]);
                Destroy(ResourceManager.instance.tokusei[2]);

                // The end message is picked by comparing columns 4 and 5 of the selected member's
                // party row: greater or equal sends battleEndL, less sends battleEnd.
                if (GManager.instance.party[selectMember, 4] >= GManager.instance.party[selectMember, 5])
                {
                    flowchart.SendFungusMessage("battleEndL");
                }
                else
                {
                    flowchart.SendFungusMessage("battleEnd");
                }
                return;
            }

            // A loss does not return; it falls through to the shared tail, which clears gameState
            // and advances stage, and nextScene "Room" skips the cur2 cursor there.
            if (GManager.instance.gameState == "lose")
            {
                GManager.instance.nextScene = "Room";
                flowchart.SendFungusMessage("battleLose");

                // AchieveFlg 23 is set after the message is sent; the dialogue runs later, so it
                // is set before any of it plays.
                GManager.instance.AchieveFlg[23] = 1;
            }

            if (anime == 99)
            {
                anime = 0;
            }
        }
        else if (GManager.instance.gameState == "casino")
        {
            // The spin-again stops (base payout 10, 30 or 50) are told by their wheel angle, since
            // casino2 has already scaled money by the charm.
            if (targetAngle == 270f || targetAngle == 30f || targetAngle == 150f)
            {
                playerAnim.Play("rabi");
                rumes = Instantiate(ResourceManager.instance.chara["rureto3"]);
                flowchart.SendFungusMessage("casino3");
                return;
            }
            else
            {
                // A stop with no spin-again ends the casino only while anime is 0; with any other
                // anime value the call falls through to the shared tail.
                if (anime == 0)
                {
                    playerAnim.Play("rabi3");
                    rumes = Instantiate(ResourceManager.instance.chara["rureto2"]);
                    flowchart.SendFungusMessage("casinoEnd");
                    // anime 99 makes the following talkEnd take the exit path above.
                    anime = 99;
                    return;
                }
            }
        }
        else if (GManager.instance.gameState == "shop")
        {
            // When anime is 0 the shop menu is redrawn and the call returns, keeping the player in
            // the shop; otherwise it falls through to the shared tail.
            if (anime == 0)
            {
                if (rest == 0)
                {
                    switch (GManager.instance.Language)
                    {
                        case 0:
                            selectTCom.text = "・休憩\n・アイテム\n・お別れ\n・退店";
                            break;
                        case 1:
                            selectTCom.text = "Rest\nItems\nGoodbye\nLeave";
                            break;
                        case 2:
                            selectT2Com.text = "：休息\n：道具\n：告別\n：離店";
                            break;
                        case 3:
                            selectT2Com.text = "：休息\n：道具\n：告别\n：离店";
                            break;
                        case 4:
                            selectT2Com.text = "：휴식\n：아이템\n：헤어지기\n：나가기";
                            break;
                    }
                }
                else
                {
                    switch (GManager.instance.Language)
                    {
                        case 0:
                            selectTCom.text = "・休憩【済】\n・アイテム\n・お別れ\n・退店";
                            break;
                        case 1:
                            selectTCom.text = "Rest[Done]\nItems\nGoodbye\nLeave";
                            break;
                        case 2:
                            selectT2Com.text = "：休息【已完成】\n：道具\n：告別\n：離店";
                            break;
                        case 3:
                            selectT2Com.text = "：休息【已完成】\n：道具\n：告别\n：离店";
                            break;
                        case 4:
                            selectT2Com.text = "：휴식【완료】\n：아이템\n：헤어지기\n：나가기";
                            break;
                    }
                }
                // The menu redraw repeats shop's text and hint offset 10, but leaves the cursor
                // position as it was.
                curAnim.Play("cur");
                hintWaku.SetActive(true);
                // keyOk is cleared here rather than set to 1, so talkmenuEnd does not treat this
                // state as leaving the shop.
                hintTCom.text = GManager.instance.hint[GManager.instance.Language, GManager.instance.selectKekka + 10];
                GManager.instance.keyOk = 0;
                return;
            }
        }
        else if (GManager.instance.gameState.Contains("hos"))
        {
            // Contains("hos") accepts any state string holding "hos", not only the exact value
            // that shop sets.
            if (anime == 0)
            {
                if (rest == 0)
                {
                    switch (GManager.instance.Language)
                    {
                        case 0:
                            selectTCom.text = "・休憩\n・特訓\n・お別れ\n・退店";
                            break;
                        case 1:
                            selectTCom.text = "Rest\nTraining\nGoodbye\nLeave";
                            break;
                        case 2:
                            selectT2Com.text = "：休息\n：特訓\n：告別\n：離店";
                            break;
                        case 3:
                            selectT2Com.text = "：休息\n：特训\n：告别\n：离店";
                            break;
                        case 4:
                            selectT2Com.text = "：휴식\n：특훈\n：헤어지기\n：나가기";
                            break;
                    }
                }
                else
                {
                    switch (GManager.instance.Language)
                    {
                        case 0:
                            selectTCom.text = "・休憩【済】\n・特訓\n・お別れ\n・退店";
                            break;
                        case 1:
                            selectTCom.text = "Rest[Done]\nTraining\nGoodbye\nLeave";
                            break;
                        case 2:
                            selectT2Com.text = "：休息【已完成】\n：特訓\n：告別\n：離店";
                            break;
                        case 3:
                            selectT2Com.text = "：休息【已完成】\n：特训\n：告别\n：离店";
                            break;
                        case 4:
                            selectT2Com.text = "：휴식【완료】\n：특훈\n：헤어지기\n：나가기";
                            break;
                    }
                }
                curAnim.Play("cur");
                hintWaku.SetActive(true);
                // Inn hints use offset 14, matching shop's inn branch.
                hintTCom.text = GManager.instance.hint[GManager.instance.Language, GManager.instance.selectKekka + 14];
                GManager.instance.keyOk = 0;
                return;
            }
        }

        // Shared tail for every path that did not return: it refreshes money, clears gameState and
        // advances stage.
        moneyTCom.text = GManager.instance.money.ToString();
        GManager.instance.gameState = "";

        // Stage steps are checked in order, 0, 7, 6, then max. For example stage 0 goes to 1;
        // stage 6 goes to 7; stage 7 jumps to 10 and reruns Start; stage 2 with max 2 goes to 3;
        // stage 1 with max 4 goes to 3.
        if (GManager.instance.stage == 0)
        {
            GManager.instance.stage = 1;
        }
        else if (GManager.instance.stage == 7)
        {
            // Start runs again after stage becomes 10, so it sees the new value.
            GManager.instance.stage = 10;
            Start();
        }
        else if (GManager.instance.stage == 6)
        {
            GManager.instance.stage = 7;
        }
        else if (GManager.instance.stage == max)
            GManager.instance.stage++;   //max以上の場合2増えちゃうたえ
        else
            GManager.instance.stage = GManager.instance.stage + 2;

        // max is reset to one past the new stage; stage 3 gives max 4, so the next call adds 2
        // unless stage now equals max.
        max = GManager.instance.stage + 1;

        // The cur2 cursor is skipped when nextScene is "Room", which the lose path sets.
        if (GManager.instance.nextScene != "Room")
        {
            curAnim.Play("cur2");
            hintWaku.SetActive(true);
        }

        // hasi 0 shows the map hint at column map[0] + 20; any other value shows hint 28.
        if (GManager.instance.hasi == 0)
        {
            hintTCom.text = GManager.instance.hint[GManager.instance.Language, GManager.instance.map[0] + 20];
        }
        else
        {
            hintTCom.text = GManager.instance.hint[GManager.instance.Language, 28];
        }

        // isTouch is cleared once and the state becomes "walk", overriding the empty gameState set
        // above.
        if (GManager.instance.isTouch)
        {
            GManager.instance.isTouch = false;
            GManager.instance.gameState = "walk";
        }
    }

    void bgm()
    {
        // Plays BGMType.None, the same call the exit path makes after loading the map scene.
        SoundManager.soundManager.PlayBgm(BGMType.None);
    }

    /// <summary>
    /// カメラを戻す
    /// </summary>
    void cameraU()
    {
        SoundManager.soundManager.StopBgm();

        Destroy(player);

        // Both camera tweens take 1.5 seconds and run together, ending at (0, 2.8, -15) facing 5
        // degrees down.
        Camera.main.transform.DOLocalMove(new Vector3(0, 2.8f, -15f), 1.5f);
        Camera.main.transform.DORotate(new Vector3(5, 0, 0), 1.5f);

        // A star is appended to the enemy name when Esinka is nonzero, and to the player name the
        // same way when sinka is nonzero.
        EnameCom.text = GManager.instance.galName[GManager.instance.Language, EgalID];

        if (Esinka != 0)
        {
            EnameCom.text = EnameCom.text + "★";
        }

        ELvCom.text = "Lv." + EgalLv.ToString();
        // The enemy status shows Ehp over Ehp, so it always reads as full health at the start.
        EstatusCom.text = Ehp.ToString() + "/" + Ehp.ToString();

        nameCom.text = GManager.instance.galName[GManager.instance.Language, galID];

        if (sinka != 0)
        {
            nameCom.text = nameCom.text + "★";
        }

        LvCom.text = "Lv." + galLv.ToString();
        // Player status lines are hp over max, then gp over max, then a blank line, each prefixed
        // with a full-width space.
        statusCom.text = galhp.ToString() + "/" + galhpMax.ToString() + "\n　" + gp.ToString() + "/" + gpMax.ToString() + "\n　\n";

        // The five coroutines start in the same frame and run together; EneJump waits one second
        // before spawning the enemy.
        StartCoroutine(EneJump());
        StartCoroutine(chaJump());
        StartCoroutine(toumes());
        StartCoroutine(cardhyo());
        StartCoroutine(cardkuba(0));
    }

    /// <summary>
    /// 敵キャラ出現
    /// </summary>
    /// <returns></returns>
    IEnumerator EneJump()
    {
        // The one second delay lets the 1.5 second camera move from cameraU get underway before
        // the enemy appears.
        yield return new WaitForSeconds(1);

        // The prefab key is "gal" plus the id, so EgalID 12 loads "gal12".
        string a = "gal" + EgalID.ToString();

        btlEne = Instantiate(ResourceManager.instance.gal[a], new Vector3(8, -5, -7), Quaternion.identity);
        btlEneAnim = btlEne.GetComponent<Animator>();

        // The enemy jumps from (8, -5, -7) to (3.5, 0.3, -4.5) in one hop of power 1 while scaling
        // to 0.8, both over 0.5 seconds with linear easing.
        btlEne.transform.DOJump(new Vector3(3.5f, 0.3f, -4.5f), 1, 1, 0.5f).SetEase(Ease.Linear);
        btlEne.transform.DOScale(Vector3.one * 0.8f, 0.5f).SetEase(Ease.Linear);

        // galData column 5 picks the landing sound: 0 gives zun1, 1 gives zun2, any other value
        // gives zun3.
        if (GManager.instance.galData[EgalID, 5] == 0)
        {
            SeManager.seManager.PlaySE(SEType.zun1);
        }
        else if (GManager.instance.galData[EgalID, 5] == 1)
        {
            SeManager.seManager.PlaySE(SEType.zun2);
        }
        else
        {
            SeManager.seManager.PlaySE(SEType.zun3);
        }

        // An empty Tname builds the line from galToku and the name; otherwise the line names Tname
        // as the one sending out the enemy.
        if (Tname == "")
        {
            switch (GManager.instance.Language)
            {
                case 0:
                    ViewDamage(GManager.instance.galToku[GManager.instance.Language, EgalID] + "の" + GManager.instance.galName[GManager.instance.Language, EgalID] + "があらわれた！");
                    break;
                case 1:
                    ViewDamage(GManager.instance.galToku[GManager.instance.Language, EgalID] + "'s " + GManager.instance.galName[GManager.instance.Language, EgalID] + " appeared!");
                    break;
                case 2:
                    ViewDamage(GManager.instance.galToku[GManager.instance.Language, EgalID] + "的" + GManager.instance.galName[GManager.instance.Language, EgalID] + "出現了！");
                    break;
                case 3:
                    ViewDamage(GManager.instance.galToku[GManager.instance.Language, EgalID] + "的" + GManager.instance.galName[GManager.instance.Language, EgalID] + "出现了！");
                    break;
                case 4:
                    ViewDamage(GManager.instance.galToku[GManager.instance.Language, EgalID] + "의 " + GManager.instance.galName[GManager.instance.Language, EgalID] + "가 나타났다!");
                    break;
            }
        }
        else
        {
            switch (GManager.instance.Language)
            {
                case 0:
                    ViewDamage(Tname + "は" + GManager.instance.galName[GManager.instance.Language, EgalID] + "を繰り出した！");
                    break;
                case 1:
                    ViewDamage(Tname + " sent out " + GManager.instance.galName[GManager.instance.Language, EgalID] + "!");
                    break;
                case 2:
                    ViewDamage(Tname + "派出了" + GManager.instance.galName[GManager.instance.Language, EgalID] + "！");
                    break;
                case 3:
                    ViewDamage(Tname + "派出了" + GManager.instance.galName[GManager.instance.Language, EgalID] + "！");
                    break;
                case 4:
                    ViewDamage(Tname + "는 " + GManager.instance.galName[GManager.instance.Language, EgalID] + "를 내보냈다!");
                    break;
            }
        }
    }
}
