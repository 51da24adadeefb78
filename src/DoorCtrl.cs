/*
 * Handles the player entering this map tile's trigger, using shared state on GManager.instance. An
 * iconNo below 10 acts as a gate: it advances the stage, picks the next tile and scene name, and
 * loads that scene. Any other iconNo runs the story branch, which sends a Fungus message and moves
 * four story progress entries from 1 to 2, or from 2 to 3.
 */
using Fungus;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DoorCtrl : MonoBehaviour
{

    // マップに配置する出入口

    [SerializeField] int iconNo; // 配置するマップチップの番号

    /// <summary>
    /// Set only in the gate branch, just before the scene name is built, so it holds no value
    /// between touches.
    /// </summary>
    string mapSuffix; // マップ名の後ろにつける番号

    public Flowchart flowchart;//fungulフローチャート


    // マップチップに入ると以下を実行
    void OnTriggerEnter(Collider other)
    {

        if (iconNo < 10)
        {//門だったら

            SeManager.seManager.PlaySE(SEType.move); // 移動音を鳴らす

            GManager.instance.gameKidou = 2; // 行動不可にする

            GManager.instance.stage++; // マップの深度を進める

            GManager.instance.hasi = 0; // はしご状態を解除

            GManager.instance.isTouch = false; // マップ内にキャラがいる場合、移動部分にタッチしても何もしない

            GManager.instance.isWalk = true; // 移動状態から"触れている状態"に変更

            // Slot 0 of map holds the destination tile, copied from the slot this door's iconNo
            // indexes, so iconNo must be a valid index into map.
            GManager.instance.map[0] = GManager.instance.map[iconNo]; // 次に移動するマップのタイルを設定

            // A tile value of 3 forces stage 10, and the next check turns that into the "-1"
            // variant.
            if (GManager.instance.map[0] == 3) GManager.instance.stage = 10; // ボス戦マップだったら

            // Stages 3, 9 and 10 always load the fixed "-1" variant of the map.
            if (GManager.instance.stage == 3 || GManager.instance.stage == 9 || GManager.instance.stage == 10) mapSuffix = "-1";
            else
            {

                // The int overload of Random.Range excludes its upper bound, so m is 2 or 3,
                // giving for example "Forest-2" or "Forest-3".
                int m = Random.Range(2, 4); mapSuffix = "-" + m; // マップ名の後ろにつける番号をランダムに

            }

            // 次に移動するマップの名前を決める
            if (GManager.instance.placeNo == 1) GManager.instance.mapName = "Forest" + mapSuffix;
            // A placeNo with no matching line here, such as 5, leaves mapName as it was before
            // this touch.
            if (GManager.instance.placeNo == 2) GManager.instance.mapName = "Cave" + mapSuffix;
            if (GManager.instance.placeNo == 3) GManager.instance.mapName = "Snow" + mapSuffix;
            if (GManager.instance.placeNo == 4) GManager.instance.mapName = "Umi" + mapSuffix;
            if (GManager.instance.placeNo == 6) GManager.instance.mapName = "CLoad" + mapSuffix;

            //言語設定
            if(GManager.instance.Language!=0&&!GManager.instance.mapName.Contains("L1")&&!GManager.instance.mapName.Contains("L2")&&!GManager.instance.mapName.Contains("L3")&&!GManager.instance.mapName.Contains("L4"))
            {
                // The L1 to L4 check stops a name that already has one of those markers from
                // getting Lan appended again.
                GManager.instance.mapName +=GManager.instance.Lan;
            }

            SceneManager.LoadScene(GManager.instance.mapName); // マップを読み込む


        }
        else //凱旋門だったら 及び　ストーリーの話です
        {
            
            
            // If any entry equals 1 but placeNo is not 1, nothing happens and the else-if below is
            // skipped.
            if(GManager.instance.storyPar[0,1]==1||GManager.instance.storyPar[1,1] ==1||GManager.instance.storyPar[0,0]==1||GManager.instance.storyPar[1,0]==1){
                if(GManager.instance.placeNo == 1){
                    GManager.instance.gameState = "talkW"; // mapEvent か talkW どちらか
                    GManager.instance.isTouch = true; // マップ触れた状態　のまま移動
                    GManager.instance.isMoving = false;// プレイヤー移動アクションフラグ変更　移動したい場合いらない
                    // With partner 0 this sends "kaiwa4-1"; the later talk sends "kaiwa4-3".
                    flowchart.SendFungusMessage("kaiwa4-"+(GManager.instance.partner+1));//fungul送信
                    GManager.instance.storyPar[0,1]=2; // ストーリー進捗管理
                    GManager.instance.storyPar[1,1]=2;
                    GManager.instance.storyPar[0,0]=2;
                    GManager.instance.storyPar[1,0]=2;
                }
            }

             // The later talk comes on a later touch, once the first one has set every entry to 2;
             // with placeNo 1 and stage 6 or more it takes story progress to 3.
             else if(GManager.instance.storyPar[0,1]==2||GManager.instance.storyPar[1,1] ==2||GManager.instance.storyPar[0,0]==2||GManager.instance.storyPar[1,0]==2){
                if(GManager.instance.placeNo == 1&&GManager.instance.stage>=6){
                    GManager.instance.gameState = "talkW"; 
                    GManager.instance.isTouch = true;
                    GManager.instance.isMoving=false;
                    flowchart.SendFungusMessage("kaiwa4-"+(GManager.instance.partner+3));
                    GManager.instance.storyPar[0,1]=3;
                    GManager.instance.storyPar[1,1]=3;
                    GManager.instance.storyPar[0,0]=3;
                    GManager.instance.storyPar[1,0]=3;
                }
            }
        }
    }

}
