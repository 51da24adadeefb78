/*
 * Turns one key code into cursor movement, selection changes and confirm or cancel actions for
 * whichever menu or game state is active. The key codes used are 0 for confirm, -1 for cancel, and
 * 2, 4, 6 and 8 for down, left, right and up, although a few menus read 2 and 8 the other way
 * round. The method first checks the system menu by gameState, then the open menu number, and then
 * gameState again. Most branches return, so at most one branch handles a key. Every branch works
 * through shared GManager state: selectKekka holds the highlighted index and CurX/CurY hold the
 * cursor target, which DOTween moves this object's transform towards. The class field max means
 * something different in each branch: a row count, a page number or a stage bound.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using TMPro;
using Fungus;

public partial class BattleCtrl : MonoBehaviour
{
    
    /// <summary>
    /// Takes one key code per call and changes state only through GManager.instance and this
    /// class's fields. A branch for one menu can depend on max, gp, gpMax, ItemLinup or ObjCard,
    /// which some other code has to set up before the keys arrive.
    /// </summary>
    void keypush(int key)
    {
        //　システム選択時
        if (GManager.instance.gameState.Contains("selectS"))
        {
            // 決定
            if (key == 0)
            {
                // Contains("selectS") matches both "selectSys", the three-row list, and
                // "selectSys2", its confirm window. A confirm in the first state opens the window
                // or starts a talk. A confirm in the second state runs the else branch, which
                // saves and changes scene.
                if (GManager.instance.gameState == "selectSys")
                {

                    // The enter sound plays for every confirm at the list level, before the code
                    // looks at which row is selected.
                    SeManager.seManager.PlaySE(SEType.enter);
                    // The object in ResourceManager.instance.select[3] is destroyed on confirm
                    // here and on cancel below, so both ways out of the list remove it.
                    Destroy(ResourceManager.instance.select[3]);
                    // The cursor wraps within 0..2, so row 0 asks to give up and go back to the
                    // Room scene, row 1 starts a Fungus talk, and every other value reaches the
                    // return-to-title branch.
                    if (GManager.instance.selectKekka == 0)
                    {
                        // The confirm window reuses menuWin. Its title is a fixed English word,
                        // and the body text is chosen by Language below.
                        menuWin.SetActive(true);
                        winTitle.text = "Confirm";
                        // Language runs from 0 to 4 with one string each. Any other value leaves
                        // winText holding whatever it held before. The trailing newlines pad the
                        // body above the OK line.
                        if (GManager.instance.Language == 0) { winText.text = "調査を諦め、研究所へ戻ります。\n\n\n"; }
                        if (GManager.instance.Language == 1) { winText.text = "Give up researching and return to the lab.\n\n\n"; }
                        if (GManager.instance.Language == 2) { winText.text = "放棄調查，返回研究所。\n\n\n"; }
                        if (GManager.instance.Language == 3) { winText.text = "放弃调查，返回研究所。\n\n\n"; }
                        if (GManager.instance.Language == 4) { winText.text = "조사를 포기하고 연구소로 돌아갑니다.\n\n\n"; }
                        // The cursor moves to one fixed point next to winText2's 【OK】, and both
                        // confirm windows use that point.
                        transform.DOLocalMove(new Vector3(-65f, -87, 0), 0.3f);
                        winText2.text = "【OK】";
                        // After this change, the cursor-movement block at the end of this branch
                        // no longer runs, because it checks for "selectSys" exactly. That means
                        // selectKekka keeps the chosen row until the second confirm reads it.
                        GManager.instance.gameState = "selectSys2";
                    }
                    else if (GManager.instance.selectKekka == 1)
                    {
                        // Setting gameState to "talk" takes input out of the system-menu branch,
                        // and isWalk is cleared, while the Fungus flowchart runs the "setumei"
                        // block that this message starts.
                        GManager.instance.gameState = "talk";
                        GManager.instance.isWalk = false;
                        menuWin.SetActive(false);
                        // Fungus blocks that listen for the "setumei" message start when it is
                        // sent. The window was hidden first, so it is not left on screen during
                        // the talk.
                        flowchart.SendFungusMessage("setumei");
                    }
                    else
                    {
                        // This case is reached when selectKekka is 2, the last row. The text tells
                        // the player that data saves automatically, and the SaveStart call in the
                        // second-confirm branch does that saving.
                        menuWin.SetActive(true);
                        winTitle.text = "Confirm";
                        // The same five-language pattern as the give-up text is used here. An
                        // unknown Language again leaves the old text in place.
                        if (GManager.instance.Language == 0) { winText.text = "タイトルに戻ります。\n（データは自動でセーブされます。）\n\n"; }
                        if (GManager.instance.Language == 1) { winText.text = "Return to title.\n(Data will be saved automatically.)\n\n"; }
                        if (GManager.instance.Language == 2) { winText.text = "返回標題。\n（資料會自動儲存。）\n\n"; }
                        if (GManager.instance.Language == 3) { winText.text = "返回标题。\n（数据会自动保存。）\n\n"; }
                        if (GManager.instance.Language == 4) { winText.text = "타이틀로 돌아갑니다.\n（데이터는 자동 저장됩니다.）\n\n"; }
                        // Both confirm windows leave the cursor at the same OK position, so the
                        // second confirm does not depend on where the cursor was.
                        transform.DOLocalMove(new Vector3(-65f, -87, 0), 0.3f);
                        winText2.text = "【OK】";
                        // Only the row number tells the two confirm windows apart, and selectKekka
                        // still holds it here.
                        GManager.instance.gameState = "selectSys2";
                    }
                }
                else
                {
                    // The save starts before the scene changes. The message goes by name to the
                    // saveData object, so a component there needs a SaveStart method.
                    saveData.SendMessage("SaveStart");
                    // gameState is cleared before the scene loads, so the next scene does not
                    // start in a system-menu state.
                    GManager.instance.gameState = "";
                    // selectKekka here is 0 or 2, because row 1 never opens this window. A value
                    // of 0 goes to Room, and 2 goes to Title.
                    if (GManager.instance.selectKekka == 0)
                    {
                        // The destination is stored in GManager.instance.nextScene rather than
                        // loaded directly, because the Loading scene is what gets loaded.
                        GManager.instance.nextScene = "Room";
                    }
                    else
                    {
                        // The else covers any value other than 0. In practice that is 2, the
                        // return-to-title row.
                        GManager.instance.nextScene = "Title";
                    }
                    // The scene is loaded by the name "Loading", so that scene has to be in the
                    // build settings.
                    SceneManager.LoadScene("Loading");

                }

            }
            // キャンセル
            if (key == -1)
            {
                // Cancel works at both levels, the list and the confirm window. It closes the
                // window, removes the select[3] object, and shows system[1] and hintWaku again.
                SeManager.seManager.PlaySE(SEType.can);
                menuWin.SetActive(false);
                Destroy(ResourceManager.instance.select[3]);
                ResourceManager.instance.system[1].SetActive(true);
                menuWin.SetActive(false);
                hintWaku.SetActive(true);
                // With gameState empty, the next key falls through to the stage-selection branch,
                // and the movement check at the end of this branch is skipped on this call.
                GManager.instance.gameState = "";
                // The selection goes back to row 0, and CurY is set to match the 130 used by the
                // tween. Without that, the next relative move would start from a stale Y.
                GManager.instance.selectKekka = 0;
                transform.DOLocalMove(new Vector3(-130f, +130, 0), 0.2f);
                GManager.instance.CurY = 130f;

            }
            // カーソル移動
            if (GManager.instance.gameState == "selectSys")
            {
                // Key 8 moves up: the Y rises by one 70-unit row and the index drops by one. Key 2
                // does the opposite.
                if (key == 8)
                {
                    GManager.instance.CurY += 70;
                    GManager.instance.selectKekka -= 1;
                }
                if (key == 2)
                {
                    GManager.instance.CurY -= 70;
                    GManager.instance.selectKekka += 1;
                }
                // カーソルが動いてたら
                if (key > 0)
                {
                    // Any positive key plays the sound and tweens again. That includes keys 4 and
                    // 6, which change nothing in this list.
                    SeManager.seManager.PlaySE(SEType.cur);

                    // The list has three rows, 0..2. Rows sit 70 apart, with row 0 at +70, row 1
                    // at 0 and row 2 at -70.
                    max = 2;

                    // Wrapping sets absolute values. Up from row 0 gives -1, which becomes row 2
                    // at Y -70. Down from row 2 gives 3, which becomes row 0 at Y +70.
                    if (GManager.instance.selectKekka == -1) { GManager.instance.selectKekka = max; GManager.instance.CurY = -70; }
                    if (GManager.instance.selectKekka == max + 1) { GManager.instance.selectKekka = 0; GManager.instance.CurY = +70; }

                    // Only Y is animated, so X stays wherever the list was opened or cancelled.
                    transform.DOLocalMoveY(GManager.instance.CurY, 0.2f);
                }
            }
        }
        else
        {
            // メンバーリスト
            if (menu == 1 || menu == 11)
            {
                // The member list (menu 1 or 11) handles every key that reaches it, confirm and
                // cancel included. It plays the cursor sound and redraws the whole panel for the
                // selected party slot. Key 2 moves down here, and key 8 moves up.
                SeManager.seManager.PlaySE(SEType.cur);
                if (key == 2) { GManager.instance.selectKekka += 1; }
                if (key == 8) { GManager.instance.selectKekka -= 1; }

                // Here max is the number of party slots. For example, with max 4, moving up from
                // slot 0 gives -1, which becomes 3, and moving down from slot 3 gives 4, which
                // becomes 0.
                if (GManager.instance.selectKekka < 0) { GManager.instance.selectKekka = max - 1; }
                if (GManager.instance.selectKekka == max) { GManager.instance.selectKekka = 0; }
                // Rows are 25 units apart, starting at +150 for slot 0. A slot above 5 has no
                // case, so CurY keeps its earlier value.
                switch (GManager.instance.selectKekka)
                {
                    case 0: GManager.instance.CurY = +150f; break;
                    case 1: GManager.instance.CurY = +125f; break;
                    case 2: GManager.instance.CurY = +100f; break;
                    case 3: GManager.instance.CurY = +75f; break;
                    case 4: GManager.instance.CurY = +50f; break;
                    case 5: GManager.instance.CurY = +25f; break;
                }
                //カード
                string s = "galcard" + GManager.instance.party[GManager.instance.selectKekka, 0].ToString();
                // Party column 0 is the character id used to index galName and galData. The card
                // key is "galcard" plus that id, and "a" is appended when column 6 is exactly 1.
                // For example, id 12 with column 6 at 1 gives "galcard12a".
                if (GManager.instance.party[GManager.instance.selectKekka, 6] == 1) { s += "a"; }
                // The child objects are found by name on every key press. Renaming memCard, memT,
                // memtlT, wazaT, wazagpT or memsetuT in the hierarchy breaks these lookups.
                ResourceManager.instance.member[1].transform.Find("memCard").GetComponent<Image>().sprite = ResourceManager.instance.card[s];
                //説明文
                TextMeshProUGUI memsetuT = ResourceManager.instance.member[1].transform.Find("memsetuT").GetComponent<TextMeshProUGUI>();
                //ガル名
                TextMeshProUGUI memT = ResourceManager.instance.member[1].transform.Find("memT").GetComponent<TextMeshProUGUI>();
                //HPなど
                TextMeshProUGUI memtlT = ResourceManager.instance.member[1].transform.Find("memtlT").GetComponent<TextMeshProUGUI>();
                //技
                TextMeshProUGUI wazaT = ResourceManager.instance.member[1].transform.Find("wazaT").GetComponent<TextMeshProUGUI>();
                //技
                TextMeshProUGUI wazagpT = ResourceManager.instance.member[1].transform.Find("wazagpT").GetComponent<TextMeshProUGUI>();

                // Names are looked up by [Language, character id], so galName needs one row for
                // each of the five languages.
                memT.text = GManager.instance.galName[GManager.instance.Language, GManager.instance.party[GManager.instance.selectKekka, 0]];
                // The star is added for any non-zero column 6, while the card suffix above needs
                // the value 1 exactly.
                if (GManager.instance.party[GManager.instance.selectKekka, 6] != 0) { memT.text += "★"; }

                // A non-zero column 11 adds TextMeshPro sprite 15 after the name. The same column
                // also multiplies the stat bonus below.
                if (GManager.instance.party[GManager.instance.selectKekka, 11] != 0) { memT.text += "<sprite=15>"; }
                // The text is assigned with = here, which resets it, and the stat block below
                // appends with +=. HP is shown as column 2 over column 3, and EXP as column 4 over
                // column 5.
                memtlT.text = "HP：" + GManager.instance.party[GManager.instance.selectKekka, 2].ToString() + "/" + GManager.instance.party[GManager.instance.selectKekka, 3].ToString() +
                        "\nEXP：" + GManager.instance.party[GManager.instance.selectKekka, 4].ToString() + "/" + GManager.instance.party[GManager.instance.selectKekka, 5].ToString();

                // The multiplier comes from Item[11], plus 1, with 3 raised to 4. So an Item[11]
                // of 0 gives 1, 1 gives 2, and 2 gives 4.
                int hosei = GManager.instance.Item[11] + 1;  // 才能種、

                if (hosei == 3) { hosei = 4; }

                // The shown B, W and H are galData columns 1 to 3 plus (column 11 × hosei). When
                // column 6 is non-zero, another +3, +2 and +3 are added. For example, with a base
                // of 5, column 11 at 2 and Item[11] at 2 (hosei = 4), B shows 5 + 3 + 8 = 16. The
                // language cases differ only in the trait label.
                if (GManager.instance.party[GManager.instance.selectKekka, 6] == 0)
                {
                    // Every language case adds the same three stats and then a trait. The trait's
                    // name and description come from Tokusei and TokuseiS, indexed by the
                    // character's galData column 4. A Language outside 0..4 adds nothing, so only
                    // the HP and EXP lines are shown.
                    switch (GManager.instance.Language)
                    {
                        case 0: memtlT.text += "\nB：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 1] + (GManager.instance.party[GManager.instance.selectKekka, 11] *hosei)).ToString() + "　W：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 2] + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString() + "　H：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 3] + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString()
                                + "\n\n特性："+ GManager.instance.Tokusei[GManager.instance.Language, GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 4]] + "\n" + GManager.instance.TokuseiS[GManager.instance.Language, GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 4]];
                            break;
                        case 1: memtlT.text += "\nB：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 1] + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString() + "　W：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 2] + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString() + "　H：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 3] + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString()
                                + "\n\nTrait：" + GManager.instance.Tokusei[GManager.instance.Language, GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 4]] + "\n" + GManager.instance.TokuseiS[GManager.instance.Language, GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 4]];
                            break;
                        case 2: memtlT.text += "\nB：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 1] + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString() + "　W：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 2] + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString() + "　H：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 3] + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString()
                                + "\n\n特性：" + GManager.instance.Tokusei[GManager.instance.Language, GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 4]] + "\n" + GManager.instance.TokuseiS[GManager.instance.Language, GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 4]];
                            break;
                        case 3: memtlT.text += "\nB：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 1] + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString() + "　W：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 2] + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString() + "　H：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 3] + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString()
                              + "\n\n特性：" + GManager.instance.Tokusei[GManager.instance.Language, GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 4]] + "\n" + GManager.instance.TokuseiS[GManager.instance.Language, GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 4]];
                            break;
                        case 4: memtlT.text += "\nB：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 1] + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString() + "　W：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 2] + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString() + "　H：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 3] + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString()
                              + "\n\n특성：" + GManager.instance.Tokusei[GManager.instance.Language, GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 4]] + "\n" + GManager.instance.TokuseiS[GManager.instance.Language, GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 4]];
                            break;

                    }
                }
                else
                {
                    switch (GManager.instance.Language)
                    {
                        case 0: memtlT.text += "\nB：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 1] + 3 + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString() + "　W：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 2] + 2 + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString() + "　H：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 3] + 3 + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString()
                                + "\n\n特性：" + GManager.instance.Tokusei[GManager.instance.Language, GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 4]] + "\n" + GManager.instance.TokuseiS[GManager.instance.Language, GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 4]];
                            break;
                        case 1: memtlT.text += "\nB：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 1] + 3 + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString() + "　W：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 2] + 2 + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString() + "　H：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 3] + 3 + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString()
                                + "\n\nTrait：" + GManager.instance.Tokusei[GManager.instance.Language, GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 4]] + "\n" + GManager.instance.TokuseiS[GManager.instance.Language, GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 4]];
                            break;
                        case 2: memtlT.text += "\nB：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 1] + 3 + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString() + "　W：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 2] + 2 + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString() + "　H：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 3] + 3 + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString()
                                + "\n\n特性：" + GManager.instance.Tokusei[GManager.instance.Language, GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 4]] + "\n" + GManager.instance.TokuseiS[GManager.instance.Language, GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 4]];
                            break;
                        case 3: memtlT.text += "\nB：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 1] + 3 + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString() + "　W：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 2] + 2 + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString() + "　H：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 3] + 3 + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString()
                              + "\n\n特性：" + GManager.instance.Tokusei[GManager.instance.Language, GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 4]] + "\n" + GManager.instance.TokuseiS[GManager.instance.Language, GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 4]];
                            break;
                        case 4: memtlT.text += "\nB：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 1] + 3 + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString() + "　W：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 2] + 2 + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString() + "　H：" + (GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 3] + 3 + (GManager.instance.party[GManager.instance.selectKekka, 11] * hosei)).ToString()
                              + "\n\n특성：" + GManager.instance.Tokusei[GManager.instance.Language, GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 4]] + "\n" + GManager.instance.TokuseiS[GManager.instance.Language, GManager.instance.galData[(GManager.instance.party[GManager.instance.selectKekka, 0]), 4]];
                            break;

                    }
                }
                // Both move texts are cleared first, because the loop below only appends.
                wazaT.text = ""; wazagpT.text = "";
                // Party columns 7 to 10 hold four move ids, one line each. wazaData column 0 gives
                // the sprite shown before the name, column 1 gives the number shown in brackets,
                // and waza is indexed [id, Language].
                for (int i = 7; i <= 10; i++)
                {
                    int idx = GManager.instance.party[GManager.instance.selectKekka, i];

                    int sId = GManager.instance.wazaData[idx, 0];
                    string sName = GManager.instance.waza[idx, GManager.instance.Language];

                    wazaT.text += "<sprite=" + sId.ToString() + ">" + sName + "\n";
                    wazagpT.text += "【" + GManager.instance.wazaData[idx, 1].ToString() + "】\n";
                }
                // X is fixed at -330 for this list. The return keeps the gameState branches below
                // from also reacting to the same key.
                transform.DOLocalMove(new Vector3(-330f, GManager.instance.CurY, 0), 0.2f);
                return;
            }
            
            // 敵&味方情報
            if(menu == 3)
            {
                // Menu 3 is a four-row list, 59 units apart, that handles every key. Row 0 is at Y
                // 130, so row 3 is at 130 - 3×59 = -47, and the wrap values match that.
                SeManager.seManager.PlaySE(SEType.cur);
                if (key == 2) { GManager.instance.selectKekka += 1; GManager.instance.CurY -= 59; }
                if (key == 8) { GManager.instance.selectKekka -= 1; GManager.instance.CurY += 59; }

                if (GManager.instance.selectKekka == -1) { GManager.instance.selectKekka = 3; GManager.instance.CurY = -47; }
                if (GManager.instance.selectKekka == 4) { GManager.instance.selectKekka = 0; GManager.instance.CurY = 130; }
                // Hint strings 6 to 9 belong to rows 0 to 3 of this list.
                hintTCom.text = GManager.instance.hint[GManager.instance.Language, GManager.instance.selectKekka + 6];
                transform.DOLocalMove(new Vector3(-130f, GManager.instance.CurY, 0), 0.2f);
                return;

            }
            // 技変更
            if (menu == 12)
            {
                // Menu 12 is a row of four slots, 240 units apart, running from X -340 to -340 +
                // 3×240 = 380. Key 4 moves left and key 6 moves right.
                SeManager.seManager.PlaySE(SEType.cur);
                if (key == 4) {
                    GManager.instance.selectKekka -= 1;
                    GManager.instance.CurX -= 240;
                }
                else if (key == 6) {
                    GManager.instance.selectKekka += 1;
                    GManager.instance.CurX += 240;
                }
                // Keys 2 and 8 also pass this check. They leave the index unchanged but still play
                // the sound and tween again.
                if (key > 0)
                {
                    SeManager.seManager.PlaySE(SEType.cur);
                    // Wrapping uses absolute positions: past slot 3 goes back to slot 0 at -340,
                    // and below 0 goes to slot 3 at +380.
                    if (GManager.instance.selectKekka > 3) 
                    {
                        GManager.instance.selectKekka = 0; GManager.instance.CurX = -340;
                    }
                    else if (GManager.instance.selectKekka < 0) 
                    {
                        GManager.instance.selectKekka = 3; GManager.instance.CurX = +380;
                    }
                    // Y is fixed at -15, so only X follows the selection in this menu.
                    transform.DOLocalMove(new Vector3(GManager.instance.CurX, -15, 0), 0.2f);
                }
                return;
            }
            // 交換検討
            if (menu == 13)
            {
                // Menu 13 has two choices. Every key that reaches here flips selectKekka between 0
                // and 1, and Menu(13) is called to redraw from the new value.
                SeManager.seManager.PlaySE(SEType.cur);
                if (GManager.instance.selectKekka == 0) { GManager.instance.selectKekka = 1; }
                else { GManager.instance.selectKekka = 0; }
                Menu(13);
                return;
            }
            // 图鉴
            if (menu == 31)
            {
                // In menu 31, keys 2 and 8 move through the current page. Every other key, confirm
                // and cancel included, goes to the else branch and turns the page.
                if (key == 2 || key == 8)
                {
                    SeManager.seManager.PlaySE(SEType.cur);
                    // Entries are 33 units apart. Key 2 moves down and raises the index.
                    if (key == 2) { GManager.instance.selectKekka += 1; GManager.instance.CurY -= 33; }
                    else if (key == 8) { GManager.instance.selectKekka -= 1; GManager.instance.CurY += 33; }

                    // The index runs from gp to gpMax on the current page. Moving up from gp wraps
                    // to gpMax. That row is at -181, which is 12 rows of 33 below +215. On page 4
                    // (max == 4) it is at -115, which is 10 rows below.
                    if (GManager.instance.selectKekka == gp - 1) {
                        GManager.instance.selectKekka = gpMax;
                        if (max != 4) { GManager.instance.CurY = -181; }
                        else { GManager.instance.CurY = -115; }
                    }
                    // Moving down past gpMax wraps back to gp at the top row, Y +215.
                    if (GManager.instance.selectKekka == gpMax + 1) { GManager.instance.selectKekka = gp; GManager.instance.CurY = +215; }
                    TextMeshProUGUI memT = ResourceManager.instance.system[3].transform.Find("memT").GetComponent<TextMeshProUGUI>();
                    TextMeshProUGUI memtlT = ResourceManager.instance.system[3].transform.Find("memtlT").GetComponent<TextMeshProUGUI>();

                    // Unlike the member list, the index itself is used as the character id here,
                    // both for the card key and for every text table.
                    string s = "galcard" + GManager.instance.selectKekka.ToString();
                    Image memCard = ResourceManager.instance.system[3].transform.Find("memCard").GetComponent<Image>();
                    // Only an entry whose zukan value is 1 shows its card and texts. Every other
                    // value shows the galcard51 sprite, an empty name and "？？？".
                    if (GManager.instance.zukan[GManager.instance.selectKekka] == 1)
                    {
                        memCard.sprite = ResourceManager.instance.card[s];
                        memT.text = GManager.instance.galName[GManager.instance.Language, GManager.instance.selectKekka];
                        switch (GManager.instance.Language)
                        {
                            // The body has the zukanMes line in italic orange, then a labelled
                            // favorite type from zukanType, then galToku and zukanSetu joined by
                            // "。". The cases differ only in the label's language.
                            case 0: memtlT.text = "<i><color=#FFA500>" + GManager.instance.zukanMes[GManager.instance.Language, GManager.instance.selectKekka]+"</i></color>"
                                + "\n\n好きなタイプ：" + GManager.instance.zukanType[GManager.instance.Language, GManager.instance.selectKekka] + "\n" + GManager.instance.galToku[GManager.instance.Language, GManager.instance.selectKekka]
                                + "。" + GManager.instance.zukanSetu[GManager.instance.Language, GManager.instance.selectKekka];
                                break;
                            case 1: memtlT.text = "<i><color=#FFA500>" + GManager.instance.zukanMes[GManager.instance.Language, GManager.instance.selectKekka] + "</i></color>"
                              + "\n\nFavorite type：" + GManager.instance.zukanType[GManager.instance.Language, GManager.instance.selectKekka] + "\n" + GManager.instance.galToku[GManager.instance.Language, GManager.instance.selectKekka]
                              + "。" + GManager.instance.zukanSetu[GManager.instance.Language, GManager.instance.selectKekka];
                              break;
                            case 2: memtlT.text = "<i><color=#FFA500>" + GManager.instance.zukanMes[GManager.instance.Language, GManager.instance.selectKekka] + "</i></color>"
                              + "\n\n喜歡的類型：" + GManager.instance.zukanType[GManager.instance.Language, GManager.instance.selectKekka] + "\n" + GManager.instance.galToku[GManager.instance.Language, GManager.instance.selectKekka]
                              + "。" + GManager.instance.zukanSetu[GManager.instance.Language, GManager.instance.selectKekka];
                              break;
                            case 3: memtlT.text = "<i><color=#FFA500>" + GManager.instance.zukanMes[GManager.instance.Language, GManager.instance.selectKekka] + "</i></color>"
                              + "\n\n喜欢的类型：" + GManager.instance.zukanType[GManager.instance.Language, GManager.instance.selectKekka] + "\n" + GManager.instance.galToku[GManager.instance.Language, GManager.instance.selectKekka]
                              + "。" + GManager.instance.zukanSetu[GManager.instance.Language, GManager.instance.selectKekka];
                            break;
                            case 4: memtlT.text = "<i><color=#FFA500>" + GManager.instance.zukanMes[GManager.instance.Language, GManager.instance.selectKekka] + "</i></color>"
                              + "\n\n좋아하는 타입：" + GManager.instance.zukanType[GManager.instance.Language, GManager.instance.selectKekka] + "\n" + GManager.instance.galToku[GManager.instance.Language, GManager.instance.selectKekka]
                              + "。" + GManager.instance.zukanSetu[GManager.instance.Language, GManager.instance.selectKekka];
                            break;


                        }
                    }
                    else
                    {
                        memCard.sprite = ResourceManager.instance.card["galcard51"];
                        memT.text = ""; memtlT.text = "？？？";
                    }
                    // X is fixed at -400, so the cursor follows only the row.
                    transform.DOLocalMove(new Vector3(-400f, GManager.instance.CurY, 0), 0.2f);
                }
                else
                {
                    // Here max is the page number and wraps within 1..4: key 4 from page 1 gives
                    // 0, which becomes 4, and key 6 from page 4 gives 5, which becomes 1.
                    // selectKekka is reset, and Menu(31) is called to redraw the page for the new
                    // max.
                    SeManager.seManager.PlaySE(SEType.page);
                    if (key == 4) { max -= 1; } else if (key == 6) { max += 1; }
                    if (max == 0) { max = 4; }
                    if (max == 5) { max = 1; }
                    GManager.instance.selectKekka = 0;
                    Menu(31);
                }
                return;
            }
            // リクエスト報酬
            if (GManager.instance.gameState == "rerik")
            {
                // 決定
                if (key == 0)
                {
                    // Confirming a reward adds one of the chosen item, ItemLinup[selectKekka],
                    // starts the bayon2 coroutine, and destroys the other two of the three cards
                    // in ObjCard.
                    SeManager.seManager.PlaySE(SEType.syan);
                    GManager.instance.Item[ItemLinup[GManager.instance.selectKekka]] += 1;
                    StartCoroutine(bayon2());
                    for (int i = 0; i <= 2; i++)
                    {
                        if (i != GManager.instance.selectKekka) { Destroy(ObjCard[i]); }
                    }
                    // Item id 15 also adds 3 to each of Item[0] to Item[7], in addition to its own
                    // +1 above.
                    if (ItemLinup[GManager.instance.selectKekka] == 15)
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            GManager.instance.Item[i] += 3;
                        }
                    }
                    // Input moves to the talk state, and the Fungus "item2-2" block is started. On
                    // this confirm the code below still runs the wrap checks and the tween once.
                    GManager.instance.gameState = "talk";
                    flowchart.SendFungusMessage("item2-2");
                }
                // The three cards sit 350 units apart, and keys 4 and 6 move between them.
                // Wrapping sets X to -355 for card 0 or +355 for card 2.
                if (key == 4) { 
                    SeManager.seManager.PlaySE(SEType.cur);
                    GManager.instance.selectKekka -= 1; GManager.instance.CurX -= 350; }
                else if (key == 6) { 
                    SeManager.seManager.PlaySE(SEType.cur);
                    GManager.instance.selectKekka += 1; GManager.instance.CurX += 350; }
                if (GManager.instance.selectKekka > 2) { GManager.instance.selectKekka = 0; GManager.instance.CurX = -355; }
                if (GManager.instance.selectKekka < 0) { GManager.instance.selectKekka = 2; GManager.instance.CurX = +355; }

                // Y is fixed at 155, so only X follows the selected card.
                transform.DOLocalMove(new Vector3(GManager.instance.CurX, 155, 0), 0.2f);
                return;
            }
            // たんさく場所
            if (GManager.instance.gameState == "")
            {
                // When gameState is empty, keys 4 and 6 change the stage. The stage is kept to two
                // values, max - 1 and max. For example, with max 3, a stage of 4 becomes 2 and a
                // stage of 1 becomes 3.
                if (key == 4) { GManager.instance.stage -= 1; }
                else if (key == 6) { GManager.instance.stage += 1; }
                if (key > 0)
                {
                    SeManager.seManager.PlaySE(SEType.cur);
                    if (GManager.instance.stage > max) { GManager.instance.stage = max - 1; }
                    else if (GManager.instance.stage < max - 1) { GManager.instance.stage = max; }
                    // The hint depends on hasi. When hasi is 0, the hint index is map[0] + 20.
                    // Otherwise hint 28 is shown.
                    if (GManager.instance.hasi == 0) { hintTCom.text = GManager.instance.hint[GManager.instance.Language, GManager.instance.map[0] + 20]; }
                    else { hintTCom.text = GManager.instance.hint[GManager.instance.Language, 28]; }
                }
            }
            else
            { 
                // ショップ
                if (GManager.instance.gameState == "shop" || GManager.instance.gameState.Contains("hos"))
                {
                    // With menu 0 in the shop or in any state containing "hos", there are four
                    // vertical rows, 64 units apart. In this list key 2 moves up, lowering the
                    // index and raising Y, and key 8 moves down.
                    if (menu == 0)
                    {
                        if (key == 2) { GManager.instance.selectKekka -= 1; GManager.instance.CurY += 64; }
                        else if (key == 8) { GManager.instance.selectKekka += 1; GManager.instance.CurY -= 64; }
                        if (key > 0)
                        {
                            SeManager.seManager.PlaySE(SEType.cur);
                            // Wrapping sets absolute positions: past row 3 goes to row 0 at Y 95,
                            // and below row 0 goes to row 3 at Y -96.
                            if (GManager.instance.selectKekka > 3) { GManager.instance.selectKekka = 0; GManager.instance.CurY = 95; }
                            else if (GManager.instance.selectKekka < 0) { GManager.instance.selectKekka = 3; GManager.instance.CurY = -96; }
                            transform.DOLocalMove(new Vector3(180f, GManager.instance.CurY, 0), 0.2f);
                            // The shop uses hint strings 10 to 13 for rows 0 to 3. States
                            // containing "hos" use 14 to 17.
                            if (GManager.instance.gameState == "shop") { hintTCom.text = GManager.instance.hint[GManager.instance.Language, GManager.instance.selectKekka + 10]; }
                            else { hintTCom.text = GManager.instance.hint[GManager.instance.Language, GManager.instance.selectKekka + 14]; }
                        }
                        // The return applies only to menu 0. A shop with menu 2 carries on into
                        // the grid branch below.
                        return;
                    }
                }
                // バトルとりかえ
                if (GManager.instance.gameState == "battle" || (GManager.instance.gameState == "shop" && menu == 2))
                {
                    
                    // The grid rows are four wide. Keys 4 and 6 step by 1, and keys 2 and 8 step
                    // by a whole row of 4.
                    if (key == 4) { GManager.instance.selectKekka -= 1; }
                    else if (key == 6) { GManager.instance.selectKekka += 1; }
                    else if (key == 2) { GManager.instance.selectKekka -= 4; }
                    else if (key == 8) { GManager.instance.selectKekka += 4; }

                    // xy無視でカーソルが動いたら
                    if (key > 0)
                    {
                        SeManager.seManager.PlaySE(SEType.cur);
                        // With menu 0 there is a single row of four slots at X -320, -100, 120 and
                        // 340. A step of -1 from slot 0 maps to slot 3, and a step to 4 from slot
                        // 3 maps to slot 0.
                        if (menu == 0)
                        {
                            switch (GManager.instance.selectKekka)
                            {
                                case 0:
                                case 4: GManager.instance.CurX = -320;  GManager.instance.selectKekka = 0; break;
                                case 1: GManager.instance.CurX = -100; break;
                                case 2: GManager.instance.CurX = +120; break;
                                case 3:
                                case -1: GManager.instance.CurX = +340; GManager.instance.selectKekka = 3; break;
                            }
                            
                           transform.DOLocalMove(new Vector3(GManager.instance.CurX, -145, 0), 0.2f);

                        }
                        else if (menu == 2)
                        {
                                // With menu 2, max is the number of grid slots, and an
                                // out-of-range index wraps by adding or subtracting max. For
                                // example, with max 8, slot 1 with key 2 gives -3, which becomes
                                // 5.
                                if (GManager.instance.selectKekka < 0) { GManager.instance.selectKekka += max; }
                                else if (GManager.instance.selectKekka >= max) { GManager.instance.selectKekka -= max; }
                                // Slots 0 to 3 form the top row and slots 4 to 7 the bottom row. A
                                // column shares its X with the slot four places away.
                                switch (GManager.instance.selectKekka)
                                {
                                    case 0: 
                                    case 4: GManager.instance.CurX = -320; break;
                                    case 1: 
                                    case 5: GManager.instance.CurX = -100; break;
                                    case 2: 
                                    case 6: GManager.instance.CurX = +120; break;
                                    case 3: 
                                    case 7: GManager.instance.CurX = +340; break;
                                }
                                // The row's Y depends on the state: the shop's rows are at 240 and
                                // 5, and the battle's rows are at 190 and -45.
                                if (GManager.instance.selectKekka >= 0 &&  GManager.instance.selectKekka <= 3)
                                {
                                    if (GManager.instance.gameState == "shop") { transform.DOLocalMove(new Vector3(GManager.instance.CurX, 240, 0), 0.2f); }
                                    else { transform.DOLocalMove(new Vector3(GManager.instance.CurX, 190, 0), 0.2f); }
                                }
                                else
                                {
                                    if (GManager.instance.gameState == "shop") { transform.DOLocalMove(new Vector3(GManager.instance.CurX, 5, 0), 0.2f); }
                                    else { transform.DOLocalMove(new Vector3(GManager.instance.CurX, -45, 0), 0.2f); }
                                }
                                // Only the shop shows a price. Slots 0 to 3 take it from ItemNedan
                                // for the item id in ItemLinup.
                                if (GManager.instance.gameState == "shop")
                                {
	                                    if (GManager.instance.selectKekka<4)
	                                    {
                                    	    switch (GManager.instance.Language)
                                            {
                                                case 0:hintTCom.text = "PRICE【" + GManager.instance.ItemNedan[ItemLinup[GManager.instance.selectKekka]].ToString() + "プリ】"; break;
                                                case 1:hintTCom.text = "PRICE【" + GManager.instance.ItemNedan[ItemLinup[GManager.instance.selectKekka]].ToString() + "Puri】"; break;
                                                case 2:hintTCom.text = "PRICE【" + GManager.instance.ItemNedan[ItemLinup[GManager.instance.selectKekka]].ToString() + "普莉】"; break;
                                                case 3:hintTCom.text = "PRICE【" + GManager.instance.ItemNedan[ItemLinup[GManager.instance.selectKekka]].ToString() + "普莉】"; break;
                                                case 4:hintTCom.text = "PRICE【" + GManager.instance.ItemNedan[ItemLinup[GManager.instance.selectKekka]].ToString() + "프리】"; break;
                                            }
	                                    }
                                    	else if (ItemLinup[GManager.instance.selectKekka] != -1)
                                        { 
                                            switch (GManager.instance.Language)
                                            {
                                                // The cases differ only in the currency word after
                                                // the number.
                                                case 0: hintTCom.text = "PRICE【" + (GManager.instance.wazaData[ItemLinup[GManager.instance.selectKekka],1]*20).ToString() + "プリ】"; break;
                                                case 1: hintTCom.text = "PRICE【" + (GManager.instance.wazaData[ItemLinup[GManager.instance.selectKekka], 1] * 20).ToString() + "Puri】"; break;
                                                case 2: hintTCom.text = "PRICE【" + (GManager.instance.wazaData[ItemLinup[GManager.instance.selectKekka], 1] * 20).ToString() + "普莉】"; break;
                                                case 3: hintTCom.text = "PRICE【" + (GManager.instance.wazaData[ItemLinup[GManager.instance.selectKekka], 1] * 20).ToString() + "普莉】"; break;
                                                case 4: hintTCom.text = "PRICE【" + (GManager.instance.wazaData[ItemLinup[GManager.instance.selectKekka], 1] * 20).ToString() + "프리】"; break;
                                            }
                                        }
                                    	else { hintTCom.text = "SOLD OUT"; }
                                }
                        }
                    }

                }
            }
        }
    }
}
