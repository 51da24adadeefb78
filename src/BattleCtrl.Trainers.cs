/*
 * Sets up trainer battles, brings in each later creature of a trainer's roster, clears the battle
 * view and deals a three-card item pick. cutin picks the opponent prefab, its localized name, the
 * creature count Ttemochi and the Fungus flowchart variables from GManager state. cutin2 removes
 * that cut-in and, at placeNo 5, fills both sides' stats from party slot 0. rensen advances the
 * roster with TtemochiNo and Ttemochi, rebuilds the enemy with CalcEgalLv and restarts the entry
 * coroutines. Several methods also set the shared keyOk, gameState and selectKekka fields on
 * GManager.instance.
 */
using UnityEngine;
using DG.Tweening;
using Fungus;
using TMPro;
using System.Linq;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public partial class BattleCtrl : MonoBehaviour
{
    /// <summary>
    /// Move ids of the player's active creature, copied from party columns 7 to 10 by cutin2.
    /// </summary>
    public int[] waza = new int[4];
    /// <summary>
    /// Enemy counterpart of waza, read from galData columns 7 to 10 of EgalID by rensen and cutin2.
    /// </summary>
    public int[] Ewaza = new int[4];
    /// <summary>
    /// Ten per-slot counters for the enemy; rensen and cutin2 zero every slot when a new enemy
    /// creature enters.
    /// </summary>
    public int[] Eizyo = new int[10];
    /// <summary>
    /// The player's ten counters; rensen picks the battle animation from slots 1 to 4, and cutin2
    /// zeroes all of them.
    /// </summary>
    public int[] izyo = new int[10];
    float bairitu = 1.0f;
    int selectMember = -1;
    int selectItem = -1;
    /// <summary>
    /// Item ids offered by rerik in slots 0 to 2; the other slots are not rewritten there but still
    /// count when rerik rejects duplicates.
    /// </summary>
    int[] ItemLinup = new int[8];
    int[] ItemTaihi = new int[8];
    int[] wazaTaihi = new int[8];

    string noName = "";
    /// <summary>
    /// Card objects; rerik fills slots 0 to 2, and cameraD2 destroys slots 1 to 4 and slot 7.
    /// </summary>
    GameObject[] ObjCard = new GameObject[8];
    GameObject[] ObjItem = new GameObject[8];

    /// <summary>
    /// Chooses the opponent and announces it. When map[0] is 3, GManager Tint picks the prefab and
    /// name, and the flowchart Friend flag turns on for Tint 1 to 4 when the matching AchieveFlg
    /// entry (13 to 16) is 1. Otherwise placeNo, and at placeNo 6 also GManager player, picks the
    /// opponent and the flowchart Tint is set from 5 to 11.
    /// </summary>
    void cutin()
    {
        SoundManager.soundManager.StopBgm();

        if (GManager.instance.map[0] == 3)
        {
            SeManager.seManager.PlaySE(SEType.tozyo2);
            // Default count for this branch: Tint 4 and 7 raise it to 3, Tint 5 and 6 to 5, and
            // any other value keeps 2.
            Ttemochi = 2;
            // Friend is reset first so a value from an earlier battle cannot carry over; only Tint
            // 1 to 4 can set it back to 1.
            flowchart.SetIntegerVariable("Friend", 0);
            if (GManager.instance.Tint == 1)
            {
                player = Instantiate(ResourceManager.instance.chara["raz"]);
                // Language is an index from 0 to 4; no switch in this file has a default, so any
                // other value leaves the previous Tname in place.
                switch (GManager.instance.Language)
                {
                    case 0:
                        Tname = "エリアマネージャーのラズ";
                        break;
                    case 1:
                        Tname = "Regional Manager Raz";
                        break;
                    case 2:
                        Tname = "區域管理者拉茲";
                        break;
                    case 3:
                        Tname = "区域管理者拉兹";
                        break;
                    case 4:
                        Tname = "에리어 매니저 라즈";
                        break;
                }
                if (GManager.instance.AchieveFlg[13] == 1)
                {
                    flowchart.SetIntegerVariable("Friend", 1);
                }
            }
            if (GManager.instance.Tint == 2)
            {
                player = Instantiate(ResourceManager.instance.chara["mako"]);
                switch (GManager.instance.Language)
                {
                    case 0:
                        Tname = "エリアマネージャーのまこと";
                        break;
                    case 1:
                        Tname = "Regional Manager Makoto";
                        break;
                    case 2:
                        Tname = "區域管理者阿誠";
                        break;
                    case 3:
                        Tname = "区域管理者阿诚";
                        break;
                    case 4:
                        Tname = "에리어 매니저 마코토";
                        break;
                }
                if (GManager.instance.AchieveFlg[14] == 1)
                {
                    flowchart.SetIntegerVariable("Friend", 1);
                }
            }
            if (GManager.instance.Tint == 3)
            {
                player = Instantiate(ResourceManager.instance.chara["rin"]);
                switch (GManager.instance.Language)
                {
                    case 0:
                        Tname = "エリアマネージャーのリン";
                        break;
                    case 1:
                        Tname = "Regional Manager Rin";
                        break;
                    case 2:
                        Tname = "區域管理者小凜";
                        break;
                    case 3:
                        Tname = "区域管理者小凛";
                        break;
                    case 4:
                        Tname = "에리어 매니저 린";
                        break;
                }
                if (GManager.instance.AchieveFlg[15] == 1)
                {
                    flowchart.SetIntegerVariable("Friend", 1);
                }
            }
            if (GManager.instance.Tint == 4)
            {
                player = Instantiate(ResourceManager.instance.chara["aya"]);
                switch (GManager.instance.Language)
                {
                    case 0:
                        Tname = "エリアマネージャーのあやめ";
                        break;
                    case 1:
                        Tname = "Regional Manager Ayame";
                        break;
                    case 2:
                        Tname = "區域管理者菖蒲";
                        break;
                    case 3:
                        Tname = "区域管理者菖蒲";
                        break;
                    case 4:
                        Tname = "에리어 매니저 아야메";
                        break;
                }
                Ttemochi = 3;
                if (GManager.instance.AchieveFlg[16] == 1)
                {
                    flowchart.SetIntegerVariable("Friend", 1);
                }
            }
            if (GManager.instance.Tint == 5)//チャンピオン
            {
                player = Instantiate(ResourceManager.instance.chara["urumi"]);
                switch (GManager.instance.Language)
                {
                    case 0:
                        Tname = "チャンピオンのウルミ";
                        break;
                    case 1:
                        Tname = "Champion Urumi";
                        break;
                    case 2:
                        Tname = "冠軍烏露米";
                        break;
                    case 3:
                        Tname = "冠军乌露米";
                        break;
                    case 4:
                        Tname = "챔피언 우루미";
                        break;
                }
                Ttemochi = 5;
            }
            if (GManager.instance.Tint == 6)//ブラック
            {
                player = Instantiate(ResourceManager.instance.chara["tamakiB"]);
                switch (GManager.instance.Language)
                {
                    case 0:
                        Tname = "ブラック団団長のタマキ";
                        break;
                    case 1:
                        Tname = "Shadow Clan Leader Tamaki";
                        break;
                    case 2:
                        Tname = "暗黑團團長玉木";
                        break;
                    case 3:
                        Tname = "黑色团团长玉木";
                        break;
                    case 4:
                        Tname = "블랙단 단장 타마키";
                        break;
                }
                Ttemochi = 5;
            }
            if (GManager.instance.Tint == 7)//追っ手
            {
                player = Instantiate(ResourceManager.instance.chara["uma2"]);
                switch (GManager.instance.Language)
                {
                    case 0:
                        Tname = "追っ手のＵＭＡ";
                        break;
                    case 1:
                        Tname = "Pursuer UMA";
                        break;
                    case 2:
                        Tname = "追兵UMA";
                        break;
                    case 3:
                        Tname = "追兵UMA";
                        break;
                    case 4:
                        Tname = "추격자 UMA";
                        break;
                }
                Ttemochi = 3;
            }

            // The background is instantiated like the trainer, and cutin2 destroys both.
            BGcasino = Instantiate(ResourceManager.instance.chara["BGtre2"]);
        }
        else
        {
            SeManager.seManager.PlaySE(SEType.tozyo1);
            // One creature unless a placeNo 6 case below raises the count to 2 or 3.
            Ttemochi = 1;
            if (GManager.instance.placeNo == 1)
            {
                player = Instantiate(ResourceManager.instance.chara["tranar3"]);
                switch (GManager.instance.Language)
                {
                    case 0:
                        Tname = "ミニスカートのエミリ";
                        break;
                    case 1:
                        Tname = "Miniskirt Emily";
                        break;
                    case 2:
                        Tname = "短裙女孩艾蜜莉";
                        break;
                    case 3:
                        Tname = "短裙女孩艾蜜莉";
                        break;
                    case 4:
                        Tname = "미니스커트 에밀리";
                        break;
                }
                // The flowchart Tint takes 5 to 11 in this branch, separate from the GManager Tint
                // of 1 to 7 that selects opponents in the other branch.
                flowchart.SetIntegerVariable("Tint", 5);
            }
            if (GManager.instance.placeNo == 2)
            {
                player = Instantiate(ResourceManager.instance.chara["tranar2"]);
                switch (GManager.instance.Language)
                {
                    case 0:
                        Tname = "山ガールのちさと";
                        break;
                    case 1:
                        Tname = "Mountain Girl Chisato";
                        break;
                    case 2:
                        Tname = "愛爬山的千里";
                        break;
                    case 3:
                        Tname = "爱爬山的千里";
                        break;
                    case 4:
                        Tname = "산걸 치사토";
                        break;
                }
                flowchart.SetIntegerVariable("Tint", 6);
            }
            if (GManager.instance.placeNo == 3)
            {
                player = Instantiate(ResourceManager.instance.chara["tranar"]);
                switch (GManager.instance.Language)
                {
                    case 0:
                        Tname = "ふわふわコートのこゆき";
                        break;
                    case 1:
                        Tname = "Koyuki in a Fluffy Coat";
                        break;
                    case 2:
                        Tname = "穿蓬鬆外套的小雪";
                        break;
                    case 3:
                        Tname = "穿蓬松外套的小雪";
                        break;
                    case 4:
                        Tname = "푹신 코트 코유키";
                        break;
                }
                flowchart.SetIntegerVariable("Tint", 7);
            }
            if (GManager.instance.placeNo == 4)
            {
                player = Instantiate(ResourceManager.instance.chara["tranar5"]);
                switch (GManager.instance.Language)
                {
                    case 0:
                        Tname = "ダンサーのキャロル";
                        break;
                    case 1:
                        Tname = "Dancer Carol";
                        break;
                    case 2:
                        Tname = "跳舞的卡蘿爾";
                        break;
                    case 3:
                        Tname = "跳舞的卡萝尔";
                        break;
                    case 4:
                        Tname = "댄서 캐롤";
                        break;
                }
                flowchart.SetIntegerVariable("Tint", 8);
            }
            // placeNo 6 splits three ways on GManager player: 2 gives a count of 2, while 0 and 1
            // give 3.
            if ((GManager.instance.placeNo == 6) && (GManager.instance.player == 2))
            {
                player = Instantiate(ResourceManager.instance.chara["tranar4"]);
                switch (GManager.instance.Language)
                {
                    case 0:
                        Tname = "エリートブリーダーのアン";
                        break;
                    case 1:
                        Tname = "Elite Breeder Ann";
                        break;
                    case 2:
                        Tname = "菁英培育家小安";
                        break;
                    case 3:
                        Tname = "精英培育家小安";
                        break;
                    case 4:
                        Tname = "엘리트 브리더 앤";
                        break;
                }
                flowchart.SetIntegerVariable("Tint", 9);
                Ttemochi = 2;
            }
            if ((GManager.instance.placeNo == 6) && (GManager.instance.player == 0))
            {
                player = Instantiate(ResourceManager.instance.chara["tranar7"]);
                switch (GManager.instance.Language)
                {
                    case 0:
                        Tname = "ギャル研究生のぽけみ";
                        break;
                    case 1:
                        Tname = "Gal Research Student Pokemi";
                        break;
                    case 2:
                        Tname = "甜心研究生波可美";
                        break;
                    case 3:
                        Tname = "甜心研究生波可美";
                        break;
                    case 4:
                        Tname = "갸루 연구생 포케미";
                        break;
                }
                flowchart.SetIntegerVariable("Tint", 10);
                Ttemochi = 3;
            }
            if ((GManager.instance.placeNo == 6) && (GManager.instance.player == 1))
            {
                player = Instantiate(ResourceManager.instance.chara["tranar6"]);
                switch (GManager.instance.Language)
                {
                    case 0:
                        Tname = "ギャル研究生のたろう";
                        break;
                    case 1:
                        Tname = "Gal Research Student Tarou";
                        break;
                    case 2:
                        Tname = "甜心研究生太郎";
                        break;
                    case 3:
                        Tname = "甜心研究生太郎";
                        break;
                    case 4:
                        Tname = "갸루 연구생 타로";
                        break;
                }
                flowchart.SetIntegerVariable("Tint", 11);
                Ttemochi = 3;
            }
            BGcasino = Instantiate(ResourceManager.instance.chara["BGtre"]);
        }
        // The count goes to the flowchart only after every branch has had its chance to change
        // Ttemochi.
        flowchart.SetIntegerVariable("temochi", Ttemochi);
        // Slides the trainer to local X 0 over 0.5 s from wherever Instantiate placed it.
        player.transform.DOLocalMoveX(0, 0.5f);
        // The announcement is stored in the flowchart message variable, built from Tname plus a
        // per-language suffix.
        switch (GManager.instance.Language)
        {
            case 0:
                flowchart.SetStringVariable("message", Tname + "があらわれた！");
                break;
            case 1:
                flowchart.SetStringVariable("message", Tname + " appeared!");
                break;
            case 2:
                flowchart.SetStringVariable("message", Tname + "出現了！");
                break;
            case 3:
                flowchart.SetStringVariable("message", Tname + "出现了！");
                break;
            case 4:
                flowchart.SetStringVariable("message", Tname + "가 나타났다!");
                break;
        }
    }

    /// <summary>
    /// Brings in the trainer's next creature after one is beaten. It plays the player's animation,
    /// moves to the next roster slot, rebuilds the enemy from galData, grants one gp and restarts
    /// the entry coroutines.
    /// </summary>
    void rensen()
    {
        string animeName;
        // Slot 4 takes priority over slots 1 to 3. With galID 3 and izyo[4] = 1 this plays gal3-6;
        // with only izyo[2] set it plays gal3-5; with none set it plays gal3-1.
        if (izyo[4] > 0)
        {
            animeName = "gal" + galID.ToString() + "-6";
        }
        else if (izyo[1] > 0 || izyo[2] > 0 || izyo[3] > 0)
        {
            animeName = "gal" + galID.ToString() + "-5";
        }
        else
        {
            animeName = "gal" + galID.ToString() + "-1";
        }
        btlChaAnim.Play(animeName);

        // The roster index goes up and the count goes down together: starting from 0 and 3, they
        // become 1 and 2.
        TtemochiNo++;
        Ttemochi--;
        flowchart.SetIntegerVariable("temochi", Ttemochi);
        // keyOk stays 1 while the enemy is rebuilt; cardkuba(0) sets it back to 0 once the cards
        // are in place, as at the start of a battle.
        GManager.instance.keyOk = 1;
        // The level is computed after TtemochiNo is raised, so in CalcEgalLv's trainer branch each
        // later creature sits one level higher on a matching map.
        EgalLv = CalcEgalLv(GManager.instance.placeNo, GManager.instance.stage);
        // tekiSyutu is indexed by trainer and roster slot, so it must hold an entry at the new
        // TtemochiNo.
        EgalID = GManager.instance.tekiSyutu[trainerId, TtemochiNo];
        // Esinka follows each new creature, so only a starred one shows the star.
        Esinka = 0;
        if (GManager.instance.galData[EgalID, 6] == 1)
        {
            Esinka = 1;
        }
        // Health grows by 3 per level above 1: a base of 20 at level 4 gives 20 + 3 × 3 = 29, and
        // current and maximum both start there.
        Ehp = GManager.instance.galData[EgalID, 0] + (EgalLv - 1) * 3;
        EhpMax = Ehp;
        slEHp.maxValue = Ehp;
        slEHp.value = Ehp;
        for (int i = 0; i < 10; i++)
        {
            Eizyo[i] = 0;
        }
        for (int i = 0; i < 4; i++)
        {
            Ewaza[i] = GManager.instance.galData[EgalID, i + 7];
        }

        EnameCom.text = GManager.instance.galName[GManager.instance.Language, EgalID];
        if (Esinka != 0)
        {
            EnameCom.text += "★";
        }
        ELvCom.text = "Lv." + EgalLv.ToString();
        // Both halves print Ehp because the enemy enters at full health.
        EstatusCom.text = Ehp.ToString() + "/" + Ehp.ToString();
        Estatus2Com.text = "";

        // One gp is granted per switch, capped at gpMax; with gp 2 and gpMax 2 it stays 2.
        gp++;
        gp = Mathf.Min(gp, gpMax);
        slGp.value = gp;

        // The player's status line is rebuilt here because gp just changed.
        statusCom.text = galhp.ToString() + "/" + galhpMax.ToString() + "\n　"
            + gp.ToString() + "/" + gpMax.ToString() + "\n \n";
        // The beaten creature's status objects and tokusei entries 1 and 2 are destroyed before
        // the coroutines below start.
        Destroy(Bstatus);
        Destroy(Estatus);
        Destroy(ResourceManager.instance.tokusei[1]);
        Destroy(ResourceManager.instance.tokusei[2]);
        // All four coroutines start in this frame and run side by side; StartCoroutine does not
        // wait for one to finish before starting the next.
        StartCoroutine(EneJump());
        StartCoroutine(toumes());
        StartCoroutine(cardhyo());
        StartCoroutine(cardkuba(0));
        // These resets come after the StartCoroutine calls, and each coroutine runs up to its
        // first yield inside its StartCoroutine call, so those first steps still see the old
        // selectKekka and gameState.
        GManager.instance.selectKekka = 0;
        GManager.instance.gameState = "battle";
        zyoutaiHyo(0);
    }


    /// <summary>
    /// Removes the trainer cut-in objects. Only at placeNo 5 does it also load party slot 0 and
    /// reset both sides for battle, using EgalID and EgalLv as already set.
    /// </summary>
    void cutin2()
    {
        Destroy(player);
        Destroy(BGcasino);
        if (GManager.instance.placeNo == 5)
        {
            GManager.instance.keyOk = 1;

            // Party row 0 supplies the active creature: column 0 is the id, 1 the level, 6 sinka,
            // 2 and 3 the current and maximum health, 4 and 5 the exp bar, and 7 to 10 the waza.
            selectMember = 0;
            galID = GManager.instance.party[0, 0];
            galLv = GManager.instance.party[0, 1];
            sinka = GManager.instance.party[0, 6];
            galhp = GManager.instance.party[0, 2];
            galhpMax = GManager.instance.party[0, 3];

            Ehp = GManager.instance.galData[EgalID, 0] + (EgalLv - 1) * 3;
            EhpMax = Ehp;
            // gp and gpMax both start at 1, so the gp bar begins full.
            gp = 1;
            gpMax = 1;

            slGp.maxValue = gpMax;
            slGp.value = gp;
            slEHp.maxValue = Ehp;
            slEHp.value = Ehp;

            slHp.maxValue = galhpMax;
            // The slider reads the party value directly, from the same column galhp was read from
            // above.
            slHp.value = GManager.instance.party[0, 2];
            slExp.maxValue = GManager.instance.party[0, 5];
            slExp.value = GManager.instance.party[0, 4];

            for (int i = 0; i < 10; i++)
            {
                izyo[i] = 0;
                Eizyo[i] = 0;
            }
            for (int i = 0; i < 4; i++)
            {
                waza[i] = GManager.instance.party[0, i + 7];
                Ewaza[i] = GManager.instance.galData[EgalID, i + 7];
            }
        }
    }

    /// <summary>
    /// Destroys the battle objects and card slots 1 to 4 and 7, leaving slots 0, 5 and 6, then
    /// moves and tilts the main camera over 0.7 s.
    /// </summary>
    void cameraD2()
    {
        Destroy(Bstatus);
        Destroy(Estatus);
        Destroy(ResourceManager.instance.tokusei[1]);
        Destroy(ResourceManager.instance.tokusei[2]);
        Destroy(ObjCard[7]);
        Destroy(btlCha);
        Destroy(btlEne);
        for (int i = 1; i <= 4; i++)
        {
            Destroy(ObjCard[i]);
        }
        Camera.main.transform.DOLocalMove(new Vector3(0f, 6.3f, -18f), 0.7f);
        Camera.main.transform.DORotate(new Vector3(25f, 0f, 0f), 0.7f);
    }

    /// <summary>
    /// Returns the enemy level. For a trainer battle (trainerId not 0), the first map name match in
    /// the order checked gives a base, plus TtemochiNo; placeNo and stageNo are ignored there, so a
    /// Cave map with TtemochiNo 2 gives 5. Otherwise placeNo gives the base, stage 4 and up adds 1,
    /// and stage 7 and up adds 3 in all: placeNo 3 at stage 7 gives 5 + 1 + 2 = 8.
    /// </summary>
    int CalcEgalLv(int placeNo, int stageNo)
    {
        // Stays 1 when no map name below matches or placeNo has no case.
        int level = 1;

        if (trainerId != 0)
        {
            // Contains is case-sensitive here, so the map name must use these exact capitals.
            if (GManager.instance.mapName.Contains("Forest"))
            {
                level = 1 + TtemochiNo;
            }
            else if (GManager.instance.mapName.Contains("Cave"))
            {
                level = 3 + TtemochiNo;
            }
            else if (GManager.instance.mapName.Contains("Snow"))
            {
                level = 5 + TtemochiNo;
            }
            else if (GManager.instance.mapName.Contains("Umi"))
            {
                level = 8 + TtemochiNo;
            }
            else if (GManager.instance.mapName.Contains("CLoad"))
            {
                level = 11 + TtemochiNo;
            }
        }
        else
        {
            switch (placeNo)
            {
                case 1:
                    level = 1;
                    break;
                case 2:
                    level = 3;
                    break;
                case 3:
                    level = 5;
                    break;
                case 4:
                    level = 8;
                    break;
                case 6:
                    level = 11;
                    break;
                default:
                    level = 1;
                    break;
            }
            if (stageNo >= 4)
            {
                level++;
            }
            if (stageNo >= 7)
            {
                level += 2;
            }

        }
        return level;
    }
    /// <summary>
    /// Deals three item cards for a pick. It draws three distinct item ids, builds a card for each
    /// in ObjCard slots 0 to 2, moves this object to the first card and switches gameState to
    /// rerik.
    /// </summary>
    void rerik()
    {
        GManager.instance.selectKekka = 0;
        for (int i = 0; i < 3; i++)
        {
            int val;
            // Integer Random.Range excludes its top, so val is 8 to 15. It is redrawn while it
            // appears anywhere in ItemLinup, including slot i's own old value and slots 3 to 7, so
            // ids left from an earlier call can rule values out.
            do
            {
                val = UnityEngine.Random.Range(8, 16); // 8以上16未満
            } while (Array.Exists(ItemLinup, x => x == val));
            ItemLinup[i] = val;
        }


        // Cards sit at X -350, 0 and 350 on the canvas, stepping by 350 after each one.
        int cardPos = -350;

        for (int g = 0; g <= 2; g++)
        {
            ObjCard[g] = Instantiate(ResourceManager.instance.cardPrefab, canvas.transform);
            ObjCard[g].GetComponent<RectTransform>().anchoredPosition = new Vector2(cardPos, 0);
            ObjCard[g].transform.localScale = Vector3.one * 0.8f;
            TextMeshProUGUI statusSetu
                = ObjCard[g].transform.Find("BCsetu").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI statusTitle
                = ObjCard[g].transform.Find("BCtitle").GetComponent<TextMeshProUGUI>();
            Image cardImage = ObjCard[g].GetComponent<Image>();
            // Sprite keys run one above the item id: id 8 loads item9.
            string cardName = "item" + (ItemLinup[g] + 1).ToString();
            cardImage.sprite = ResourceManager.instance.card[cardName];
            // Title and description come from per-language tables indexed by Language, then by
            // item id.
            statusTitle.text = GManager.instance.ItemName[GManager.instance.Language, ItemLinup[g]];
            statusSetu.text = GManager.instance.ItemSetu[GManager.instance.Language, ItemLinup[g]];

            cardPos += 350;
        }

        // CurX is set to -355, beside the first card's -350, and this object tweens there in 0.2 s
        // at height 155.
        GManager.instance.CurX = -355;
        transform.DOLocalMove(new Vector3(GManager.instance.CurX, 155f, 0), 0.2f);
        // SetAsLastSibling moves this object to the end of its parent's child list; in a UI canvas
        // that draws it above earlier siblings.
        transform.SetAsLastSibling();
        GManager.instance.gameState = "rerik";
        GManager.instance.keyOk = 0;
        anime = 0;
        GManager.instance.isWalk = false;
    }

    /// <summary>
    /// Shows the room title in dateTCom for the current Language; a value outside 0 to 4 leaves the
    /// text unchanged.
    /// </summary>
    void place1()
    {
        switch (GManager.instance.Language)
        {
            case 0:
                dateTCom.text = "ラズの部屋";
                break;
            case 1:
                dateTCom.text = "Raz's Room";
                break;
            case 2:
                dateTCom.text = "拉茲的房間";
                break;
            case 3:
                dateTCom.text = "拉兹的房间";
                break;
            case 4:
                dateTCom.text = "라즈의 방";
                break;
        }
    }
    /// <summary>
    /// Same per-language pattern as place1 with another title; place3 and place4 follow it too.
    /// </summary>
    void place2()
    {
        switch (GManager.instance.Language)
        {
            case 0:
                dateTCom.text = "まことの道場";
                break;
            case 1:
                dateTCom.text = "Makoto's Dojo";
                break;
            case 2:
                dateTCom.text = "阿誠的道場";
                break;
            case 3:
                dateTCom.text = "阿诚的道场";
                break;
            case 4:
                dateTCom.text = "마코토의 도장";
                break;
        }
    }
    void place3()
    {
        switch (GManager.instance.Language)
        {
            case 0:
                dateTCom.text = "リンの部屋";
                break;
            case 1:
                dateTCom.text = "Rin's Room";
                break;
            case 2:
                dateTCom.text = "小凜的房間";
                break;
            case 3:
                dateTCom.text = "小凛的房间";
                break;
            case 4:
                dateTCom.text = "린의 방";
                break;
        }
    }
    void place4()
    {
        switch (GManager.instance.Language)
        {
            case 0:
                dateTCom.text = "アヤメの部屋";
                break;
            case 1:
                dateTCom.text = "Ayame's Room";
                break;
            case 2:
                dateTCom.text = "菖蒲的房間";
                break;
            case 3:
                dateTCom.text = "菖蒲的房间";
                break;
            case 4:
                dateTCom.text = "아야메의 방";
                break;
        }
    }
}
