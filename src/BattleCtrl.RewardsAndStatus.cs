/*
 * Handles the battle scene's end-of-battle and per-turn bookkeeping: level-ups, medals and
 * recruitment are written into the shared GManager.instance.party table, the status-effect and
 * stat labels are redrawn, and the battle is closed. Results go out two ways: straight into
 * GManager.instance fields and UI texts, and as a "message" string stored in the Fungus flowchart.
 * Each card reveal uses the same DOTween pattern. The card turns edge-on, a callback swaps its
 * content, and the card turns back. izyo and Eizyo are parallel counter arrays for the ally and
 * the enemy, and zyoutaiHyo both ticks and renders them. cameraD ends the battle in one of two
 * ways: it loads the Loading scene, or it pulls the camera back and reloads the map scene.
 */
using DG.Tweening;
using Fungus;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class BattleCtrl : MonoBehaviour
{
    //レベルアップ
    void LevelUp()
    {
        // Party columns used here are 1 level, 2 current HP, 3 max HP, 4 experience and 5
        // experience needed. Both HP columns rise by 3, so the gain is also a heal.
        GManager.instance.party[selectMember, 1]++;
        GManager.instance.party[selectMember, 2] += 3;
        GManager.instance.party[selectMember, 3] += 3;
        // Subtracting the requirement, instead of zeroing, keeps the surplus. Level 3 with 5 exp
        // and 4 needed becomes level 4 with 1 exp, and the next line sets the new requirement to 4
        // + 1 = 5.
        GManager.instance.party[selectMember, 4] -= GManager.instance.party[selectMember, 5];
        GManager.instance.party[selectMember, 5] = GManager.instance.party[selectMember, 1] + 1;

        // The slider and the cached gal fields are refreshed from the party row, so the battle UI
        // shows the new level right away.
        slExp.value = GManager.instance.party[selectMember, 4];
        slExp.maxValue = GManager.instance.party[selectMember, 5];
        galLv = GManager.instance.party[selectMember, 1];
        galhp = GManager.instance.party[selectMember, 2];
        galhpMax = GManager.instance.party[selectMember, 3];
        LvCom.text = "Lv." + galLv.ToString();
        // Rebuilds the ally label as current/max HP followed by gp/gpMax, using the updated HP
        // values.
        statusCom.text = galhp.ToString() + "/" + GManager.instance.party[selectMember, 3] + "\n　" + gp.ToString() + "/" + gpMax.ToString() + "\n \n";
        slHp.maxValue = GManager.instance.party[selectMember, 3];

        // レベルUPカードの表示
        // ドットウィン設定　0.25秒でY軸を90度回転  Append 実行中アニメーションの後に待機中のアニメーションを挿入しsequenceに追加。
        // SetEase イージングの設定　ドットウィンの始めと終わりはゆっくり
        // AppendCallbackでリザルトコメントを表示の後Y軸を0度回転。AppendCallbackでリザルトコメントを表示を挿入。
        DOTween.Sequence()
            .Append(Result.transform.DORotate(new Vector3(0, 90, 0), 0.25f)
            .SetEase(Ease.InOutQuad))
            .AppendCallback(() =>
            {
                // This callback runs at the 90-degree midpoint, where the card is edge-on, so the
                // text swap is not seen. The label shows the money that the win paid, as the
                // result card does.
                ResultTCom.text = 1 + "\n" + (GManager.instance.money - moneyBefore) + "\n" + "\n" + "Level UP!!";
            })
            .Append(Result.transform.DORotate(new Vector3(0, 0, 0), 0.25f)
            .SetEase(Ease.InOutQuad));
        SeManager.seManager.PlaySE(SEType.Lvup);          //効果音
        // The firework is spawned at a fixed world position, rotated -90 on X, and no reference to
        // it is kept here.
        Instantiate(FxWin, new Vector3(-1.7f, 1.8f, -9), Quaternion.Euler(-90, 0, 0));  //ファイアーワーク表示

        // Language picks the text: 0 Japanese, 1 English, 2 traditional Chinese, 3 simplified
        // Chinese, 4 Korean. Any other value leaves message unchanged, so the flowchart gets the
        // previous text.
        switch (GManager.instance.Language)
        {
            case 0:
                message = GManager.instance.galName[GManager.instance.Language, galID] + "はレベルが上った！"
                    + "最大HP+3！";
                break;
            case 1:
                message = GManager.instance.galName[GManager.instance.Language, galID] + " leveled up! "
                    + "HP +3!";
                break;
            case 2:
                message = GManager.instance.galName[GManager.instance.Language, galID] + "的等級提升了！"
                    + "HP+3！";
                break;
            case 3:
                message = GManager.instance.galName[GManager.instance.Language, galID] + "的等级提升了！"
                    + "HP+3！";
                break;
            case 4:
                message = GManager.instance.galName[GManager.instance.Language, galID] + "의 레벨이 올랐다! "
                    + "HP+3!";
                break;
        }
        // Stores the chosen text in the Fungus "message" string variable, which is how this method
        // passes its result on.
        flowchart.SetStringVariable("message", message);      //メッセージ書込
    }

    //勲章を取った
    void meroGal2()
    {
        // Column 11 is the medal count. zyoutaiHyo multiplies it by hosei when showing the ally's
        // three stats, so one more medal raises each shown stat by that factor while galData is
        // left untouched.
        GManager.instance.party[selectMember, 11]++;

        // Same five-language switch as LevelUp, with galID choosing the name.
        switch (GManager.instance.Language)
        {
            case 0:
                message = GManager.instance.galName[GManager.instance.Language, galID] + "は勲章をもらった！"
                    + "全ステータス+1！";
                break;
            case 1:
                message = GManager.instance.galName[GManager.instance.Language, galID] + " received a medal! "
                    + "All stats +1!";
                break;
            case 2:
                message = GManager.instance.galName[GManager.instance.Language, galID] + "獲得了勳章！"
                    + "全能力+1！";
                break;
            case 3:
                message = GManager.instance.galName[GManager.instance.Language, galID] + "获得了勋章！"
                    + "全能力+1！";
                break;
            case 4:
                message = GManager.instance.galName[GManager.instance.Language, galID] + "는 훈장을 받았다! "
                    + "모든 능력+1!";
                break;
        }
        flowchart.SetStringVariable("message", message);      //メッセージ書込
    }

    //メロメロ
    void meroGal()
    {
        // Fint is reset to 0 first, so the flowchart sees 0 whenever Eizyo[8] is not 1, and sees 1
        // only on the branch below.
        flowchart.SetIntegerVariable("Fint", 0);
        if (Eizyo[8] == 1)                         //メロメロだと
        {
            flowchart.SetIntegerVariable("Fint", 1);
            SeManager.seManager.PlaySE(SEType.syan);            //効果音ショボーン
            //一覧の最後にガルのプレハブを追加し、画像を表示
            ObjCard[7] = Instantiate(ResourceManager.instance.cardPrefab2, canvas.transform);
            Image img = ObjCard[7].GetComponent<Image>();
            // The card starts on the galcard51 face. The sequence below swaps in the enemy's own
            // name and sprite at the 90-degree point, while the card is edge-on.
            img.sprite = ResourceManager.instance.card["galcard51"];
            ObjCard[7].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 40);
            ObjCard[7].transform.localScale = Vector3.one;
            // ドットウィンのシーケンスを作成 0.25秒でY軸を90度回転 Append 実行中アニメーションの後に待機中のアニメーションを挿入しsequenceに追加。
            // SetEase イージングの設定　ドットウィンの始めと終わりはゆっくり
            // Y軸90度後にガルコマのタイトル文字を表示し。ガルコマの画像表示
            DOTween.Sequence()
                .Append(ObjCard[7].transform.DORotate(new Vector3(0, 90, 0), 0.25f)
                .SetEase(Ease.InOutQuad))
                .AppendCallback(() =>
                {
                    // The lambda reads ObjCard[7] when it runs, 0.25 seconds later, so that slot
                    // must still hold this card at that time.
                    ObjCard[7].transform.Find("Gtitle").GetComponent<TextMeshProUGUI>().text
                        = GManager.instance.galName[GManager.instance.Language, EgalID];
                    img.sprite = ResourceManager.instance.card["galcard" + EgalID.ToString()];
                })
                .Append(ObjCard[7].transform.DORotate(new Vector3(0, 0, 0), 0.25f)
                .SetEase(Ease.InOutQuad));
            // Marks the enemy as seen, so zyoutaiHyo shows its real stats instead of "？" from now
            // on.
            GManager.instance.zukan[EgalID] = 1;    //図鑑

            // Scans the six party slots for the first one whose column 0 is 0 and stores its index
            // in selectKekka. If no slot matches, selectKekka stays 0.
            GManager.instance.selectKekka = 0;
            for (int i = 0; i < 6; i++)
            {
                if(GManager.instance.party[i, 0] == 0)   //メンバーに空きがある
                {
                    GManager.instance.selectKekka = i;
                    break;
                }
            }
            // A selectKekka of 0 takes the party-full branch. A free slot at index 1 to 5 takes
            // the recruit branch.
            if(GManager.instance.selectKekka == 0)     //いっぱいで入れられないので
            {
                // Same language switch as above, with playerName placed after the enemy's name.
                switch (GManager.instance.Language)
                {
                    case 0:
                        message = GManager.instance.galName[GManager.instance.Language, EgalID] + "は"
                + playerName + "にメロメロだ！\nメンバーがいっぱいなので、おともだちになれませんでした。";
                        break;
                    case 1:
                        message = GManager.instance.galName[GManager.instance.Language, EgalID] + " is lovestruck over " 
                            + playerName + " !\nYour party is full, so you could not become friends.";
                        break;
                    case 2:
                        message = GManager.instance.galName[GManager.instance.Language, EgalID] + "被" + playerName
                            + "迷得神魂顛倒！\n成員已滿，無法成為朋友。";
                        break;
                    case 3:
                        message = GManager.instance.galName[GManager.instance.Language, EgalID] + "被" + playerName
                            + "迷得神魂颠倒！\n成员已满，无法成为朋友。";
                        break;
                    case 4:
                        message = GManager.instance.galName[GManager.instance.Language, EgalID] + "는 " + playerName
                            + "에게 러브 상태다!\n멤버가 가득 차서 친구가 될 수 없었습니다.";
                        break;
                }
                flowchart.SetStringVariable("message", message);
            }
            else
            {                
                // The friend message is built and stored before the slot is filled, and it names
                // EgalID twice.
                switch (GManager.instance.Language)
                {
                    case 0:
                        message = GManager.instance.galName[GManager.instance.Language, EgalID] + "は" 
                            + playerName + "にメロメロだ！\n" + GManager.instance.galName[GManager.instance.Language, EgalID]
                            + "とおともだちになりました。";
                        break;
                    case 1:
                        message = GManager.instance.galName[GManager.instance.Language, EgalID] + " lovestruck over "
                            + playerName + " !\n" + GManager.instance.galName[GManager.instance.Language, EgalID]
                            + " became your friend.";
                        break;
                    case 2:
                        message = GManager.instance.galName[GManager.instance.Language, EgalID] + "被" + playerName
                            + "迷得神魂顛倒！\n" + GManager.instance.galName[GManager.instance.Language, EgalID]
                            + "成為朋友了。";
                        break;
                    case 3:
                        message = GManager.instance.galName[GManager.instance.Language, EgalID] + "被" + playerName
                            + "迷得神魂顛倒！\n" + GManager.instance.galName[GManager.instance.Language, EgalID]
                            + "成为朋友了。";
                        break;
                    case 4:
                        message = GManager.instance.galName[GManager.instance.Language, EgalID] + "는 "
                            + playerName + "에게 러브 상태다!\n" + GManager.instance.galName[GManager.instance.Language, EgalID]
                            + "와 친구가 되었습니다.";
                        break;
                }
                flowchart.SetStringVariable("message", message);

                //メンバーに空きがあるので勧誘
                GManager.instance.party[GManager.instance.selectKekka, 0] = EgalID;
                GManager.instance.party[GManager.instance.selectKekka, 1] = EgalLv;
                GManager.instance.party[GManager.instance.selectKekka, 2] = EhpMax;
                GManager.instance.party[GManager.instance.selectKekka, 3] = EhpMax;
                GManager.instance.party[GManager.instance.selectKekka, 4] = 0;   //経験値
                GManager.instance.party[GManager.instance.selectKekka, 5] = EgalLv + 1; //最大経験値
                GManager.instance.party[GManager.instance.selectKekka, 6] = 0;          //特技状態異常
                GManager.instance.party[GManager.instance.selectKekka, 11] = 0;          //勲章
                // The four Ewaza entries go to columns 7 to 10, in order.
                for (int i = 0; i < 4; i++)
                {
                    GManager.instance.party[GManager.instance.selectKekka, i + 7] = Ewaza[i];
                }
            }
        }
        //終了でキャラ削除
        Destroy(Bstatus);
        Destroy(Estatus);
        //状態異常カード削除
        Destroy(ResourceManager.instance.tokusei[1]);
        Destroy(ResourceManager.instance.tokusei[2]);
    }

    //状態変化表示
    void zyoutaiHyo(int key)
    {
        // Only key 1 ticks the counters and applies the per-turn abilities. Any other key just
        // redraws the labels below.
        if (key == 1)                 //味方番
        {
            // Indices 0 to 4 are timed effects for both sides, and each non-zero counter drops by
            // one per call. A counter set to 3 shows as 2, then 1, then disappears over three
            // calls.
            for (int i = 0; i < 5; i++)
            {
                if (izyo[i] != 0)      //状態異常があれば
                {
                    izyo[i]--;        //numが0になると効果終了
                }
                if (Eizyo[i] != 0)      //状態異常があれば
                {
                    Eizyo[i]--;        //numが0になると効果終了
                }
            }

            // Random.Range with int bounds excludes the upper bound, so this block runs on a
            // result of 0 out of {0, 1}, half the time.
            if(Random.Range(0, 2) == 0)
            {
                // Column 4 of galData holds the ability code. Code 4 clears all five timed effects
                // on that side.
                if (GManager.instance.galData[galID, 4] == 4)     //みかわし持ち味方
                {
                    for (int i = 0; i < 5; i++)
                    {
                        if (izyo[i] != 0)      //状態異常があれば
                        {
                            izyo[i] = 0;        //numが0
                        }
                    }
                }
                if (GManager.instance.galData[EgalID, 4] == 4)   //みかわし持ち敵
                {
                    for (int i = 0; i < 5; i++)
                    {
                        if (Eizyo[i] != 0)      //状態異常があれば
                        {
                            Eizyo[i] = 0;        //numが0
                        }
                    }
                }

                // Code 8 resets only negative values among indices 5 to 7, the stat modifiers, so
                // positive boosts are kept.
                if (GManager.instance.galData[galID, 4] == 8)     //マイナスを０にする　味方
                {
                    for (int i = 5; i < 8; i++)
                    {
                        if (izyo[i] < 0)      //状態異常があれば
                        {
                            izyo[i] = 0;        //numが0
                        }
                    }
                }
                if (GManager.instance.galData[EgalID, 4] == 8)    　//マイナスを０にする　敵
                {
                    for (int i = 5; i < 8; i++)
                    {
                        if (Eizyo[i] < 0)      //状態異常があれば
                        {
                            Eizyo[i] = 0;        //numが0
                        }
                    }
                }
            }

            // Code 22 heals an eighth of max HP, using integer division and capped at max. Max 20
            // with current 17 gives 17 + 2 = 19, and a max of 7 heals 0.
            if (GManager.instance.galData[galID, 4] == 22)  //ギンギラギンの魅力　味方
            {
                galhp += galhpMax / 8;     //自分のHP回復
                if (galhp > galhpMax)
                    galhp = galhpMax;       //最大を超えたら最大値に
            }
            if (GManager.instance.galData[EgalID, 4] == 22) //ギンギラギンの魅力　敵
            {
                Ehp += EhpMax / 8;     //自分のHP回復

                if (Ehp > EhpMax)
                    Ehp = EhpMax;      //最大を超えたら最大値に
            }

            // Codes 30, 31 and 32 add 1 each turn to the modifiers at index 5, index 7, or indices
            // 5 and 6. These raise the red-coloured figures drawn below.
            if (GManager.instance.galData[galID, 4] == 30)      //美声で封じる味方
                izyo[5]++;
            if (GManager.instance.galData[EgalID, 4] == 30)　   //美声で封じる敵
                Eizyo[5]++;

            if (GManager.instance.galData[galID, 4] == 31)      //悪魔の囁き味方
                izyo[7]++;
            if (GManager.instance.galData[EgalID, 4] == 31)　   //悪魔の囁き敵
                Eizyo[7]++;

            if (GManager.instance.galData[galID, 4] == 32)      //くだらないダジャレ味方
            {
                izyo[5]++;　
                izyo[6]++;
            }
            if (GManager.instance.galData[EgalID, 4] == 32)　   //くだらないダジャレ敵
            {
                Eizyo[5]++;
                Eizyo[6]++;
            }
            // Code 18 raises both gp and gpMax by one, and the Min keeps gp no higher than gpMax.
            // Only the ally side checks this code.
            if (GManager.instance.galData[galID, 4] == 18)      //ハグの場合
            {
                gp++;
                gpMax++;
                gp = Mathf.Min(gp, gpMax);
            }
        }

        // Both labels are rebuilt from empty on every call, so effect tags from the previous call
        // never carry over.
        Estatus2Com.text = "";
        status2Com.text = "";
        // Places 5 and 6 open a white color tag here, and it is closed after all effect tags have
        // been appended.
        if ((GManager.instance.placeNo == 5)||(GManager.instance.placeNo == 6))       //レイドの場合
        {
            Estatus2Com.text = "<color=white>";
            status2Com.text = "<color=white>";
        }
        // Each active effect appends a sprite icon, a short code and its remaining count. For
        // example, izyo[1] = 2 appends POI[2].
        if (izyo[0] != 0)      //状態異常があれば 麻痺
        {
            status2Com.text += "<sprite=10>PAR[" + izyo[0] + "] ";
        }
        if (izyo[1] != 0)      //状態異常があれば　毒
        {
            status2Com.text += "<sprite=11>POI[" + izyo[1] + "] ";
        }
        if (izyo[2] != 0)      //状態異常があれば　凍り
        {
            status2Com.text += "<sprite=12>FRZ[" + izyo[2] + "] ";
        }
        if (izyo[3] != 0)      //状態異常があれば　混乱
        {
            status2Com.text += "<sprite=13>CHR[" + izyo[3] + "] ";
        }
        if (izyo[4] != 0)      //状態異常があれば　眠り
        {
            status2Com.text += "<sprite=14>SLP[" + izyo[4] + "] ";
        }
        // Eizyo[8] is listed without a count and comes before the enemy's timed effects. It is the
        // same value that meroGal checks.
        if (Eizyo[8] != 0)      //状態異常があれば
        {
            Estatus2Com.text += "<sprite=9>LOV ";
        }

        if (Eizyo[0] != 0)      //状態異常があれば 麻痺
        {
            Estatus2Com.text += "<sprite=10>PAR[" + Eizyo[0] + "] ";
        }
        if (Eizyo[1] != 0)      //状態異常があれば　毒
        {
            Estatus2Com.text += "<sprite=11>POI[" + Eizyo[1] + "] ";
        }
        if (Eizyo[2] != 0)      //状態異常があれば　凍り
        {
            Estatus2Com.text += "<sprite=12>FRZ[" + Eizyo[2] + "] ";
        }
        if (Eizyo[3] != 0)      //状態異常があれば　混乱
        {
            Estatus2Com.text += "<sprite=13>CHR[" + Eizyo[3] + "] ";
        }
        if (Eizyo[4] != 0)      //状態異常があれば　眠り
        {
            Estatus2Com.text += "<sprite=14>SLP[" + Eizyo[4] + "] ";
        }
        if ((GManager.instance.placeNo == 5) || (GManager.instance.placeNo == 6))       //レイドの場合
        {
            Estatus2Com.text += "</color>";
            status2Com.text += "</color>";
        }

        //能力表示
        var statusText = Estatus.transform.Find("BstatusT").GetComponent<TextMeshProUGUI>();
        // When an enemy's zukan entry is 0, each stat shows as "？" but is still coloured by the
        // sign of its modifier, so the direction of a buff or debuff shows without its value.
        if (GManager.instance.zukan[EgalID] == 0)   //初対面
        {
            if (Eizyo[5] == 0)      //うまのり状態異常があれば
            {
                // Colour rule for all six stat lines: a modifier of 0 is plain, below 0 is blue,
                // above 0 is red, and both colours use alpha 0x80.
                statusText.text = "？\n";
            }
            else if (Eizyo[5] < 0)
            {
                statusText.text = "<color=#0000FF80>？</color>\n";     
            }
            else
            {
                statusText.text = "<color=#FF000080>？</color>\n";
            }
            if (Eizyo[6] == 0)      //うまのり状態異常があれば
            {
                statusText.text += "？\n";
            }
            else if (Eizyo[6] < 0)
            {
                statusText.text += "<color=#0000FF80>？</color>\n";
            }
            else
            {
                statusText.text += "<color=#FF000080>？</color>\n";
            }
            if (Eizyo[7] == 0)      //うまのり状態異常があれば
            {
                statusText.text += "？\n";
            }
            else if (Eizyo[7] < 0)
            {
                statusText.text += "<color=#0000FF80>？</color>";
            }
            else
            {
                statusText.text += "<color=#FF000080>？</color>";
            }
        }
        else
        {
            // Known enemies show galData columns 1 to 3, plus 3, 2 and 3 when Esinka is 1, plus
            // the modifier. Base 5 with Esinka 1 and Eizyo[5] = -2 shows a blue 6.
            int bufPer = GManager.instance.galData[EgalID, 1];    //力
            if (Esinka == 1)    //おこり
                bufPer = bufPer + 3;
            if (Eizyo[5] == 0)      //うまのり状態異常があれば
            {
                statusText.text = bufPer.ToString() + "\n";
            }
            else if (Eizyo[5] < 0)
            {
                statusText.text = "<color=#0000FF80>" + (bufPer + Eizyo[5]).ToString() + "</color>\n";
            }
            else
            {
                statusText.text = "<color=#FF000080>" + (bufPer + Eizyo[5]).ToString() + "</color>\n";
            }
            bufPer = GManager.instance.galData[EgalID, 2];    //賢さ
            if (Esinka == 1)    //おこり
                bufPer = bufPer + 2;
            if (Eizyo[6] == 0)      //かしこさ状態異常があれば
            {
                statusText.text += bufPer.ToString() + "\n";
            }
            else if (Eizyo[6] < 0)
            {
                statusText.text += "<color=#0000FF80>" + (bufPer + Eizyo[6]).ToString() + "</color>\n";
            }
            else
            {
                statusText.text += "<color=#FF000080>" + (bufPer + Eizyo[6]).ToString() + "</color>\n";
            }
            bufPer = GManager.instance.galData[EgalID, 3];    //器用さ
            if (Esinka == 1)    //おこり
                bufPer = bufPer + 3;
            if (Eizyo[7] == 0)      //あやつり状態異常があれば
            {
                statusText.text += bufPer.ToString();
            }
            else if (Eizyo[7] < 0)
            {
                statusText.text += "<color=#0000FF80>" + (bufPer + Eizyo[7]).ToString() + "</color>";
            }
            else
            {
                statusText.text += "<color=#FF000080>" + (bufPer + Eizyo[7]).ToString() + "</color>";
            }
        }

        // statusText is reused for the ally's label from here on.
        statusText = Bstatus.transform.Find("BstatusT").GetComponent<TextMeshProUGUI>();
        // hosei is the bonus each medal adds. Item[11] values of 0, 1 and 2 give 1, 2 and 4, and
        // any other value gives Item[11] + 1.
        int hosei = GManager.instance.Item[11] + 1;
        if (hosei == 3)
            hosei = 4;         //勇気と人気が逆なので

        // The shown ally stat is base + medals * hosei, plus the sinka bonus, plus the
        // modifier. Only the display is computed here; party data is not changed.
        int bufStatus = GManager.instance.galData[galID, 1] + GManager.instance.party[selectMember, 11] * hosei;        //力
        // Base 4 with two medals and Item[11] = 2 gives 4 + 2 * 4 = 12, and sinka 1 raises it to
        // 15 before the modifier is applied.
        if (sinka == 1)
            bufStatus = bufStatus + 3;
        if (izyo[5] == 0)      //うまのり状態異常があれば
        {
            statusText.text = bufStatus.ToString() + "\n";
        }
        else if (izyo[5] < 0)
        {
            statusText.text = "<color=#0000FF80>"+ (bufStatus + izyo[5]).ToString() + "</color>\n";
        }
        else
        {
            statusText.text = "<color=#FF000080>" + (bufStatus + izyo[5]).ToString() + "</color>\n";
        }
        bufStatus = GManager.instance.galData[galID, 2] + GManager.instance.party[selectMember, 11] * hosei;        //賢さ
        if (sinka == 1)     //おこり
            bufStatus = bufStatus + 2;
        if (izyo[6] == 0)      //かしこさ状態異常があれば
        {
            statusText.text += bufStatus.ToString() + "\n";
        }
        else if (izyo[6] < 0)
        {
            // Explicit concatenation here has the same effect as += on the other lines, appending
            // to the label already built.
            statusText.text = statusText.text + "<color=#0000FF80>" + (bufStatus + izyo[6]).ToString() + "</color>\n";
        }
        else
        {
            statusText.text = statusText.text + "<color=#FF000080>" + (bufStatus + izyo[6]).ToString() + "</color>\n";
        }

        bufStatus = GManager.instance.galData[galID, 3] + GManager.instance.party[selectMember, 11] * hosei;        //器用さ
        if (sinka == 1)     //おこり
            bufStatus = bufStatus + 3;
        if (izyo[7] == 0)      //あやつり状態異常があれば
        {
            statusText.text += bufStatus.ToString();
        }
        else if (izyo[7] < 0)
        {
            statusText.text = statusText.text + "<color=#0000FF80>" + (bufStatus + izyo[7]).ToString() + "</color>";
        }
        else
        {
            statusText.text = statusText.text + "<color=#FF000080>" + (bufStatus + izyo[7]).ToString() + "</color>";
        }

        // The HP sliders are set last, after any code 22 heal, so the bars show the healed values.
        slEHp.value = Ehp;  　　//HPゲージの数値を更新
        slHp.value = galhp;  　//HPゲージの数値を更新
    }

    //キャンセル
    void galwakare()
    {
        // Clears keyOk, the selection texts and selectKekka, and destroys member[1], before
        // switching to menu 1. The second label is cleared only when Language is 2 or more.
        GManager.instance.keyOk = 0;
        selectTCom.text = "";
        if (GManager.instance.Language >= 2)
        {
            selectT2Com.text = "";
        }
        GManager.instance.selectKekka = 0;
        Destroy(ResourceManager.instance.member[1]);
        Menu(1);
    }

    //リザルト終了
    void cameraD()
    {
        // GetLength(0) counts the party rows, so these loops cover every slot, and a row whose HP
        // column is 0 is raised to 1.
        int partyLen = GManager.instance.party.GetLength(0);
        for (int i = 0; i < partyLen; i++)
        {
            if (GManager.instance.party[i, 2] == 0)      //見学でHPが0の場合
                GManager.instance.party[i, 2] = 1;      //HPに１を設定
        }
        // A non-zero Item[13] heals each member by half of max HP, using integer division and
        // capped. Max 15 with current 3 gives 3 + 7 = 10.
        if (GManager.instance.Item[13] != 0)                //料理
        {
            for (int i = 0; i < partyLen; i++)
            {
                int bufHp = GManager.instance.party[i, 2];       //現在HP取得
                int bufHpMax = GManager.instance.party[i, 3];    //最大HP取得
                int bufHeal = bufHpMax / 2;                     //回復値計算
                bufHp = bufHp + bufHeal;                     //回復値合計
                if (bufHp > bufHpMax)                        //最大を超えたら
                    bufHp = bufHpMax;                       //最大値を代入
                GManager.instance.party[i, 2] = bufHp;           //現在HP代入
            }
        }
        // gameKidou and isWalk are set before the branch, so both the raid exit and the normal
        // exit carry them.
        GManager.instance.gameKidou = 2;
        GManager.instance.isWalk = true;

        // Adds one to the LovePar entry for the current player and partner pair on every pass
        // through here.
        GManager.instance.LovePar[GManager.instance.player, GManager.instance.partner]++;     //好感度増える
        // Only placeNo 5 takes this branch. Every other place, 6 included, goes to the camera
        // pull-back below.
        if(GManager.instance.placeNo == 5)           //レイド
        {
            // Restores every row to full HP, which overrides the 1-HP floor and the item heal
            // applied above.
            for (int i = 0; i < partyLen; i++)
            {
                int bufHpMax = GManager.instance.party[i, 3];    //最大HP取得
                GManager.instance.party[i, 2] = bufHpMax;           //現在HPを最大に代入
            }
            // Tint picks the next scene name and placeNo, and bumps one FriendFlg counter for
            // values 1 to 4. Any other Tint returns to Room with placeNo 0 and bumps no counter.
            if (GManager.instance.Tint == 1)        //じごくダンジョンレンガ
            {
                GManager.instance.nextScene = "Cave-2";
                GManager.instance.placeNo = 2;
                GManager.instance.FriendFlg[8]++;       //何回潜ったかをためる
            }
            else if (GManager.instance.Tint == 2)         //せすじコオリダンジョン
            {
                GManager.instance.nextScene = "Snow-2";
                GManager.instance.placeNo = 3;
                GManager.instance.FriendFlg[9]++;
            }
            else if (GManager.instance.Tint == 3)         //みなそここわいダンジョン
            {
                GManager.instance.nextScene = "Umi-2";
                GManager.instance.placeNo = 4;
                GManager.instance.FriendFlg[10]++;
            }
            else if (GManager.instance.Tint == 4)         //くらっときえそうダンジョン
            {
                GManager.instance.nextScene = "CLoad-2";
                GManager.instance.placeNo = 6;
                GManager.instance.FriendFlg[11]++;
            }
            else
            {
                GManager.instance.nextScene = "Room";
                GManager.instance.placeNo = 0;
            }
            // boss is indexed by Tint for every value, including the fallback, so Tint must lie
            // within the boss array.
            GManager.instance.boss[GManager.instance.Tint]++;       //ボスを倒す
            GManager.instance.stage = 0;
            GManager.instance.plKaiwa = 0;
            GManager.instance.map[0] = 0;
            // map[1] is 0 for player 1 and a random 0 to 2 otherwise. The loop redraws map[2]
            // until it differs, so map[1] = 1 leaves map[2] as 0 or 2, and with three choices the
            // loop always ends.
            if (GManager.instance.player == 1)
                GManager.instance.map[1] = 0;
            else
                GManager.instance.map[1] = Random.Range(0, 3);        //場所カード作成主人公
            do
            {
                GManager.instance.map[2] = Random.Range(0, 3);          //場所カード作成仲間
            } while (GManager.instance.map[2] == GManager.instance.map[1]);
            // Lan is appended to nextScene as a suffix before the Loading scene is loaded.
            GManager.instance.nextScene = GManager.instance.nextScene + GManager.instance.Lan;
            SceneManager.LoadScene("Loading");
        }
        else
        {
            // On the non-raid exit, the battle cards and characters are destroyed and selectMember
            // is set to -1 before the camera moves.
            GManager.instance.hasi = 1;
            Destroy(ObjCard[7]);      //ガルコマ削除
            Destroy(btlCha);
            Destroy(btlEne);
            for (int i = 1; i <= 4; i++)
            {
                Destroy(ObjCard[i]);
            }

            SoundManager.soundManager.PlayBgm(BGMType.None);     //戦闘BGM停止
            GManager.instance.keyOk = 0;
            selectMember = -1;
            // Refreshes the money label from GManager.instance.money, so it shows the total after
            // this battle.
            moneyTCom.text = GManager.instance.money.ToString();
            // Join runs the rotation alongside the move, both over 0.7 seconds. The map scene
            // reloads only in OnComplete, so the pull-back finishes first.
            Sequence ResultSeq = DOTween.Sequence();
            ResultSeq.Append(Camera.main.transform.DOLocalMove(new Vector3(0, 6.3f, -18f), 0.7f))
                .Join(Camera.main.transform.DORotate(new Vector3(25, 0, 0), 0.7f));
            ResultSeq.OnComplete(() =>  //リザルト終了後、シーンを再ロード
            {
                SceneManager.LoadScene(GManager.instance.mapName);
            });             
        }
    }

    //ダメージ表示
    void ViewDamage(string mes)
    {
        // A new DamageObj copy is made on each call, and no reference to it is kept here.
        GameObject inst = Instantiate(DamageObj);       //プレハブのインスタンス（複製)

        //レイドボスだと文字が見えないので
        if ((GManager.instance.placeNo == 5)||(GManager.instance.placeNo == 6))      //レイドの場合
            inst.GetComponent<TextMesh>().text = "<color=white>" + mes + "</color>";//Iボードに表示
        else
            inst.GetComponent<TextMesh>().text = mes;//Iボードに表示

        // AdjPos offsets the fixed base point (0, 0, -3), so where the number appears depends on
        // AdjPos at the moment of the call.
        inst.transform.position = new Vector3(0, 0, -3f) + AdjPos;     //ダメージノードに代入

    }

    //アイテム確認
    void Itemhyo()
    {
        //カード表示
        ObjCard[1] = Instantiate(ResourceManager.instance.cardPrefab, canvas.transform);
        // The card is placed at (-40, 60) under canvas and stored in ObjCard[1], one of the slots
        // cameraD destroys.
        ObjCard[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(-40, 60);
        ObjCard[1].transform.localScale = Vector3.one;

        Image img = ObjCard[1].GetComponent<Image>();
        // Same flip pattern as meroGal: the galcard51 face shows until the callback sets the
        // item's own content at the 90-degree point.
        img.sprite = ResourceManager.instance.card["galcard51"];

        var BCsetu = ObjCard[1].transform.Find("BCsetu").GetComponent<TextMeshProUGUI>();
        var BCtitle = ObjCard[1].transform.Find("BCtitle").GetComponent<TextMeshProUGUI>();
        var BCgp = ObjCard[1].transform.Find("BCgp").GetComponent<TextMeshProUGUI>();

        DOTween.Sequence()
            .Append(ObjCard[1].transform.DORotate(new Vector3(0, 90, 0), 0.25f)    //ドットウィン設定
            .SetEase(Ease.InOutQuad))
            .AppendCallback(() =>
            {
                // selectKekka is read when the callback runs, not when Itemhyo is called, and
                // serves as the item index for the count, name, description and sprite. The sprite
                // key is one-based, so index 0 uses "item1".
                BCgp.text = GManager.instance.Item[GManager.instance.selectKekka].ToString();     //アイテム残数
                BCtitle.text = GManager.instance.ItemName[GManager.instance.Language, GManager.instance.selectKekka];
                BCsetu.text = GManager.instance.ItemSetu[GManager.instance.Language, GManager.instance.selectKekka];
                img.sprite = ResourceManager.instance.card["item" + (GManager.instance.selectKekka + 1)];       //アイテムカードの画像セット
            })
            .Append(ObjCard[1].transform.DORotate(new Vector3(0, 0, 0), 0.25f)
            .SetEase(Ease.InOutQuad));
    }
}
