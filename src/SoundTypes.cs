/// <summary>
/// Two enums name the music tracks and sound effects, with each value set by its position.
/// </summary>
public enum BGMType
{
    Title,//0
    battle1,
    battle2,
    battle3,
    boss1,
    boss2,
    boss3,//6
    traner,
    shop,
    hos,
    tomoe,
    mori,
    umi,
    yuki,
    sabaku,
    cazino,
    urumi,
    end,//17
    sleep,
    cload,
    lege,
    staff,
    pokemi,
    boss4,//23
    /// <summary>
    /// None is not zero here, so a default BGMType is Title.
    /// </summary>
    None,
    stop
}

public enum SEType
{
    /// <summary>
    /// None is first, so a default SEType is None.
    /// </summary>
    None,
    enter,
    boo,
    cur,
    can,
    door,
    money,
    syan,
    move,
    piron,
    bell,
    zun1,
    zun2,
    zun3,
    miss,
    win,
    lose,
    Lvup,
    miryo,
    heal,
    attack,
    page,
    tozyo1,
    tozyo2
}
