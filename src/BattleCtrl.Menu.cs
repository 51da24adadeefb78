/*
 * Builds and tears down the menu screens on a shared canvas, driven by one integer key and by the
 * current menu code held in the menu field. A negative key closes the panel that the menu code
 * names, and -1 also restores the cursor, hint frame and game state for battle, field or other
 * modes. A key above 30 shows a page of the zukan list; other keys play an opening sound and then
 * build the member status, item or shop lineup, system menu, move-replacement or enhance/evolve
 * screen. Panels are clones of ResourceManager prefabs kept in its member and system arrays, and
 * card clones are kept in ObjItem and ObjCard so the close path can destroy them. The cursor is
 * this object's own transform, moved with DOTween and reordered among siblings so it draws above
 * the panel it points into.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using UnityEngine.UI;


public partial class BattleCtrl : MonoBehaviour
{

    /// <summary>
    /// Keys below zero close (with -1 as cancel), keys above 30 page the zukan, and 1, 2, 3, 11 and
    /// 13 open screens; any other key from 0 to 30 only gets the opening sound and hint handling.
    /// Two chains run in order, first the close/zukan/opening-effects chain and then the per-key
    /// builder, so an opening key passes through both.
    /// </summary>
    void Menu(int key)
    {
        // Clearing "walk" to an empty state lets the cancel branch below recognise the field by ""
        // and put it back to "walk".
        if(GManager.instance.gameState == "walk")//メニュー画面にしたときに停止してたら解除
        {
            GManager.instance.gameState = "";
            GManager.instance.isMoving = false;
        }
        int i;
        TextMeshProUGUI listText, itemIconText, nameText, detailText, wazaText, wazaGpText, pageText;
        string galcard;
        // The current menu code decides which clone to destroy, so menu must still hold the screen
        // being closed when this runs; it is reset to 0 at the end of this block.
        if (key<0)
        {
            // In the shop or in any state whose name contains "hos", the "cur" animation is
            // replayed when a panel closes.
            if(GManager.instance.gameState == "shop" || GManager.instance.gameState.Contains("hos"))
            {
                curAnim.Play("cur");//ウィンドウのカーソルが下になってると上描画されないので
            }
            // Codes 1 and 11 both use the member status clone in member[1]; code 11 is the variant
            // opened from the shop lineup.
            if(menu == 1 || menu == 11)
            {
                Destroy(ResourceManager.instance.member[1]);//メンバーステータス
            }
            else if(menu == 2)
            {
                // The eight slots match the eight lineup positions filled under key 2; ObjCard
                // clones are only destroyed here in the shop state.
                for(i = 0;i<=7;i++)
                {
                    if (ObjItem[i] != null)
                    {
                        Destroy(ObjItem[i]);//アイテム使用
                    }
                    if (ObjCard[i] != null && GManager.instance.gameState == "shop")
                    {
                        Destroy(ObjCard[i]);
                    }
                    
                }              
            }
            else if(menu == 3)
            {
                Destroy(ResourceManager.instance.system[1]);//システム
            }
            else if (menu == 31)
            {
                // Closing the zukan clone in system[3]; the system list clone was already
                // destroyed when the zukan opened, so no system menu is left behind.
                Destroy(ResourceManager.instance.system[3]);//図鑑
                hintWaku.SetActive(true);
            }
            // Only -1 runs the restore steps; other negative keys just destroy the panel and reset
            // the menu code.
            if (key == -1)//キャンセル
            {
                processVolume.SetActive(false);
                // The cancel sound is skipped when keyOk is 2.
                if (GManager.instance.keyOk != 2)
                {
                    SeManager.seManager.PlaySE(SEType.can);
                }            
                // Back in battle, cardkuba(2) runs as a coroutine and the cursor returns to x
                // -320, y -145; gp and gpMax here are the same fields the zukan pages use for
                // their entry range.
                if (GManager.instance.gameState == "battle")
                {
                    StartCoroutine(cardkuba(2));
                    GManager.instance.CurX = -320f;
                    transform.DOLocalMove(new Vector3(GManager.instance.CurX, -145f, 0), 0.2f);
                    slGp.maxValue = gpMax;
                    slGp.value = gp;
                    statusCom.text = galhp.ToString() + "/" + galhpMax.ToString() + "\n　" + gp.ToString() + "/" + gpMax.ToString() + "\n \n";
                    hintWaku.SetActive(false);
                    hintTCom.text = "";
                }
                else if (GManager.instance.gameState == "" && menu != 31)
                {
                    GManager.instance.gameState = "walk";
                    GManager.instance.isWalk = true;
                    curAnim.Play("empty");
                }
                else if(GManager.instance.gameState != "shop" && GManager.instance.gameState != "hos")
                {
                    hintWaku.SetActive(true);
                    if (menu != 31)
                        {
                        if (GManager.instance.hasi == 0)
                        {
                            hintTCom.text = GManager.instance.hint[GManager.instance.Language, GManager.instance.map[0] + 20];
                        }
                        else
                        {
                            hintTCom.text = GManager.instance.hint[GManager.instance.Language, 28];
                        }
                    }
                }
            }
            menu = 0;
        }
        else if (key > 30)
        {
            // Paging inside the zukan keeps the panel and only moves the cursor to x -320, y -214.
            // Arriving from the system menu replaces the system clone with a zukan clone of
            // system[2] and starts on page 1, which is stored in max.
            if(menu == 31)
            {
                GManager.instance.CurX = -320f;
                GManager.instance.CurY = -214f;
                transform.DOLocalMove(new Vector3(GManager.instance.CurX, GManager.instance.CurY, 0), 0.2f);
            }
            else
            {
                Destroy(ResourceManager.instance.system[1]);
                hintWaku.SetActive(false);
                ResourceManager.instance.system[3] = Instantiate(ResourceManager.instance.system[2], canvas.transform);
                menu = 31;
                max = 1;
                transform.SetAsLastSibling();
            }

            listText = ResourceManager.instance.system[3].transform.Find("memsetuT").GetComponent<TextMeshProUGUI>();
            nameText = ResourceManager.instance.system[3].transform.Find("memT").GetComponent<TextMeshProUGUI>();
            detailText = ResourceManager.instance.system[3].transform.Find("memtlT").GetComponent<TextMeshProUGUI>();
            pageText = ResourceManager.instance.system[3].transform.Find("pageT").GetComponent<TextMeshProUGUI>();
            //ページの開始
            if (max == 1)
            {
                // The page number in max picks the first entry number, kept in gp.
                gp = 1;
            }
            if (max == 2)
            {
                gp = 14;
            }
            if (max == 3)
            {
                gp = 27;
            }
            // gpMax is the start plus 12 for pages 1 to 3, e.g. page 2 lists 14 to 26; page 4
            // overrides both bounds to 40 and 50, so it lists eleven entries.
            gpMax = gp + 12;//galmax値の入力
            if (max == 4)
            {
                gp = 40;
                gpMax = 50;//galmax値の入力
            }
            
            // The first entry of the page becomes the selection, and its details fill the
            // right-hand texts below.
            GManager.instance.selectKekka = gp;
            
            listText.text = "";

            // Entries whose zukan value is 0 are listed as "？？？"; any other value lists the name
            // for the current Language.
            for (i = gp;i <= gpMax;i++)
            {
                // Numbers below 10 get a leading zero, so entry 7 is listed as "07. ".
                if (i < 10) { listText.text += "0";}
                if (GManager.instance.zukan[i] == 0)
                {
                    listText.text = listText.text + i + ". ？？？" + "\n";
                }
                else
                {
                    listText.text = listText.text + i + ". " + GManager.instance.galName[GManager.instance.Language, i] + "\n";
                }
            }

            //動的取得
            galcard = "galcard" + GManager.instance.selectKekka;
            Image galcardcom = ResourceManager.instance.system[3].transform.Find("memCard").GetComponent<Image>();
            // Details appear only when zukan is exactly 1; any other value, including nonzero ones
            // the list names, gets the "galcard51" card, an empty name and "？？？".
            if (GManager.instance.zukan[GManager.instance.selectKekka] == 1)
            {
                galcardcom.sprite = ResourceManager.instance.card[galcard];
                nameText.text = GManager.instance.galName[GManager.instance.Language, GManager.instance.selectKekka];
                // Language values 0 to 4 each have their own label for the type line, while the
                // message, type, galToku and zukanSetu texts all come from tables at the same
                // entry; a Language outside 0 to 4 leaves detailText as it was.
                switch (GManager.instance.Language)
                {
                    case 0:
                        detailText.text = "<i><color=#FFA500>" + GManager.instance.zukanMes[GManager.instance.Language, GManager.instance.selectKekka] + "</i></color>\n\n好きなタイプ：" + GManager.instance.zukanType[GManager.instance.Language, GManager.instance.selectKekka] + "\n" + GManager.instance.galToku[GManager.instance.Language, GManager.instance.selectKekka] + "。" + GManager.instance.zukanSetu[GManager.instance.Language, GManager.instance.selectKekka];
                        break;
                    case 1:
                        detailText.text = "<i><color=#FFA500>" + GManager.instance.zukanMes[GManager.instance.Language, GManager.instance.selectKekka] + "</i></color>\n\nFavorite type：" + GManager.instance.zukanType[GManager.instance.Language, GManager.instance.selectKekka] + "\n" + GManager.instance.galToku[GManager.instance.Language, GManager.instance.selectKekka] + "。" + GManager.instance.zukanSetu[GManager.instance.Language, GManager.instance.selectKekka];
                        break;
                    case 2:
                        detailText.text = "<i><color=#FFA500>" + GManager.instance.zukanMes[GManager.instance.Language, GManager.instance.selectKekka] + "</i></color>\n\n喜歡的類型：" + GManager.instance.zukanType[GManager.instance.Language, GManager.instance.selectKekka] + "\n" + GManager.instance.galToku[GManager.instance.Language, GManager.instance.selectKekka] + "。" + GManager.instance.zukanSetu[GManager.instance.Language, GManager.instance.selectKekka];
                        break;
                    case 3:
                        detailText.text = "<i><color=#FFA500>" + GManager.instance.zukanMes[GManager.instance.Language, GManager.instance.selectKekka] + "</i></color>\n\n喜欢的类型：" + GManager.instance.zukanType[GManager.instance.Language, GManager.instance.selectKekka] + "\n" + GManager.instance.galToku[GManager.instance.Language, GManager.instance.selectKekka] + "。" + GManager.instance.zukanSetu[GManager.instance.Language, GManager.instance.selectKekka];
                        break;
                    case 4:
                        detailText.text = "<i><color=#FFA500>" + GManager.instance.zukanMes[GManager.instance.Language, GManager.instance.selectKekka] + "</i></color>\n\n좋아하는 타입：" + GManager.instance.zukanType[GManager.instance.Language, GManager.instance.selectKekka] + "\n" + GManager.instance.galToku[GManager.instance.Language, GManager.instance.selectKekka] + "。" + GManager.instance.zukanSetu[GManager.instance.Language, GManager.instance.selectKekka];
                        break;
                }

            }
            else
            {
                galcardcom.sprite = ResourceManager.instance.card["galcard51"];
                nameText.text = "";
                detailText.text = "？？？";
            }
            // Page label such as "2/4".
            pageText.text = max + "/4";
            
            // The cursor goes to x -400, y 215 at the top of the list, and CurY records the same
            // y.
            GManager.instance.CurY = 215f;
            transform.DOLocalMove(new Vector3(-400f, 215, 0), 0.2f);
        }
        else
        {//以下key1と2のメニュー画面前の効果音制御
            // Opening path for keys 0 to 30: the door sound plays, except while menu is 13, where
            // the page sound plays.
            processVolume.SetActive(true);
            if (menu != 13){SeManager.seManager.PlaySE(SEType.door);}
            else{SeManager.seManager.PlaySE(SEType.page);}
            

            if(GManager.instance.gameState == "battle")
            {
                // In battle, cardkuba(1) runs and the selection returns to the top; key 1 shows
                // the GP hint and every other key shows the item hint, which the key 3, 11 and 13
                // builders below then replace.
                StartCoroutine(cardkuba(1));
                GManager.instance.selectKekka = 0;
                hintWaku.SetActive(true);
                if (key == 1)
                {
                    switch (GManager.instance.Language)
                    {
                        case 0:
                            hintTCom.text = "GPを1消費してギャルをバトル場に出す。ステータスは戻るが、状態異常は引き継がれる。";
                            break;
                        case 1:
                            hintTCom.text = "Spend 1 GP to send a gal into battle. Stats reset, but status ailments persist.";
                            break;
                        case 2:
                            hintTCom.text = "消耗1 GP讓甜心上場戰鬥。能力值雖會恢復，但異常狀態仍會保留。";
                            break;
                        case 3:
                            hintTCom.text = "消耗1 GP让甜心上场战斗。能力会恢复原状，但异常状态会继承。";
                            break;
                        case 4:
                            hintTCom.text = "GP 1을 소비해 갸루를 배틀장에 내보낸다. 능력은 돌아가지만 상태 이상은 이어진다.";
                            break;
                    }
                }
                else
                {
                    switch (GManager.instance.Language)
                    {
                        case 0:
                            hintTCom.text = "ギャルにアイテムを使う。";
                            break;
                        case 1:
                            hintTCom.text = "Use an item on a Gal.";
                            break;
                        case 2:
                            hintTCom.text = "對甜心使用道具。";
                            break;
                        case 3:
                            hintTCom.text = "对甜心使用道具。";
                            break;
                        case 4:
                            hintTCom.text = "갸루에게 아이템을 사용한다.";
                            break;
                    }
                }
                
            }
            else if(key!=3 && GManager.instance.gameState != "shop")
            {
                hintWaku.SetActive(false);
            }
        }
        
        if (key == 1)//メンバーステータス
        {
            // max is rebuilt below as the number of filled party rows.
            max = 0;


            // When the item lineup is open in the shop, its cards are destroyed here and code 11
            // is used instead of 1, so a later close destroys the member clone rather than item
            // cards.
            if (menu == 2 && GManager.instance.gameState == "shop")
            {
                menu = 11;
                for (i = 0; i <= 7; i++)
                {
                    if (ObjItem[i] != null) { Destroy(ObjItem[i]); }
                    if (ObjCard[i] != null) { Destroy(ObjCard[i]); }
                }
            }
            else
            {
                menu = 1;
            }
            // Outside battle selectMember goes back to -1; in battle the current pick is kept.
            if(GManager.instance.gameState != "battle")
            {
                selectMember = -1;
            }
            

            // The status panel is always built for party row 0, because selectKekka is reset to 0
            // first; CurY 150 matches the cursor target set at the end.
            ResourceManager.instance.member[1] = Instantiate(ResourceManager.instance.member[0], canvas.transform);
            GManager.instance.selectKekka = 0;//カーソルを一番上に戻す
            GManager.instance.CurY = 150f;

            //動的取得
            galcard = "galcard" + GManager.instance.party[GManager.instance.selectKekka, 0];
            // Column 6 equal to exactly 1 selects the "a" sprite variant, so id 12 becomes
            // "galcard12a".
            if (GManager.instance.party[GManager.instance.selectKekka, 6] == 1)
                galcard += "a";
            ResourceManager.instance.member[1].transform.Find("memCard").GetComponent<Image>().sprite = ResourceManager.instance.card[galcard];
            listText = ResourceManager.instance.member[1].transform.Find("memsetuT").GetComponent<TextMeshProUGUI>();//説明
            nameText = ResourceManager.instance.member[1].transform.Find("memT").GetComponent<TextMeshProUGUI>();//名前
            detailText = ResourceManager.instance.member[1].transform.Find("memtlT").GetComponent<TextMeshProUGUI>();//指定
            wazaText = ResourceManager.instance.member[1].transform.Find("wazaT").GetComponent<TextMeshProUGUI>();
            wazaGpText = ResourceManager.instance.member[1].transform.Find("wazagpT").GetComponent<TextMeshProUGUI>();

            // Six party rows are listed: an id of 0 shows dashes, otherwise the name and the level
            // from column 1, such as "name Lv.5", and max grows by one.
            for (i = 0; i <= 5; i++)
            {
                if(GManager.instance.party[i, 0] == 0)
                {
                    listText.text += "－－－\n";
                }
                else
                {
                    listText.text = listText.text + GManager.instance.galName[GManager.instance.Language, GManager.instance.party[i, 0]] + " Lv." + GManager.instance.party[i, 1] + "\n";
                    max++;
                }
            }

            // The star is added for any nonzero column 6, while the sprite name above needed
            // exactly 1; sprite 15 is appended when column 11 is nonzero.
            nameText.text = GManager.instance.galName[GManager.instance.Language, GManager.instance.party[GManager.instance.selectKekka, 0]];
            if (GManager.instance.party[GManager.instance.selectKekka, 6] != 0)
                nameText.text += "★";
            if (GManager.instance.party[GManager.instance.selectKekka, 11] != 0)
            {
                nameText.text += "<sprite=15>";
            }
                // HP is shown as column 2 over column 3 and EXP as column 4 over column 5 of the
                // selected row.
                detailText.text = "HP：" + GManager.instance.party[GManager.instance.selectKekka, 2]
                + "/" + GManager.instance.party[GManager.instance.selectKekka, 3] + "\nEXP：" + GManager.instance.party[GManager.instance.selectKekka, 4] + "/" + GManager.instance.party[GManager.instance.selectKekka, 5];

            // Languages 0, 2 and 3 share one trait label.
            string tokuT = "";
            switch (GManager.instance.Language)
            {
                case 0:
                case 2:
                case 3:
                    tokuT = "特性";  break;
                case 1:
                    tokuT = "Trait";  break;
                case 4:
                    tokuT = "특성";  break;
            }


            // Displayed B, W and H are base galData values plus the column 11 bonus times the
            // medal factor hosei, as in the redraws. An enhanced gal (column 6 nonzero) gets a
            // further +3, +2 and +3. For example, base B 10 with bonus 1 and hosei 1 shows 14 when
            // enhanced.
            // These are the same increments the enhance preview under key 13 shows.
            int hosei = GManager.instance.Item[11] + 1;
            // hosei turns Item[11] into a factor: 0 gives 1, 1 gives 2, and 2 gives 4 rather than
            // 3. With factor 4 and bonus 2, a base W of 8 shows 16, or 18 when enhanced.
            if (hosei == 3) { hosei = 4; }
            // The trait name and text come from the Tokusei and TokuseiS rows chosen by galData
            // column 4 of the gal's id.
            if (GManager.instance.party[GManager.instance.selectKekka, 6] == 0)
            {
                detailText.text = detailText.text + "\nB：" + (GManager.instance.galData[GManager.instance.party[GManager.instance.selectKekka, 0], 1] + GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)
                 + "　W：" + (GManager.instance.galData[GManager.instance.party[GManager.instance.selectKekka, 0], 2] + GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)
                 + "　H：" + (GManager.instance.galData[GManager.instance.party[GManager.instance.selectKekka, 0], 3] + GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)
                  + "\n\n" + tokuT + "："
                  + GManager.instance.Tokusei[GManager.instance.Language, GManager.instance.galData[GManager.instance.party[GManager.instance.selectKekka, 0], 4]] + "\n" +
                  GManager.instance.TokuseiS[GManager.instance.Language, GManager.instance.galData[GManager.instance.party[GManager.instance.selectKekka, 0], 4]];//ステータス
            }
            else
            {
                detailText.text = detailText.text + "\nB：" + (GManager.instance.galData[GManager.instance.party[GManager.instance.selectKekka, 0], 1] + 3 + GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)
                 + "　W：" + (GManager.instance.galData[GManager.instance.party[GManager.instance.selectKekka, 0], 2] + 2 + GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)
                 + "　H：" + (GManager.instance.galData[GManager.instance.party[GManager.instance.selectKekka, 0], 3] + 3 + GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)
                 + "\n\n" + tokuT + "：" +
                 GManager.instance.Tokusei[GManager.instance.Language, GManager.instance.galData[GManager.instance.party[GManager.instance.selectKekka, 0], 4]] + "\n" +
                  GManager.instance.TokuseiS[GManager.instance.Language, GManager.instance.galData[GManager.instance.party[GManager.instance.selectKekka, 0], 4]];
            }
            wazaText.text = "";
            wazaGpText.text = "";
            // The four moves are party columns 7 to 10; each line puts wazaData column 0 as a
            // sprite tag before the name, and column 1 goes in brackets in the second text.
            for (i = 7; i <= 10; i++)
            {
                int wazaNumber = GManager.instance.party[GManager.instance.selectKekka, i];
                string typeSprite = GManager.instance.wazaData[wazaNumber, 0].ToString();
                string wazaName = GManager.instance.waza[wazaNumber, GManager.instance.Language];
                wazaGpText.text = wazaGpText.text + "【" + GManager.instance.wazaData[wazaNumber, 1] + "】\n";
                wazaText.text = wazaText.text + "<sprite=" + typeSprite + ">" + wazaName + "\n";
            }
            // The cursor moves to x -330, y 150, and its sibling index is set just after the
            // member clone so it draws on top of it.
            curAnim.Play("cur");
            transform.DOLocalMove(new Vector3(-330, 150, 0), 0.2f);
            transform.SetSiblingIndex(ResourceManager.instance.member[1].transform.GetSiblingIndex() + 1);
        }
        else if(key == 2)//アイテム/ギフトカタログ
        {
            // Card layout starts at x -320, y 70 (y 120 in the shop), with each card 220 to the
            // right of the last.
            menu = 2;
            int imageX = -320;
            int imageY = 70;
            if (GManager.instance.gameState == "shop")
            {
                imageY = 120;
            }

            // shopInt 0 means no lineup has been drawn yet; the shop sets it to 1 below, so
            // reopening keeps the same random picks.
            if (shopInt == 0)
            {
                for (i = 0; i <= 7; i++)
                {
                    // Shop draw: slot 0 marks item 6 or 7 (the int Random.Range excludes 8), slots
                    // 1 to 3 each keep drawing from 0 to 7 until they hit an unmarked item, and
                    // slots 4 to 7 store move numbers from 1 to 93 not already in wazaTaihi.
                    // Outside the shop, ItemTaihi copies the owned counts of items 0 to 7.
                    if (GManager.instance.gameState == "shop")
                    {
                        if (i == 0)
                        {
                            int rnd = Random.Range(6, 8);
                            ItemTaihi[rnd] = 1;
                        }
                        if (i > 0 && i < 4)
                        {
                            int rnd;
                            do
                            {
                                rnd = Random.Range(0, 8);
                            }
                            while (ItemTaihi[rnd] != 0);

                            ItemTaihi[rnd] = 1;
                        }
                        if (i >= 4 && i < 8)
                        {
                            int rnd;
                            do
                            {
                                rnd = Random.Range(1, 94);
                            }
                            while (System.Array.IndexOf(wazaTaihi, rnd) >= 0);

                            wazaTaihi[i] = rnd;
                        }
                    }
                    else
                    {
                        ItemTaihi[i] = GManager.instance.Item[i];
                    }
                }
            }


            max = 0;

            // Each marked or owned item gets a cardPrefab clone with sprite "item" plus index+1,
            // so item 0 uses "item1"; ItemLinup records the item index for each card slot, and max
            // counts cards.
            for (i = 0; i <= 7; i++)
            {
                if (ItemTaihi[i] != 0)
                {
                    ObjItem[i] = Instantiate(ResourceManager.instance.cardPrefab, canvas.transform);
                    ObjItem[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(imageX, imageY);
                    Image card = ObjItem[i].GetComponent<Image>();
                    galcard = "item" + (i + 1);
                    card.sprite = ResourceManager.instance.card[galcard];

                    var bcSetu = ObjItem[i].transform.Find("BCsetu").GetComponent<TextMeshProUGUI>();
                    var bcTitle = ObjItem[i].transform.Find("BCtitle").GetComponent<TextMeshProUGUI>();
                    // The count text shows the owned quantity from GManager, in the shop as well.
                    ObjItem[i].transform.Find("BCgp").GetComponent<TextMeshProUGUI>().text = GManager.instance.Item[i].ToString();
                    bcTitle.text = GManager.instance.ItemName[GManager.instance.Language, i];
                    bcSetu.text = GManager.instance.ItemSetu[GManager.instance.Language, i];

                    imageX += 220;
                    ItemLinup[max] = i;
                    max++;
                }
                else if (GManager.instance.gameState != "shop")
                {
                    ItemLinup[max] = -1;
                }

                // After the fourth card the layout jumps to the second row at x -310, y -170; the
                // reset repeats while max stays 4, which places nothing.
                if (max == 4)
                {
                    imageX = -310;
                    imageY = -170;
                }
            }

            // In the shop the second row holds four move cards from x -310, y -120; their move
            // numbers go into ItemLinup slots 4 to 7 after the four items, and max ends at 8.
            if (GManager.instance.gameState == "shop")
            {
                shopInt = 1;
                //技
                imageX = -310;
                imageY = -120;

                for (i = 4; i <= 7; i++)
                {
                    if (ItemLinup[i] != -1)
                    {
                        ObjCard[i] = Instantiate(ResourceManager.instance.cardPrefab, canvas.transform);
                        ObjCard[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(imageX, imageY);

                        var bcSetu = ObjCard[i].transform.Find("BCsetu").GetComponent<TextMeshProUGUI>();
                        var bcTitle = ObjCard[i].transform.Find("BCtitle").GetComponent<TextMeshProUGUI>();
                        var bcGp = ObjCard[i].transform.Find("BCgp").GetComponent<TextMeshProUGUI>();
                        var bcAc = ObjCard[i].transform.Find("BCacc").GetComponent<TextMeshProUGUI>();

                        Image card = ObjCard[i].GetComponent<Image>();
                        // Each move card takes its sprite number from wazaData column 3, its GP
                        // text from column 1 and its BCacc text from column 2.
                        galcard = "card" + GManager.instance.wazaData[wazaTaihi[i], 3];
                        card.sprite = ResourceManager.instance.card[galcard];
                        bcGp.text = GManager.instance.wazaData[wazaTaihi[i], 1].ToString();
                        bcAc.text = GManager.instance.wazaData[wazaTaihi[i], 2].ToString();
                        bcTitle.text = GManager.instance.waza[wazaTaihi[i], GManager.instance.Language];
                        bcSetu.text = GManager.instance.wazaS[wazaTaihi[i], GManager.instance.Language];

                        ItemLinup[max] = wazaTaihi[i];
                    }
                    else
                    {
                        // Slots that fail the check get the "galcard51" card with no texts, but
                        // still take a position and count toward max.
                        ObjCard[i] = Instantiate(ResourceManager.instance.cardPrefab, canvas.transform);
                        ObjCard[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(imageX, imageY);
                        Image card = ObjCard[i].GetComponent<Image>();
                        card.sprite = ResourceManager.instance.card["galcard51"];
                    }
                    imageX += 220;
                    max++;
                }

                // The price hint is for the first slot only, read from ItemNedan at ItemLinup[0].
                switch (GManager.instance.Language)
                {
                    case 0: hintTCom.text = "PRICE【" + GManager.instance.ItemNedan[ItemLinup[0]] + "プリ】"; break;
                    case 1: hintTCom.text = "PRICE【" + GManager.instance.ItemNedan[ItemLinup[0]] + "Puri】"; break;
                    case 2: hintTCom.text = "PRICE【" + GManager.instance.ItemNedan[ItemLinup[0]] + "普莉】"; break;
                    case 3: hintTCom.text = "PRICE【" + GManager.instance.ItemNedan[ItemLinup[0]] + "普莉】"; break;
                    case 4: hintTCom.text = "PRICE【" + GManager.instance.ItemNedan[ItemLinup[0]] + "프리】"; break;
                }

            }

            // In battle and shop the cursor uses "cur2" and is placed eight sibling positions
            // after "Bcard(Clone)"; GameObject.Find returns null when that object is absent, and
            // the next line would then throw.
            if (GManager.instance.gameState == "battle" || GManager.instance.gameState == "shop")
            {
                //カーソルが右側
                curAnim.Play("cur2");
                GameObject bcard = GameObject.Find("Bcard(Clone)");
                transform.SetSiblingIndex(bcard.transform.GetSiblingIndex() + 8);
                if (GManager.instance.gameState == "shop")
                {
                    transform.DOLocalMove(new Vector3(-320f, 240f, 0), 0.2f);
                }
                else
                {
                    transform.DOLocalMove(new Vector3(-320f, 190f, 0), 0.2f);
                }
            }
            else
            {
                // On the field the cursor is hidden.
                curAnim.Play("empty");
            }

            GManager.instance.selectKekka = 0;
        }
        else if (key == 3)//システム
        {
            // The system menu clone goes into system[1] and the cursor is moved last among
            // siblings so it draws on top; the hint row is 6 plus the selection, so row 6 for the
            // first entry.
            ResourceManager.instance.system[1] = Instantiate(ResourceManager.instance.system[0], canvas.transform);
            transform.SetAsLastSibling();
            listText = ResourceManager.instance.system[1].transform.Find("systemT").GetComponent<TextMeshProUGUI>();
            switch (GManager.instance.Language)
            {
                case 0: listText.text = "・セーブ\n・図鑑\n・話す\n・システム"; break;
                case 1: listText.text = "Save\nEncyclopedia\nTalk\nSystem"; break;
                case 2: listText.text = "：儲存\n：圖鑑\n：對話\n：系統"; break;
                case 3: listText.text = "：保存\n：图鉴\n：对话\n：系统"; break;
                case 4: listText.text = "：저장\n：도감\n：대화\n：시스템"; break;
            }
            GManager.instance.selectKekka = 0;
            hintTCom.text = GManager.instance.hint[GManager.instance.Language, GManager.instance.selectKekka + 6];
            curAnim.Play("cur");
            transform.DOLocalMove(new Vector3(-130f, 130f, 0), 0.2f);
            GManager.instance.CurY = 130f;
            menu = 3;

            itemIconText = ResourceManager.instance.system[1].transform.Find("systemT2").GetComponent<TextMeshProUGUI>();//システム

            itemIconText.text = "";
            i = 0;//走査用

            // Item indices 8 to 16 that exist in the array add one icon when their value is 1 and
            // two when it is 2; the sprite index i counts every index checked, so Item[9] of 2
            // adds "<sprite=1><sprite=1>".
            for (int j = 8; j <= 16;j++)
            {
                if(j < GManager.instance.Item.Length)
                {
                    if (GManager.instance.Item[j] == 1)
                    {
                        itemIconText.text += ("<sprite=" + i + ">");
                    }
                    else if (GManager.instance.Item[j] == 2)
                    {
                        itemIconText.text += ("<sprite=" + i + "><sprite=" + i + ">");
                    }
                    i++;
                }
            }
        }
        else if(key == 11)//技を入れ替える場所指定
        {
            // Move replacement destroys the member clone and sets menu 12. Card 0 shows the new
            // move at ItemLinup[selectItem], placed at (0, 120); cards 1 to 4 show the current
            // moves in party columns 7 to 10 of row selectMember.
            Destroy(ResourceManager.instance.member[1]);
            switch (GManager.instance.Language)
            {
                case 0: hintTCom.text = "入れ替えたい技を選んでね。"; break;
                case 1: hintTCom.text = "Select a move to replace."; break;
                case 2: hintTCom.text = "選擇想替換的招式吧。"; break;
                case 3: hintTCom.text = "请选择想替换的招式吧。"; break;
                case 4: hintTCom.text = "교체하고 싶은 기술을 선택해 주세요."; break;
            }
            curAnim.Play("cur2");
            transform.DOLocalMove(new Vector3(-340f, -15f, 0), 0.2f);
            
            GManager.instance.selectKekka = 0;
            menu = 12;
            int imageX = 0;
            int imageY = 120;

            for (i = 0;i <= 4;i++)
            {
                ObjCard[i] = Instantiate(ResourceManager.instance.cardPrefab, canvas.transform);
                var bcSetu = ObjCard[i].transform.Find("BCsetu").GetComponent<TextMeshProUGUI>();
                var bcTitle = ObjCard[i].transform.Find("BCtitle").GetComponent<TextMeshProUGUI>();
                var bcGp = ObjCard[i].transform.Find("BCgp").GetComponent<TextMeshProUGUI>();
                var bcAc = ObjCard[i].transform.Find("BCacc").GetComponent<TextMeshProUGUI>();
                Image card = ObjCard[i].GetComponent<Image>();
                if (i == 0)
                {
                    galcard = "card" + GManager.instance.wazaData[ItemLinup[selectItem],3];
                    card.sprite = ResourceManager.instance.card[galcard];
                    bcGp.text = GManager.instance.wazaData[ItemLinup[selectItem], 1].ToString();
                    bcAc.text = GManager.instance.wazaData[ItemLinup[selectItem], 2].ToString();
                    bcTitle.text = GManager.instance.waza[ItemLinup[selectItem], GManager.instance.Language];
                    bcSetu.text = GManager.instance.wazaS[ItemLinup[selectItem], GManager.instance.Language];
                }
                else
                {
                    galcard = "card" + GManager.instance.wazaData[GManager.instance.party[selectMember, i + 6], 3];
                    card.sprite = ResourceManager.instance.card[galcard];
                    bcGp.text = GManager.instance.wazaData[GManager.instance.party[selectMember, i + 6], 1].ToString();
                    bcAc.text = GManager.instance.wazaData[GManager.instance.party[selectMember, i + 6], 2].ToString();
                    bcTitle.text = GManager.instance.waza[GManager.instance.party[selectMember, i + 6], GManager.instance.Language];
                    bcSetu.text = GManager.instance.wazaS[GManager.instance.party[selectMember, i + 6], GManager.instance.Language];
                    // The lower row starts at x -340, y -150 and steps 240, so cards 1 to 4 sit at
                    // x -340, -100, 140 and 380.
                    if(i == 1)
                    {
                        imageX = -340;
                        imageY = -150;
                    }
                    else
                    {
                        imageX += 240;
                    }
                }
                ObjCard[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(imageX, imageY);
                // CurX records -340, the x of the first lower card.
                GManager.instance.CurX = -340;
            }
        }
        else if (key == 13) //進化
        {
            // Coming from the member status (menu 1), its clone is replaced by a member[2] clone
            // and page 0 is shown; otherwise the existing panel is reused and selectKekka keeps
            // the page being turned to.
            if(menu == 1)
            {
                Destroy(ResourceManager.instance.member[1]);
                ResourceManager.instance.member[1] = Instantiate(ResourceManager.instance.member[2], canvas.transform);
                GManager.instance.selectKekka = 0;
                curAnim.Play("empty");
                menu = 13;
            }
            switch (GManager.instance.Language)
            {
                case 0: hintTCom.text = "強化か進化を選んでね。（進化出来ないギャルもいます。）"; break;
                case 1: hintTCom.text = "Choose enhance or evolve. (Some Gals cannot evolve.)"; break;
                case 2: hintTCom.text = "選擇強化或進化吧。（有些甜心無法進化。）"; break;
                case 3: hintTCom.text = "选择强化或进化吧。（有些甜心无法进化。）"; break;
                case 4: hintTCom.text = "강화 또는 진화를 선택해 주세요.（진화할 수 없는 갸루도 있습니다.）"; break;
            }
            hintWaku.SetActive(true);
            Image galcardcom = ResourceManager.instance.member[1].transform.Find("memCard").GetComponent<Image>();//ギャルのカード
            pageText = ResourceManager.instance.member[1].transform.Find("pageT").GetComponent<TextMeshProUGUI>();
            nameText = ResourceManager.instance.member[1].transform.Find("memT").GetComponent<TextMeshProUGUI>();
            detailText = ResourceManager.instance.member[1].transform.Find("memtlT").GetComponent<TextMeshProUGUI>();

            // With no member picked, party row 0 is shown.
            if (selectMember == -1) { selectMember = 0; }

            // A galData column 6 value of 2 gives a single page and forces page 0; otherwise the
            // label is the page plus one over 2.
            if(GManager.instance.galData[GManager.instance.party[selectMember, 0],6] == 2)
            {
                GManager.instance.selectKekka = 0;
                pageText.text = "1/1";
            }
            else
            {
                pageText.text = (GManager.instance.selectKekka + 1) + "/2";
            }

        // The previous page's four move cards are destroyed before the new ones are made.
        for (i = 0;i <= 3;i++)
            {
                Destroy(ObjCard[i]);
            }

            string tokuT = "";
            switch (GManager.instance.Language)
            {
                case 0:
                case 2:
                case 3:
                    tokuT = "特性"; break;
                case 1:
                    tokuT = "Trait"; break;
                case 4:
                    tokuT = "특성"; break;
            }

            // Page 0 previews enhancing: the "a" card variant and base stats shown with HP +5, B
            // +3, W +2 and H +3, so a base HP of 20 reads "20 → 25". Its moves are the member's
            // own party columns 7 to 10.
            if (GManager.instance.selectKekka == 0)
            {
                galID = GManager.instance.party[selectMember, 0];
                galcard = "galcard" + GManager.instance.party[selectMember, 0];
                galcard += "a";
                galcardcom.sprite = ResourceManager.instance.card[galcard];
                nameText.text = GManager.instance.galName[GManager.instance.Language, GManager.instance.party[selectMember, 0]];
                detailText.text = "HP：" + GManager.instance.galData[galID, 0]
                        + " → " + (GManager.instance.galData[galID, 0] + 5) + "\nB：" + GManager.instance.galData[GManager.instance.party[selectMember, 0], 1] + " → " + (GManager.instance.galData[GManager.instance.party[selectMember, 0], 1] + 3)
                        + "\nW：" + GManager.instance.galData[GManager.instance.party[selectMember, 0], 2] + " → " + (GManager.instance.galData[GManager.instance.party[selectMember, 0], 2] + 2) + "\nH：" + GManager.instance.galData[GManager.instance.party[selectMember, 0], 3] + " → " + (GManager.instance.galData[GManager.instance.party[selectMember, 0], 3] + 3) + "\n" + tokuT + "："
                        + GManager.instance.Tokusei[GManager.instance.Language, GManager.instance.galData[GManager.instance.party[selectMember, 0], 4]] + "\n" +
                          GManager.instance.TokuseiS[GManager.instance.Language, GManager.instance.galData[GManager.instance.party[selectMember, 0], 4]];
                int imageX = -360;
                int imageY = 115;
                int j = 0;
                // The cards form a 2 by 2 grid: column 7 at (-360, 115), column 8 at (-130, 115),
                // then the reset puts column 9 at (-360, -115) and column 10 at (-130, -115). j
                // numbers the cards 0 to 3 to match the destroy loop above.
                for (i = 7; i <= 10; i++)
                {
                    ObjCard[j] = Instantiate(ResourceManager.instance.cardPrefab, canvas.transform);
                    ObjCard[j].GetComponent<RectTransform>().anchoredPosition = new Vector2(imageX, imageY);
                    var bcSetu = ObjCard[j].transform.Find("BCsetu").GetComponent<TextMeshProUGUI>();
                    var bcTitle = ObjCard[j].transform.Find("BCtitle").GetComponent<TextMeshProUGUI>();
                    var bcGp = ObjCard[j].transform.Find("BCgp").GetComponent<TextMeshProUGUI>();
                    var bcAc = ObjCard[j].transform.Find("BCacc").GetComponent<TextMeshProUGUI>();
                    galcardcom = ObjCard[j].GetComponent<Image>();
                    galcard = "card" + GManager.instance.wazaData[GManager.instance.party[selectMember, i], 3];
                    galcardcom.sprite = ResourceManager.instance.card[galcard];
                    bcGp.text = GManager.instance.wazaData[GManager.instance.party[selectMember, i], 1].ToString();
                    bcAc.text = GManager.instance.wazaData[GManager.instance.party[selectMember, i], 2].ToString();
                    bcTitle.text = GManager.instance.waza[GManager.instance.party[selectMember, i], GManager.instance.Language];
                    bcSetu.text = GManager.instance.wazaS[GManager.instance.party[selectMember, i], GManager.instance.Language];

                    imageX += 230;
                    j++;
                    if(i==8)
                    {
                        imageX = -360;
                        imageY = -115;
                    }
                }
            }
            else
            {
                // Page 1 previews evolving into id + 1: each stat goes from galData of the current
                // id to galData of id + 1, and the trait and the four moves come from the new id's
                // galData, whose columns 7 to 10 hold move numbers. galID is left holding the id
                // shown on this page.
                galID = GManager.instance.party[selectMember, 0] + 1;
                galcard = "galcard" + galID;
                galcardcom.sprite = ResourceManager.instance.card[galcard];
                nameText.text = GManager.instance.galName[GManager.instance.Language, galID];
                detailText.text = "HP：" + GManager.instance.galData[galID - 1, 0]
                        + " → " + (GManager.instance.galData[galID, 0]) + "\nB：" + GManager.instance.galData[GManager.instance.party[selectMember, 0], 1] + " → " + (GManager.instance.galData[galID, 1])
                        + "\nW：" + GManager.instance.galData[GManager.instance.party[selectMember, 0], 2] + " → " + (GManager.instance.galData[galID, 2]) + "\nH：" + GManager.instance.galData[GManager.instance.party[selectMember, 0], 3] + " → " + (GManager.instance.galData[galID, 3]) + "\n" + tokuT + "："
                        + GManager.instance.Tokusei[GManager.instance.Language, GManager.instance.galData[galID, 4]] + "\n" +
                          GManager.instance.TokuseiS[GManager.instance.Language, GManager.instance.galData[galID, 4]];
                int imageX = -360;
                int imageY = 115;
                int j = 0;
                for (i = 7; i <= 10; i++)
                {
                    ObjCard[j] = Instantiate(ResourceManager.instance.cardPrefab, canvas.transform);
                    ObjCard[j].GetComponent<RectTransform>().anchoredPosition = new Vector2(imageX, imageY);
                    var bcSetu = ObjCard[j].transform.Find("BCsetu").GetComponent<TextMeshProUGUI>();
                    var bcTitle = ObjCard[j].transform.Find("BCtitle").GetComponent<TextMeshProUGUI>();
                    var bcGp = ObjCard[j].transform.Find("BCgp").GetComponent<TextMeshProUGUI>();
                    var bcAc = ObjCard[j].transform.Find("BCacc").GetComponent<TextMeshProUGUI>();
                    galcardcom = ObjCard[j].GetComponent<Image>();
                    galcard = "card" + GManager.instance.wazaData[GManager.instance.galData[galID, i], 3];
                    galcardcom.sprite = ResourceManager.instance.card[galcard];
                    bcGp.text = GManager.instance.wazaData[GManager.instance.galData[galID,i], 1].ToString();
                    bcAc.text = GManager.instance.wazaData[GManager.instance.galData[galID, i], 2].ToString();
                    bcTitle.text = GManager.instance.waza[GManager.instance.galData[galID, i], GManager.instance.Language];
                    bcSetu.text = GManager.instance.wazaS[GManager.instance.galData[galID, i], GManager.instance.Language];

                    imageX += 230;
                    j++;
                    if (i == 8)
                    {
                        imageX = -360;
                        imageY = -115;
                    }
                }
            }
        }
    }
}
