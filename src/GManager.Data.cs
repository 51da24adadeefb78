using UnityEngine;


//===============================================
public partial class GManager : MonoBehaviour
{

    /// <summary>
    /// Shared progress and game data, reached elsewhere through GManager.instance. Money starts at
    /// 100 for a new game.
    /// </summary>
    public int money = 100;
    public int[] map = new int[4];                 //バトルのフィールド//0晴れ1大雨2大雪3大荒れ
    /// <summary>
    /// Six party slots, each holding twelve int values per member.
    /// </summary>
    public int[,] party = new int[6, 12];          //手持ちギャルほか

    public int[] Item = new int[17];               //アイテム所持数
    public int[] zukan = new int[51];              //図鑑登録スペック及びセリフ


    public int[] boss = new int[12];               //ボスギャル登場フラグ

    public int[,] storyPar = new int[3, 20];       //ストーリー手持ちギャル
    public int[,] LovePar = new int[3, 3];
    public int[] FriendFlg = new int[20];

    public int[] AchieveFlg = new int[25];	    //実績フラグ
    public string gameState = "";                  //wait　freeze　walk　talk　act


    /// <summary>
    /// String tables are indexed [language, entry], with five languages to match the Language
    /// values 0 to 4 used in Loading.
    /// </summary>
    public string[,] placeName = new string[5, 12];
    public string[,] chaSetu = new string[5, 12];   //ギャルゲットした際の解放セリフ
    public string[,] hint = new string[5, 30];     //ヒントテキストギャルゲット後が表示

    public string[] mapIcon = new string[8];



    //立ち絵ロード
    public string[,] chaAnime = new string[3, 5];
    public string[,] galName = new string[5, 51];
    public string[,] galToku = new string[5, 51];
    public string[,] zukanSetu = new string[5, 51];
    public string[,] zukanMes = new string[5, 51];
    public string[,] zukanType = new string[5, 51];
    public string[,] Tokusei = new string[5, 40];
    public string[,] TokuseiS = new string[5, 40];
    //ギャルデータ
    //野生No、名前、性格(0サボ1お喋り2やる気),戦闘甥ファイルNo(マイティのみ0固定)、体力、属性(１〜９)、特性
    //図鑑状態、調べる状態(ゲーム中は主にこれを使う)、立ち絵の体格(0小～3爆・マイティは0固定)、プレゼントパラ(0マジック1アクティブ２キュート)
    public int[,] galData = new int[51, 12];
    //wazaData 威力、命中、GP、状態変化番号、耐久無視、能力変化、弱体化、状態変化率、
    public string[,] waza = new string[100, 5];
    public string[,] wazaS = new string[100, 5];
    /// <summary>
    /// Indexed by the same move number as waza and wazaS, so all three must keep 100 rows.
    /// </summary>
    public int[,] wazaData = new int[100, 12];
    public string[,] ItemName = new string[5, 20];
    public string[,] ItemSetu = new string[5, 20];
    public int[] ItemNedan = new int[8];
    public string[,] Achieve = new string[5, 25];
    public string[,] AchieveSetu = new string[5, 25];
    public string[,] Friend = new string[5, 20];
    public string[,] FriendSetu = new string[5, 20];

    public int[,] tekiSyutu = new int[30, 8];

    /// <summary>
    /// Fills the tables above from Resources/database.txt: one entry a line, tab-separated: the
    /// table's field name, the index, then the values. Text tables take the five languages of one
    /// id ([language, id]; waza and wazaS are [move, language]); number tables take a row's columns.
    /// </summary>
    void InitDatabase()
    {
        TextAsset data = Resources.Load<TextAsset>("database");
        foreach (string line in data.text.Split('\n'))
        {
            string[] cell = line.TrimEnd('\r').Split('\t');
            if (cell.Length < 3 || line.StartsWith("#")) continue;
            object table = GetType().GetField(cell[0]).GetValue(this);
            int id = int.Parse(cell[1]);
            for (int i = 2; i < cell.Length; i++)
            {
                if (table is string[,] text)
                {
                    string value = cell[i].Replace("\\n", "\n");
                    if (cell[0].StartsWith("waza")) text[id, i - 2] = value;
                    else text[i - 2, id] = value;
                }
                else if (table is int[,] number) number[id, i - 2] = int.Parse(cell[i]);
                else ((int[])table)[id] = int.Parse(cell[i]);
            }
        }
    }

}
