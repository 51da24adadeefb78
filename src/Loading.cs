/*
 * Runs the loading screen shown between scenes. Start reads the shared GManager state to choose a
 * panel. It then updates stage, isWalk, gameState and the map name, and shows a random tip in the
 * current Language. One and a half seconds later DelayMethod settles the final scene name,
 * autosaves unless save is 1, and loads the scene named by mapName. The Title route instead loads
 * its scene straight from Start, so the outcome depends on nextScene, mapName, mapName2, placeNo
 * and Lan being set before this scene opens.
 */
using DG.Tweening;
using Fungus;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

//==================================================================

// ロード確認シーン
public class Loading : MonoBehaviour
{

    /// <summary>
    /// Hyphenated map variant chosen in Start; a path that never assigns it leaves it null, which
    /// adds nothing when concatenated into a string.
    /// </summary>
    private string mapSuffix;
    /// <summary>
    /// Shared scratch for every random roll in Start: the map variant, the tip number and the coin
    /// flip inside the type tip, each roll overwriting the previous one.
    /// </summary>
    private int rnd;

    /// <summary>
    /// Panel for field transitions and the Title route; the second tip block below runs only while
    /// this panel is active.
    /// </summary>
    [SerializeField] private GameObject load1;
    /// <summary>
    /// Panel for returning to a room with a nonzero stage; when active it takes the first tip
    /// block, which returns before the second is reached.
    /// </summary>
    [SerializeField] private GameObject load2;

    /// <summary>
    /// Illustrations, one per tip in the field tip block; the auto-save tip there reuses load12
    /// rather than having its own.
    /// </summary>
    [SerializeField] private GameObject load12;
    [SerializeField] private GameObject load13;
    [SerializeField] private GameObject load14;
    [SerializeField] private GameObject load15;
    [SerializeField] private GameObject load16;
    
    /// <summary>
    /// Target of the SaveStart message sent from DelayMethod.
    /// </summary>
    [SerializeField] private GameObject savedata;

    /// <summary>
    /// Tips for languages 0, 1 and 4 are written here, those for 2 and 3 into loadText2; whichever
    /// field is not chosen keeps its text.
    /// </summary>
    [SerializeField] private TextMeshProUGUI loadText;
    [SerializeField] private TextMeshProUGUI loadText2;



    private void Start()
    {
        SeManager.seManager.PlaySE(SEType.door);

        GManager.instance.gameState = "";
        GManager.instance.selectKekka = 0;
        GManager.instance.keyOk = 0;

        // The scene load happens in DelayMethod after this delay, so the rest of Start only
        // prepares state and the on-screen tip.
        Invoke("DelayMethod", 1.5f);
        GManager.instance.gameKidou = 2;

        //=============================================

        if (GManager.instance.nextScene.Contains("Room") && GManager.instance.stage != 0)
        {
            load2.SetActive(true);

            // placeNo 5 derives the stage from keywords in mapName, tested in the order Forest,
            // Cave, Snow, Umi, CLoad; any other placeNo is copied directly. Example: placeNo 5
            // with a mapName containing "Cave" gives stage 2. If no keyword matches, stage keeps
            // its earlier nonzero value.
            if (GManager.instance.placeNo == 5)
            {
                if (GManager.instance.mapName.Contains("Forest")) GManager.instance.stage = 1;
                else if (GManager.instance.mapName.Contains("Cave")) GManager.instance.stage = 2;
                else if (GManager.instance.mapName.Contains("Snow")) GManager.instance.stage = 3;
                else if (GManager.instance.mapName.Contains("Umi")) GManager.instance.stage = 4;
                else if (GManager.instance.mapName.Contains("CLoad")) GManager.instance.stage = 5;
            }
            else GManager.instance.stage = GManager.instance.placeNo;

            GManager.instance.isWalk = false;
            // Clearing the suffix matters only to the else branch, which is the only place it
            // is read.
            mapSuffix = "";
        }

        else if (GManager.instance.nextScene.Contains("Room") && GManager.instance.stage == 0)
        {
            load1.SetActive(true);
            // Same keyword mapping as above without the placeNo shortcut; if no keyword matches,
            // stage stays 0.
            if (GManager.instance.mapName.Contains("Forest")) GManager.instance.stage = 1;
            else if (GManager.instance.mapName.Contains("Cave")) GManager.instance.stage = 2;
            else if (GManager.instance.mapName.Contains("Snow")) GManager.instance.stage = 3;
            else if (GManager.instance.mapName.Contains("Umi")) GManager.instance.stage = 4;
            else if (GManager.instance.mapName.Contains("CLoad")) GManager.instance.stage = 5;

            GManager.instance.isWalk = false;
            mapSuffix = "";
        }

        else if (GManager.instance.nextScene == "Title")
        {
            load1.SetActive(true);
            // Loads Title at once instead of through DelayMethod; load1 is active, so the field
            // tip block below still runs first.
            SceneManager.LoadScene("Title");
        }

        else
        {
            load1.SetActive(true);
            GManager.instance.isWalk = true;
            GManager.instance.gameState = "walk";
            // A map name without a hyphen gets a fresh variant. Integer Range(2, 4) excludes 4, so
            // the suffix is "-2" or "-3". Example: nextScene "Forest" with a roll of 3 becomes
            // "Forest-3" followed by Lan.
            if (!GManager.instance.mapName.Contains("-"))
            {
                rnd = UnityEngine.Random.Range(2, 4);
                mapSuffix = "-" + rnd.ToString();
                GManager.instance.mapName = GManager.instance.nextScene + mapSuffix + GManager.instance.Lan;
            }
            else
            {
                // A name that already holds a hyphen keeps nextScene as its base; mapSuffix has
                // not been set on this path, so nothing is appended to it.
                GManager.instance.mapName = GManager.instance.nextScene + mapSuffix;
            }
        }

        //============================================

        //多言語チップ挿入

        if (load2.activeSelf)
        {
            // Integer Range(1, 5) yields 1 to 4 and Range(1, 4) yields 1 to 3, so the auto-save
            // tip in the final else is possible only when placeNo is not 0.
            if (GManager.instance.placeNo != 0) rnd = UnityEngine.Random.Range(1, 5);
            else rnd = UnityEngine.Random.Range(1, 4);

            if (rnd == 1)
            {
                // Language indexes run 0 to 4; any other value leaves both text fields unchanged.
                switch (GManager.instance.Language)
                {
                    case 0: loadText.text = "夜になると野生のギャルが強くなる。\n夜にしか出ないギャルもいる。"; break;
                    case 1: loadText.text = "Wild Gals become stronger at night.\nSome Gals only appear at night."; break;
                    case 2: loadText2.text = "到了夜晚，野生甜心會變強。\n也有只在夜晚出現的甜心。"; break;
                    case 3: loadText2.text = "到了夜晚，野生甜心会变强。\n也有只在夜晚出现的甜心。"; break;
                    case 4: loadText.text = "밤이 되면 야생 갸루가 강해진다.\n밤에만 나오는 갸루도 있다."; break;

                }
            }

            else if (rnd == 2)
            {
                switch (GManager.instance.Language)
                {

                    case 0: loadText.text = "パートナーギャルの好感度はバトルに勝利すると上がる。\n好感度が足りないと、ハッピーエンドにはたどり着けない。"; break;
                    case 1: loadText.text = "Gal's friednship value rises when you win battles.\nWithout enough friendship value, you cannot reach the happy ending."; break;
                    case 2: loadText2.text = "夥伴甜心的好感度會在戰鬥勝利時上升。\n好感度不足，就無法抵達HAPPY END。"; break;
                    case 3: loadText2.text = "伙伴甜心的好感度会在战斗胜利时上升。\n好感度不足，就无法抵达HAPPY END。"; break;
                    case 4: loadText.text = "파트너 갸루의 호감도는 배틀에서 승리하면 오른다.\n호감도가 부족하면 해피 엔딩에 도달할 수 없다."; break;


                }
            }

            else if (rnd == 3)
            {
                switch (GManager.instance.Language)
                {

                    case 0: loadText.text = "図鑑を埋めればバトルも有利になるし、タマキからボーナスも受け取れる。"; break;
                    case 1: loadText.text = "Completing the Encyclopedia helps in battle and earns bonuses from Tamaki."; break;
                    case 2: loadText2.text = "填滿圖鑑能讓戰鬥更有利，也能從玉木那裡領取獎勵。"; break;
                    case 3: loadText2.text = "填满图鉴能让战斗更有利，也能从玉木那里领取奖励。"; break;
                    case 4: loadText.text = "도감을 채우면 배틀도 유리해지고 타마키에게 보너스도 받을 수 있다."; break;



                }
            }

            else
            {
                switch (GManager.instance.Language)
                {

                    case 0: loadText.text = "AUTO SAVEはロード中に行われる。"; break;
                    case 1: loadText.text = "AUTO SAVE occurs during loading."; break;
                    case 2: loadText2.text = "AUTO SAVE會在讀取中進行。"; break;
                    case 3: loadText2.text = "AUTO SAVE会在读取中进行。"; break;
                    case 4: loadText.text = "AUTO SAVE는 로드 중에 이루어진다."; break;
                }
            }
            // Ends Start so that the field tip block cannot replace this tip.
            return;
        }


        if (load1.activeSelf)  //野生での遷移
        {
            // Rolls 1 to 6 when placeNo is not 0 and 1 to 5 otherwise. Only 6 reaches the final
            // auto-save branch, so that tip never shows while placeNo is 0.
            if (GManager.instance.placeNo != 0) rnd = UnityEngine.Random.Range(1, 7);//6つ
            else rnd = UnityEngine.Random.Range(1, 6);//5つ

            if (rnd == 1)//ギャルタイプ
            {
                load12.SetActive(true);

                // Coin flip between the two type tips: 1 shows the advantage explanation, 0 the
                // list of nine types.
                rnd = UnityEngine.Random.Range(0, 2);
                if(rnd == 1)
                {
                    switch (GManager.instance.Language)
                    {
                        case 0: loadText.text = "ギャルと技には属性があり、不利有利がある。\n野生のギャルと仲良くなり図鑑を埋めていけば不利有利が表示されるようになる。"; break;
                        case 1: loadText.text = "Gals and skills have attributes. Some types are strong against others. \nAs you befriend wild Gals and fill in the Encyclopedia, these advantages and disadvantages will be displayed."; break;
                        case 2: loadText2.text = "甜心和技能都有屬性，存在相剋關係。\n和野生甜心變熟並填寫圖鑑後，就會顯示有利不利。"; break;
                        case 3: loadText2.text = "甜心和技能都有属性，存在相剋关係。\n和野生甜心变熟并填写图鑑后，就会显示有利不利。"; break;
                        case 4: loadText.text = "갸루와 기술에는 속성이 있어 유불리가 있다.\n야생 갸루와 친해지고 도감을 채우면 유불리가 표시된다."; break;
                    }
                }
                else
                {
                    switch (GManager.instance.Language)
                    {
                        case 0: loadText.text = "ギャルのタイプは、陰キャ・陽キャ・非行・あやかし・獣\nスクール・格闘・機械・熟女の9タイプだ。\n技と自分のタイプが一致してたら命中率が上がり、苦手タイプだと命中率は下がる。"; break;
                        case 1: loadText.text = "There are 9 Gal types: Introvert, Extrovert, Rebellious, Yokai, Beast,\nSchool, Combat, Machine, and Mature.\nMove accuracy rises if the move matches your type, and decreases if it doesn't"; break;
                        case 2: loadText2.text = "甜心類型共有9種：陰角型、陽角型、不良型、妖怪型、野獸型、\n校園型、格鬥型、機械型、熟女型。\n招式和自身類型一致時命中率上升，若是不擅長的類型則命中率下降。"; break;
                        case 3: loadText2.text = "甜心类型共有9种：阴角型、阳角型、不良型、妖怪型、野兽型、\n校园型、格斗型、机械型、熟女型。\n招式和自身类型一致时命中率上升，若是不擅长的类型则命中率下降。"; break;
                        case 4: loadText.text = "갸루 타입은 아싸：인싸：비행：요괴：짐승\n스쿨：격투：기계：숙녀의 9종류다.\n기술과 자신의 타입이 일치하면 명중률이 오르고, 약한 타입이면 명중률이 내려간다."; break;

                    }
                }


            }

            else if (rnd == 2)//プレゼント
            {
                load13.SetActive(true);
                switch (GManager.instance.Language)
                {
                    case 0: loadText.text = "野生のギャルと仲良くなるには、プレゼント系のアイテムが必要。\nプレゼントは道中拾ったり、ショップで購入しよう。\nギャルとのお別れはショップかクリニックで。"; break;
                    case 1: loadText.text = "To befriend with wild Gals, you need items like gifts.\nPick up gifts along the way or buy them at shops.\nSay goodbye to Gals at shops or clinics."; break;
                    case 2: loadText2.text = "要和野生甜心變熟，需要禮物類道具。\n禮物可以在路上撿，也可以到商店購買。\n和甜心告別請到商店或診所。"; break;
                    case 3: loadText2.text = "要和野生甜心变熟，需要礼物类道具。\n礼物可以在路上捡，也可以到商店购买。\n和甜心告别请到商店或诊所。"; break;
                    case 4: loadText.text = "야생 갸루와 친해지려면 선물 계열 아이템이 필요하다.\n선물은 길에서 줍거나 상점에서 구매하자.\n갸루와 헤어지는 것은 상점이나 클리닉에서."; break;

                }
            }

            else if (rnd == 3)
            {
                load14.SetActive(true);
                switch (GManager.instance.Language)
                {
                    case 0: loadText.text = "ギャルはGPを使って攻撃する。GPは1ターンに1ずつ増えていく。\nキャンセルキー【ESC】で、何もせず次のターンに進む。"; break;
                    case 1: loadText.text = "Gals consume GP to attack. GP increases by 1 each turn.\nPress Cancel [ESC] to do nothing and proceed to the next turn."; break;
                    case 2: loadText2.text = "甜心會消耗GP來進行攻擊。GP每回合增加1點。\n按取消鍵【ESC】可不做任何事進入下一回合。"; break;
                    case 3: loadText2.text = "甜心会使用GP攻击。GP每回合增加1。\n按取消键【ESC】可不做任何事进入下一回合。"; break;
                    case 4: loadText.text = "갸루는 GP를 사용해 공격한다. GP는 1턴에 1씩 늘어난다.\n취소 키【ESC】로 아무것도 하지 않고 다음 턴으로 넘어간다."; break;
                }
            }

            else if (rnd == 4)
            {
                load15.SetActive(true);
                switch (GManager.instance.Language)
                {
                    case 0: loadText.text = "B…攻撃力、W…防御力、H…すばやさ。\nエリアマネージャーの切り札を倒したギャルには勲章が贈られる。\nB+1等の技は使い続ければ加算値が上がるわけではなく、+1になるという意味である。\nこの数値はターンでは減らない。"; break;
                    case 1: loadText.text = "B ...Attack, W...Defense, H...Speed.\nA Gal who defeats an Regional Manager ace receives a medal.\nSkills like B+1 do not stack continuously; they simply set the value to +1.\nThis stat does not decrease over turns."; break;
                    case 2: loadText2.text = "B…攻擊力、W…防禦力、H…速度。\n打倒區域管理者王牌的甜心會獲得勳章。\n像 B+1 這類的技能，並非連續使用就會不斷疊加數值，而是將該數值變更為 +1 的意思。\n這個數值不會隨回合減少。"; break;
                    case 3: loadText2.text = "B…攻击力、W…防御力、H…速度。\n打倒区域管理者王牌的甜心会获得勋章。\nB+1等招式不是持续使用就会增加加算值，而是变成+1的意思。\n这个数值不会随回合减少。"; break;
                    case 4: loadText.text = "B…공격력, W…방어력, H…민첩성.\n에리어 매니저의 비장의 카드를 쓰러뜨린 갸루에게는 훈장이 주어진다.\nB+1 등의 기술은 계속 사용하면 가산값이 오르는 것이 아니라 +1이 된다는 뜻이다.\n이 수치는 턴으로 줄어들지 않는다."; break;
                }
            }

            else if (rnd == 5)
            {
                load16.SetActive(true);
                switch (GManager.instance.Language)
                {
                    case 0: loadText.text = "状態異常を付与する技や特性があるが、その状態異常を無効とするギャルタイプがいる。\n状態異常の付与ターンは自分のターン・相手のターンで1ずつ減っていく。\nメロメロのギャルには攻撃は必ず当たる。"; break;
                    case 1: loadText.text = "Some moves and traits inflict status ailments, but some Gal types are immune to status ailments.\nStatus ailment turns decrease by 1 on both your turn and the opponent's turn.\nAttacks always hit Gals that are under the lovestruck condition."; break;
                    case 2: loadText2.text = "遊戲中存在能賦予狀態異常的技能與特性，但某些甜心屬性可以免疫特定的狀態異常。\n狀態異常的持續回合數，會在己方回合與對方回合結束時各減少 1 回合。\n對神魂顛倒狀態的甜心攻擊必定命中。"; break;
                    case 3: loadText2.text = "有些招式与特性会赋予异常状态，但也有能无效该异常状态的甜心类型。\n异常状态的持续回合会在自己与对手的回合各减少1。\n对神魂颠倒状态的甜心攻击必定命中。"; break;
                    case 4: loadText.text = "상태 이상을 부여하는 기술이나 특성이 있지만 그 상태 이상을 무효화하는 갸루 타입이 있다.\n상태 이상 부여 턴은 자신의 턴과 상대 턴에 1씩 줄어든다.\n러브 상태의 갸루에게는 공격이 반드시 맞는다."; break;
                }
            }

            else  //AUTOSAVE
            {
                // The auto-save tip reuses the load12 illustration.
                load12.SetActive(true);
                switch (GManager.instance.Language)
                {
                    case 0: loadText.text = "AUTO SAVEはロード中に行われる。"; break;
                    case 1: loadText.text = "AUTO SAVE occurs during loading."; break;
                    case 2: loadText2.text = "AUTO SAVE會在讀取中進行。"; break;
                    case 3: loadText2.text = "AUTO SAVE会在读取中进行。"; break;
                    case 4: loadText.text = "AUTO SAVE는 로드 중에 이루어진다."; break;
                }
            }
        }

    }

    //==============================================

    private void DelayMethod()
    {


        // Checks run in order and only one applies. A non-empty mapName2 on a route that is
        // neither a room nor Title overwrites nextScene, and none of the branches below runs, so
        // mapName gets no Lan suffix here.
        if (GManager.instance.mapName2 != "" && !GManager.instance.nextScene.Contains("Room") && GManager.instance.nextScene != "Title")
            GManager.instance.nextScene = GManager.instance.mapName2;//カジノなどを返還したときのSW

        else if (GManager.instance.nextScene == "Room") GManager.instance.mapName = "Room" + GManager.instance.Lan;

        else if (GManager.instance.nextScene.Contains("Room"))
            GManager.instance.mapName = GManager.instance.nextScene;

        else if (GManager.instance.nextScene != "Title") GManager.instance.mapName += GManager.instance.Lan;
        //--------------------------------------------

        if (GManager.instance.save != 1)
        {
            // Any save value other than 1 triggers the autosave; SendMessage with default options
            // reports an error if nothing on savedata handles SaveStart.
            savedata.SendMessage("SaveStart");
        }


        // Loads the scene named by mapName; nextScene is not used for the load itself, so the
        // branches above matter only through what they leave in mapName.
        SceneManager.LoadScene(GManager.instance.mapName);
    }
}
