/*
 * Runs every frame to drive the map-side battle controller and its menus. When the hero stands
 * still on a map whose scene name has no hyphen (or is "Boss"), it reads map[0] to start a tower,
 * gym or legend battle, or to open the lodge, market or casino, through Fungus messages. Battle
 * setup copies the lead party row into the fighter fields, picks an enemy id from tekiSyutu and
 * fills the sliders. Key handling runs only while gameState is not "talk", anime is not 1 and
 * keyOk is 0, and branches on gameState and menu into Menu, keypush and the battle coroutines.
 * Setting keyOk or anime to 1 is how a branch blocks input on later frames.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Fungus;
using TMPro;
using DG.Tweening;

public partial class BattleCtrl : MonoBehaviour {

    /// <summary>
    /// Unity calls this once per frame. The blocks below are separate ifs, so an earlier block can
    /// change gameState and a later block sees the new value in the same frame. For example, a
    /// branch that sets "battle" here can be followed by the battle key check below in that same
    /// frame, unless keyOk stops it.
    /// </summary>
    void Update () {
        //----------------------------
        // ジム戦・塔
        //----------------------------
        if ( GManager.instance.gameState == "map" && ! GManager.instance.isWalk ) {
            // Scenes whose names contain a hyphen are skipped here, except the one named exactly
            // "Boss", which passes even though it has no hyphen test to fail.
            if ( ! SceneManager.GetActiveScene().name.Contains("-") || SceneManager.GetActiveScene().name == "Boss" ) {
                // These resets run for every map kind before the branch below. So the lodge,
                // market and casino also start with the cursor on entry 0, the cursor animation
                // cleared, the hint frame hidden and trainerId at 0.
                GManager.instance.selectKekka = 0;  // マップ戦闘直後はカーソルを最初に
                curAnim.Play("empty");
                hintWaku.SetActive(false);
                trainerId = 0;
                //-------------
                // 通常戦闘
                //-------------
                if ( GManager.instance.map[0] == 0 || GManager.instance.map[0] == 3 || GManager.instance.map[0] == 7 ) {
                    // Fields for the enemy trainer's party are cleared for each new fight. The
                    // battle code that reads them lies outside this method.
                    Ttemochi = 0;
                    Tname = "";
                    GManager.instance.keyOk = 1;
                    turn = 0;
                    selectMember = 0;
                    // Switching to "battle" here makes the key handler at the bottom of Update
                    // take the battle branch once keyOk returns to 0.
                    GManager.instance.gameState = "battle";
                    status2Com.text = "";
                    Estatus2Com.text = "";
                    //------------------
                    // 手持ち数チェック
                    //------------------
                    partyMax = 0;
                    for ( int n=0 ; n < GManager.instance.party.GetLength(0) ; n++ ) {
                        if ( GManager.instance.party[n,0] != 0 ){ partyMax++; }
                    }
                    // Row 0 is always the fighter that enters. Its id, level and column 6 (read
                    // into sinka) are copied into this controller's own fields.
                    galID 		= GManager.instance.party[ 0 , 0 ];
                    galLv 		= GManager.instance.party[ 0 , 1 ];
                    sinka 		= GManager.instance.party[ 0 , 6 ];

                    TtemochiNo = 0;	// 手持ち $6 id

                    //-------------
                    // 敵 ---ジム戦・塔戦
                    //-------------
                    if(GManager.instance.map[0]==7 || GManager.instance.map[0]==3){	// 伝説戦
                        // The enemy trainer row in tekiSyutu is found by offsetting placeNo: +10
                        // for map 7 and +20 for map 3. For example, placeNo 2 gives row 12 on map
                        // 7 and row 22 on map 3. When placeNo is 6 on map 3, the row is instead
                        // 25, 26 or 27 depending on partner being 0, 1 or anything else.
                        trainerId = GManager.instance.placeNo + 10;		// ジムリーダー手持ち達
                        if(GManager.instance.map[0]==3){	// 昔のジムリーダー
                            trainerId = GManager.instance.placeNo + 20;
                            if(GManager.instance.placeNo==6){
                                if(GManager.instance.partner == 0){ 
                                    trainerId = 25;
                                } else if ( GManager.instance.partner == 1 ) {
                                    trainerId = 26;
                                } else { 
                                    trainerId = 27;
                                }
                            }
                        }
                        // On map 7 with placeNo 6, partner 0 moves the row from 16 to 17, and
                        // partner 1 sets 16, which placeNo + 10 already gave. Any other partner
                        // keeps 16.
                        if(GManager.instance.map[0]==7 && GManager.instance.placeNo==6 && GManager.instance.partner==0){ 
                            trainerId = 17;
                        } else if ( GManager.instance.map[0]==7 && GManager.instance.placeNo==6 && GManager.instance.partner==1 ) {
                            trainerId = 16; 
                        }
                        // This check comes after the partner checks, so player 2 forces row 15 on
                        // map 7 with placeNo 6, whatever the partner value is.
                        if(GManager.instance.map[0]==7 && GManager.instance.placeNo==6 && GManager.instance.player==2){ 
                            trainerId = 15; 
                        }

                        // Only column 0 of the trainer's row is read here, so the opponent's first
                        // monster decides EgalID and its moves.
                        EgalID = GManager.instance.tekiSyutu[ trainerId , 0 ];

                        // Esinka is set to 1 only when the galData column-6 entry is 1. In every
                        // other case this block leaves Esinka as it was.
                        if(GManager.instance.galData[ EgalID , 6 ] == 1){
                            Esinka = 1;
                        } 
                    //----------------
                    // 塔（一般敵）
                    //----------------
                    } else {
                        // Random.Range with int arguments excludes the upper bound, so one of
                        // columns 0 to 4 of the tekiSyutu row for this placeNo is picked, each
                        // with equal chance.
                        EgalID = GManager.instance.tekiSyutu[ GManager.instance.placeNo , Random.Range(0,5) ];

                        //-----------------
                        // 属性敵
                        //-----------------
                        int r = Random.Range(0,8);
                        if ( GManager.instance.player == 2 ){
                            r = Random.Range(0,5);
                        }
                        if ( GManager.instance.Item[14] != 0 ){
                            r = 1;
                        }
                        // The swap to a fixed id needs both stage 8 or higher and r == 1. Then
                        // placeNo 1 or 4 gives id 48, and every other place gives id 49, replacing
                        // the random pick above.
                        if ( GManager.instance.stage >= 8 && r == 1 ) {
                            if ( GManager.instance.placeNo == 1 || GManager.instance.placeNo == 4 ) {
                                EgalID = 48;
                            } else {
                                EgalID = 49;
                            }
                        }
                    }

                    // Any id of zero or below, as an empty tekiSyutu cell would give, is replaced
                    // by 45 before galData is indexed with it.
                    if ( EgalID <= 0 ){   
                        EgalID = 45; //えりゃん代理
                    }

                    // CalcEgalLv is defined elsewhere in this class. Its level feeds the HP
                    // formula on the next lines.
                    EgalLv 	= CalcEgalLv( GManager.instance.placeNo , GManager.instance.stage );
                    galhp		= GManager.instance.party[ 0 , 2 ];
                    galhpMax	= GManager.instance.party[ 0 , 3 ];
                    // Enemy HP is the galData base (column 0) plus 5 per level above 1. For
                    // example, base 30 at level 4 gives 30 + 3 * 5 = 45. EhpMax takes the same
                    // value, so the enemy starts at full HP.
                    Ehp		= GManager.instance.galData[ EgalID ,0 ] + (( EgalLv - 1 ) * 5 );  // +5/LVことに
                    EhpMax = Ehp;
                    // The move gauge starts each fight at 1 out of 1. A move whose wazaData
                    // column-1 cost is above gp is refused in the battle key handler below, and
                    // switching members spends one point.
                    gp		= 1;	//ゲージポイント（技ゲージ）
                    gpMax		= 1;
                    slGp.maxValue = gpMax;
                    slGp.value = gp;
                    // The enemy HP slider's maximum is set from the starting Ehp. This equals
                    // EhpMax here, because both were just set to the same value.
                    slEHp.maxValue = Ehp;
                    slEHp.value = Ehp;
                    slHp.maxValue = galhpMax;
                    slHp.value = GManager.instance.party[ 0 , 2 ];
                    // The EXP bar reads column 5 of the lead row as its maximum and column 4 as
                    // its current value.
                    slExp.maxValue = GManager.instance.party[ 0 , 5 ];
                    slExp.value = GManager.instance.party[ 0 , 4 ];
                    // Ten status slots are cleared for each side. izyo and Eizyo must each hold at
                    // least 10 entries.
                    for ( int n=0 ; n < 10 ; n++ ) {
                        izyo[n] 	= 0;
                        Eizyo[n] 	= 0;
                    }
                    //-----------
                    // 技
                    //-----------
                    for ( int n=0 ; n <= 3 ; n++ ) {
                        waza[n] 	= GManager.instance.party[ 0 , n+ 7 ];
                        Ewaza[n] 	= GManager.instance.galData[EgalID, (n+7) ];
                    }

                    //-------------------
                    // マップ別戦闘開始
                    //-------------------
                    // 塔通常戦闘（雑魚敵）
                    if ( GManager.instance.map[0] == 0 ) {
                        // Map 0 opens the fight through the flowchart's "battle" message. Map 7
                        // and map 3 stop the BGM and hand a Tint value to the flowchart first.
                        flowchart.SendFungusMessage("battle");
                    // 伝説戦
                    } else if ( GManager.instance.map[0] == 7 ){
                        SoundManager.soundManager.StopBgm();
                        // Tint is stored in GManager as well as in the flowchart, so later code
                        // can read which opponent was chosen.
                        GManager.instance.Tint = GManager.instance.placeNo;
                        flowchart.SetIntegerVariable("Tint",GManager.instance.Tint);
                        flowchart.SendFungusMessage("boss");
                    // ジム戦
                    } else if ( GManager.instance.map[0] == 3 ){
                        SoundManager.soundManager.StopBgm();
                        GManager.instance.Tint = GManager.instance.placeNo;
                        // At placeNo 6 the gym Tint follows partner: 5, 6 or 7. This matches the
                        // 25/26/27 trainer rows chosen above.
                        if(GManager.instance.placeNo==6){
                            if(GManager.instance.partner == 0){ 
                                GManager.instance.Tint = 5;
                            } else if ( GManager.instance.partner == 1 ) {
                                GManager.instance.Tint = 6;
                            } else { 
                                GManager.instance.Tint = 7;
                            }
                        }
                        // Each boss entry selects between two flowchart values. While boss[Tint]
                        // is 0 the flowchart gets Tint itself; after that it gets Tint + 10. For
                        // example, Tint 3 becomes 13.
                        if(GManager.instance.boss[GManager.instance.Tint]==0){
                            flowchart.SetIntegerVariable("Tint",GManager.instance.Tint);
                        } else {
                            flowchart.SetIntegerVariable("Tint",GManager.instance.Tint+10);
                        }
                        // placeNo is overwritten with 5 after Tint and trainerId have already used
                        // the old value. The old place number is not kept anywhere in this method.
                        GManager.instance.placeNo = 5;
                        flowchart.SendFungusMessage("boss2");
                    }
                //----------------------------
                // 集会所（どうぶつはうす）
                //----------------------------
                } else if ( GManager.instance.map[0] == 4 ) {
                    // The visit counter in FriendFlg[13] is raised before it is tested. So the 3rd
                    // visit plays "hosEV1", the 6th plays "hosEV2" and sets AchieveFlg[17], and
                    // all other visits, including the 4th, 5th and 7th onward, take the normal
                    // "hos" path.
                    GManager.instance.gameState = "talk";
                    GManager.instance.FriendFlg[13]++;
                    flowchart.SetIntegerVariable("Tint",GManager.instance.partner);
                    // 仲良し会話
                    if ( GManager.instance.FriendFlg[13] == 3 ) {
                        // The event visits keep gameState at "talk", which blocks the key handler,
                        // while the normal visit sets "hos" so the lodge menu takes input.
                        SoundManager.soundManager.PlayBgm(BGMType.hos);
                        flowchart.SendFungusMessage("hosEV1");
                    // 仲良し会話２
                    } else if ( GManager.instance.FriendFlg[13] == 6 ) { 
                        SoundManager.soundManager.PlayBgm(BGMType.hos);
                        flowchart.SendFungusMessage("hosEV2");
                        GManager.instance.AchieveFlg[17] = 1;
                    // 通常会話
                    } else {
                        GManager.instance.gameState = "hos";
                        flowchart.SendFungusMessage("hos");
                    }
                //----------------------------
                // マーケット
                //----------------------------
                } else if ( GManager.instance.map[0] == 5 ) {
                    // Works like the lodge, with counter FriendFlg[12], events "shopEV1" on the
                    // 3rd visit and "shopEV2" on the 6th, AchieveFlg[18], and "shop" as the normal
                    // state.
                    GManager.instance.gameState = "talk";
                    GManager.instance.FriendFlg[12]++;
                    flowchart.SetIntegerVariable("Tint",GManager.instance.partner);
                    // 仲良し会話
                    if ( GManager.instance.FriendFlg[12] == 3 ){
                        SoundManager.soundManager.PlayBgm(BGMType.shop);
                        flowchart.SendFungusMessage("shopEV1");
                    // 仲良し会話２
                    } else if ( GManager.instance.FriendFlg[12] == 6 ) {
                        SoundManager.soundManager.PlayBgm(BGMType.shop);
                        flowchart.SendFungusMessage("shopEV2");
                        GManager.instance.AchieveFlg[18] = 1;
                    // 通常会話
                    } else { 
                        GManager.instance.gameState = "shop";
                        flowchart.SendFungusMessage("shop");
                    }
                //----------------------------
                // カジノ
                //----------------------------
                } else if ( GManager.instance.map[0] == 6 ) {
                    // The casino only sets its state and sends the flowchart message. This method
                    // has no key branch for "casino", so input there is handled elsewhere.
                    GManager.instance.gameState = "casino";
                    flowchart.SendFungusMessage("casino");
                }
            }
        }


        //-----------------------------
        // ルレット
        //-----------------------------
        if ( GManager.instance.gameState == "rureto" && anime == 0 && ! GManager.instance.isWalk ) {
            // The spin starts only while anime is 0. Setting anime to 1 right after stops it from
            // being restarted on the next frame, and it also shuts the key handler below, which
            // requires anime != 1.
            if ( rumes != null){ Destroy(rumes); }
            // FastBeyond360 lets the tween travel past 360 degrees. The z target of 1080 +
            // targetAngle therefore gives three full turns before stopping at targetAngle, over 4
            // seconds. OutCubic slows the wheel toward the end. The x of 15 tilts the disc.
            enban.transform.DORotate(new Vector3( 15 , 0 , 1080 + targetAngle ), 4 , RotateMode.FastBeyond360).SetEase(Ease.OutCubic);
            anime = 1;
        }

        //--------------------------
        // アニメ
        //--------------------------
        if ( GManager.instance.gameState == "walk" ){
            // While walking, the cursor animation is set back to "empty" on every frame.
            curAnim.Play ("empty");
        }

        //----------------
        // キー移動
        //----------------
        if ( GManager.instance.gameState != "talk" && anime != 1 && GManager.instance.keyOk == 0 ) {

            //************************
            // メニュー
            //************************
            // スタター的なメニュー
            if ( GManager.instance.gameState == "" || GManager.instance.gameState == "walk" ) {
                // Ａボタン
                if ( Input.GetButtonDown("Submit") ){	
                    // メンバー入れ替え
                    if ( menu == 1 || menu == 11 ) { 
                        // 移動先決定
                        if ( selectMember == -1 ){ 
                            // The first Submit in the member list records the source row in
                            // selectMember and redraws the list text. The chosen row is wrapped in
                            // a translucent blue color tag. max is recounted as the number of
                            // filled rows out of the six shown.
                            SeManager.seManager.PlaySE(SEType.enter);
                            selectMember = GManager.instance.selectKekka;
                            TextMeshProUGUI textCom		= ResourceManager.instance.member[1].transform.Find("memsetuT").GetComponent<TextMeshProUGUI> ();
                            textCom.text = "";
                            max = 0;
                            // 一人づつのステータスをテキストに追記
                            for ( int n=0 ; n <= 5 ; n++ ){
                                // A row with id 0 is drawn as a dash line, so the text always has
                                // six lines whatever the party size.
                                if ( GManager.instance.party[n,0]==0 ){ 
                                    textCom.text += "－－－\n"; 
                                } else {
                                    if ( GManager.instance.selectKekka == n ){ 
                                        textCom.text += "<color=#0000FF80>"+GManager.instance.galName[GManager.instance.Language,GManager.instance.party[n,0]]+" Lv."+GManager.instance.party[n,1]+"</color>\n"; 
                                    } else { 
                                        textCom.text += GManager.instance.galName[GManager.instance.Language,GManager.instance.party[n,0]]+" Lv."+GManager.instance.party[n,1]+"\n"; 
                                    }
                                    max++;
                                }
                            }
                        // 移動実行
                        } else { 
                            // キャンセル
                            if ( selectMember == GManager.instance.selectKekka ){
                                // Choosing the same row again plays the refusal sound and leaves
                                // Update. selectMember keeps its value, so the next Submit is
                                // again treated as the second step.
                                SeManager.seManager.PlaySE(SEType.boo);
                                return;
                            } else {
                                SeManager.seManager.PlaySE(SEType.enter);
                                // Rows are swapped column by column through a copy of the source
                                // row. Every column is moved, including HP, moves and column 6.
                                // For example, picking row 0 and then row 2 makes the old row-2
                                // member the fighter that enters at slot 0 in the next battle.
                                int len = GManager.instance.party.GetLength(1);
                                int[] tmpdata = new int[ len ];
                                // 一時保存
                                for ( int n=0 ; n < len ; n++ ){
                                    tmpdata[n] = GManager.instance.party[ selectMember , n];
                                }
                                // 入れ替え
                                for ( int n=0 ; n < len ; n++ ){
                                    GManager.instance.party[ selectMember , n ] = GManager.instance.party[ GManager.instance.selectKekka , n];
                                }
                                for ( int n=0 ; n < len ; n++ ){
                                    GManager.instance.party[ GManager.instance.selectKekka , n ] = tmpdata[n];
                                }
                                // After the swap, the pick is cleared and the member panel
                                // destroyed, so Menu(1) builds a fresh list from the new order.
                                selectMember = -1;
                                Destroy(ResourceManager.instance.member[1]);
                                Menu(1);
                            }
                        }

                    // 呪文メニュー
                    } else if ( menu == 3 ) {
                        // セーブ
                        if ( GManager.instance.selectKekka == 0 ){
                            // Save is the only entry here that sets keyOk to 1, which blocks input
                            // until something else clears it.
                            SeManager.seManager.PlaySE(SEType.enter);
                            // SaveStart is sent by name with SendMessage, so renaming that method
                            // breaks saving with no compile error. The hero stays on this map, so the
                            // save flag is cleared again for PCtrl to roll the next map's doors.
                            saveData.SendMessage("SaveStart");
                            GManager.instance.save = 0;
                            GManager.instance.keyOk = 1;
                            flowchart.SendFungusMessage("save");
                            return;
                        // 攻略法
                        } else if ( GManager.instance.selectKekka == 1 ){
                            SeManager.seManager.PlaySE(SEType.enter);
                            Menu(31);
                        // バトル説明
                        } else if ( GManager.instance.selectKekka == 2 ){
                            // Entry 2 sets gameState to "talk" and keyOk to 2; either one is
                            // enough to block the key handler. It then closes the menu with
                            // Menu(-1) before the flowchart talks.
                            GManager.instance.gameState = "talk";
                            GManager.instance.keyOk = 2;
                            Menu(-1);
                            processVolume.SetActive(true);
                            hintWaku.SetActive(false);
                            // 相棒の話
                            if(GManager.instance.partner==0){
                                // The message name is the partner's prefix plus kaiwaNo + 6.
                                // kaiwaNo goes up after each use, and reaching 4 puts it back to
                                // 3. Starting from 0, the suffixes run 6, 7, 8, 9 and then stay at
                                // 9.
                                flowchart.SendFungusMessage("kaiwa1-"+(GManager.instance.kaiwaNo+6));
                            // 相棒の話
                            } else if(GManager.instance.partner==1){
                                flowchart.SendFungusMessage("kaiwa2-"+(GManager.instance.kaiwaNo+6));
                            // 相棒の話
                            } else {
                                flowchart.SendFungusMessage("kaiwa3-"+(GManager.instance.kaiwaNo+6));
                            }
                            GManager.instance.kaiwaNo ++;
                            if(GManager.instance.kaiwaNo==4){ GManager.instance.kaiwaNo = 3; } 
                            return;
                        // セレクト
                        } else if ( GManager.instance.selectKekka == 3 ){
                            ResourceManager.instance.system[1].SetActive(false);
                            hintWaku.SetActive(false);
                            processVolume.SetActive(true);
                            // A clone of select[1] is made under the canvas and kept in select[3].
                            // Its "seleT" child receives three option lines in the current
                            // Language, 0 to 4. Any other Language value leaves the clone's text
                            // unchanged.
                            ResourceManager.instance.select[3] = Instantiate( ResourceManager.instance.select[1] , ResourceManager.instance.canvas.transform );
                            TextMeshProUGUI selectTCom		= ResourceManager.instance.select[3].transform.Find("seleT").GetComponent<TextMeshProUGUI> ();
                            switch (GManager.instance.Language){
                                case 0:selectTCom.text = "ギブアップ\nバトル説明\nタイトルへ";break;
                                case 1:selectTCom.text = "Give Up\nBattle Help\nTo Title";break;
                                case 2:selectTCom.text = "放棄\n戰鬥說明\n返回標題";break;
                                case 3:selectTCom.text = "放弃\n战斗说明\n返回标题";break;
                                case 4:selectTCom.text = "포기\n배틀 설명\n타이틀로";break;
                            }
                            // The state "selectSys" contains "selectS", so from the next frame the
                            // selection branch near the end of Update handles this panel through
                            // keypush. selectKekka and CurY start it at the first option.
                            GManager.instance.gameState = "selectSys";
                            GManager.instance.selectKekka = 0;
                            GManager.instance.CurY = 70;

                            // This object itself is tweened to (-227, 70) over 0.2 seconds and
                            // moved last among its siblings, so it draws above the new panel.
                            transform.DOLocalMove( new Vector3(-227,70,0) , 0.2f );
                            transform.SetAsLastSibling();
                            return;
                        }
                    }
                // Xボタン ---メニュー開く
                } else if ( Input.GetButtonDown("Fire1") && menu != 1 ){
                    // Opening another menu first closes the current one with Menu(-2), then opens
                    // menu 1. The check menu != 1 stops pressing the same button from reopening
                    // it.
                    if( menu != 0 ){ Menu(-2); }
                    Menu(1);
                // Yボタン ---メニュー開く
                } else if ( Input.GetButtonDown("Fire2") && menu != 2 && selectMember == -1 ){ 
                    // The item menu opens only if Item[0] through Item[7] add up to more than
                    // zero. Items at index 8 and above are not counted here.
                    int totItem = 0;
                    for ( int n=0 ; n <= 7 ; n++ ){
                        totItem += GManager.instance.Item[n] ;
                    }
                    if ( totItem == 0 ){ 
                        SeManager.seManager.PlaySE(SEType.boo);return; 
                    } else {
                        if( menu != 0 ){ Menu(-2); }
                        Menu(2);
                    }
                // Aボタン ---メニュー開く
                } else if ( Input.GetButtonDown("Fire3") && menu != 3 && selectMember == -1 ){
                    if( menu != 0 ){ Menu(-2); }
                    Menu(3);
                // Ｂボタン
                } else if ( Input.GetButtonDown("Cancel") && menu != 0 ){
                    // Cancel from menu 31 goes back to menu 3 and restarts the "cur" animation.
                    // From any other menu, it puts back the map hint row map[0] + 20 of the hint
                    // table; for example, map[0] = 4 gives row 24.
                    if ( menu == 31 ){
                        Menu(-1);
                        Menu(3);
                        curAnim.Play ("cur");
                    } else {
                        hintTCom.text = GManager.instance.hint[GManager.instance.Language,GManager.instance.map[0]+20];
                        Menu(-1);
                    }
                    // The early return skips the arrow-key handling below for this frame.
                    // selectKekka is reset to 0, so the next menu opens on its first entry.
                    GManager.instance.selectKekka = 0;
                    return; // マップのメッセージ表示
                }

                // 縦選択
                if(menu == 1 || menu == 3){
                    // 上
                    if ( Input.GetKeyDown (KeyCode.UpArrow) ) {
                        // keypush takes the arrow as 8 for up, 2 for down, 4 for left and 6 for
                        // right. Menus 1 and 3 accept only up and down; menu 31 also accepts left
                        // and right.
                        keypush(8);
                    // 下
                    } else if(Input.GetKeyDown(KeyCode.DownArrow)){
                        keypush(2);
                    }
                // 縦横選択
                } else if(menu == 31){
                    // 左
                    if ( Input.GetKeyDown (KeyCode.LeftArrow) ) {
                        keypush(4);
                    // 右
                    } else if(Input.GetKeyDown(KeyCode.RightArrow)){
                        keypush(6);
                    // 上
                    } else if ( Input.GetKeyDown (KeyCode.UpArrow) ) {
                        keypush(8);
                    // 下
                    } else if(Input.GetKeyDown(KeyCode.DownArrow)){
                        keypush(2);
                    }
                }

            // 店・もり
            } else if ( GManager.instance.gameState == "shop" || GManager.instance.gameState.Contains("hos")) {
                // Ａボタン
                if ( Input.GetButtonDown("Submit") ){	
                    // はじめのメニュー
                    if ( menu == 0 ){
                        // 休む
                        if ( GManager.instance.selectKekka == 0 ){
                            // rest is a one-time flag. After the first rest, later Submit presses
                            // on entry 0 play the refusal sound until something else clears rest.
                            // Resting sets every row's column 2 to its column 3, the same pair
                            // loaded as current and maximum HP for battle. Empty rows copy 0 to 0.
                            if ( rest == 0 ){
                                SeManager.seManager.PlaySE(SEType.enter);
                                rest = 1;
                                int len = GManager.instance.party.GetLength(0);
                                for ( int n=0 ; n < len ; n++ ){
                                    GManager.instance.party[n,2] = GManager.instance.party[n,3];
                                }
                                GManager.instance.keyOk = 1;
                                curAnim.Play ("empty");
                                //-----------------
                                // 相棒会話
                                //-----------------
                                if(GManager.instance.partner==0){
                                    flowchart.SendFungusMessage("rest1");
                                } else if ( GManager.instance.partner == 1 ) {
                                    flowchart.SendFungusMessage("rest2");
                                } else if ( GManager.instance.partner == 2 ) {
                                    flowchart.SendFungusMessage("rest3");
                                }
                            } else { 
                                SeManager.seManager.PlaySE(SEType.boo);
                            }
                        } else { 
                            // 購入
                            if ( GManager.instance.gameState == "shop" ){
                                if ( GManager.instance.selectKekka == 1 ){
                                    selectTCom.text = "";
                                    // selectT2Com is cleared only when Language is 2 or higher.
                                    if ( GManager.instance.Language >= 2 ){
                                        selectT2Com.text = "";
                                    }
                                    Menu(2);
                                // 別れる
                                } else if ( GManager.instance.selectKekka == 2 ){
                                    GManager.instance.keyOk = 1;
                                    flowchart.SendFungusMessage("wakare");
                                // 話す・ショップ終了
                                } else if ( GManager.instance.selectKekka == 3 ){
                                    // Setting anime to 99 makes anime differ from 1 and from 0:
                                    // the key handler stays open, and the roulette start, which
                                    // needs 0, cannot fire.
                                    anime = 99;
                                    shopInt = 0;
                                    flowchart.SendFungusMessage("shop2");
                                }
                            }
                            if ( GManager.instance.gameState.Contains("hos") ){
                                // 休憩所
                                if ( GManager.instance.selectKekka == 1 ){
                                    // Entry 1 in the lodge switches to the "hosTokkun" sub-state
                                    // before opening the member list. The menu-1 handler below
                                    // uses that sub-state to offer training instead of release.
                                    GManager.instance.gameState = "hosTokkun";
                                    menu = 1;
                                    selectTCom.text = "";
                                    if ( GManager.instance.Language >= 2 ){
                                        selectT2Com.text = "";
                                    }
                                    Menu(1);
                                    return;
                                // 別れる
                                } else if ( GManager.instance.selectKekka == 2 ){
                                    // "hosWakare" marks that the member list below will release
                                    // the chosen member instead of training it.
                                    GManager.instance.gameState = "hosWakare";
                                    GManager.instance.keyOk = 1;
                                    flowchart.SendFungusMessage("wakare");
                                // 話す・ショップ終了
                                } else if ( GManager.instance.selectKekka == 3 ){
                                    anime = 99;
                                    flowchart.SendFungusMessage("hos2");
                                }
                            }
                        }
                    // メンバー選択
                    } else if ( menu == 1 ){
                        // 売却
                        if ( GManager.instance.gameState == "shop" ){
                            // Member ids 5 to 8 inclusive cannot be released; Submit on one only
                            // plays the refusal sound.
                            if (GManager.instance.party[ GManager.instance.selectKekka , 0 ] >= 5 && GManager.instance.party[ GManager.instance.selectKekka , 0 ] <= 8 ){
                                SeManager.seManager.PlaySE(SEType.boo);
                            } else {
                                SeManager.seManager.PlaySE(SEType.enter);
                                GManager.instance.keyOk = 1;
                                switch ( GManager.instance.Language ){
                                    // message is built from the member's name before the row is
                                    // wiped below, because the wipe sets the id to 0.
                                    case 0:message = GManager.instance.galName[GManager.instance.Language,GManager.instance.party[ GManager.instance.selectKekka , 0 ]]+"は野生に帰っていった。"; break;
                                    case 1:message = GManager.instance.galName[GManager.instance.Language,GManager.instance.party[ GManager.instance.selectKekka , 0 ]]+" returned to the wild."; break;
                                    case 2:message = GManager.instance.galName[GManager.instance.Language,GManager.instance.party[ GManager.instance.selectKekka , 0 ]]+"回到了野外。"; break;
                                    case 3:message = GManager.instance.galName[GManager.instance.Language,GManager.instance.party[ GManager.instance.selectKekka , 0 ]]+"回到了野外。"; break;
                                    case 4:message = GManager.instance.galName[GManager.instance.Language,GManager.instance.party[ GManager.instance.selectKekka , 0 ]]+"는 야생으로 돌아갔다."; break;
                                }
                                flowchart.SetStringVariable("message",message);
                                // 二次元配列の値を初期化
                                for ( int n=0 ; n < GManager.instance.party.GetLength(1) ; n++ ){
                                    GManager.instance.party[ GManager.instance.selectKekka , n ] = 0;
                                }
                                int X = GManager.instance.party.GetLength(0);
                                int Y = GManager.instance.party.GetLength(1);
                                int[ , ] tmp = new int [X, Y];
                                // 前に詰める
                                int cnt = 0;
                                for ( int n=0 ; n < X ; n++ ){
                                    if ( GManager.instance.party[n,0] != 0 ){
                                        for ( int i=0 ; i < Y ; i++ ){
                                            tmp[ cnt , i ] = GManager.instance.party[ n , i ];
                                        }
                                        cnt++;
                                    }
                                }
                                // GManager.instance.party is replaced by the new array object
                                // instead of being edited in place.
                                GManager.instance.party = tmp;
                                flowchart.SendFungusMessage("wakare2");
                            }
                        } else if ( GManager.instance.gameState.Contains("hos") ) {
                            if ( GManager.instance.gameState == "hosWakare" ){
                                // Same release and compaction as the shop path above, used when
                                // the lodge is in its "hosWakare" sub-state.
                                if (GManager.instance.party[ GManager.instance.selectKekka , 0 ] >= 5 && GManager.instance.party[ GManager.instance.selectKekka , 0 ] <= 8 ){
                                    SeManager.seManager.PlaySE(SEType.boo);
                                } else {
                                    SeManager.seManager.PlaySE(SEType.enter);
                                    GManager.instance.keyOk = 1;
                                    switch ( GManager.instance.Language ){
                                        case 0:message = GManager.instance.galName[GManager.instance.Language,GManager.instance.party[ GManager.instance.selectKekka , 0 ]]+"は野生に帰っていった。"; break;
                                        case 1:message = GManager.instance.galName[GManager.instance.Language,GManager.instance.party[ GManager.instance.selectKekka , 0 ]]+" returned to the wild."; break;
                                        case 2:message = GManager.instance.galName[GManager.instance.Language,GManager.instance.party[ GManager.instance.selectKekka , 0 ]]+"回到了野外。"; break;
                                        case 3:message = GManager.instance.galName[GManager.instance.Language,GManager.instance.party[ GManager.instance.selectKekka , 0 ]]+"回到了野外。"; break;
                                        case 4:message = GManager.instance.galName[GManager.instance.Language,GManager.instance.party[ GManager.instance.selectKekka , 0 ]]+"는 야생으로 돌아갔다."; break;
                                    }
                                    flowchart.SetStringVariable("message",message);
                                    // 二次元配列の値を初期化
                                    for ( int n=0 ; n < GManager.instance.party.GetLength(1) ; n++ ){
                                        GManager.instance.party[ GManager.instance.selectKekka , n ] = 0;
                                    }
                                    int X = GManager.instance.party.GetLength(0);
                                    int Y = GManager.instance.party.GetLength(1);
                                    int[ , ] tmp = new int [X, Y];
                                    // 前に詰める
                                    int cnt = 0;
                                    for ( int n=0 ; n < X ; n++ ){
                                        if ( GManager.instance.party[n,0] != 0 ){
                                            for ( int i=0 ; i < Y ; i++ ){
                                                tmp[ cnt , i ] = GManager.instance.party[ n , i ];
                                            }
                                            cnt++;
                                        }
                                    }
                                    GManager.instance.party = tmp;
                                    flowchart.SendFungusMessage("wakare2");
                                }
                            } else {
                                // In training mode the chosen row and its id are kept in
                                // selectMember and selectItem for the menu-13 purchase below.
                                selectMember = GManager.instance.selectKekka;
                                selectItem = GManager.instance.party[GManager.instance.selectKekka,0];
                                // 特訓済みか（6=1なら又は元から進化済み）
                                if ( GManager.instance.party[GManager.instance.selectKekka,6] == 0 && GManager.instance.galData[ GManager.instance.party[GManager.instance.selectKekka,0] , 6 ] != 0){
                                    Menu(13);
                                } else {
                                    switch ( GManager.instance.Language ){
                                        case 0:moneyTCom2.text = "強化・進化済み"; break;
                                        case 1:moneyTCom2.text = "Enhanced"; break;
                                        case 2:moneyTCom2.text = "已強化・進化"; break;
                                        case 3:moneyTCom2.text = "已强化・进化"; break;
                                        case 4:moneyTCom2.text = "강화：진화 완료"; break;
                                    }

                                    SeManager.seManager.PlaySE(SEType.boo);
                                }
                            }
                        }
                    // 技を入れ替える技を選択
                    } else if ( menu == 11 ){
                        // In menu 11, the chosen row is recorded in selectMember before Menu(11)
                        // is opened. The menu-12 branch below writes the bought move into that
                        // row.
                        SeManager.seManager.PlaySE(SEType.enter);
                        selectMember = GManager.instance.selectKekka;
                        Menu(11);
                    // 売買
                    } else if ( menu == 2 || menu == 12) {
                        // The price depends on the menu. In menu 12 it is the move's wazaData
                        // column 1 times 20; for example, cost 3 gives 60. In menu 2, entries 0 to
                        // 3 are items priced from ItemNedan, and entries 4 and up are moves priced
                        // the same way as menu 12.
                        int nedan = 0;
                        if ( menu == 12 ){
                            nedan = GManager.instance.wazaData[ ItemLinup[ selectItem ] , 1 ] * 20;
                        } else {
                            // 技じゃなくてアイテムなら
                            if ( GManager.instance.selectKekka < 4 ){
                                nedan = GManager.instance.ItemNedan[ ItemLinup[GManager.instance.selectKekka] ];
                            // A sold-out move slot holds -1 and has no price.
                            } else if ( ItemLinup[ GManager.instance.selectKekka ] != -1 ) {
                                nedan = GManager.instance.wazaData[ ItemLinup[ GManager.instance.selectKekka ] , 1 ] * 20;
                            }
                            // 売り切れ
                            if ( ItemLinup[GManager.instance.selectKekka] == -1 ){
                                SeManager.seManager.PlaySE(SEType.boo);
                                return;
                            // 金足りない
                            } else if ( GManager.instance.money < nedan ){
                                SeManager.seManager.PlaySE(SEType.boo);
                                switch ( GManager.instance.Language ){
                                    case 0:moneyTCom2.text = "お金が足りない！";break;
                                    case 1:moneyTCom2.text = "Not enough money!";break;
                                    case 2:moneyTCom2.text = "金錢不足！";break;
                                    case 3:moneyTCom2.text = "金钱不足！";break;
                                    case 4:moneyTCom2.text = "돈이 부족하다!";break;
                                }
                                return;
                            }
                        }
                        // 購入できる
                        if ( GManager.instance.selectKekka < 4 || menu == 12 ){
                            StartCoroutine(bayon2());
                            SeManager.seManager.PlaySE(SEType.money);
                            if ( menu == 12 ){
                                // anime = 1 blocks the key handler while the "irekae" flowchart
                                // message runs.
                                anime = 1;
                                // selectKekka here is the move slot 0 to 3, so +7 writes party
                                // columns 7 to 10, the same columns loaded into waza at battle
                                // start.
                                GManager.instance.party[selectMember,GManager.instance.selectKekka+7] = ItemLinup[selectItem];
                                string tmp1 = GManager.instance.galName[GManager.instance.Language,GManager.instance.party[selectMember,0]];
                                string tmp2 = GManager.instance.waza[ItemLinup[selectItem],GManager.instance.Language];
                                switch ( GManager.instance.Language ){
                                    case 0:flowchart.SetStringVariable("message",tmp1+"は新しく"+tmp2+"を覚えた！");break;
                                    case 1:flowchart.SetStringVariable("message",tmp1+" just learned "+tmp2+"!");break;
                                    case 2:flowchart.SetStringVariable("message",tmp1+"新學會了"+tmp2+"！");break;
                                    case 3:flowchart.SetStringVariable("message",tmp1+"新学会了"+tmp2+"！");break;
                                    case 4:flowchart.SetStringVariable("message",tmp1+"는 새로 "+tmp2+"를 배웠다!");break;
                                }
                                flowchart.SendFungusMessage("irekae");
                                // The price is taken again from the same entry before it is marked
                                // -1. Once marked, that lineup entry shows as sold out in menu 2.
                                nedan = GManager.instance.wazaData[ ItemLinup[ selectItem ] , 1 ] * 20;
                                ItemLinup[ selectItem ] = -1;
                            } else {
                                // アイテム追加
                                GManager.instance.Item[ItemLinup[GManager.instance.selectKekka]]++;
                                // The item count and the "BCgp" label on its ObjItem card are
                                // updated together, so the card shows the new stock.
                                ObjItem[ItemLinup[GManager.instance.selectKekka]].transform.Find("BCgp").GetComponent<TextMeshProUGUI>().text = GManager.instance.Item[ItemLinup[GManager.instance.selectKekka]].ToString();
                                // 値段
                                nedan = GManager.instance.ItemNedan[ItemLinup[GManager.instance.selectKekka]];
                            }
                            // 支払い
                            GManager.instance.money -= nedan;
                            // 所持金と表示更新
                            moneyTCom.text = GManager.instance.money.ToString();
                            moneyTCom2.text = "-"+nedan.ToString();
                        // 入れ替えの場合は番号移動
                        } else {
                            // A move picked in menu 2 is remembered by its lineup index in
                            // selectItem. The hint then asks for a member, and Menu(1) opens the
                            // list for that choice.
                            selectItem = GManager.instance.selectKekka;
                            switch ( GManager.instance.Language ){
                                case 0:hintTCom.text = "技を入れ替えるキャラを選んでね。";break;
                                case 1:hintTCom.text = "Select a character to change moves.";break;
                                case 2:hintTCom.text = "選擇要替換招式的角色吧。";break;
                                case 3:hintTCom.text = "选择要替换招式的角色吧。";break;
                                case 4:hintTCom.text = "기술을 교체할 캐릭터를 선택해 주세요.";break;
                            }

                            Menu(1);
                        }
                    } else if ( menu == 13 ){
                        // 金足りない
                        if ( GManager.instance.money < 50 ){
                            SeManager.seManager.PlaySE(SEType.boo);
                            switch ( GManager.instance.Language ){
                                case 0:moneyTCom2.text = "お金が足りない！";break;
                                case 1:moneyTCom2.text = "Not enough money!";break;
                                case 2:moneyTCom2.text = "金錢不足！";break;
                                case 3:moneyTCom2.text = "金钱不足！";break;
                                case 4:moneyTCom2.text = "돈이 부족하다!";break;
                            }
                            return;
                        // 特訓か進化
                        } else {
                            StartCoroutine(bayon2());
                            SeManager.seManager.PlaySE(SEType.money);
                            // 支払い
                            GManager.instance.money -= 50;
                            // 所持金と表示更新
                            moneyTCom2.text = "-50";
                            moneyTCom.text = GManager.instance.money.ToString();
                            // The name is read before any change to the id, so the evolution
                            // message names the member's old form.
                            string tmpName = GManager.instance.galName[GManager.instance.Language,GManager.instance.party[selectMember,0]];
                            // メッセージを出してアニメ１
                            if ( GManager.instance.selectKekka == 0 ){
                                // Training adds level + 5 to the stored maximum (column 3),
                                // refills column 2 to it and sets column 6 to 1, which closes the
                                // training offer above. For example, level 8 adds 13. galHp is a
                                // battle field used here only as scratch.
                                galhp		= GManager.instance.party[ selectMember , 1 ] +5;
                                GManager.instance.party[ selectMember , 3 ] += galhp;
                                GManager.instance.party[ selectMember , 2 ] = GManager.instance.party[ selectMember , 3 ];
                                GManager.instance.party[ selectMember , 6 ] = 1;
                                switch ( GManager.instance.Language ){
                                    case 0:flowchart.SetStringVariable("message",tmpName+"は特訓してパワーアップした！");break;
                                    case 1:flowchart.SetStringVariable("message",tmpName+" powered strengthened through special training!");break;
                                    case 2:flowchart.SetStringVariable("message",tmpName+"經過特訓後變強了！");break;
                                    case 3:flowchart.SetStringVariable("message",tmpName+"经过特训后变强了！");break;
                                    case 4:flowchart.SetStringVariable("message",tmpName+"는 특훈으로 파워업했다!");break;
                                }
                            } else {
                                // Evolution turns id n into id n + 1 and marks that id in zukan.
                                // The new maximum is the new form's galData base plus 5 per level
                                // above 1; for example, level 6 with base 40 gives 40 + 25 = 65.
                                galID = GManager.instance.party[selectMember,0]+1; // 進化後id
                                GManager.instance.zukan[ galID ] = 1;
                                galhp		= ( GManager.instance.party[ selectMember , 1 ] -1 ) * 5;  // 5/1Lv
                                // 進化ステータス代入
                                GManager.instance.party[ selectMember , 0 ] = galID;
                                GManager.instance.party[ selectMember , 3 ] = GManager.instance.galData[ galID , 0 ] + galhp;
                                GManager.instance.party[ selectMember , 2 ] = GManager.instance.party[ selectMember , 3 ];
                                // Evolution resets all four moves to the new form's galData
                                // columns 7 to 10, so any bought move is replaced.
                                for ( int n=7 ; n <= 10 ; n++){ // 基礎技も初期化
                                    GManager.instance.party[selectMember , n ] = GManager.instance.galData[ galID , n ]; 
                                }
                                switch ( GManager.instance.Language ){
                                    case 0:flowchart.SetStringVariable("message",tmpName+"は特訓して"+GManager.instance.galName[GManager.instance.Language,galID]+"に進化した！");break;
                                    case 1:flowchart.SetStringVariable("message",tmpName+" trained and evolved into "+GManager.instance.galName[GManager.instance.Language,galID]+"!");break;
                                    case 2:flowchart.SetStringVariable("message",tmpName+"經過特訓後進化成"+GManager.instance.galName[GManager.instance.Language,galID]+"！");break;
                                    case 3:flowchart.SetStringVariable("message",tmpName+"经过特训后进化成"+GManager.instance.galName[GManager.instance.Language,galID]+"！");break;
                                    case 4:flowchart.SetStringVariable("message",tmpName+"는 특훈해서 "+GManager.instance.galName[GManager.instance.Language,galID]+"로 진화했다!");break;
                                }
                            }
                            anime = 1;
                            flowchart.SendFungusMessage("irekae");
                        }
                    }
                // Ｂボタン
                } else if ( Input.GetButtonDown("Cancel") ){
                    // はじめのメニュー以外なら
                    if ( menu != 0 ){
                        SeManager.seManager.PlaySE(SEType.can);
                        GManager.instance.selectKekka = 0;
                        // Cancel steps back one level. Menu 11 returns to the shop list. Menu 12
                        // removes five ObjCard objects and menu 13 removes four, plus the member
                        // panel for 13. Any other menu returns to the top menu through shop().
                        if ( menu == 11 ){ 
                            Menu(-1);
                            Menu(2); 
                        } else if ( menu == 12 ){
                            for ( int n=0 ; n <= 4 ; n++){
                                Destroy(ObjCard[n]);
                            }
                            Menu(2);
                        } else if (menu == 13 ){
                            for ( int n=0 ; n <= 3 ; n++){
                                Destroy(ObjCard[n]);
                            }
                            Destroy(ResourceManager.instance.member[1]);
                            Menu(-1);
                            Menu(1);
                        } else {
                            // Every lodge sub-state ("hosTokkun", "hosWakare") is folded back to
                            // "hos" when the top menu is shown again.
                            if ( GManager.instance.gameState.Contains("hos") ){
                                GManager.instance.gameState = "hos";
                            }
                            moneyTCom2.text = "";
                            Menu(-1);
                            shop();
                        }
                        // keyOk is set to 0 on every cancel path, which opens input again, even if
                        // an earlier Submit had set it to 1.
                        GManager.instance.keyOk = 0; // メッセージ入力許可
                        return;
                    }
                //------------------
                // キー入力・縦選択
                //------------------
                // 上
                } else if ( Input.GetKeyDown (KeyCode.UpArrow) ) {
                    // In menus 1, 11 and 2, up sends 8 and down sends 2. In the other shop menus
                    // the mapping is reversed, so up sends 2. Every arrow press also clears the
                    // money message.
                    if ( menu == 1 || menu == 11 || menu == 2 ){
                        moneyTCom2.text = "";
                        keypush(8);
                    } else {
                        moneyTCom2.text = "";
                        keypush(2);
                    }
                // 下
                } else if(Input.GetKeyDown(KeyCode.DownArrow)){
                    if ( menu == 1 || menu == 11 || menu == 2 ){
                        moneyTCom2.text = "";
                        keypush(2);
                    } else {
                        moneyTCom2.text = "";
                        keypush(8);
                    }
                }
                //------------------
                // キー入力・横選択
                if ( menu == 2 || menu == 12 || menu == 13 ){
                    // 左
                    if ( Input.GetKeyDown (KeyCode.LeftArrow) ) {
                        moneyTCom2.text = "";
                        keypush(4);
                    // 右
                    } else if(Input.GetKeyDown(KeyCode.RightArrow)){
                        moneyTCom2.text = "";
                        keypush(6);
                    }
                }

            // 戦闘シーン
            } else if ( GManager.instance.gameState.Contains("selectS") || GManager.instance.gameState == "rerik"){
                // カーソル決定ボタン
                if ( Input.GetButtonDown("Submit") ){	
                    // The selection branch reads Submit and arrows only; the choice is carried out
                    // inside keypush with code 0, or -1 on cancel.
                    keypush(0);
                // クリアボタン
                } else if ( Input.GetButtonDown("Cancel") && GManager.instance.gameState != "rerik"  ){
                    // Cancel is ignored in "rerik". Elsewhere it first puts hint row 6 on screen
                    // and then sends -1.
                    hintTCom.text = GManager.instance.hint[GManager.instance.Language,6]; // 決定
                    keypush(-1);
                }
                //------------------
                // キー入力
                if ( GManager.instance.gameState != "rerik" ){ 
                    // 上
                    if ( Input.GetKeyDown (KeyCode.UpArrow) ) {
                        keypush(8);
                    // 下
                    } else if(Input.GetKeyDown(KeyCode.DownArrow)){
                        keypush(2);
                    }
                } else {
                    // 横
                    // 左
                    if ( Input.GetKeyDown (KeyCode.LeftArrow) ){
                        keypush(4);
                    // 右
                    } else if(Input.GetKeyDown(KeyCode.RightArrow)){
                        keypush(6);
                    }
                }

            // 戦闘コマンド決定
            } else if ( GManager.instance.gameState == "battle" ) {
                // Ａボタン
                if ( Input.GetButtonDown("Submit") ){	
                    // コマンド上の決定
                    if ( menu == 0 ){
                        // 技トビ
                        if ( gp < GManager.instance.wazaData[ waza[ GManager.instance.selectKekka ] ,1 ] ){
                            SeManager.seManager.PlaySE(SEType.boo);
                        // 技入力決定
                        } else { 
                            // keyOk = 1 blocks input before two coroutines start in the same
                            // frame: cardkuba(1) and BattleFlow. Both are defined elsewhere in
                            // this class.
                            GManager.instance.keyOk = 1;
                            SeManager.seManager.PlaySE(SEType.enter);
                            StartCoroutine(cardkuba(1));
                            StartCoroutine(BattleFlow());
                        }
                    // 交代ポケ決定
                    } else if ( menu == 1 && max > 0 ){
                        // 技ゲージがないなら鳴らさない
                        if ( gp == 0 || GManager.instance.party[GManager.instance.selectKekka,2] == 0 ){
                            SeManager.seManager.PlaySE(SEType.boo);
                        } else {
                            gp--;
                            GManager.instance.keyOk = 1;
                            SeManager.seManager.PlaySE(SEType.syan);
                            Menu(-1);
                            StartCoroutine(galChange());
                        }
                    // アイテム
                    } else if ( menu == 2 ){
                        // Using an item only closes the menu and starts itemUse; which item is
                        // used is left to that coroutine.
                        GManager.instance.keyOk = 1;
                        SeManager.seManager.PlaySE(SEType.syan);
                        Menu(-1);
                        StartCoroutine(itemUse());
                    }
                } else if ( Input.GetButtonDown("Fire1") && menu != 1 ){
                    // スターター的メニューが開いていすといったん戻す
                    if( menu != 0 ){ Menu(-2); }
                    Menu(1);
                } else if ( Input.GetButtonDown("Fire2") && menu != 2 ){
                    // Same item check as the map menu: Item[0] to Item[7] must sum to more than
                    // zero, or the menu stays shut.
                    int totItem = 0;
                    for ( int n=0 ; n <= 7 ; n++ ){
                        totItem += GManager.instance.Item[n] ;
                    }
                    if ( totItem == 0 ){ 
                        SeManager.seManager.PlaySE(SEType.boo);return; 
                    } else {
                        // スターター的メニューが開いていすといったん戻す
                        if( menu != 0 ){ Menu(-2); }
                        Menu(2);
                    }
                } else if ( Input.GetButtonDown("Cancel") ){
                    // 技カーソルフタツ目移動
                    if ( menu == 0 ){
                        // Cancel on the move menu does not go back. It puts 99 in selectKekka in
                        // place of a move index and starts the same two coroutines as a chosen
                        // move.
                        GManager.instance.selectKekka = 99;
                        GManager.instance.keyOk = 1;
                        SeManager.seManager.PlaySE(SEType.enter);
                        StartCoroutine(cardkuba(1));
                        StartCoroutine(BattleFlow());
                    } else {
                        Menu(-1);
                        GManager.instance.selectKekka = 0; 
                    }
                //------------------
                // キー入力
                //------------------
                } else if(Input.GetKeyDown(KeyCode.LeftArrow)){
                    // Left and right are part of the button chain, so they are read only on frames
                    // when no button in the chain was pressed.
                    keypush(4);
                } else if(Input.GetKeyDown(KeyCode.RightArrow)){
                    keypush(6);
                }
                // 所持アイテム、交換後ポケの縦選択
                if ( menu == 1 ){
                    // 上
                    if ( Input.GetKeyDown (KeyCode.UpArrow) ) {
                        keypush(8);
                    // 下
                    } else if(Input.GetKeyDown(KeyCode.DownArrow)){
                        keypush(2);
                    }
                }
            }
        }
    }
}
