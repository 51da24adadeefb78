/*
 * Resolves hits and items in a battle: a fixed type table sets the multiplier bairitu, desEfe
 * scales the pending damage by it, shows a popup, lowers the struck side's HP and removes that
 * side's model on a knock-out, and poisonDam feeds poison ticks through the same path. battleWait
 * then either resets both idle animations or settles a win (reward and result panel) or a loss
 * (next usable party row, or the lose state), and galChange swaps in the party row that
 * selectKekka names. Callers set damage, useWaza and dokuEchk before desEfe, and selectKekka
 * before galChange or itemUse; both of those methods put selectKekka back to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Fungus;
using UnityEngine.UI;
using DG.Tweening;

public partial class BattleCtrl : MonoBehaviour
{
    //タイプ相性計算
    void bairituK(int atkType, int defType)
    {
        // Starts from a neutral 1 and applies a fixed table where each defending type 0 to 7 has
        // exactly one attacking type that doubles and exactly one that halves. No pair appears in
        // both lists, so the order of the independent checks never matters. Examples: attack 1 on
        // defence 0 gives 2, attack 4 on defence 0 gives 0.5, attack 0 on defence 0 stays 1. Any
        // type outside 0 to 7 also stays 1.
        bairitu = 1f;
        if(defType == 0 && atkType == 1)
        {
            bairitu = 2f;
        }
        if (defType == 1 && atkType == 4)
        {
            bairitu = 2f;
        }
        if (defType == 2 && atkType == 5)
        {
            bairitu = 2f;
        }
        if (defType == 3 && atkType == 2)
        {
            bairitu = 2f;
        }
        if (defType == 4 && atkType == 0)
        {
            bairitu = 2f;
        }
        if (defType == 5 && atkType == 7)
        {
            bairitu = 2f;
        }
        if (defType == 6 && atkType == 3)
        {
            bairitu = 2f;
        }
        if (defType == 7 && atkType == 6)
        {
            bairitu = 2f;
        }

        // The halving pairs are checked after the doubling ones, but since no attacking and
        // defending pair is in both lists, at most one of the sixteen checks can match.
        if (defType == 0 && atkType == 4)
        {
            bairitu = 0.5f;
        }
        if (defType == 1 && atkType == 0)
        {
            bairitu = 0.5f;
        }
        if (defType == 2 && atkType == 3)
        {
            bairitu = 0.5f;
        }
        if (defType == 3 && atkType == 6)
        {
            bairitu = 0.5f;
        }
        if (defType == 4 && atkType == 1)
        {
            bairitu = 0.5f;
        }
        if (defType == 5 && atkType == 2)
        {
            bairitu = 0.5f;
        }
        if (defType == 6 && atkType == 7)
        {
            bairitu = 0.5f;
        }
        if (defType == 7 && atkType == 5)
        {
            bairitu = 0.5f;
        }

        if (bairitu > 0f)
        {

            // Camera feedback runs only while cardchk is 0. A doubled hit gets the stronger 0.3
            // shake plus ZoomCritical, a neutral hit gets a lighter 0.1 shake, and a halved hit
            // gets no shake at all.
            if (cardchk == 0)
            {
                if (bairitu == 2f)
                {
                    mainCamera.transform             // カメラのTransformにアクセス
                    .DOShakePosition(                // 0.2秒間・0.3の強さで5回ブルブルさせる
                        duration: 0.2f,
                        strength: 0.3f,
                        vibrato: 5,
                        randomness: 90, snapping: false, fadeOut: true);

                    // ZoomCritical kills every tween on the camera transform first, so the 0.3
                    // shake started just above is stopped at once and replaced by the zoom and
                    // horizontal shake.
                    ZoomCritical(hyoID);
                }
                else if(bairitu == 1f)
                {
                    mainCamera.transform             // カメラのTransformにアクセス
                    .DOShakePosition(                // 0.2秒間・0.1の強さで5回ブルブルさせる
                        duration: 0.2f,
                        strength: 0.1f,
                        vibrato: 5,
                        randomness: 90, snapping: false, fadeOut: true);
                }

            }
        }
    }

    /// <summary>
    /// Plays a short zoom punch. The field of view goes to 30 over 0.1 s and then to 40 over 0.15
    /// s, while the camera shakes only on the x axis by 0.2 for 0.15 s. It always ends at a field
    /// of view of 40, whatever the field of view was before the call.
    /// </summary>
    void ZoomCritical(int hyo)
    {
       

        // いったん現在の Tween を止めて…（前のTweenの影響を消す）
        mainCamera.DOKill(false);
        // Both kills pass false, so earlier tweens stop where they are rather than jumping to
        // their end values. The position read on the next line is therefore taken after any
        // earlier shake has been halted.
        mainCamera.transform.DOKill(false);

        // 元の位置を保存（下で戻すために使う）
        Vector3 originalPos = mainCamera.transform.localPosition;

        // Zoom In（すぐ引き戻す）
        mainCamera.DOFieldOfView(30f, 0.1f).OnComplete(() =>
        {
            mainCamera.DOFieldOfView(40f, 0.15f);
        });

        // 振動
        mainCamera.transform.DOShakePosition(0.15f, new Vector3(0.2f, 0f, 0f), 10, 90f, false, true)
            .OnComplete(() =>
            {
                // ここで完全に元の位置に戻す
                mainCamera.transform.localPosition = originalPos;
            });
    }

    /// <summary>
    /// Applies the pending damage field to one side, where hyo 0 means the player's gal is hit and
    /// any other value means the opponent is hit. It scales the damage, shows a popup, subtracts
    /// the damage from HP, keeps both sides from falling together, destroys the knocked-out model,
    /// and refreshes that side's slider and text. At the end it clears dokuEchk, so each caller
    /// that wants a poison tick must set dokuEchk before every call.
    /// </summary>
    void desEfe(int hyo)
    {
        // Only hits of move IDs 1 to 99 look up type matchups; any other value is reset to 0 so
        // the wazaData lookups below use row 0. Poison ticks and confusion self-hits take no type
        // factor.
        if(useWaza > 0 && useWaza < 100 && dokuEchk == 0)
        {
            //プレイヤー側のダメージ
            if (hyo == 0)
            {
                // When the player is hit, the move's type (wazaData column 0) attacks the player
                // gal's type, which is galData column 11.
                bairituK(GManager.instance.wazaData[useWaza, 0], GManager.instance.galData[galID, 11]);
            }
            else
            {
                // When the opponent is hit, the same move type is matched against the opponent's
                // type at EgalID.
                bairituK(GManager.instance.wazaData[useWaza, 0], GManager.instance.galData[EgalID, 11]);
            }
        }
        else
        {
            // Poison ticks and move 200 are forced to a neutral 1. For any other move ID outside 1
            // to 99, bairitu keeps whatever value the previous type check left in it.
            if (dokuEchk == 1 || useWaza == 200) { bairitu = 1f; }
            useWaza = 0;
        }

        // The cast truncates toward zero. For example, 15 at 0.5 becomes 7 (not 7.5), and 15 at 2
        // becomes 30.
        damage = (int)(damage * bairitu);

        // A zero result shows no popup and no type effect. The HP step below still runs and
        // subtracts nothing.
        if (damage != 0)
        {  
            // Each popup is instantiated under the object named CanvasM, which is looked up by
            // name on every hit.
            GameObject canvasM = GameObject.Find("CanvasM");
            // ダメージオブジェクト生成
            var dmgObj = Instantiate(DamageObj2, canvasM.transform);

            dmgObj.GetComponent<DamageTxtC2>().SetDamage(damage);
            RectTransform rect = dmgObj.GetComponent<RectTransform>();

            //ダメージ表示
            Vector2 basePos;

            // Popups appear near each side's fixed anchor, (-195, 80) for the player and (210,
            // 100) for the opponent. Each is then offset at random by up to 100 horizontally and
            // 70 vertically. For example, a player hit rolling (50, -20) lands at (-145, 60).
            if (hyo == 0)
            {
                basePos = new Vector2(-195f, 80f);
            }
            else
            {
                basePos = new Vector2(210f, 100f);
            }
            float randX = Random.Range(-100f, 100f);
            float randY = Random.Range(-70f, 70f);

            rect.anchoredPosition = basePos + new Vector2(randX, randY);

            // Exact float comparisons are reliable here because bairitu only ever holds the
            // literals 1, 2 or 0.5.
            if (bairitu == 2f)
            {
                EffectManager.effectManager.Effect(20, hyo);
            }
            else if (bairitu == 0.5)
            {
                EffectManager.effectManager.Effect(21, hyo);
            }
        }

        // The floor rule only holds when the other side is at exactly 0. If Ehp is still positive,
        // the player can drop to 0 in the normal way.
        if (hyo == 0)
        {
            //ダメージ受けて落とし終了
            galhp -= damage;
            // If the opponent is already at 0 HP, the player is kept at 1 or more, so a hit landing
            // after the opponent falls (such as poison) cannot knock out both sides.
            if(Ehp == 0 && galhp < 1)
            {
                galhp = 1;
            }
            // On a knock-out, HP is clamped to 0. Effect 99 plays if the move's wazaData column 3
            // is 3, 5, 6, 7 or 11, and it plays again on a poison tick. For a poison tick, useWaza
            // has already been reset to 0, so row 0 is the one checked. The player's model btlCha
            // is then destroyed.
            if(galhp <= 0)
            {
                galhp = 0;
                switch (GManager.instance.wazaData[useWaza, 3])
                {
                    case 3:
                    case 5:
                    case 6:
                    case 7:
                    case 11:
                        EffectManager.effectManager.Effect(99, hyo);
                        break;
                }
                if(dokuEchk == 1)
                {
                    EffectManager.effectManager.Effect(99, hyo);
                }
                Destroy(btlCha);
            }

            // The status text is rebuilt as "hp/max", then a new line with "gp/max". GP is capped
            // at gpMax here on every player hit, including poison ticks.
            slHp.value = galhp;
            gp = Mathf.Min(gp, gpMax);
            statusCom.text = galhp.ToString() + "/" + galhpMax.ToString() + "\n　" + gp + "/" + gpMax.ToString() + "\n \n";
        }
        else
        {
            // The opponent branch mirrors the player branch, using Ehp, EhpMax, btlEne, slEHp and
            // EstatusCom. Its status text shows only HP.
            Ehp -= damage;
            // Mirror of the player-side rule: with the player already at 0, the opponent is kept
            // at 1 or more so only one side is knocked out.
            if (galhp == 0 && Ehp < 1)
            {
                Ehp = 1;
            }
            // The knock-out handling is the same as on the player side, including the double
            // effect 99 for a poison tick, but here btlEne is destroyed.
            if (Ehp <= 0)
            {
                Ehp = 0;

                switch (GManager.instance.wazaData[useWaza, 3])
                {
                    case 3:
                    case 5:
                    case 6:
                    case 7:
                    case 11:
                        EffectManager.effectManager.Effect(99, hyo);
                        break;
                }
                if (dokuEchk == 1)
                {
                    EffectManager.effectManager.Effect(99, hyo);
                }
                Destroy(btlEne);
            }
            slEHp.value = Ehp;
            EstatusCom.text = Ehp.ToString() + "/" + EhpMax.ToString() + "";

        }
        // Clearing dokuEchk here means the next call is treated as an ordinary move hit unless the
        // caller sets it again. poisonDam sets it again before each of its two calls.
        dokuEchk = 0;
    }

    //ダメージ表示中の待機
    IEnumerator battleWait(int hantei) //0,勝敗なし 1,勝ち 2,負け
    {
        // With no result, after 0.5 s each side plays an animation state named "gal" + ID +
        // suffix. The suffix is -6 when izyo[4] (or Eizyo[4]) is above 0, else -5 when any of
        // entries 1 to 3 is above 0, else -1. For example, galID 12 with only izyo[2] set plays
        // "gal12-5".
        if(hantei == 0)
        {
            yield return new WaitForSeconds(0.5f);
            string mot;
            if(izyo[4] > 0)
            {
                mot = "gal" + galID + "-6";
            }
            else if(izyo[1] > 0 || izyo[2] > 0 || izyo[3] > 0)
            {
                mot = "gal" + galID + "-5";
            }
            else
            {
                mot = "gal" + galID + "-1";
            }
            btlChaAnim.Play(mot);

            if (Eizyo[4] > 0)
            {
                mot = "gal" + EgalID + "-6";
            }
            else if (Eizyo[1] > 0 || Eizyo[2] > 0 || Eizyo[3] > 0)
            {
                mot = "gal" + EgalID + "-5";
            }
            else
            {
                mot = "gal" + EgalID + "-1";
            }
            btlEneAnim.Play(mot);
        }
        else
        {
            // Both a win and a loss wait a full second before acting, so the last damage popup
            // stays in view first.
            yield return new WaitForSeconds(1f);

            // The background music is stopped on a win only when Ttemochi is 0. On a loss, it is
            // stopped only when no party row can continue.
            if(Ttemochi == 0 && hantei == 1)
            {
                SoundManager.soundManager.StopBgm();
            }

            if (hantei == 1)
            {
                SeManager.seManager.PlaySE(SEType.win);

                string mot = "gal" + galID + "-4";
                btlChaAnim.Play(mot);
                // Messages cover language indices 0 to 4. Any other language value shows no win
                // message, but the reward steps below still run.
                switch (GManager.instance.Language)
                {
                    case 0:
                        ViewDamage("\n" + GManager.instance.galName[GManager.instance.Language, galID] + "の勝ち！やったね！");
                        break;
                    case 1:
                        ViewDamage("\n" + GManager.instance.galName[GManager.instance.Language, galID] + " wins! Nice!");
                        break;
                    case 2:
                        ViewDamage("\n" + GManager.instance.galName[GManager.instance.Language, galID] + "獲勝！太好了！");
                        break;
                    case 3:
                        ViewDamage("\n" + GManager.instance.galName[GManager.instance.Language, galID] + "获胜！太好了！");
                        break;
                    case 4:
                        ViewDamage("\n" + GManager.instance.galName[GManager.instance.Language, galID] + "의 승리! 해냈다!");
                        break;
                }
                

                GManager.instance.gameState = "win";

                // The current HP is written back to the active party row so the next battle starts
                // from it.
                GManager.instance.party[selectMember, 2] = galhp;

                // Party column 4 is the value shown on slExp. A win adds 1 to it, and adds 1 more
                // when Item[8] is 1 or 2, so a win gives 1 or 2 in total.
                GManager.instance.party[selectMember, 4]++;
                if (GManager.instance.Item[8] == 1)
                {
                    GManager.instance.party[selectMember, 4]++;
                }
                if (GManager.instance.Item[8] == 2)
                {
                    GManager.instance.party[selectMember, 4]++;
                }

                // The money before the reward is saved so the result panel can show only the gain.
                moneyBefore = GManager.instance.money;
                // Opponents whose galData column 4 is 26 or 29 pay EgalLv times 5, 10 with Item[9]
                // at 1, or 15 with Item[9] at 2, and also play effect 13. All other opponents pay
                // EgalLv times 3. For example, EgalLv 8 gives 80 with Item[9] at 1, and 24 for an
                // ordinary opponent.
                if (GManager.instance.galData[EgalID, 4] == 26 || GManager.instance.galData[EgalID, 4] == 29)
                {
                    if (GManager.instance.Item[9] == 1)
                    {
                        GManager.instance.money += EgalLv * 10;
                    }
                    else if (GManager.instance.Item[9] == 2)
                    {
                        GManager.instance.money += EgalLv * 15;
                    }
                    else
                    {
                        GManager.instance.money += EgalLv * 5;
                    }
                    EffectManager.effectManager.Effect(13, 0);
                }
                else
                {
                    GManager.instance.money += EgalLv * 3;
                }

                Result.SetActive(true);
                // The result panel's money line shows the amount actually added above.
                ResultTCom.text = "1" + "\n" + (GManager.instance.money - moneyBefore) + "\n\n\n";
                slExp.value = GManager.instance.party[selectMember, 4];

                // The panel turns to 90 degrees on the Y axis and back to 0, taking 0.25 s each
                // way, so it looks like a card flip.
                DOTween.Sequence()
                    .Append(Result.transform.DORotate(new Vector3(0f, 90f, 0f), 0.25f).SetEase(Ease.OutQuad))  // 90°に回す
                            .Append(Result.transform.DORotate(new Vector3(0f, 0f, 0f), 0.25f).SetEase(Ease.OutQuad)); // 0°に戻す

            }
            else if (hantei == 2)
            {
                // Counts the occupied party rows, meaning those with a non-zero column 0. When
                // that count differs from partyMax, every column of the last party row is zeroed
                // before the search below.
                int i = 0;
                for (int x = 0; x < GManager.instance.party.GetLength(0); x++)
                {
                    if (GManager.instance.party[x, 0] != 0)
                    {
                        i++;
                    }
                }
                if (partyMax != i)
                {
                    int y = GManager.instance.party.GetLength(0) - 1;
                    for (int j = 0; j < GManager.instance.party.GetLength(1); j++)
                    {
                        GManager.instance.party[y, j] = 0;
                    }
                }

                // The defeated member's HP is set to 0 before the search, so the search can never
                // pick the member who just fell.
                GManager.instance.party[selectMember, 2] = 0;

                string mot = "gal" + EgalID + "-1";
                btlEneAnim.Play(mot);
                // Finds the first occupied row with HP above 0 and stores its index in
                // selectKekka, which galChange reads as the incoming member.
                int hantei2 = 0;
                for (int x = 0; x < GManager.instance.party.GetLength(0); x++)
                {
                    if (GManager.instance.party[x, 0] != 0 && GManager.instance.party[x, 2] > 0)
                    {
                        hantei2 = 1;

                        GManager.instance.selectKekka = x;
                        break;
                    }
                }
                // With no usable row left, the loss text goes into the Fungus flowchart's
                // "message" string variable and gameState becomes "lose". Otherwise the switch
                // coroutine starts and the battle goes on.
                if (hantei2 == 0)
                {
                    SoundManager.soundManager.StopBgm();
                    SeManager.seManager.PlaySE(SEType.lose);
                    switch (GManager.instance.Language)
                    {
                        case 0:
                            flowchart.SetStringVariable("message", "負けちゃった！\n" + playerName + "は、目の前が真っ暗になった…。");
                            break;
                        case 1:
                            flowchart.SetStringVariable("message", "You lost!\n" + playerName + " blacked out...");
                            break;
                        case 2:
                            flowchart.SetStringVariable("message", "輸掉了！\n" + playerName + "眼前一片漆黑……");
                            break;
                        case 3:
                            flowchart.SetStringVariable("message", "输了！\n" + playerName + "眼前一片漆黑……");
                            break;
                        case 4:
                            flowchart.SetStringVariable("message", "져 버렸다!\n" + playerName + "는 눈앞이 캄캄해졌다…");
                            break;

                    }

                    GManager.instance.gameState = "lose";
                }
                else
                    StartCoroutine(galChange());
            }
        }
    }


    // ギャルが代わる時
    IEnumerator galChange()
    {
        // Before leaving, a gal whose galData column 4 is 13 and who still has HP heals a third of
        // its max, using integer division, and is capped at the max. For example, HP 20 of 50
        // becomes 36. This heal happens before the HP is saved into the party row on the next
        // step, so it carries over.
        if(GManager.instance.galData[galID, 4] == 13 && galhp >0)
        {
            galhp += galhpMax / 3;
            if(galhp > galhpMax)
            {
                galhp = galhpMax;
            }
        }


        GManager.instance.party[selectMember, 2] = galhp;

        // Status entries 0 to 4 are cleared only when the outgoing gal's column 4 is 14. Otherwise
        // they carry over to the incoming gal, while entries 5 to 7 are always cleared below.
        if (GManager.instance.galData[galID, 4] == 14)
        {
            for (int i = 0; i < 5; i++)
            {
                izyo[i] = 0;
            }
        }

        // anime stays 1 through the 0.1 s wait below and goes back to 0 only after the new gal's
        // coroutines have been started.
        anime = 1;
        // The four move slots are copied from party columns 7 to 10 of the incoming row.
        for (int i = 0; i < 4; i++)
        {
            waza[i] = GManager.instance.party[GManager.instance.selectKekka, i + 7];
        }
        for (int i = 5; i < 8; i++)
        {
            izyo[i] = 0;
        }
        // The outgoing model, the status object, tokusei[1] and cards 1 to 4 are destroyed before
        // the new gal's values are loaded.
        Destroy(btlCha);
        Destroy(Bstatus);

        zyoutaiHyo(0);
        Destroy(ResourceManager.instance.tokusei[1]);
        for (int i = 1; i <= 4; i++)
        {
            Destroy(ObjCard[i]);
        }

        // Party columns are read as 0 for ID, 1 for level, 2 for HP, 3 for max HP, 4 for the slExp
        // value and 5 for its max.
        galID = GManager.instance.party[GManager.instance.selectKekka, 0];
        galLv = GManager.instance.party[GManager.instance.selectKekka, 1];

        galhpMax = GManager.instance.party[GManager.instance.selectKekka, 3];
        galhp = GManager.instance.party[GManager.instance.selectKekka, 2];

        slHp.maxValue = galhpMax;
        slHp.value = GManager.instance.party[GManager.instance.selectKekka, 2];
        slExp.maxValue = GManager.instance.party[GManager.instance.selectKekka, 5];
        slExp.value = GManager.instance.party[GManager.instance.selectKekka, 4];
        yield return new WaitForSeconds(0.1f);

        // These four coroutines run alongside this one. galChange does not wait for them before it
        // finishes.
        StartCoroutine(chaJump());
        StartCoroutine(toumes());
        StartCoroutine(cardhyo());
        StartCoroutine(cardkuba(0));


        //カードを表示する、格納する処理
        anime = 0;
        // selectMember takes the new row before selectKekka is reset. Reversing these two steps
        // would point selectMember at row 0, because 0 is also a valid row index.
        turn = 0;
        selectMember = GManager.instance.selectKekka;
        GManager.instance.selectKekka = 0;
    }



    // アイテムを使う
    IEnumerator itemUse()
    {
        // The chosen item is ItemLinup[selectKekka], and its count is lowered before any effect.
        // An item ID above 7 is still used up, spawns FxMero and changes nothing else. Item 6
        // spawns its effect only when galLv is at least EgalLv or Item[10] is non-zero, and this
        // check does not look at trainerId.
        GManager.instance.Item[ItemLinup[GManager.instance.selectKekka]]--;
        if (ItemLinup[GManager.instance.selectKekka] <= 4)
        {
            Instantiate(FxHeal, new Vector3(-1.7f, 1.8f, -9f), Quaternion.Euler(-90, 0, 0));

        }
        else if (ItemLinup[GManager.instance.selectKekka] == 5)
        {
            Instantiate(FxWin, new Vector3(-1.7f, 1.8f, -9f), Quaternion.Euler(-90, 0, 0));
        }
        else if (ItemLinup[GManager.instance.selectKekka] == 6)
        {
            if (galLv >= EgalLv || GManager.instance.Item[10] != 0)
            {
                Instantiate(FxMero, new Vector3(3.2f, 2.8f, -5.5f), Quaternion.Euler(-90, 0, 0));
            }

        }
        else
        {
            Instantiate(FxMero, new Vector3(3.2f, 2.8f, -5.5f), Quaternion.Euler(-90, 0, 0));
        }

        string message = "";
        // Items 0 and 1 heal 30 or 50 HP. Items 2 and 3 raise both GP and its max by 1 or 3. Item
        // 4 clears status entries 0 to 4 and lifts any negative entry among 5 to 7 to 0, leaving
        // positive ones. Item 5 levels up. Items 6 and 7 set Eizyo[8], but only against wild
        // opponents, meaning trainerId 0.
        switch (ItemLinup[GManager.instance.selectKekka])
        {
            case 0:
                galhp += 30;
                message = "HP+30！";
                break;
            case 1:
                galhp += 50;
                message = "HP+50！";
                break;
            case 2:
                gp += 1;
                gpMax += 1;
                message = "GP+1！";
                break;
            case 3:
                gp += 3;
                gpMax += 3;
                message = "GP+3！";
                break;
            case 4:
                for (int i = 0; i < 5; i++)
                {
                    izyo[i] = 0;
                }
                for (int i = 5; i < 8; i++)
                {
                    if (izyo[i] < 0)
                    {
                        izyo[i] = 0;
                    }
                }
                status2Com.text = "";
                SeManager.seManager.PlaySE(SEType.heal);
                switch (GManager.instance.Language)
                {
                    case 0:
                        ViewDamage(GManager.instance.galName[GManager.instance.Language, galID] + "は" + GManager.instance.ItemName[GManager.instance.Language, ItemLinup[GManager.instance.selectKekka]] + "を使った！状態異常回復");
                        break;
                    case 1:
                        ViewDamage(GManager.instance.galName[GManager.instance.Language, galID] + "used" + GManager.instance.ItemName[GManager.instance.Language, ItemLinup[GManager.instance.selectKekka]] + " ! Status ailment removed");
                        break;
                    case 2:
                        ViewDamage(GManager.instance.galName[GManager.instance.Language, galID] + "使用了" + GManager.instance.ItemName[GManager.instance.Language, ItemLinup[GManager.instance.selectKekka]] + "！異常狀態解除");
                        break;
                    case 3:
                        ViewDamage(GManager.instance.galName[GManager.instance.Language, galID] + "使用了" + GManager.instance.ItemName[GManager.instance.Language, ItemLinup[GManager.instance.selectKekka]] + "！异常状态解除");
                        break;
                    case 4:
                        ViewDamage(GManager.instance.galName[GManager.instance.Language, galID] + "는 " + GManager.instance.ItemName[GManager.instance.Language, ItemLinup[GManager.instance.selectKekka]] + "를 사용했다! 상태 이상 회복");
                        break;

                }
                zyoutaiHyo(0);
                break;
            case 5:
                // Level-up changes both the party row and the battle locals, so they stay in step.
                // The new max for column 4 is the new level plus 1; for example, Lv 7 becomes Lv 8
                // with column 5 set to 9, and column 4 goes back to 0.
                GManager.instance.party[selectMember, 1] += 1;
                galLv += 1;
                GManager.instance.party[selectMember, 2] += 3;
                galhp += 3;
                GManager.instance.party[selectMember, 3] += 3;
                galhpMax += 3;
                GManager.instance.party[selectMember, 4] = 0;
                GManager.instance.party[selectMember, 5] = (GManager.instance.party[selectMember, 1] + 1);
                slExp.value = GManager.instance.party[selectMember, 4];
                slExp.maxValue = GManager.instance.party[selectMember, 5];
                LvCom.text = "Lv." + galLv;

                switch (GManager.instance.Language)
                {
                    case 0:
                        ViewDamage(GManager.instance.galName[GManager.instance.Language, galID] + "は" + GManager.instance.ItemName[GManager.instance.Language, ItemLinup[GManager.instance.selectKekka]] + "を使った！");
                        break;
                    case 1:
                        ViewDamage(GManager.instance.galName[GManager.instance.Language, galID] + "used" + GManager.instance.ItemName[GManager.instance.Language, ItemLinup[GManager.instance.selectKekka]] + " !");
                        break;
                    case 2:
                        ViewDamage(GManager.instance.galName[GManager.instance.Language, galID] + "使用了" + GManager.instance.ItemName[GManager.instance.Language, ItemLinup[GManager.instance.selectKekka]] + "！");
                        break;
                    case 3:
                        ViewDamage(GManager.instance.galName[GManager.instance.Language, galID] + "使用了" + GManager.instance.ItemName[GManager.instance.Language, ItemLinup[GManager.instance.selectKekka]] + "！");
                        break;
                    case 4:
                        ViewDamage(GManager.instance.galName[GManager.instance.Language, galID] + "는 " + GManager.instance.ItemName[GManager.instance.Language, ItemLinup[GManager.instance.selectKekka]] + "를 사용했다!");
                        break;

                }
                SeManager.seManager.PlaySE(SEType.Lvup);
                switch (GManager.instance.Language)
                {
                    case 0:
                        ViewDamage("\n" + GManager.instance.galName[GManager.instance.Language, galID] + "のレベルが上がった！HP+3！");
                        break;
                    case 1:
                        ViewDamage("\n" + GManager.instance.galName[GManager.instance.Language, galID] + " leveled up! HP +3!");
                        break;
                    case 2:
                        ViewDamage("\n" + GManager.instance.galName[GManager.instance.Language, galID] + "的等級提升了！HP+3！");
                        break;
                    case 3:
                        ViewDamage("\n" + GManager.instance.galName[GManager.instance.Language, galID] + "的等级提升了！HP+3！");
                        break;
                    case 4:
                        ViewDamage("\n" + GManager.instance.galName[GManager.instance.Language, galID] + "의 레벨이 올랐다! HP+3!");
                        break;

                }
                
                break;
            case 6:
                if (trainerId == 0)
                {
                    // Item 6 works only when the player's level is at least the opponent's or
                    // Item[10] is non-zero. Eizyo[8] is set only once, so using it again just
                    // repeats the message.
                    if (galLv >= EgalLv || GManager.instance.Item[10] != 0)
                    {
                        SeManager.seManager.PlaySE(SEType.miryo);
                        switch (GManager.instance.Language)
                        {
                            case 0:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, EgalID] + "はメロメロだ！");
                                break;
                            case 1:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, EgalID] + " is lovestruck!");
                                break;
                            case 2:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, EgalID] + "被迷得神魂顛倒！");
                                break;
                            case 3:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, EgalID] + "被被迷得神魂颠倒！");
                                break;
                            case 4:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, EgalID] + "는 러브 상태다!");
                                break;
                        }
                        if (Eizyo[8] == 0)
                        {
                            Eizyo[8] = 1;
                            zyoutaiHyo(0);
                        }
                    }
                    else
                    {
                        SeManager.seManager.PlaySE(SEType.miss);
                        switch (GManager.instance.Language)
                        {
                            case 0:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, EgalID] + "には効果がないみたい。");
                                break;
                            case 1:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, EgalID] + " is unaffected.");
                                break;
                            case 2:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, EgalID] + "似乎沒有效果。");
                                break;
                            case 3:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, EgalID] + "似乎没有效果。");
                                break;
                            case 4:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, EgalID] + "에게는 효과가 없는 듯하다.");
                                break;
                        }
                    }
                }
                else
                {
                    SeManager.seManager.PlaySE(SEType.boo);
                    switch (GManager.instance.Language)
                    {
                        case 0:
                            ViewDamage("他人のギャルを奪うのはいけない！");
                            break;
                        case 1:
                            ViewDamage("You must not steal someone else's Gal!");
                            break;
                        case 2:
                            ViewDamage("不可以搶走別人的甜心！");
                            break;
                        case 3:
                            ViewDamage("不可以抢走别人的甜心！");
                            break;
                        case 4:
                            ViewDamage("남의 갸루를 빼앗으면 안 된다!");
                            break;
                    }
                        
                }
                break;
            case 7:
                // Item 7 skips the level check that item 6 has, and its only requirement is a wild
                // opponent.
                if (trainerId == 0)
                {
                    SeManager.seManager.PlaySE(SEType.miryo);
                    switch (GManager.instance.Language)
                    {
                        case 0:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, EgalID] + "はメロメロだ！");
                            break;
                        case 1:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, EgalID] + " is lovestruck!");
                            break;
                        case 2:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, EgalID] + "被迷得神魂顛倒！");
                            break;
                        case 3:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, EgalID] + "被被迷得神魂颠倒！");
                            break;
                        case 4:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, EgalID] + "는 러브 상태다!");
                            break;
                    }
                    if(Eizyo[8] == 0)
                    {
                        zyoutaiHyo(0);
                        Eizyo[8] = 1;
                    }
                }
                else
                {
                    SeManager.seManager.PlaySE(SEType.boo);
                    switch (GManager.instance.Language)
                    {
                        case 0:
                            ViewDamage("他人のギャルを奪うのはいけない！");
                            break;
                        case 1:
                            ViewDamage("You must not steal someone else's Gal!");
                            break;
                        case 2:
                            ViewDamage("不可以搶走別人的甜心！");
                            break;
                        case 3:
                            ViewDamage("不可以抢走别人的甜心！");
                            break;
                        case 4:
                            ViewDamage("남의 갸루를 빼앗으면 안 된다!");
                            break;
                    }
                        
                }
                break;
        }

        // Heals are capped after the switch. For example, HP 40 of 60 plus 30 gives 60, not 70. GP
        // is not capped here because items 2 and 3 raise the max along with it.
        if (galhp > galhpMax)
        {
            galhp = galhpMax;
        }

        slHp.value = galhp;
        slGp.maxValue = gpMax;
        slGp.value = gp;
        statusCom.text = galhp.ToString() + "/" + galhpMax.ToString() + "\n　" + gp + "/" + gpMax.ToString() + "\n \n";

        // Only items 0 to 3 get the "ate" line with the heal text built above. Items 4 and 5 have
        // already shown their own messages inside the switch.
        if (ItemLinup[GManager.instance.selectKekka] < 4)
        {
            SeManager.seManager.PlaySE(SEType.heal);

            switch (GManager.instance.Language)
            {
                case 0:
                    ViewDamage(GManager.instance.galName[GManager.instance.Language, galID] + "は" + GManager.instance.ItemName[GManager.instance.Language, ItemLinup[GManager.instance.selectKekka]] + "を食べた！" + message);
                    break;
                case 1:
                    ViewDamage(GManager.instance.galName[GManager.instance.Language, galID] + " ate " + GManager.instance.ItemName[GManager.instance.Language, ItemLinup[GManager.instance.selectKekka]] + " ! " + message);
                    break;
                case 2:
                    ViewDamage(GManager.instance.galName[GManager.instance.Language, galID] + "吃下了" + GManager.instance.ItemName[GManager.instance.Language, ItemLinup[GManager.instance.selectKekka]] + "！" + message);
                    break;
                case 3:
                    ViewDamage(GManager.instance.galName[GManager.instance.Language, galID] + "吃下了" + GManager.instance.ItemName[GManager.instance.Language, ItemLinup[GManager.instance.selectKekka]] + "！" + message);
                    break;
                case 4:
                    ViewDamage(GManager.instance.galName[GManager.instance.Language, galID] + "는 " + GManager.instance.ItemName[GManager.instance.Language, ItemLinup[GManager.instance.selectKekka]] + "를 먹었다!" + message);
                    break;

            }
            
        }

        // selectKekka is reset before the 1 s wait, so anything that reads it during the wait sees
        // 0.
        GManager.instance.selectKekka = 0;


        // The final 1 s wait lets a caller that yields on this coroutine hold the turn while the
        // messages are shown.
        yield return new WaitForSeconds(1f);

        
    }



    //攻撃終了後の毒ダメージ
    IEnumerator poisonDam()
    {
        // The lead-in wait scales with how many sides are poisoned: 1.3 s when both are, 0.5 s
        // when neither is, and 1 s when only one is.
        if(Eizyo[1] > 0 && izyo[1] > 0)
        {
            yield return new WaitForSeconds(1.3f);
        }
        else if(Eizyo[1] == 0 && izyo[1] ==0)
        {
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            yield return new WaitForSeconds(1f);
        }


        if (izyo[1] > 0)
        {
            // A tick takes an eighth of max HP, using integer division. For example, a max of 60
            // gives 7, and a max below 8 gives 0, which changes nothing and shows no popup.
            damage = galhpMax / 8;
            EffectManager.effectManager.Effect(19, 0);
            switch (GManager.instance.Language)
            {
                case 0:
                    ViewDamage(GManager.instance.galName[GManager.instance.Language, galID] + "は毒でダメージ！");
                    break;
                case 1:
                    ViewDamage(GManager.instance.galName[GManager.instance.Language, galID] + " took poison damage!");
                    break;
                case 2:
                    ViewDamage(GManager.instance.galName[GManager.instance.Language, galID] + "因中毒受到傷害！");
                    break;
                case 3:
                    ViewDamage(GManager.instance.galName[GManager.instance.Language, galID] + "因中毒受到伤害！");
                    break;
                case 4:
                    ViewDamage(GManager.instance.galName[GManager.instance.Language, galID] + "는 독으로 피해!");
                    break;
            }

            // dokuEchk makes desEfe use a neutral factor and play effect 99 on a knock-out. desEfe
            // then clears it, which is why it is set again before the opponent's tick.
            dokuEchk = 1;
            desEfe(0);
        }

        // The player's tick is applied first. If it drops the player to 0, desEfe keeps the
        // opponent at 1 or more during this tick, so both sides cannot fall in the same round.
        if (Eizyo[1] > 0)
        {
            damage = EhpMax / 8;
            switch (GManager.instance.Language)
            {
                case 0:
                    ViewDamage(GManager.instance.galName[GManager.instance.Language, EgalID] + "は毒でダメージ！");
                    break;
                case 1:
                    ViewDamage(GManager.instance.galName[GManager.instance.Language, EgalID] + " took poison damage!");
                    break;
                case 2:
                    ViewDamage(GManager.instance.galName[GManager.instance.Language, EgalID] + "因中毒受到傷害！");
                    break;
                case 3:
                    ViewDamage(GManager.instance.galName[GManager.instance.Language, EgalID] + "因中毒受到伤害！");
                    break;
                case 4:
                    ViewDamage(GManager.instance.galName[GManager.instance.Language, EgalID] + "는 독으로 피해!");
                    break;
            }
            EffectManager.effectManager.Effect(19, 1);
            dokuEchk = 1;
            desEfe(1);
        }
    }
}
