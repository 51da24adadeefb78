/*
 * Resolves one battle action as a Unity coroutine: after a half-second pause it picks the move,
 * rolls the hit, computes damage, changes ailments and stat stages, and reports each step through
 * ViewDamage. hyo 0 means the enemy creature (EgalID) acts on the player's creature (galID); hyo 1
 * is the reverse. Both directions share one path and pick izyo (player side) or Eizyo (enemy side)
 * by hyo. In these arrays slots 0 to 4 count ailments and slots 5 to 7 hold stat stages. Move rows
 * of GManager.instance.wazaData and creature rows of galData drive the rules, and some move IDs
 * get extra hard-coded steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;


public partial class BattleCtrl : MonoBehaviour
{
    /// <summary>
    /// hyo is also stored in hyoID for the rest of the class. The method yields only once, at the
    /// very start, so everything after the half-second wait runs within a single frame. Nothing is
    /// returned: the outcome is left in shared fields such as damage, henka, useWaza, useID,
    /// aiteID, the HP fields, gp and the two status arrays.
    /// </summary>
    IEnumerator galDamage(int hyo)
    {

        // henka and damage are cleared before the wait. Later steps test henka against an empty
        // string and append text to it. The drain moves 1 and 5 halve damage, which stays 0 when
        // no damage was computed on this call.
        hyoID = hyo;
        henka = "";
        damage = 0;
        // The pause comes before any value is read, so the state used below is the state after the
        // wait.
        yield return new WaitForSeconds(0.5f);
        // useWaza ends as a move ID below 100 or as one of three codes handled in the final else:
        // -1 when no move was chosen, 100 when an ailment stops the actor, and 200 when the actor
        // attacks itself.
        useWaza = -1;
        // attackBonus raises the attacker's attack value. defenceBonus raises the defender's
        // defence value. Only one of them is non-zero on a given call, so the party bonus only
        // ever helps the player's creature: it adds to defence when the player is hit and to
        // attack when the player attacks.
        int attackBonus = 0, defenceBonus = 0;
        // hyo 0: the enemy acts. Its move is chosen at random from Ewaza unless an ailment
        // replaces it with code 100 or 200.
        if (hyo == 0)
        {

            useID = EgalID;
            aiteID = galID;
            // selectMember picks the party row whose column 11 is the bonus. Item[11] of 1 doubles
            // it and 2 quadruples it, so a base of 3 becomes 6 or 12; any other item value keeps
            // 3.
            defenceBonus = GManager.instance.party[selectMember, 11];
            if (GManager.instance.Item[11] == 1)
            {
                defenceBonus *= 2;
            }
            if (GManager.instance.Item[11] == 2)
            {
                defenceBonus *= 4;
            }
            // usetokusei always holds the defending creature's ability, here the player's
            // creature. The hit roll, the damage reduction, the immunity checks and the contact
            // effects near the end all read it as the defender's.
            usetokusei = GManager.instance.galData[galID, 4];

            // Slots 0, 2 and 4 (paralysis, freeze and sleep, by the message texts below) stop the
            // enemy from acting, and slot 3 (charm) makes it attack itself. The 100 assignment
            // comes second and wins: with Eizyo[3] = 2 and Eizyo[0] = 1 the result is 100. So 200
            // only happens when slot 3 is positive and slots 0, 2 and 4 are all 0 or less.
            if (Eizyo[0] > 0 || Eizyo[2] > 0 || Eizyo[4] > 0 || Eizyo[3] > 0)
            {
                if (Eizyo[3] != 0)
                {
                    useWaza = 200;

                }
                if (Eizyo[0] > 0 || Eizyo[2] > 0 || Eizyo[4] > 0)
                {
                    useWaza = 100;

                }
            }
            else
            {

                // With no blocking ailment the enemy picks from its own move list. i ends up as
                // the chosen index into Ewaza, not as a move ID.
                int i = 0;


                List<int> Target = new List<int>();
                List<int> Target2 = new List<int>();
                // Target collects indices into Ewaza for moves whose type, column 4, is neither -1
                // nor 99. This random choice therefore never yields a type -1 move, which below
                // skips damage and shows the full 'used' sentence instead.
                for (i = 0; i < Ewaza.Length; i++)
                {

                    int galwaza = Ewaza[i];
                    int type = GManager.instance.wazaData[galwaza, 4];
                    if (type != -1 && type != 99)
                    {

                        Target.Add(i);
                    }


                }
                Target2 = new List<int>();

                // During the first two turns (turn 2 or less) the pick is narrowed to moves whose
                // column 1 is 2 or less. If none qualify, the whole Target list is used, so the
                // narrowing alone never empties the choice.
                if (turn <= 2)
                {
                    foreach (var item in Target)
                    {
                        if (GManager.instance.wazaData[Ewaza[item], 1] <= 2)
                        {
                            Target2.Add(item);
                        }
                    }
                    if (Target2.Count == 0)
                    {
                        Target2 = Target;
                    }
                }
                else
                {
                    Target2 = Target;
                }

                // Random.Range with ints excludes its upper bound, so pick covers every index of
                // Target2 with equal chance. Ewaza needs at least one qualifying move: with an
                // empty list Random.Range(0, 0) returns 0 and Target2[0] throws.
                int pick = Random.Range(0, Target2.Count);
                i = Target2[pick];
                // The chosen index is mapped back to the move ID through Ewaza.
                useWaza = Ewaza[i];

            }
        }
        else
        {
            // hyo 1: the player acts. Its move comes from the player's earlier choice rather than
            // at random.
            useID = galID;
            aiteID = EgalID;
            // When the player attacks, the party bonus goes into the attacker's attack value
            // (attackBonus) instead of defence. The same item multiplier is applied.
            attackBonus = GManager.instance.party[selectMember, 11];
            if (GManager.instance.Item[11] == 1)
            {
                attackBonus *= 2;
            }
            if (GManager.instance.Item[11] == 2)
            {
                attackBonus *= 4;
            }
            // The defender here is the enemy creature, so usetokusei comes from EgalID.
            usetokusei = GManager.instance.galData[EgalID, 4];
            // Same gate as on the enemy side, read from the player's izyo. 100 again wins over 200
            // when both apply, because it is assigned second.
            if (izyo[0] > 0 || izyo[2] > 0 || izyo[4] > 0 || izyo[3] > 0)
            {
                if (izyo[3] != 0)
                {
                    useWaza = 200;
                }
                if (izyo[0] > 0 || izyo[2] > 0 || izyo[4] > 0)
                {
                    useWaza = 100;
                }
            }
            else if (GManager.instance.selectKekka < 99)
            {
                useWaza = waza[GManager.instance.selectKekka];
            }
        }
        // Only real move IDs enter the hit and effect logic. The codes -1, 100 and 200 drop to the
        // final else, which shows the matching text and handles the self-attack.
        if (useWaza != -1 && useWaza < 100)
        {
            // The move hits when its hit value a is at least btm. With a = 80 and btm drawn from 0
            // to 99, 81 of the 100 values hit. The steps below only change the range of btm or
            // force it to 0.
            int btm = Random.Range(0, 100);


            // A defender with ability 6 or 10 widens the roll to 0..109 against moves whose type
            // is not -1 and whose column 9 is 0. a = 80 then hits on 81 of 110 values.
            if (usetokusei == 6 || usetokusei == 10)
            {
                if (GManager.instance.wazaData[useWaza, 4] != -1 && GManager.instance.wazaData[useWaza, 9] == 0)
                {
                    btm = Random.Range(0, 110);
                }
            }
            // Column 2 of the move row is the hit value a. A value of 100 or more always beats the
            // 0..99 roll, but the widened 0..109 rolls can still miss it.
            int a = GManager.instance.wazaData[useWaza, 2];
            // The 0.5 test of bairitu comes right after this call. The call is given the move's
            // column 0 and galID's column 11, whichever side acts.
            bairituK(GManager.instance.wazaData[useWaza, 0], GManager.instance.galData[galID, 11]);
            //A、アビリティによって命中ヒット率を変わる。
            if (GManager.instance.wazaData[useWaza, 0] == GManager.instance.galData[useID, 11])
            {
                // When the move's column 0 matches the user's column 11, the roll narrows to
                // 0..89, so a = 80 hits on 81 of 90 values. This roll and the 0.5 one replace any
                // earlier roll when they apply, including the 0..109 from ability 6 or 10.
                btm = Random.Range(0, 90);
            }
            else if (bairitu == 0.5f)
            {
                btm = Random.Range(0, 110);

            }
            //A、マインドステマルチ/(jibun)マインドステマルチの命中下げ
            if (GManager.instance.galData[galID, 4] == 19 || GManager.instance.galData[EgalID, 4] == 19 || GManager.instance.galData[galID, 4] == 7 || GManager.instance.galData[EgalID, 4] == 7)
            {
                // Ability 19 or 7 on either creature sets btm to 0, so any a of 0 or more hits. Of
                // the later steps, only the re-roll for abilities 24 and 33 can undo this.
                btm = 0;
            }
            //A、インデコ 必ず命中
            if (GManager.instance.galData[useID, 4] == 27)
            {
                // Ability 27 on the user also forces btm to 0, whatever the defender has.
                btm = 0;
            }
            //王族アビリティ
            if (GManager.instance.galData[useID, 4] == 24 || GManager.instance.galData[useID, 4] == 33)
            {
                if (GManager.instance.wazaData[useWaza, 3] == 9)
                {
                    // Users with ability 24 or 33 re-roll 0..89 for moves whose column 3 is 9;
                    // column 3 is the same value later passed to EffectManager.Effect. This step
                    // runs after the forced zeros, so for such a move it replaces them with a
                    // random roll.
                    btm = Random.Range(0, 90);
                }


            }
            //<<DMG系アビリティ>>
            //カウンター
            if (hyo == 1 && Eizyo[8] == 1)
            {
                // This is the last roll step, so nothing overrides it. When the player acts and
                // Eizyo[8] is 1, the move hits as long as a is 0 or more.
                btm = 0;
            }
            //命中ヒット率
            if (a >= btm)
            {
                // On a hit the defender plays its '-3' clip, but only for moves whose column 10 is
                // 0. Moves with a nonzero column 10 change the user's own stats further down.
                if (hyo == 0)
                {
                    if (GManager.instance.wazaData[useWaza, 10] == 0)
                    {
                        string gal;
                        gal = "gal" + galID.ToString() + "-3";
                        // Clip names are built as 'gal' + creature ID + suffix. When hyo is 0 the
                        // defender is the player's creature, so btlChaAnim plays it.
                        btlChaAnim.Play(gal);
                    }

                }
                else if (hyo == 1)
                {
                    if (GManager.instance.wazaData[useWaza, 10] == 0)
                    {
                        string gal;
                        gal = "gal" + EgalID.ToString() + "-3";
                        btlEneAnim.Play(gal);
                    }
                }

                // Damage is computed only for moves that have a type (column 4 not -1) and whose
                // column 11 is not 1. Otherwise damage keeps the 0 set at the start of the call.
                if (GManager.instance.wazaData[useWaza, 4] != -1 && GManager.instance.wazaData[useWaza, 11] != 1)
                {
                    int statColumn, attackValue, defence, power;
                    // statColumn is both the galData column of the attack stat and the selector for
                    // the matching stage slot: column 1 uses stage 5, column 2 uses stage 6 and
                    // column 3 uses stage 7. A move type of 0 therefore reads column 1.
                    statColumn = GManager.instance.wazaData[useWaza, 4] + 1;
                    // The move's power is taken from column 6.
                    power = GManager.instance.wazaData[useWaza, 6];
                    // attackBonus is nonzero only when the player attacks, so the enemy's attack
                    // never gets a party bonus.
                    attackValue = GManager.instance.galData[useID, statColumn] + attackBonus;
                    //**********************attackCALC　攻撃処理***********************
                    if (hyo == 0)
                    {
                        // The attacker's stage is added from its own array: hyo 0 means the enemy
                        // attacks, so Eizyo. A statColumn above 3 (move type 3 or more) matches no
                        // case and gets no stage.
                        switch (statColumn)
                        {
                            case 1:
                                attackValue += Eizyo[5];
                                break;
                            case 2:
                                attackValue += Eizyo[6];
                                break;
                            case 3:
                                attackValue += Eizyo[7];
                                break;
                        }
                    }
                    else
                    {
                        switch (statColumn)
                        {
                            case 1:
                                attackValue += izyo[5];
                                break;
                            case 2:
                                attackValue += izyo[6];
                                break;
                            case 3:
                                attackValue += izyo[7];
                                break;

                        }
                    }
                    //フィールド１
                    if ((sinka == 0 && hyo == 1) || (Esinka == 0 && hyo == 0))
                    {
                        // The field bonus applies when the acting side's flag is 0: sinka when the
                        // player acts, Esinka when the enemy acts. statColumn 2 gains 3 and any
                        // other column gains 2. The same test later adds 2 to the defender's
                        // defence, so both gains depend on the attacker's flag.
                        if (statColumn == 2)
                        {
                            attackValue += 3;
                        }
                        else
                        {
                            attackValue += 2;
                        }
                    }
                    //フィールド１
                    defence = GManager.instance.galData[aiteID, 2] + (hyo == 0 ? izyo[6] : Eizyo[6]) + defenceBonus;
                    //**********************attackCALC　攻撃処理***********************
                    if ((sinka == 0 && hyo == 1) || (Esinka == 0 && hyo == 0))
                    {
                        // The condition is the attacker's flag test from the attack bonus above,
                        // not a test of the defender's own flag.
                        defence += 2;
                    }
                    // Integer division halves defence and truncates toward zero; anything below 1
                    // becomes 0, so a negative stage cannot raise damage. 9 becomes 4, 1 becomes
                    // 0, and -3 becomes -1 and then 0.
                    defence /= 2;
                    if (defence < 1)
                    {
                        defence = 0;
                    }

                    // Column 5 picks the formula: 0 multiplies attack by power, anything else adds
                    // them. With attackValue 13, power 3 and halved defence 5, that gives 13 * 3 -
                    // 5 = 34, or 13 + 3 - 5 = 11.
                    if (GManager.instance.wazaData[useWaza, 5] == 0)
                    {
                        damage = attackValue * power - defence;
                    }
                    else
                    {
                        damage = attackValue + power - defence;
                    }
                    //A、使用者の特性 背水の陣 HPに依存するアビリティ
                    if (GManager.instance.galData[useID, 4] == 16)
                    {
                        if (hyo == 1)
                        {
                            // Multiplying by 3 avoids integer division. With galhpMax 90, galhp 30
                            // qualifies (90 <= 90) and 31 does not (93 > 90).
                            if (galhp * 3 <= galhpMax)
                            {
                                damage *= 2;
                            }
                        }
                        else if (hyo == 0)
                        {
                            if (Ehp * 3 <= EhpMax)
                            {
                                damage *= 2;

                            }
                        }
                    }
                    //A、運に依存する必殺率
                    int rndmg = Random.Range(1, 4);
                    // Users with ability 17 or 20 double damage when the roll is 1, a one-in-three
                    // chance. A creature has a single ability value, so at most one of this
                    // doubling and the ability 16 doubling can apply.
                    if (GManager.instance.galData[useID, 4] == 17 || GManager.instance.galData[useID, 4] == 20)
                    {
                        if (rndmg == 1)
                        {
                            damage *= 2;
                        }
                    }
                    //A、頑丈　1/4回受けダメージ減少
                    if (usetokusei == 2 || usetokusei == 11)
                    {
                        // A defender with ability 2 or 11 draws a fresh 1..3 and subtracts it.
                        // This runs after the doublings, so it trims the final value: 34 becomes
                        // 31 to 33.
                        rndmg = Random.Range(1, 4);
                        damage -= rndmg;
                    }
                    //最低ダメージ 1
                    if (damage < 1)
                    {
                        damage = 1;
                    }
                    //<<DMG系アビリティ処理>>
                    //ファントムタイム
                    //激突撃/ダブルアタック
                    if (useWaza != 12 && useWaza != 48 && useWaza != 53 && useWaza != 54)
                    {
                        // Moves 12, 48, 53 and 54 are the multi-hit moves handled further down.
                        // Their announcement is kept in henka and shown later with the hit count,
                        // while every other damaging move announces the user's name and move name
                        // now. Language values outside 0..4 show nothing.
                        switch (GManager.instance.Language)
                        {
                            case 0:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "の" + GManager.instance.waza[useWaza, GManager.instance.Language] + "！");
                                break;
                            case 1:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "'s " + GManager.instance.waza[useWaza, GManager.instance.Language] + "!");
                                break;
                            case 2:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "的" + GManager.instance.waza[useWaza, GManager.instance.Language] + "！");
                                break;
                            case 3:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "的" + GManager.instance.waza[useWaza, GManager.instance.Language] + "！");
                                break;
                            case 4:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "의 " + GManager.instance.waza[useWaza, GManager.instance.Language] + "！");
                                break;
                        }
                    }
                    else
                    {
                        // henka keeps this announcement until the multi-hit block puts the hit
                        // count after it, unless the column 8 steps below overwrite it first.
                        switch (GManager.instance.Language)
                        {
                            case 0:
                                henka = GManager.instance.galName[GManager.instance.Language, useID] + "の" + GManager.instance.waza[useWaza, GManager.instance.Language] + "！";
                                break;
                            case 1:
                                henka = GManager.instance.galName[GManager.instance.Language, useID] + "'s " + GManager.instance.waza[useWaza, GManager.instance.Language] + "!";
                                break;
                            case 2:
                                henka = GManager.instance.galName[GManager.instance.Language, useID] + "的" + GManager.instance.waza[useWaza, GManager.instance.Language] + "！";
                                break;
                            case 3:
                                henka = GManager.instance.galName[GManager.instance.Language, useID] + "的" + GManager.instance.waza[useWaza, GManager.instance.Language] + "！";
                                break;
                            case 4:
                                henka = GManager.instance.galName[GManager.instance.Language, useID] + "의 " + GManager.instance.waza[useWaza, GManager.instance.Language] + "！";
                                break;
                        }
                    }
                }
                else if (useWaza == 12)
                {
                    // This branch is reached only when move 12 skipped the damage block (type -1,
                    // or column 11 equal to 1), so its name is shown here instead of being kept in
                    // henka.
                    switch (GManager.instance.Language)
                    {
                        case 0:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "の" + GManager.instance.waza[useWaza, GManager.instance.Language] + "！");
                            break;
                        case 1:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "'s " + GManager.instance.waza[useWaza, GManager.instance.Language] + "!");
                            break;
                        case 2:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "的" + GManager.instance.waza[useWaza, GManager.instance.Language] + "！");
                            break;
                        case 3:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "的" + GManager.instance.waza[useWaza, GManager.instance.Language] + "！");
                            break;
                        case 4:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "의 " + GManager.instance.waza[useWaza, GManager.instance.Language] + "！");
                            break;
                    }
                }

                // Column 8 is the amount of the move's secondary effect on the defender, and
                // column 7 says which slot or slots it touches. A column 8 of 0 skips this whole
                // block.
                if (GManager.instance.wazaData[useWaza, 8] != 0)
                {
                    // Stage codes 56 and 57 are applied only when the defender's ability is
                    // neither 0 nor 9. The else branch gives abilities 0 and 9 the stat-drop
                    // immunity text, whatever column 7 holds.
                    if (usetokusei != 0 && usetokusei != 9)
                    {
                        //オールダウン系
                        if (GManager.instance.wazaData[useWaza, 7] == 57)
                        {
                            // Code 57 sets the defender's slots 5 and 7 to the column 8 value.
                            // Stages are assigned, not added, so using a -1 move twice leaves -1,
                            // not -2.
                            if (hyo == 0)
                            {
                                izyo[5] = GManager.instance.wazaData[useWaza, 8];
                                izyo[7] = GManager.instance.wazaData[useWaza, 8];
                            }
                            else
                            {
                                Eizyo[5] = GManager.instance.wazaData[useWaza, 8];
                                Eizyo[7] = GManager.instance.wazaData[useWaza, 8];
                            }
                            // Column 8 is printed as it is, so a negative value shows its own
                            // minus sign, as in B-1,H-1.
                            henka = "B" + GManager.instance.wazaData[useWaza, 8].ToString() + ",H" + GManager.instance.wazaData[useWaza, 8].ToString();

                        }
                        else if (GManager.instance.wazaData[useWaza, 7] == 56)
                        {
                            // Code 56 does the same for the defender's slots 5 and 6.
                            if (hyo == 0)
                            {
                                izyo[5] = GManager.instance.wazaData[useWaza, 8];
                                izyo[6] = GManager.instance.wazaData[useWaza, 8];
                            }
                            else
                            {
                                Eizyo[5] = GManager.instance.wazaData[useWaza, 8];
                                Eizyo[6] = GManager.instance.wazaData[useWaza, 8];
                            }
                            henka = "B" + GManager.instance.wazaData[useWaza, 8].ToString() + ",W" + GManager.instance.wazaData[useWaza, 8].ToString();

                        }
                    }
                    else if (usetokusei == 0 || usetokusei == 9)
                    {
                        // Later steps may still overwrite this text before any message is shown.
                        switch (GManager.instance.Language)
                        {
                            case 0:
                                henka = "にステータスダウンは効かない！";
                                break;
                            case 1:
                                henka = " is immune to stat drops!";
                                break;
                            case 2:
                                henka = "不受能力下降影響！";
                                break;
                            case 3:
                                henka = "不受能力下降影响！";
                                break;
                            case 4:
                                henka = "에게 능력 저하는 통하지 않는다!";
                                break;
                        }


                    }

                    // A column 7 below 5 names an ailment slot: 0 paralysis, 1 poison, 2 freeze, 3
                    // charm and 4 sleep, going by the texts below. Defenders with ability 1, 12 or
                    // 21 skip all ailments and reach the else-if.
                    if (usetokusei != 1 && usetokusei != 12 && usetokusei != 21 && GManager.instance.wazaData[useWaza, 7] < 5)
                    {
                        // statusflag turns 1 when the defender's galData column 11 blocks the
                        // ailment, and that stops the counter change at the end.
                        int statusflag = 0;
                        //状態異常
                        //麻痺
                        if (GManager.instance.wazaData[useWaza, 7] == 0)
                        {
                            // A defender column 11 of 3 blocks paralysis; otherwise the text shows
                            // the amount about to be added.
                            if (GManager.instance.galData[aiteID, 11] == 3)
                            {
                                statusflag = 1;
                                switch (GManager.instance.Language)
                                {
                                    case 0:
                                        henka = "に麻痺は効かない！";
                                        break;
                                    case 1:
                                        henka = " is immune to paralysis!";
                                        break;
                                    case 2:
                                        henka = "不受麻痺影響！";
                                        break;
                                    case 3:
                                        henka = "不受麻痹影响！";
                                        break;
                                    case 4:
                                        henka = "에게 마비는 통하지 않는다!";
                                        break;
                                }
                            }
                            else
                            {
                                switch (GManager.instance.Language)
                                {
                                    case 0:
                                        henka = "に麻痺+" + GManager.instance.wazaData[useWaza, 8].ToString();
                                        break;
                                    case 1:
                                        henka = " Paralysis +" + GManager.instance.wazaData[useWaza, 8].ToString();
                                        break;
                                    case 2:
                                        henka = "麻痺+" + GManager.instance.wazaData[useWaza, 8].ToString();
                                        break;
                                    case 3:
                                        henka = "麻痹+" + GManager.instance.wazaData[useWaza, 8].ToString();
                                        break;
                                    case 4:
                                        henka = "에게 마비+" + GManager.instance.wazaData[useWaza, 8].ToString();
                                        break;
                                }
                            }

                        }
                        //毒
                        if (GManager.instance.wazaData[useWaza, 7] == 1)
                        {
                            // A column 11 of 4 blocks poison.
                            if (GManager.instance.galData[aiteID, 11] == 4)
                            {
                                statusflag = 1;
                                switch (GManager.instance.Language)
                                {
                                    case 0:
                                        henka = "に毒は効かない！";
                                        break;
                                    case 1:
                                        henka = " is immune to poison!";
                                        break;
                                    case 2:
                                        henka = "不受中毒影響！";
                                        break;
                                    case 3:
                                        henka = "不受中毒影响！";
                                        break;
                                    case 4:
                                        henka = "에게 독은 통하지 않는다!";
                                        break;
                                }
                            }
                            else
                            {
                                switch (GManager.instance.Language)
                                {
                                    case 0:
                                        henka = "に毒+" + GManager.instance.wazaData[useWaza, 8].ToString();
                                        break;
                                    case 1:
                                        henka = " Poison +" + GManager.instance.wazaData[useWaza, 8].ToString();
                                        break;
                                    case 2:
                                        henka = "中毒+" + GManager.instance.wazaData[useWaza, 8].ToString();
                                        break;
                                    case 3:
                                        henka = "中毒+" + GManager.instance.wazaData[useWaza, 8].ToString();
                                        break;
                                    case 4:
                                        henka = "에게 독+" + GManager.instance.wazaData[useWaza, 8].ToString();
                                        break;
                                }
                            }

                        }
                        //フリーズ
                        if (GManager.instance.wazaData[useWaza, 7] == 2)
                        {
                            // A column 11 of 0 blocks freeze.
                            if (GManager.instance.galData[aiteID, 11] == 0)
                            {
                                statusflag = 1;
                                //A、種族 雪女
                                switch (GManager.instance.Language)
                                {
                                    case 0:
                                        henka = "に凍結は効かない！";
                                        break;
                                    case 1:
                                        henka = " is immune to freeze!";
                                        break;
                                    case 2:
                                        henka = "不受凍結影響！";
                                        break;
                                    case 3:
                                        henka = "不受冻结影响！";
                                        break;
                                    case 4:
                                        henka = "에게 동결은 통하지 않는다!";
                                        break;
                                }
                            }
                            else
                            {
                                switch (GManager.instance.Language)
                                {
                                    case 0:
                                        henka = "に凍結+" + GManager.instance.wazaData[useWaza, 8].ToString();
                                        break;
                                    case 1:
                                        henka = " Freeze +" + GManager.instance.wazaData[useWaza, 8].ToString();
                                        break;
                                    case 2:
                                        henka = "凍結+" + GManager.instance.wazaData[useWaza, 8].ToString();
                                        break;
                                    case 3:
                                        henka = "冻结+" + GManager.instance.wazaData[useWaza, 8].ToString();
                                        break;
                                    case 4:
                                        henka = "에게 동결+" + GManager.instance.wazaData[useWaza, 8].ToString();
                                        break;
                                }
                            }


                        }
                        // A column 11 of 1 blocks charm.
                        if (GManager.instance.wazaData[useWaza, 7] == 3)
                        {
                            if (GManager.instance.galData[aiteID, 11] == 1)
                            {
                                statusflag = 1;
                                switch (GManager.instance.Language)
                                {
                                    case 0:
                                        henka = "に魅了は効かない！";
                                        break;
                                    case 1:
                                        henka = " is immune to charm!";
                                        break;
                                    case 2:
                                        henka = "不受魅惑影響！";
                                        break;
                                    case 3:
                                        henka = "不受魅惑影响！";
                                        break;
                                    case 4:
                                        henka = "에게 매혹은 통하지 않는다!";
                                        break;
                                }
                            }
                            else
                            {
                                switch (GManager.instance.Language)
                                {
                                    case 0:
                                        henka = "に魅了+" + GManager.instance.wazaData[useWaza, 8].ToString();
                                        break;
                                    case 1:
                                        henka = " Charm +" + GManager.instance.wazaData[useWaza, 8].ToString();
                                        break;
                                    case 2:
                                        henka = "魅惑+" + GManager.instance.wazaData[useWaza, 8].ToString();
                                        break;
                                    case 3:
                                        henka = "魅惑+" + GManager.instance.wazaData[useWaza, 8].ToString();
                                        break;
                                    case 4:
                                        henka = "에게 매혹+" + GManager.instance.wazaData[useWaza, 8].ToString();
                                        break;
                                }
                            }

                        }
                        if (GManager.instance.wazaData[useWaza, 7] == 4)
                        {
                            // A column 11 of 2 or 7 blocks sleep; it is the only ailment here with
                            // two blocking values.
                            if (GManager.instance.galData[aiteID, 11] == 2 || GManager.instance.galData[aiteID, 11] == 7)
                            {
                                statusflag = 1;
                                switch (GManager.instance.Language)
                                {
                                    case 0:
                                        henka = "に眠りは効かない！";
                                        break;
                                    case 1:
                                        henka = " is immune to sleep!";
                                        break;
                                    case 2:
                                        henka = "不受睡眠影響！";
                                        break;
                                    case 3:
                                        henka = "不受睡眠影响！";
                                        break;
                                    case 4:
                                        henka = "에게 수면은 통하지 않는다!";
                                        break;
                                }
                            }
                            else
                            {
                                switch (GManager.instance.Language)
                                {
                                    case 0:
                                        henka = "に眠り+" + GManager.instance.wazaData[useWaza, 8].ToString();
                                        break;
                                    case 1:
                                        henka = " Sleep +" + GManager.instance.wazaData[useWaza, 8].ToString();
                                        break;
                                    case 2:
                                        henka = "睡眠+" + GManager.instance.wazaData[useWaza, 8].ToString();
                                        break;
                                    case 3:
                                        henka = "睡眠+" + GManager.instance.wazaData[useWaza, 8].ToString();
                                        break;
                                    case 4:
                                        henka = "에게 수면+" + GManager.instance.wazaData[useWaza, 8].ToString();
                                        break;
                                }
                            }

                        }
                        // Unlike stages, ailments accumulate: the defender's slot grows by column
                        // 8, so poison 2 plus a move with column 8 of 3 gives 5. hyo 0 means the
                        // defender is the player's creature, hence izyo.
                        if (statusflag == 0)
                        {
                            if (hyo == 0)
                            {
                                izyo[GManager.instance.wazaData[useWaza, 7]] += GManager.instance.wazaData[useWaza, 8];
                            }
                            else
                            {
                                Eizyo[GManager.instance.wazaData[useWaza, 7]] += GManager.instance.wazaData[useWaza, 8];
                            }
                        }

                    }
                    else if (usetokusei == 1 || usetokusei == 12 || usetokusei == 21)
                    {
                        // Ability 1, 12 or 21 gets this text for any move with a nonzero column 8,
                        // even one whose column 7 is a stage code.
                        switch (GManager.instance.Language)
                        {
                            case 0:
                                henka = "に状態異常は効かない！";
                                break;
                            case 1:
                                henka = " is immune to status ailments!";
                                break;
                            case 2:
                                henka = "不受異常狀態影響！";
                                break;
                            case 3:
                                henka = "不受异常状态影响！";
                                break;
                            case 4:
                                henka = "에게 상태 이상은 통하지 않는다!";
                                break;
                        }
                    }

                    //dmgrate
                    if (usetokusei != 0 && usetokusei != 9 && GManager.instance.wazaData[useWaza, 7] >= 5)
                    {
                        // From 5 upward, column 7 addresses stage slots. Abilities 0 and 9 are
                        // left out here, as in the 56 and 57 step.
                        int kind = GManager.instance.wazaData[useWaza, 7];

                        //能力低下
                        if (hyo == 0)
                        {
                            if (kind < 10)
                            {
                                // A single-digit kind (5, 6 or 7) is itself the slot number, and
                                // that stage is set to column 8.
                                izyo[GManager.instance.wazaData[useWaza, 7]] = GManager.instance.wazaData[useWaza, 8];
                            }
                            else
                            {
                                int firstSlot, secondSlot;
                                // A two-digit kind packs two slot numbers: kind 56 gives slots 5
                                // and 6, and 57 gives 5 and 7. For 56 and 57 this repeats the
                                // assignment already made above.
                                firstSlot = kind / 10;
                                secondSlot = kind % 10;
                                izyo[firstSlot] = GManager.instance.wazaData[useWaza, 8];
                                izyo[secondSlot] = GManager.instance.wazaData[useWaza, 8];
                            }

                        }
                        else
                        {
                            if (kind < 10)
                            {
                                Eizyo[GManager.instance.wazaData[useWaza, 7]] = GManager.instance.wazaData[useWaza, 8];
                            }
                            else
                            {
                                int firstSlot, secondSlot;
                                firstSlot = kind / 10;
                                secondSlot = kind % 10;
                                Eizyo[firstSlot] = GManager.instance.wazaData[useWaza, 8];
                                Eizyo[secondSlot] = GManager.instance.wazaData[useWaza, 8];
                            }

                        }
                        // Only the single stage codes 5, 6 and 7 rewrite henka here; two-digit
                        // kinds keep the earlier B..,H.. or B..,W.. text. A negative amount prints
                        // its own minus (B-2), and a positive one gets a '+' (B+1).
                        if (GManager.instance.wazaData[useWaza, 7] == 5)
                        {
                            if (GManager.instance.wazaData[useWaza, 8] < 0)
                            {
                                henka = noName + "B" + GManager.instance.wazaData[useWaza, 8].ToString();
                            }
                            else
                            {
                                henka = noName + "B+" + GManager.instance.wazaData[useWaza, 8].ToString();
                            }
                        }
                        if (GManager.instance.wazaData[useWaza, 7] == 6)
                        {

                            if (GManager.instance.wazaData[useWaza, 8] < 0)
                            {
                                henka = noName + "W" + GManager.instance.wazaData[useWaza, 8].ToString();
                            }
                            else
                            {
                                henka = noName + "W+" + GManager.instance.wazaData[useWaza, 8].ToString();
                            }
                        }
                        if (GManager.instance.wazaData[useWaza, 7] == 7)
                        {
                            if (GManager.instance.wazaData[useWaza, 8] < 0)
                            {
                                henka = noName + "H" + GManager.instance.wazaData[useWaza, 8].ToString();
                            }
                            else
                            {
                                henka = noName + "H+" + GManager.instance.wazaData[useWaza, 8].ToString();
                            }
                        }

                    }
                    else if (usetokusei == 0 || usetokusei == 9)
                    {
                        // For abilities 0 and 9, this is the henka that the message below shows.
                        switch (GManager.instance.Language)
                        {
                            case 0:
                                henka = "にステータスダウンは効かない！";
                                break;
                            case 1:
                                henka = " is immune to stat reductions!";
                                break;
                            case 2:
                                henka = "不受能力下降影響！";
                                break;
                            case 3:
                                henka = "不受能力下降影响！";
                                break;
                            case 4:
                                henka = "에게 능력치 감소는 통하지 않는다!";
                                break;
                        }
                    }

                    // Type -1 moves deal no damage and were not announced earlier, so their
                    // message carries the whole sentence: the user, the move, the defender's name
                    // and henka.
                    if (GManager.instance.wazaData[useWaza, 4] == -1)
                    {
                        switch (GManager.instance.Language)
                        {
                            case 0:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "は" + GManager.instance.waza[useWaza, GManager.instance.Language] + "を使った！" + GManager.instance.galName[GManager.instance.Language, aiteID] + henka);
                                break;
                            case 1:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "used" + GManager.instance.waza[useWaza, GManager.instance.Language] + " ! " + GManager.instance.galName[GManager.instance.Language, aiteID] + henka);
                                break;
                            case 2:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "使用了" + GManager.instance.waza[useWaza, GManager.instance.Language] + "！" + GManager.instance.galName[GManager.instance.Language, aiteID] + henka);
                                break;
                            case 3:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "使用了" + GManager.instance.waza[useWaza, GManager.instance.Language] + "！" + GManager.instance.galName[GManager.instance.Language, aiteID] + henka);
                                break;
                            case 4:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "는 " + GManager.instance.waza[useWaza, GManager.instance.Language] + "를 사용했다!" + GManager.instance.galName[GManager.instance.Language, aiteID] + henka);
                                break;
                        }

                    }
                    else
                    {
                        // For moves with a type, only the defender's name and henka are shown, and
                        // only when some step left henka non-empty.
                        if (henka != "")
                        {
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, aiteID] + henka);
                        }

                    }
                }
                // A nonzero column 10 marks an effect on the user itself, and column 9 says which
                // one: 4 and up are stage codes, 1 restores gp, 2 raises gpMax, and 3 clears
                // lowered stages.
                if (GManager.instance.wazaData[useWaza, 10] != 0)
                {
                    //ダウンアップ系
                    if (GManager.instance.wazaData[useWaza, 9] >= 4)
                    {
                        // Code 45 sets the user's slots 5 and 6 to column 10, and the text is
                        // fixed at B-1,W-1 whatever that value is. hyo 0 means the enemy is the
                        // user, hence Eizyo.
                        if (GManager.instance.wazaData[useWaza, 9] == 45)
                        {
                            if (hyo == 0)
                            {
                                Eizyo[5] = GManager.instance.wazaData[useWaza, 10];
                                Eizyo[6] = GManager.instance.wazaData[useWaza, 10];
                            }
                            else
                            {
                                izyo[5] = GManager.instance.wazaData[useWaza, 10];
                                izyo[6] = GManager.instance.wazaData[useWaza, 10];
                            }
                            henka = "B-1,W-1";
                        }
                        else
                        {
                            if (hyo == 0)
                            {
                                // Other codes map to slot column 9 + 1: 4 to slot 5 (B), 5 to slot
                                // 6 (W) and 6 to slot 7 (H). The stage is assigned, not added.
                                Eizyo[GManager.instance.wazaData[useWaza, 9] + 1] = GManager.instance.wazaData[useWaza, 10];
                            }
                            else
                            {
                                izyo[GManager.instance.wazaData[useWaza, 9] + 1] = GManager.instance.wazaData[useWaza, 10];
                            }
                            // The text follows the same sign rule as before: -1 prints B-1 and 2
                            // prints B+2.
                            if (GManager.instance.wazaData[useWaza, 9] == 4)
                            {
                                if (GManager.instance.wazaData[useWaza, 10] < 0)
                                {
                                    henka = "B" + GManager.instance.wazaData[useWaza, 10].ToString();
                                }
                                else
                                {
                                    henka = "B+" + GManager.instance.wazaData[useWaza, 10].ToString();
                                }
                            }

                            if (GManager.instance.wazaData[useWaza, 9] == 5)
                            {
                                if (GManager.instance.wazaData[useWaza, 10] < 0)
                                {
                                    henka = "W" + GManager.instance.wazaData[useWaza, 10].ToString();
                                }
                                else
                                {
                                    henka = "W+" + GManager.instance.wazaData[useWaza, 10].ToString();
                                }
                            }
                            if (GManager.instance.wazaData[useWaza, 9] == 6)
                            {
                                if (GManager.instance.wazaData[useWaza, 10] < 0)
                                {
                                    henka = "H" + GManager.instance.wazaData[useWaza, 10].ToString();
                                }
                                else
                                {
                                    henka = "H+" + GManager.instance.wazaData[useWaza, 10].ToString();
                                }
                            }
                        }
                        // Type -1 moves get a full 'used' sentence. Other moves were announced
                        // earlier and get only the user's name, noName and the stage text.
                        if (GManager.instance.wazaData[useWaza, 4] == -1)
                        {
                            switch (GManager.instance.Language)
                            {
                                case 0:
                                    ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "は" + GManager.instance.waza[useWaza, GManager.instance.Language] + "を使った！" + henka);
                                    break;
                                case 1:
                                    ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "used" + GManager.instance.waza[useWaza, GManager.instance.Language] + "! " + henka);
                                    break;
                                case 2:
                                    ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "使用了" + GManager.instance.waza[useWaza, GManager.instance.Language] + "！" + henka);
                                    break;
                                case 3:
                                    ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "使用了" + GManager.instance.waza[useWaza, GManager.instance.Language] + "！" + henka);
                                    break;
                                case 4:
                                    ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "는" + GManager.instance.waza[useWaza, GManager.instance.Language] + "를 사용했다!" + henka);
                                    break;
                            }
                        }
                        else
                        {
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + noName + henka);
                        }

                        //sp系
                    }
                    else
                    {
                        // Code 1 restores column 10 gp. gp and gpMax are not chosen by hyo, so the
                        // same fields change whichever side uses the move.
                        if (GManager.instance.wazaData[useWaza, 9] == 1)
                        {
                            gp += GManager.instance.wazaData[useWaza, 10];
                            // With gp 8, gpMax 10 and a column 10 of 5, gp becomes 13 and is cut
                            // back to 10.
                            if (gp > gpMax)
                            {
                                gp = gpMax;
                            }
                            switch (GManager.instance.Language)
                            {
                                case 0:
                                    ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "はGPが" + GManager.instance.wazaData[useWaza, 10].ToString() + "回復！");
                                    break;
                                case 1:
                                    ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + " recovered " + GManager.instance.wazaData[useWaza, 10].ToString() + " GP! ");
                                    break;
                                case 2:
                                    ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "GP恢復了" + GManager.instance.wazaData[useWaza, 10].ToString() + "！");
                                    break;
                                case 3:
                                    ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "GP恢复了" + GManager.instance.wazaData[useWaza, 10].ToString() + "！");
                                    break;
                                case 4:
                                    ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "는 GP가 " + GManager.instance.wazaData[useWaza, 10].ToString() + "회복!");
                                    break;
                            }
                        }
                        else if (GManager.instance.wazaData[useWaza, 9] == 2)
                        {
                            // Code 2 raises gpMax by column 10 and leaves gp unchanged.
                            gpMax += GManager.instance.wazaData[useWaza, 10];
                            switch (GManager.instance.Language)
                            {
                                case 0:
                                    ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "は最大GPが" + GManager.instance.wazaData[useWaza, 10].ToString() + "上がった！");
                                    break;
                                case 1:
                                    ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + " 's max GP increased by " + GManager.instance.wazaData[useWaza, 10].ToString() + " ! ");
                                    break;
                                case 2:
                                    ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "最大GP提升了" + GManager.instance.wazaData[useWaza, 10].ToString() + "！");
                                    break;
                                case 3:
                                    ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "最大GP提升了" + GManager.instance.wazaData[useWaza, 10].ToString() + "！");
                                    break;
                                case 4:
                                    ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "는 최대 GP가 " + GManager.instance.wazaData[useWaza, 10].ToString() + "올랐다!");
                                    break;
                            }
                        }
                        else if (GManager.instance.wazaData[useWaza, 9] == 3)
                        {
                            //全ステージ元に戻す

                            for (int i = 5; i < 8; i++)
                            {
                                // The conditional picks the user's array (Eizyo when the enemy
                                // acts), and the write goes into that same array. Only negative
                                // stages in slots 5 to 7 are reset: -2 becomes 0, while +1 stays.
                                if ((hyo == 0 ? Eizyo : izyo)[i] < 0)
                                {
                                    (hyo == 0 ? Eizyo : izyo)[i] = 0;
                                }

                            }
                            switch (GManager.instance.Language)
                            {
                                case 0:
                                    ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "は下がっていたステータスがもとに戻った！");
                                    break;
                                case 1:
                                    ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "'s lowered stats returned to normal!");
                                    break;
                                case 2:
                                    ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "下降的能力恢復原狀了！");
                                    break;
                                case 3:
                                    ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "下降的能力恢复原状了！");
                                    break;
                                case 4:
                                    ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "는 내려갔던 능력이 원래대로 돌아왔다!");
                                    break;
                            }
                        }
                    }
                }
                // Moves 1 and 5 heal the user by half of damage, truncated, so 35 heals 17. If the
                // damage block did not run on this call, damage is 0 and so is the heal.
                if (useWaza == 1 || useWaza == 5)
                {
                    //ダメージ1/2　回復
                    int hdamage = damage / 2;
                    if (hyo == 0)
                    {
                        Ehp += hdamage; //吸収
                                        //HPオーバー
                        if (Ehp > EhpMax)
                        {
                            Ehp = EhpMax;
                        }
                    }
                    else
                    {
                        galhp += hdamage; //吸収
                                          //HPオーバー
                        if (galhp > galhpMax)
                        {
                            galhp = galhpMax;
                        }
                    }
                    switch (GManager.instance.Language)
                    {
                        case 0:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "はHPが" + hdamage.ToString() + "回復！");
                            break;
                        case 1:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + " recovered " + hdamage.ToString() + " HP !");
                            break;
                        case 2:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "HP恢復了" + hdamage.ToString() + "！");
                            break;
                        case 3:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "HP恢复了" + hdamage.ToString() + "！");
                            break;
                        case 4:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "는 HP가 " + hdamage.ToString() + "회복!");
                            break;
                    }
                }
                //激突撃/ダブルアタック
                if (useWaza == 12 || useWaza == 48 || useWaza == 53 || useWaza == 54)
                {
                    // max starts at 1 here and ends at 1, 2 or 3; it is the count shown in the hit
                    // message.
                    max = 1; //どうせ最低1回当たる
                    int statColumn = GManager.instance.wazaData[useWaza, 4] + 1;
                    int power = GManager.instance.wazaData[useWaza, 6];
                    int defence;
                    // Two extra hits are each rolled at one in two with Random.Range(0, 2). max
                    // ends at 1 with chance 1/4, at 2 with 1/2 and at 3 with 1/4.
                    for (int i = 0; i < 2; i++)
                    {
                        if (Random.Range(0, 2) == 0)
                        { //当たったら
                            // Defence on this path checks sinka alone, whatever hyo is, and a
                            // nonzero sinka adds 2. Unlike the main damage block, no defenceBonus,
                            // attack stage or field attack bonus is added.
                            if (sinka == 0)
                            {
                                defence = (GManager.instance.galData[aiteID, 2] + (hyo == 0 ? izyo[6] : Eizyo[6]));

                            }
                            else
                            {
                                defence = (GManager.instance.galData[aiteID, 2] + 2 + (hyo == 0 ? izyo[6] : Eizyo[6]));

                            }
                            // This is the same halving as in the main block. The inputs do not
                            // change inside the loop, so every extra hit computes the same damage,
                            // and damage ends up as one hit's value, not a total.
                            defence /= 2;
                            if (defence < 1)
                            {
                                defence = 0;
                            }
                            if (GManager.instance.wazaData[useWaza, 5] == 0)
                            {
                                damage = (GManager.instance.galData[useID, statColumn] + attackBonus) * power - defence;
                            }
                            else
                            {
                                damage = GManager.instance.galData[useID, statColumn] + attackBonus + power - defence;
                            }
                            if (damage < 1)
                            {
                                damage = 1;
                            }
                            //dmg effect
                            henka = henka ?? "";
                            // desEfe runs once for each extra hit, and it runs once more after the
                            // special-move blocks.
                            max++;
                            desEfe(hyo);


                        }
                    }
                    //4人ファンタジー　会心は抜いた。
                    if (max != 1)
                    {
                        // The attack sound plays only when at least one extra hit landed.
                        SeManager.seManager.PlaySE(SEType.attack);

                    }
                    else
                    {
                        // With no extra hits the damage is recomputed the same way. Here the clamp
                        // comes before the halving, which gives the same result as halving first,
                        // because any defence below 2 ends as 0 either way.
                        if (sinka == 0)
                        {
                            defence = (GManager.instance.galData[aiteID, 2] + (hyo == 0 ? izyo[6] : Eizyo[6]));

                        }
                        else
                        {
                            defence = (GManager.instance.galData[aiteID, 2] + 2 + (hyo == 0 ? izyo[6] : Eizyo[6]));

                        }
                        if (defence < 1)
                        {
                            defence = 0;
                        }
                        defence /= 2;
                        if (GManager.instance.wazaData[useWaza, 5] == 0)
                        {
                            damage = (GManager.instance.galData[useID, statColumn] + attackBonus) * power - defence;
                        }
                        else
                        {
                            damage = GManager.instance.galData[useID, statColumn] + attackBonus + power - defence;
                        }
                        if (damage < 1)
                        {
                            damage = 1;
                        }
                    }

                    // henka still holds the announcement kept earlier, or an empty string, so the
                    // hit count is added after it. Moves 48, 53 and 54 put the count on a new
                    // line.
                    if (useWaza == 12)
                    {
                        switch (GManager.instance.Language)
                        {
                            case 0:
                                ViewDamage(henka + max.ToString() + "回当たった！");
                                break;
                            case 1:
                                ViewDamage(henka + max.ToString() + " hits!");
                                break;
                            case 2:
                                ViewDamage(henka + max.ToString() + "次命中！");
                                break;
                            case 3:
                                ViewDamage(henka + max.ToString() + "次命中！");
                                break;
                            case 4:
                                ViewDamage(henka + max.ToString() + "회 명중했다!");
                                break;
                        }
                    }
                    else
                    {
                        switch (GManager.instance.Language)
                        {
                            case 0:
                                ViewDamage("\n" + henka + max.ToString() + "回当たった！");
                                break;
                            case 1:
                                ViewDamage("\n" + henka + max.ToString() + " hits!");
                                break;
                            case 2:
                                ViewDamage("\n" + henka + max.ToString() + "次命中！");
                                break;
                            case 3:
                                ViewDamage("\n" + henka + max.ToString() + "次命中！");
                                break;
                            case 4:
                                ViewDamage("\n" + henka + max.ToString() + "회 명중했다!");
                                break;
                        }
                    }
                }
                //じこさいせい
                if (useWaza == 40)
                {
                    // Heals the user half of its maximum HP, rounded down (91 max heals 45),
                    // capped at the maximum.
                    int hdamage = (hyo == 0 ? EhpMax : galhpMax) / 2;
                    // hyo 0 heals the enemy's Ehp and hyo 1 the player's galhp. The message shows
                    // the full half even when the cap cuts the actual gain.
                    if (hyo == 0)
                    {
                        Ehp += hdamage;
                        //HPオーバー
                        if (Ehp > EhpMax)
                        {
                            Ehp = EhpMax;
                        }
                    }
                    else
                    {
                        galhp += hdamage;
                        //HPオーバー
                        if (galhp > galhpMax)
                        {
                            galhp = galhpMax;
                        }
                    }
                    switch (GManager.instance.Language)
                    {
                        case 0:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "はHPが" + hdamage.ToString() + "回復！");
                            break;
                        case 1:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + " recovered " + hdamage.ToString() + " HP !");
                            break;
                        case 2:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "HP恢復了" + hdamage.ToString() + "！");
                            break;
                        case 3:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "HP恢复了" + hdamage.ToString() + "！");
                            break;
                        case 4:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "는 HP가 " + hdamage.ToString() + "회복!");
                            break;
                    }
                }
                //***特殊技******
                //バイト
                if (useWaza == 35)
                {
                    // Move 35 always applies fixed values with no ability check: the user's slot 5
                    // becomes 2 and slot 6 becomes -1, replacing whatever stages were there.
                    henka = "B+2,W-1";
                    ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + noName + GManager.instance.waza[useWaza, GManager.instance.Language] + "！" + henka);
                    if (hyo == 0)
                    {
                        Eizyo[5] = 2;
                        Eizyo[6] = -1;
                    }
                    else
                    {
                        izyo[5] = 2;
                        izyo[6] = -1;
                    }

                }
                //すてみ /タックル
                else if (useWaza == 49 || useWaza == 50)
                {
                    // Moves 49 and 50 set the user's slots 5 and 6 to -2 and -1. hyo 0 means the
                    // enemy is the user, hence Eizyo.
                    henka = "B-2,W-1";
                    ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + noName + henka);
                    if (hyo == 0)
                    {
                        Eizyo[5] = -2;
                        Eizyo[6] = -1;

                    }
                    else
                    {
                        izyo[5] = -2;
                        izyo[6] = -1;
                    }

                }
                //臆病
                else if (useWaza == 60)
                {
                    // Move 60 triples the defender's poison counter and shows the new total: 2
                    // becomes 6, while 0 stays 0, so it does nothing without existing poison. No
                    // immunity check applies.
                    if (hyo == 0)
                    {
                        izyo[1] *= 3;
                        henka = "+" + izyo[1].ToString();

                    }
                    else
                    {
                        Eizyo[1] *= 3;
                        henka = "+" + Eizyo[1].ToString();

                    }
                    switch (GManager.instance.Language)
                    {
                        case 0:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "は" + GManager.instance.waza[useWaza, GManager.instance.Language] + "を使った！毒" + henka);
                            break;
                        case 1:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "used" + GManager.instance.waza[useWaza, GManager.instance.Language] + " ! Poison " + henka);
                            break;
                        case 2:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + GManager.instance.waza[useWaza, GManager.instance.Language] + "使用了！毒" + henka);
                            break;
                        case 3:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "「" + GManager.instance.waza[useWaza, GManager.instance.Language] + "使用了！毒" + henka);
                            break;
                        case 4:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "는 " + GManager.instance.waza[useWaza, GManager.instance.Language] + "를 사용했다! 독" + henka);
                            break;
                    }
                }
                else
                //リーサルウェポン
                if (useWaza == 76)
                {
                    // Move 76. The paralysis-only branch runs when the defender ability is 0 or 9
                    // (no stat drops). Abilities 1, 12 and 21, or a defender column 11 of 3
                    // (paralysis immunity), get B-1 without paralysis; the rest get both.
                    if (usetokusei == 0 || usetokusei == 9)
                    {
                        // Languages 0 and 2 share one text.
                        switch (GManager.instance.Language)
                        {
                            case 0:
                            case 2:
                                henka = "麻痺+1";
                                break;
                            case 1:
                                henka = "Paralysis+1";
                                break;
                            case 3:
                                henka = "麻痹+1";
                                break;
                            case 4:
                                henka = "마비+1";
                                break;
                        }
                        // The defender's paralysis counter, slot 0, goes up by one, and its stages
                        // are left alone.
                        if (hyo == 0)
                        {
                            izyo[0]++;

                        }
                        else
                        {
                            Eizyo[0]++;

                        }
                    }
                    else if (usetokusei == 1 || usetokusei == 12 || usetokusei == 21 || GManager.instance.galData[aiteID, 11] == 3)
                    {
                        // The defender's slot 5 is set to -1, replacing any earlier value, and no
                        // paralysis is added.
                        henka = "B-1";
                        if (hyo == 0)
                        {
                            izyo[5] = -1;

                        }
                        else
                        {
                            Eizyo[5] = -1;

                        }
                    }
                    else
                    {
                        switch (GManager.instance.Language)
                        {
                            case 0:
                            case 2:
                                henka = "B-1,麻痺+1";
                                break;
                            case 1:
                                henka = "B-1,Paralysis+1";
                                break;
                            case 3:
                                henka = "B-1,麻痹+1";
                                break;
                            case 4:
                                henka = "B-1,마비+1";
                                break;
                        }
                        // Both effects apply: slot 5 is set to -1 and paralysis goes up by one.
                        if (hyo == 0)
                        {
                            izyo[5] = -1;
                            izyo[0]++;

                        }
                        else
                        {
                            Eizyo[5] = -1;
                            Eizyo[0]++;
                        }
                    }
                    // The message is built after the branches, so it carries whichever henka the
                    // branch that ran set.
                    switch (GManager.instance.Language)
                    {
                        case 0:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "は" + GManager.instance.waza[useWaza, GManager.instance.Language] + "した！" + henka);
                            break;
                        case 1:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + " used " + GManager.instance.waza[useWaza, GManager.instance.Language] + "!" + henka);
                            break;
                        case 2:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "使出了" + GManager.instance.waza[useWaza, GManager.instance.Language] + "！" + henka);
                            break;
                        case 3:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "使出了" + GManager.instance.waza[useWaza, GManager.instance.Language] + "！" + henka);
                            break;
                        case 4:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "의 " + GManager.instance.waza[useWaza, GManager.instance.Language] + "!" + henka);
                            break;
                    }
                }
                //アシッドバレット
                else if (useWaza == 77)
                {

                    // For move 77, ability 1, 12 or 21 blocks both effects. This immunity text
                    // already includes the defender's name, unlike the texts of the other
                    // branches.
                    if (usetokusei == 1 || usetokusei == 12 || usetokusei == 21)
                    {
                        switch (GManager.instance.Language)
                        {
                            case 0:
                                henka = GManager.instance.galName[GManager.instance.Language, aiteID] + "に状態異常は効かない！";
                                break;
                            case 1:
                                henka = GManager.instance.galName[GManager.instance.Language, aiteID] + " is immune to status ailments!";
                                break;
                            case 2:
                                henka = GManager.instance.galName[GManager.instance.Language, aiteID] + "不受異常狀態影響！";
                                break;
                            case 3:
                                henka = GManager.instance.galName[GManager.instance.Language, aiteID] + "不受异常状态影响！";
                                break;
                            case 4:
                                henka = GManager.instance.galName[GManager.instance.Language, aiteID] + "에게 상태 이상은 통하지 않는다!";
                                break;
                        }
                    }
                    else
                    {
                        // A column 11 of 3 blocks paralysis, as in the generic ailment step, so
                        // only poison +2 applies.
                        if (GManager.instance.galData[aiteID, 11] == 3)
                        {
                            switch (GManager.instance.Language)
                            {
                                case 0:
                                case 2:
                                case 3:
                                    henka = "毒+2";
                                    break;
                                case 1:
                                    henka = "Poison+2";
                                    break;
                                case 4:
                                    henka = "독+2";
                                    break;
                            }
                            if (hyo == 0)
                            {
                                izyo[1] += 2;

                            }
                            else
                            {
                                Eizyo[1] += 2;

                            }
                        }
                        else if (GManager.instance.galData[aiteID, 11] == 4)
                        {
                            // A column 11 of 4 blocks poison, so only paralysis +1 applies.
                            switch (GManager.instance.Language)
                            {
                                case 0:
                                case 2:
                                    henka = "麻痺+1";
                                    break;
                                case 1:
                                    henka = "Paralysis+1";
                                    break;
                                case 3:
                                    henka = "麻痹+1";
                                    break;
                                case 4:
                                    henka = "마비+1";
                                    break;
                            }
                            if (hyo == 0)
                            {
                                izyo[0]++;

                            }
                            else
                            {
                                Eizyo[0]++;

                            }
                        }
                        else
                        {
                            // Any other column 11 gets both paralysis +1 and poison +2.
                            switch (GManager.instance.Language)
                            {
                                case 0:
                                case 2:
                                    henka = "麻痺+1,毒+2";
                                    break;
                                case 1:
                                    henka = "Paralysis+1,Poison+2";
                                    break;
                                case 3:
                                    henka = "麻痹+1,毒+2";
                                    break;
                                case 4:
                                    henka = "마비+1,독+2";
                                    break;
                            }
                            if (hyo == 0)
                            {
                                izyo[1] += 2;
                                izyo[0]++;
                            }
                            else
                            {
                                Eizyo[1] += 2;
                                Eizyo[0]++;
                            }
                        }
                    }

                    switch (GManager.instance.Language)
                    {
                        case 0:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "は" + GManager.instance.waza[useWaza, GManager.instance.Language] + "を使った！" + henka);
                            break;
                        case 1:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + " used " + GManager.instance.waza[useWaza, GManager.instance.Language] + "!" + henka);
                            break;
                        case 2:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "使出了" + GManager.instance.waza[useWaza, GManager.instance.Language] + "！" + henka);
                            break;
                        case 3:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "使出了" + GManager.instance.waza[useWaza, GManager.instance.Language] + "！" + henka);
                            break;
                        case 4:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "의 " + GManager.instance.waza[useWaza, GManager.instance.Language] + "!" + henka);
                            break;
                    }
                }
                //アシッドスパイン
                else if (useWaza == 78)
                {
                    // For move 78, abilities 0 and 9 block the stage drop, so only poison +2
                    // applies.
                    if (usetokusei == 0 || usetokusei == 9)
                    {
                        switch (GManager.instance.Language)
                        {
                            case 0:
                            case 2:
                            case 3:
                                henka = "毒+2";
                                break;
                            case 1:
                                henka = "Poison+2";
                                break;
                            case 4:
                                henka = "독+2";
                                break;
                        }
                        if (hyo == 0)
                        {
                            izyo[1] += 2;


                        }
                        else
                        {
                            Eizyo[1] += 2;


                        }
                    }
                    else if (usetokusei == 1 || usetokusei == 12 || usetokusei == 21 || GManager.instance.galData[aiteID, 11] == 4)
                    {
                        // Ability 1, 12 or 21, or a column 11 of 4, blocks the poison, so only
                        // slot 5 is set to -1.
                        henka = "B-1";
                        if (hyo == 0)
                        {
                            izyo[5] = -1;


                        }
                        else
                        {
                            Eizyo[5] = -1;


                        }
                    }
                    else
                    {
                        // Otherwise poison goes up by 2 and slot 5 is set to -1.
                        switch (GManager.instance.Language)
                        {
                            case 0:
                            case 2:
                            case 3:
                                henka = "B-1,毒+2";
                                break;
                            case 1:
                                henka = "B-1,Poison+2";
                                break;
                            case 4:
                                henka = "B-1,독+2";
                                break;
                        }
                        if (hyo == 0)
                        {
                            izyo[1] += 2;
                            izyo[5] = -1;

                        }
                        else
                        {

                            Eizyo[1] += 2;
                            Eizyo[5] = -1;

                        }
                    }
                    switch (GManager.instance.Language)
                    {
                        case 0:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "の" + GManager.instance.waza[useWaza, GManager.instance.Language] + "！" + henka);
                            break;
                        case 1:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + " used " + GManager.instance.waza[useWaza, GManager.instance.Language] + "!" + henka);
                            break;
                        case 2:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "使出了" + GManager.instance.waza[useWaza, GManager.instance.Language] + "！" + henka);
                            break;
                        case 3:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "使出了" + GManager.instance.waza[useWaza, GManager.instance.Language] + "！" + henka);
                            break;
                        case 4:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "의 " + GManager.instance.waza[useWaza, GManager.instance.Language] + "!" + henka);
                            break;
                    }
                }
                //スキンペネトレイション
                else if (useWaza == 80)
                {
                    // For move 80, a column 11 of 4 or ability 1, 12 or 21 blocks the poison. The
                    // message shows henka as earlier steps left it; the immunity text is written
                    // to henka only afterwards, so this block does not display it.
                    if (GManager.instance.galData[aiteID, 11] == 4 || usetokusei == 1 || usetokusei == 12 || usetokusei == 21)
                    {
                        switch (GManager.instance.Language)
                        {
                            case 0:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "の" + GManager.instance.waza[useWaza, GManager.instance.Language] + "！" + henka);
                                break;
                            case 1:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + " used " + GManager.instance.waza[useWaza, GManager.instance.Language] + "!" + henka);
                                break;
                            case 2:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "使出了" + GManager.instance.waza[useWaza, GManager.instance.Language] + "！" + henka);
                                break;
                            case 3:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "使出了" + GManager.instance.waza[useWaza, GManager.instance.Language] + "！" + henka);
                                break;
                            case 4:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "의 " + GManager.instance.waza[useWaza, GManager.instance.Language] + "!" + henka);
                                break;
                        }
                        switch (GManager.instance.Language)
                        {
                            case 0:
                                henka = GManager.instance.galName[GManager.instance.Language, aiteID] + "に毒は効かない！";
                                break;
                            case 1:
                                henka = GManager.instance.galName[GManager.instance.Language, aiteID] + " is immune to poison!";
                                break;
                            case 2:
                                henka = GManager.instance.galName[GManager.instance.Language, aiteID] + "不受中毒影響！";
                                break;
                            case 3:
                                henka = GManager.instance.galName[GManager.instance.Language, aiteID] + "不受中毒影响！";
                                break;
                            case 4:
                                henka = GManager.instance.galName[GManager.instance.Language, aiteID] + "에게 독은 통하지 않는다!";
                                break;
                        }
                    }
                    else
                    {
                        // Otherwise the poison counter rises by a random 2 to 5, because
                        // Random.Range(2, 6) excludes 6, and that amount is shown.
                        int ekikou = Random.Range(2, 6);
                        if (hyo == 0)
                        {
                            izyo[1] += ekikou;

                        }
                        else
                        {
                            Eizyo[1] += ekikou;

                        }
                        switch (GManager.instance.Language)
                        {
                            case 0:
                            case 2:
                            case 3:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + noName + GManager.instance.waza[useWaza, GManager.instance.Language] + "！毒+" + ekikou.ToString());
                                break;
                            case 1:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + noName + GManager.instance.waza[useWaza, GManager.instance.Language] + "! Poison+" + ekikou.ToString());
                                break;
                            case 4:
                                ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + noName + GManager.instance.waza[useWaza, GManager.instance.Language] + "！독+" + ekikou.ToString());
                                break;
                        }
                    }
                }
                //スパークル　mayoi
                else if (useWaza == 90)
                {
                    // For move 90, ability 1, 12 or 21 blocks both effects. Unlike move 77's text,
                    // this one has no defender name in front.
                    if (usetokusei == 1 || usetokusei == 12 || usetokusei == 21)
                    {
                        switch (GManager.instance.Language)
                        {
                            case 0:
                                henka = "に状態異常は効かない！";
                                break;
                            case 1:
                                henka = " is immune to status ailments!";
                                break;
                            case 2:
                                henka = "不受異常狀態影響！";
                                break;
                            case 3:
                                henka = "不受异常状态影响！";
                                break;
                            case 4:
                                henka = "에게 상태 이상은 통하지 않는다!";
                                break;
                        }
                    }
                    else
                    {
                        // A column 11 of 3 blocks paralysis, so only charm, slot 3, rises by one.
                        if (GManager.instance.galData[aiteID, 11] == 3)
                        {

                            switch (GManager.instance.Language)
                            {
                                case 0:
                                    henka = "魅了+1";
                                    break;
                                case 1:
                                    henka = "Charm+1";
                                    break;
                                case 2:
                                case 3:
                                    henka = "魅惑+1";
                                    break;
                                case 4:
                                    henka = "매혹+1";
                                    break;

                            }
                            if (hyo == 0)
                            {
                                izyo[3] += 1;

                            }
                            else
                            {
                                Eizyo[3] += 1;

                            }
                        }
                        else if (GManager.instance.galData[aiteID, 11] == 1)
                        {
                            // A column 11 of 1 blocks charm, so only paralysis rises by one.
                            switch (GManager.instance.Language)
                            {
                                case 0:
                                case 2:
                                    henka = "麻痺+1";
                                    break;
                                case 1:
                                    henka = "Paralysis+1";
                                    break;
                                case 3:
                                    henka = "麻痹+1";
                                    break;
                                case 4:
                                    henka = "마비+1";
                                    break;
                            }
                            if (hyo == 0)
                            {
                                izyo[0]++;
                            }
                            else
                            {
                                Eizyo[0]++;

                            }
                        }
                        else
                        {
                            // Any other column 11 gets both paralysis +1 and charm +1.
                            switch (GManager.instance.Language)
                            {
                                case 0:
                                    henka = "麻痺+1,魅了+1";
                                    break;
                                case 1:
                                    henka = "Paralysis+1,Charm+1";
                                    break;
                                case 2:
                                    henka = "麻痺+1,魅惑+1";
                                    break;
                                case 3:
                                    henka = "麻痹+1,魅惑+1";
                                    break;
                                case 4:
                                    henka = "마비+1,매혹+1";
                                    break;
                            }
                            if (hyo == 0)
                            {
                                izyo[0]++;
                                izyo[3] += 1;
                            }
                            else
                            {
                                Eizyo[0]++;
                                Eizyo[3] += 1;
                            }
                        }
                    }
                    switch (GManager.instance.Language)
                    {
                        case 0:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "は" + GManager.instance.waza[useWaza, GManager.instance.Language] + "を使った！" + henka);
                            break;
                        case 1:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + " used " + GManager.instance.waza[useWaza, GManager.instance.Language] + "!" + henka);
                            break;
                        case 2:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "使出了" + GManager.instance.waza[useWaza, GManager.instance.Language] + "！" + henka);
                            break;
                        case 3:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "使出了" + GManager.instance.waza[useWaza, GManager.instance.Language] + "！" + henka);
                            break;
                        case 4:
                            ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "의 " + GManager.instance.waza[useWaza, GManager.instance.Language] + "!" + henka);
                            break;
                    }
                }
                //*********************************
                zyoutaiHyo(0);
                // Every hit reaches these calls after any special-move block, whether or not
                // damage was computed. The effect is chosen by the move's column 3.
                EffectManager.effectManager.Effect(GManager.instance.wazaData[useWaza, 3], hyo);
                desEfe(hyo);
                // rand is 0 with a chance of one in six, and only then can the defender's ability
                // hit back at the attacker.
                int rand = Random.Range(0, 6);
                //<<DMG系アビリティ単発>>
                if (hyo == 0 && rand == 0)
                {
                    // When hyo is 0, the ailment lands in Eizyo. The check therefore reads the
                    // enemy-side ID from galData, at EgalID.
                    if (GManager.instance.galData[EgalID, 4] != 1 && GManager.instance.galData[EgalID, 4] != 12 && GManager.instance.galData[EgalID, 4] != 21)
                    {
                        //状態異常付きアビリティ
                        //パウダー
                        if (usetokusei == 15)
                        {
                            // Each defender ability adds one to a different attacker slot: 15 to
                            // paralysis (slot 0), 23 or 25 to poison (1), 24 to freeze (2) and 28
                            // to sleep (4). The second Effect argument is 1 here and 0 in the
                            // mirrored branch, matching the side whose counter changes.
                            Eizyo[0]++;
                            EffectManager.effectManager.Effect(3, 1);
                        }
                        //キョロミ粉　meityu
                        if (usetokusei == 23 || usetokusei == 25)
                        {
                            Eizyo[1]++;
                            EffectManager.effectManager.Effect(14, 1);
                        }
                        //ポイズンキス
                        if (usetokusei == 24)
                        {
                            Eizyo[2]++;
                            EffectManager.effectManager.Effect(9, 1);
                        }
                        //怯えさせる　ugoki
                        if (usetokusei == 28)
                        {
                            Eizyo[4]++;
                            EffectManager.effectManager.Effect(10, 1);
                        }

                    }
                }
                else if (hyo == 1 && rand == 0)
                {
                    // This mirrors the branch above for the player as attacker: the immunity check
                    // reads the player's creature at galID, and the counters go into izyo.
                    if (GManager.instance.galData[galID, 4] != 1 && GManager.instance.galData[galID, 4] != 12 && GManager.instance.galData[galID, 4] != 21)
                    {
                        //状態異常付きアビリティ
                        if (usetokusei == 15)
                        {
                            izyo[0]++;
                            EffectManager.effectManager.Effect(3, 0);
                        }
                        if (usetokusei == 23 || usetokusei == 25)
                        {
                            izyo[1]++;
                            EffectManager.effectManager.Effect(14, 0);
                        }
                        if (usetokusei == 24)
                        {
                            izyo[2]++;
                            EffectManager.effectManager.Effect(9, 0);
                        }
                        //怯えさせる　ugoki
                        if (usetokusei == 28)
                        {
                            izyo[4]++;
                            EffectManager.effectManager.Effect(10, 0);
                        }
                    }
                }
                //<<DMG系アビリティ単発ここまで>>
            }
            else
            {
                // On a miss only the sound, the miss message and the attacker's '-2' clip run; no
                // damage, effect or ailment applies.
                SeManager.seManager.PlaySE(SEType.miss);
                switch (GManager.instance.Language)
                {
                    case 0:
                        ViewDamage("MISS!" + GManager.instance.galName[GManager.instance.Language, useID] + "の攻撃は当たらなかった！");
                        break;
                    case 1:
                        ViewDamage("MISS!" + GManager.instance.galName[GManager.instance.Language, useID] + "'s attack missed!");
                        break;
                    case 2:
                        ViewDamage("MISS!" + GManager.instance.galName[GManager.instance.Language, useID] + "的攻擊沒有命中！");
                        break;
                    case 3:
                        ViewDamage("MISS!" + GManager.instance.galName[GManager.instance.Language, useID] + "的攻击没有命中！");
                        break;
                    case 4:
                        ViewDamage("MISS!" + GManager.instance.galName[GManager.instance.Language, useID] + "의 공격은 맞지 않았다!");
                        break;
                }
                // hyo 0 means the enemy attacked, so its clip plays on btlEneAnim.
                if (hyo == 0)
                {
                    string gal;
                    gal = "gal" + EgalID.ToString() + "-2";
                    btlEneAnim.Play(gal);
                }
                else
                {
                    string gal;
                    gal = "gal" + galID.ToString() + "-2";
                    btlChaAnim.Play(gal);
                }
            }
        }
        else
        {
            //技が動作不能になった時の為log
            if (hyo == 1 && useWaza == -1 && GManager.instance.selectKekka == 99)
            {
                // This text needs hyo 1, no blocking ailment and a selectKekka of exactly 99. A
                // selectKekka above 99 also leaves useWaza at -1 but shows nothing.
                switch (GManager.instance.Language)
                {
                    case 0:
                        ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "はぼーっとしている。");
                        break;
                    case 1:
                        ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + " is spacing out.");
                        break;
                    case 2:
                        ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "正在發呆。");
                        break;
                    case 3:
                        ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "正在发呆。");
                        break;
                    case 4:
                        ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "는 멍하니 있다.");
                        break;
                }
            }
            else if (useWaza == 100)
            {
                // Code 100 comes from paralysis, freeze or sleep on either side, and only the text
                // is shown.
                switch (GManager.instance.Language)
                {
                    case 0:
                        ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "は動けない！");
                        break;
                    case 1:
                        ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + " cannot move!");
                        break;
                    case 2:
                        ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "無法行動！");
                        break;
                    case 3:
                        ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "无法行动！");
                        break;
                    case 4:
                        ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "는 움직일 수 없다!");
                        break;
                }
            }
            //***ここから混乱***

            else if (useWaza == 200)
            {
                // Code 200 is the charm self-attack. The acting creature takes its own galData
                // column 1 as damage, plus 3 when its flag (Esinka or sinka) is 1, with no defence
                // applied. desEfe and the effect target its own side.
                if (hyo == 0)
                {
                    damage = GManager.instance.galData[EgalID, 1];
                    if (Esinka == 1)
                    {
                        damage += 3;
                    } //お尋ね者アビリティで物攻上がっている
                    desEfe(1);
                    EffectManager.effectManager.Effect(6, 1);
                }
                else
                {
                    damage = GManager.instance.galData[galID, 1];
                    if (sinka == 1)
                    {
                        damage += 3;
                    } //お尋ね者アビリティで物攻上がっている
                    // Only the player's self-attack is halved. A column 1 of 9 with sinka 1 gives
                    // 12, then 6, while the enemy with the same values takes 12.
                    damage /= 2;
                    desEfe(0);
                    EffectManager.effectManager.Effect(6, 0);
                }
                // The figure shown is damage after the halving, so it matches the value left in
                // the field.
                switch (GManager.instance.Language)
                {
                    case 0:
                        ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "は自分を攻撃してしまった！" + damage.ToString() + "のダメージ！");
                        break;
                    case 1:
                        ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + " attacked themself!" + damage.ToString() + " damage!");
                        break;
                    case 2:
                        ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "攻擊了自己！" + damage.ToString() + "點傷害！");
                        break;
                    case 3:
                        ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "攻击了自己！" + damage.ToString() + "点伤害！");
                        break;
                    case 4:
                        ViewDamage(GManager.instance.galName[GManager.instance.Language, useID] + "는 자신을 공격해 버렸다!" + damage.ToString() + "의 피해!");
                        break;
                }

            }
        }
    }

}
